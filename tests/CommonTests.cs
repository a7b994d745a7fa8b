using System.Data;
using System.Linq;
using Host;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Utils;
using Xunit;

namespace Kingdee.K3.Tests
{
    public class CommonTests
    {
        [Fact]
        public void AccessFromComSendsTheStatementAndReturnsAnEmptyTable()
        {
            HostCalls.Clear();
            DataTable table = new AccessFromCom().GetDataTable("select 1");
            Assert.Equal(0, table.Rows.Count);
            Assert.Contains("CDataAccess.GetDataSet(select 1)", HostCalls.All);
        }

        [Fact]
        public void ShowMessageShowsTheTextInAMessageBox()
        {
            Assert.Equal(new[] { "saved" }, Modal.Answer(() => PublicFunction.ShowMessage("saved")));
        }
    }
}
