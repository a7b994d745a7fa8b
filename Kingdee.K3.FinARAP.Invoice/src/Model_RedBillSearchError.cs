/*
 * Describes a result that pairs errcode and description with a list of
 * Model_RedBillSearchErrorLists rows. Each row holds hzxxbm, sqdh, ztm and ztms and points to a
 * Model_RedBillSearchErrorInvoice with the invoice header, seller and buyer, totals and a list of
 * item rows. All three classes are public. The imported System.Web.Script.Serialization namespace
 * provides JavaScriptSerializer, which reads public fields as well as properties.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// lists has no initializer, so a result filled without rows leaves it null rather than empty;
    /// check it before iterating.
    /// </summary>
    public class Model_RedBillSearchError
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
        /// This is a public field, not a property: JavaScriptSerializer reads it, but tools that
        /// bind only properties skip it, so it stays null under them.
        /// </summary>
        public List<Model_RedBillSearchErrorLists> lists;
        private string Errcode = "";
        private string Description = "";
    }
    /// <summary>
    /// 查询红字申请单
    /// </summary>
    public class Model_RedBillSearchErrorLists
    {
        /// <summary>
        /// All five members are auto-properties with no initializer, so each is null until filled;
        /// hzxxbm and ztm are kept as plain text.
        /// </summary>
        public string hzxxbm { get; set; }
        /// <summary>
        /// 申请单号
        /// </summary>
        public string sqdh { get; set; }
        public string ztm { get; set; }
        /// <summary>
        /// 申请单状态
        /// </summary>
        public string ztms { get; set; }
        /// <summary>
        /// Null until filled; readers reach the invoice fields through this property and must check
        /// it first.
        /// </summary>
        public Model_RedBillSearchErrorInvoice invoice { get; set; }
    }
    public class Model_RedBillSearchErrorInvoice
    {
        /// <summary>
        /// 发票代码
        /// </summary>
        public string fpdm
        {
            // The string properties here start as "" through backing fields, while items starts as
            // null, so a row without lines has items == null.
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
        /// 购方名称
        /// </summary>
        public string ghf_mc
        {
            get
            {
                return Ghf_mc;
            }
            set
            {
                Ghf_mc = value;
            }
        }
        /// <summary>
        /// 购方纳税人识别号
        /// </summary>
        public string ghf_nsrsbh
        {
            get
            {
                return Ghf_nsrsbh;
            }
            set
            {
                Ghf_nsrsbh = value;
            }
        }
        /// <summary>
        /// 合计不含税金额
        /// </summary>
        public string hjbhsje
        {
            get
            {
                return Hjbhsje;
            }
            set
            {
                Hjbhsje = value;
            }
        }
        /// <summary>
        /// 含税标志0：不含1：含
        /// </summary>
        public string hsbz
        {
            // Kept as text, so a reader tests hsbz == "1" rather than parsing it; the setter
            // accepts values other than the two listed.
            get
            {
                return Hsbz;
            }
            set
            {
                Hsbz = value;
            }
        }
        public List<Model_RedBillInfoSJD2_Item> items { get; set; }
        /// <summary>
        /// 价税合计
        /// </summary>
        public string jshjje
        {
            // Not computed from hjbhsje and kphjse, so a reader who needs them to agree must check
            // it, for example "100.00" plus "13.00" against "113.00".
            get
            {
                return Jshjje;
            }
            set
            {
                Jshjje = value;
            }
        }
        /// <summary>
        /// 合计税额
        /// </summary>
        public string kphjse
        {
            get
            {
                return Kphjse;
            }
            set
            {
                Kphjse = value;
            }
        }
        /// <summary>
        /// 发票开票日期
        /// </summary>
        public string kprq
        {
            get
            {
                return Kprq;
            }
            set
            {
                Kprq = value;
            }
        }
        /// <summary>
        /// 销方名称
        /// </summary>
        public string xhf_mc
        {
            get
            {
                return Xhf_mc;
            }
            set
            {
                Xhf_mc = value;
            }
        }
        /// <summary>
        /// 销方纳税人识别号
        /// </summary>
        public string xhf_nsrsbh
        {
            get
            {
                return Xhf_nsrsbh;
            }
            set
            {
                Xhf_nsrsbh = value;
            }
        }
        private string Fpdm = "";
        private string Fphm = "";
        private string Ghf_mc = "";
        private string Ghf_nsrsbh = "";
        private string Hjbhsje = "";
        private string Hsbz = "";
        private string Jshjje = "";
        private string Kphjse = "";
        private string Kprq = "";
        private string Xhf_mc = "";
        private string Xhf_nsrsbh = "";
    }
}
