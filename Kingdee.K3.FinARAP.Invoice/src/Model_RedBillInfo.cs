/*
 * Defines a request envelope whose sjd is a Model_RedBillInfoSJD, which names an invoice by code,
 * number and kind and adds a reason code in reqmemo. The envelope carries czlx, tid, four spare
 * byzd fields, the sfrz object and authcode; its strings start as "" and its object properties
 * start as null. Unlike Model_InvalidSJD and Model_PrintSJD, this SJD does not start fully empty:
 * reqmemo starts as "2", so an instance carries that value unless a caller overrides it.
 */
namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// Has the same members as Model_RedBillInfo2, except that this sjd is a Model_RedBillInfoSJD.
    /// </summary>
    internal class Model_RedBillInfo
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
        /// Has no initializer, so sjd is null on a new instance; the reason-code default below
        /// applies only after a Model_RedBillInfoSJD is created and assigned.
        /// </summary>
        public Model_RedBillInfoSJD sjd { get; set; }
        private string Czlx = "";
        private string Tid = "";
        private string Byzd1 = "";
        private string Byzd2 = "";
        private string Byzd3 = "";
        private string Byzd4 = "";
        private string Authcode = "";
    }
    /// <summary>
    /// 查询红字申请单信息
    /// </summary>
    internal class Model_RedBillInfoSJD
    {
        /// <summary>
        /// 发票代码
        /// </summary>
        public string fpdm
        {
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
        /// 开票种类 02代表发票
        /// </summary>
        public string kpzl
        {
            get
            {
                return Kpzl;
            }
            set
            {
                Kpzl = value;
            }
        }
        /// <summary>
        /// 原因代码
        /// </summary>
        public string reqmemo
        {
            // Returns "2" on a new instance because of the field initializer; assigning "" or null
            // replaces it, since the setter does no checking.
            get
            {
                return Reqmemo;
            }
            set
            {
                Reqmemo = value;
            }
        }
        /// <summary>
        /// kpzl starts empty even though its note names a kind, so callers must set it; only
        /// Reqmemo has a non-empty initializer.
        /// </summary>
        private string Fpdm = "";
        private string Fphm = "";
        private string Kpzl = "";
        private string Reqmemo = "2";
    }
}
