/*
 * Turns codes from the invoicing flow into display names and into the invoice kind sent to tax
 * control, with a fixed fallback for any code not listed.
 */
namespace Kingdee.K3.FinARAP.Invoice.Models
{
    /// <summary>
    /// 代码与名称的对照：调用模块、发票类型（纸质/电子）、单据类型与发票种类
    /// </summary>
    public static class MatchMsg
    {
        /// <summary>
        /// 调用模块的名称：05064资金平台，其余为销售发票序时簿
        /// </summary>
        public static string getApplicationName(string sApplication)
        {
            // Any other code, including null or empty, gives the sales invoice name.
            return sApplication == "05064" ? "资金平台" : "销售发票";
        }

        /// <summary>
        /// 开票种类的名称：1纸质发票 2电子发票
        /// </summary>
        public static string getInvoiceName(string sInvoiceType)
        {
            // Only "2" is electronic; every other value, including null, counts as paper.
            return sInvoiceType == "2" ? "电子发票" : "纸质发票";
        }

        /// <summary>
        /// 单据类型对应税控的发票种类（kpzl）：1000002增值税专用发票为0，其余为增值税普通发票2
        /// </summary>
        public static string getInvoiceType(string sClassTypeId)
        {
            // Only "1000002" gives "0"; "1000000" and every unknown id give "2".
            return sClassTypeId == "1000002" ? "0" : "2";
        }

        /// <summary>
        /// 单据类型对应的发票名称（开票界面标题）
        /// </summary>
        public static string getInvoiceTypeName(string sClassTypeId)
        {
            switch (sClassTypeId)
            {
                case "1000002": return "增值税专用发票";
                case "1000000": return "增值税普通发票";
                // Unlike getInvoiceType, unknown ids get an empty title rather than a fallback.
                default: return "";
            }
        }

        /// <summary>
        /// 调用模块的窗口标题（税控客户端以其为父窗口）
        /// </summary>
        public static string getParentTitleName(string sApplication)
        {
            // The title follows getApplicationName, so an unknown module code still yields the
            // sales invoice title.
            return "金蝶K/3 - " + getApplicationName(sApplication);
        }
    }
}
