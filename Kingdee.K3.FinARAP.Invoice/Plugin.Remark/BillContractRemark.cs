// An example remark plug-in (Kingdee.K3.FinARAP.Interface's IRemark): the remark names the sales invoices the invoice is
// made from, each with its contract number when the bill has one.
using System.Data;
using System.Linq;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.FinARAP.Interface;

namespace Kingdee.K3.FinARAP.Invoice.Plugin.Remark
{
    public class BillContractRemark : IRemark
    {
        public string GetCustRemark(DataSet dsInvData)
        {
            DataRow[] bills = dsInvData.Tables["InvEntryInfoEdit"].Rows.Cast<DataRow>()
                .GroupBy(r => r["FInterID"].ToString()).Select(g => g.First()).ToArray();
            object[] ids = bills.Select(r => (object)System.Convert.ToInt64(r["FInterID"])).ToArray();
            DataTable dt = CDataHelper.GetDataTable(AccessFromCom.FormatSql("SELECT FBillNo, FCompactNo FROM ICSale WHERE FCompactNo <> '' AND FInterID IN ("
                + string.Join(",", ids.Select((id, i) => "{" + i + "}")) + ")", ids));
            ILookup<string, string> contracts = (dt == null ? new DataRow[0] : dt.Rows.Cast<DataRow>())
                .ToLookup(r => r["FBillNo"].ToString(), r => "（合同" + r["FCompactNo"] + "）");
            return "销售发票：" + string.Join("，", bills.Select(b => b["FBillNo"] + string.Concat(contracts[b["FBillNo"].ToString()])));
        }
    }
}
