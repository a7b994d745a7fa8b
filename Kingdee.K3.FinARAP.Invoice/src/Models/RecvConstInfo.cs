/*
 * Shared receiving settings: enums that pick an endpoint kind and an operation, plus static,
 * writable client id, secret and current access token that the call code reads and refreshes.
 */
namespace Kingdee.K3.FinARAP.Invoice.Models
{
    /// <summary>
    /// 接收发票系统所需的部分参数
    /// </summary>
    public static class RecvConstInfo
    {
        #region 枚举以及类型定义
        /// <summary>
        /// 接口类型种类：a.提供本地接口的URI为/recvinv等 b.具体接口URI为/bill/invoice/sys/check?access_token=XXXXXX
        /// </summary>
        public enum RecvApiType
        {
            /// <summary>
            /// LocalPath and ServerPath start at 1, so a default(RecvApiType) of 0 matches neither.
            /// </summary>
            LocalPath = 1,
            ServerPath = 2
        }

        /// <summary>
        /// 接收发票涉及接口类型
        /// </summary>
        public enum RecvOperType
        {
            /// <summary>
            /// Values run from 0 upward in declaration order, so inserting a member shifts every
            /// later number; GetApiParam switches on these names to pick an endpoint.
            /// </summary>
            OPR_OPEN_DEVICE = 0,
            OPR_GET_CERT_INFO,
            OPR_RECV_INV,
            OPR_DK_QUERY,
            OPR_FP_CHECK,
            OPR_FP_CHECK_CONFIRM,
            OPR_TAX_QR_GY_CX,
            OPR_ROLL_BACK,
            OPR_INVOICE_QUERY,
            OPR_AUTH_TOKEN,
            OPR_TOKEN,
            OPR_INV_DATA_NO_AUTH,
            OPR_INV_DATA_AUTH,
            OPR_CHECK,
            OPR_CHECK_NEW,
        }

        #endregion

        #region 静态数据成员
        // 发票托管客户端ID
        public static string RecvClientId = "YOUR_CLIENT_ID";

        // 发票托管客户端密钥
        public static string RecvClientSecrect = "YOUR_CLIENT_SECRET";

        // 认证后的access_token
        public static string RecvAccessToken = "";
        #endregion
    }
}
