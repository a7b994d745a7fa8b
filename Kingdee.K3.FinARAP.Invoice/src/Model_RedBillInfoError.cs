/*
 * Holds one returned shape with its nested data segment, and one request envelope.
 * Model_RedBillInfoError pairs errcode and description with a Model_RedBillInfoErrorSJD that gives
 * the invoice code, number and kind plus values named hzxxbm, sqdh, ztm and ztms.
 * Model_RedBillInfo2 is a request envelope identical to Model_RedBillInfo, except that its sjd has
 * type Model_RedBillInfoSJD2. The string properties are field-backed and start as "", while the
 * sjd properties start as null.
 */
namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// sjd has no initializer, so an instance filled without that segment leaves it null; a reader
    /// should check it before use.
    /// </summary>
    internal class Model_RedBillInfoError
    {
        /// <summary>
        /// 错误代码
        /// </summary>
        public string errcode
        {
            get
            {
                return Errcode;
            }
            set
            {
                Errcode = value;
            }
        }
        /// <summary>
        /// 接口返回值
        /// </summary>
        public string description
        {
            get
            {
                return Description;
            }
            set
            {
                Description = value;
            }
        }
        /// <summary>
        /// 返回数据需要用到的数据
        /// </summary>
        public Model_RedBillInfoErrorSJD sjd { get; set; }

        private string Errcode = "";
        private string Description = "";
    }
    /// <summary>
    /// sjd
    /// </summary>
    internal class Model_RedBillInfoErrorSJD
    {
        /// <summary>
        /// 发票代码
        /// </summary>
        public string fpdm
        {
            // Seven field-backed strings, each starting as "", so a missing value reads as empty
            // and cannot be told apart from one that was filled with an empty string.
            get
            {
                return Fpdm;
            }
            set
            {
                Fpdm = value;
            }
        }
        /// <summary>
        /// 发票号码
        /// </summary>
        public string fphm
        {
            get
            {
                return Fphm;
            }
            set
            {
                Fphm = value;
            }
        }
        /// <summary>
        /// 发票种类02:专票；026:发票；31:在线发票
        /// </summary>
        public string fpzl
        {
            // The kind is free text; nothing checks it against the kinds listed above or against
            // the kpzl in Model_RedBillInfoSJD.
            get
            {
                return Fpzl;
            }
            set
            {
                Fpzl = value;
            }
        }
        public string hzxxbm
        {
            // Stored as given with no format check; a property with the same name also exists on
            // Model_RedBillSearchErrorLists.
            get
            {
                return Hzxxbm;
            }
            set
            {
                Hzxxbm = value;
            }
        }
        /// <summary>
        /// 申请单号
        /// </summary>
        public string sqdh
        {
            get
            {
                return Sqdh;
            }
            set
            {
                Sqdh = value;
            }
        }
        public string ztm
        {
            // ztm and ztms are declared together here and on Model_RedBillSearchErrorLists; both
            // are plain text, and this class keeps no link between them.
            get
            {
                return Ztm;
            }
            set
            {
                Ztm = value;
            }
        }
        public string ztms
        {
            get
            {
                return Ztms;
            }
            set
            {
                Ztms = value;
            }
        }
        private string Fpdm = "";
        private string Fphm = "";
        private string Fpzl = "";
        private string Hzxxbm = "";
        private string Sqdh = "";
        private string Ztm = "";
        private string Ztms = "";
    }
    /// <summary>
    /// Only the sjd type separates this class from Model_RedBillInfo, so code that switches between
    /// them keeps the same envelope fields.
    /// </summary>
    internal class Model_RedBillInfo2
    {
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
        /// 请求库
        /// </summary>
        public Model_RedBillInfoSJD2 sjd { get; set; }
        /// <summary>
        /// The envelope strings start as "", so a request built without tid or authcode carries
        /// empty values rather than null.
        /// </summary>
        private string Czlx = "";
        private string Tid = "";
        private string Byzd1 = "";
        private string Byzd2 = "";
        private string Byzd3 = "";
        private string Byzd4 = "";
        private string Authcode = "";
    }
}
