/*
 * Contract for building a customer remark from invoice data.
 */
using System.Data;

namespace Kingdee.K3.FinARAP.Interface
{
    public interface IRemark
    {
        string GetCustRemark(DataSet dsInvData);
    }
}
