/*
 * Holds one request envelope made of a window title, czlx, tid, four spare byzd fields, the sfrz
 * object, a data segment and authcode. Unlike sibling request classes such as Model_PrintList or
 * Model_makeOutInvoice, sjd here is a plain string rather than a nested object, so the caller must
 * write whatever the call needs into it in its final form. The string properties start as ""
 * through backing fields, and sfrz starts as null.
 */
namespace Kingdee.K3.FinARAP.Invoice
{
    internal class Model_OpenTaxDisk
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
        public string sjd
        {
            // Nothing here checks that the segment was filled; an unset instance returns "".
            get
            {
                return Sjd;
            }
            set
            {
                Sjd = value;
            }
        }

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
        /// wndtitle is one of the envelope fields that Model_PaperQuery and Model_PrintList do not
        /// have.
        /// </summary>
        private string Wndtitle = "";
        private string Czlx = "";
        private string Tid = "";
        private string Byzd1 = "";
        private string Byzd2 = "";
        private string Byzd3 = "";
        private string Byzd4 = "";
        private string Sjd = "";
        private string Authcode = "";
    }
}
