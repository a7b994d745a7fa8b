/*
 * Returns the logged-in K3 user's internal ID as text, read from CurrLoginInfo on each call.
 */
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FinARAP.Invoice.Helpers
{
    /// <summary>
    /// 取K3当前登录信息
    /// </summary>
    public class K3DataHelper
    {
        /// <summary>
        /// 当前K3用户内码
        /// </summary>
        public static string GetK3UserId()
        {
            return CurrLoginInfo.UserID.ToString();
        }
    }
}
