/*
 * Holds a request envelope of wndtitle, czlx, tid, four spare byzd fields, the sfrz object,
 * authcode and a data segment of type Model_SJD. It mirrors Model_makeOutEleInvoice member for
 * member, with only the sjd type differing. String properties start as "" through their backing
 * fields, and sfrz and sjd start as null until a caller assigns them.
 */
namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// Nothing here links the window title, call identifier and authcode; each is a separate string
    /// that reads "" until set.
    /// </summary>
    internal class Model_makeOutInvoice
    {
        /// <summary>
        /// 程序窗口标题
        /// </summary>
        public string wndtitle
        {
            get
            {
                return Wndtitle;
            }
            set
            {
                Wndtitle = value;
            }
        }
        /// <summary>
        /// 超时处理方式
        /// </summary>
        public string czlx
        {
            get
            {
                return Czlx;
            }
            set
            {
                Czlx = value;
            }
        }
        /// <summary>
        /// 调用标识
        /// </summary>
        public string tid
        {
            get
            {
                return Tid;
            }
            set
            {
                Tid = value;
            }
        }
        /// <summary>
        /// 备用字段1
        /// </summary>
        public string byzd1
        {
            get
            {
                return Byzd1;
            }
            set
            {
                Byzd1 = value;
            }
        }
        /// <summary>
        /// 备用字段2
        /// </summary>
        public string byzd2
        {
            get
            {
                return Byzd2;
            }
            set
            {
                Byzd2 = value;
            }
        }
        /// <summary>
        /// 备用字段3
        /// </summary>
        public string byzd3
        {
            get
            {
                return Byzd3;
            }
            set
            {
                Byzd3 = value;
            }
        }
        /// <summary>
        /// 备用字段4
        /// </summary>
        public string byzd4
        {
            get
            {
                return Byzd4;
            }
            set
            {
                Byzd4 = value;
            }
        }
        /// <summary>
        /// 税方认证
        /// </summary>
        public Model_SFRZ sfrz { get; set; }
        /// <summary>
        /// 数据段
        /// </summary>
        public Model_SJD sjd { get; set; }
        /// <summary>
        /// 授权码
        /// </summary>
        public string authcode
        {
            get
            {
                return Authcode;
            }
            set
            {
                Authcode = value;
            }
        }
        /// <summary>
        /// The private fields sit after the properties, but their initializers run when the object
        /// is constructed, so the "" defaults are in place before any getter runs.
        /// </summary>
        private string Wndtitle = "";
        private string Czlx = "";
        private string Tid = "";
        private string Byzd1 = "";
        private string Byzd2 = "";
        private string Byzd3 = "";
        private string Byzd4 = "";
        private string Authcode = "";
    }
}
