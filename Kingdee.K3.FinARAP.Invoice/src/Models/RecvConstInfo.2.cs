namespace Kingdee.K3.FinARAP.Invoice.Models
{
    /// <summary>
    /// static variable
    /// </summary>
    public static class RecvConstInfo
    {
        /// <summary>
        /// Auth token expire error code
        /// </summary>
        public const string TokenExpireErrCode = "1300";

        /// <summary>
        /// Succ code
        /// </summary>
        public const string ApiSuccCode = "0000";

        /// <summary>
        /// Check part failed
        /// </summary>
        public const string ApiFpCheckPartFailed = "5004";

        /// <summary>
        /// Demo mode
        /// </summary>
        public const bool IsDemo = false;

        /// <summary>
        /// 城市
        /// </summary>
        public const string City = "";

        /// <summary>
        /// Lenth of splited sql string
        /// </summary>
        public const int SplitSqlLength = 10000;

        /// <summary>
        /// Unit price decimal length
        /// </summary>
        public const int PriceDecimal = 10;

        /// <summary>
        /// Amount decimal length
        /// </summary>
        public const int AmountDecimal = 2;

        /// <summary>
        /// 空值（传值传0）
        /// </summary>
        public const string K3BaseEmpty = "0";

        /// <summary>
        /// Numeric values are fixed explicitly; code that stores or compares them as integers
        /// depends on them staying the same.
        /// </summary>
        public enum RecvDisplayType
        {
            /// <summary>
            /// 发票列表
            /// </summary>
            RecvBillHeader = 0,

            /// <summary>
            /// 发票明细列表
            /// </summary>
            RecvBillEntry = 1,

            /// <summary>
            ///  不允许勾选行
            /// </summary>
            TickNotAllow = 2,

            /// <summary>
            /// 勾选查验结果列
            /// </summary>
            TickResult = 3,

            /// <summary>
            /// 不勾选查验结果列
            /// </summary>
            UnTickResult = 4,

            /// <summary>
            /// 勾选的结果（即勾选查验结果列）
            /// </summary>
            TickSuccess = TickResult,

            /// <summary>
            /// 取消勾选的结果（即不勾选查验结果列）
            /// </summary>
            TickFail = UnTickResult
        }

        public enum RecvApiType
        {
            LocalPath = 0,
            ServerPath = 1,

            /// <summary>
            /// 本地接口（同LocalPath）
            /// </summary>
            Normal = LocalPath
        }

        /// <summary>
        /// Getter fetches the token lazily: an empty or null value triggers
        /// RecvTaxDiskOperator.GetAccessToken(1) before the field is returned. The return still
        /// reads the field, so it stays empty if that call never assigns it.
        /// </summary>
        public static string RecvAccessToken
        {
            get
            {
                if (string.IsNullOrEmpty(_recvAccessToken))
                {
                    Kingdee.K3.FinARAP.Invoice.Operation.RecvTaxDiskOperator.GetAccessToken(1);
                }
                return _recvAccessToken;
            }
            // Assigning null or an empty string makes the next read fetch again, so clearing the
            // value forces a refresh.
            set { _recvAccessToken = value; }
        }

        /// <summary>
        /// Starts empty so the first read of RecvAccessToken always goes through the fetch.
        /// </summary>
        private static string _recvAccessToken = "";

        /// <summary>
        /// These fields are mutable process-wide state shared by every caller, with no locking
        /// shown.
        /// </summary>
        public static bool MRecvIsZdyt = false;
        public static string RecvClientId = "";
        public static string RecvClientSecrect = "";
        public static string CurUserId = "";
        public static string CurAcctName = "";
        public static string CurUserName = "";
        public static string CaPass = "";
        public static string PtPass = "";

        /// <summary>
        /// Kept as the text "0" rather than a bool, so readers compare against string values.
        /// </summary>
        public static string EnableAlive = "0";
        public static string Nsrsbh = "";

        public static string Jsph = "";

        public static string PiaoZoneDomain = "";

        public static string RecvDomain = "";

        public static string WssDomain = "";

        /// <summary>
        /// Explicit numbers keep each operation's value stable; add new kinds at the end rather
        /// than renumbering.
        /// </summary>
        public enum RecvOperType
        {
            OPR_OPEN_DEVICE = 0,
            OPR_GET_CERT_INFO = 1,
            OPR_RECV_INV = 2,
            OPR_DK_QUERY = 3,
            OPR_FP_CHECK = 4,
            OPR_FP_CHECK_CONFIRM = 5,
            OPR_TAX_QR_GY_CX = 6,
            OPR_ROLL_BACK = 7,
            OPR_INVOICE_QUERY = 8,
            OPR_AUTH_TOKEN = 9,
            OPR_TOKEN = 10,
            OPR_INV_DATA_NO_AUTH = 11,
            OPR_INV_DATA_AUTH = 12,
            OPR_CHECK = 13,
            OPR_CHECK_NEW = 14
        }
    };
}
