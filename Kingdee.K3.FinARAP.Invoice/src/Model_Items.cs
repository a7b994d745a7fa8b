/*
 * Describes invoice line data in three classes, and the using directive is here for the Boolean
 * type of FIsRebate. Model_Items is one invoice line: quantity, price, amount, rate and tax are
 * all strings, and a taxcode child of type Model_TaxCode carries the tax classification.
 * Model_ItemsTag is a separate per-line record that adds row type, tax code, rebate flag, source
 * and unit IDs and price decimals. Model_lists pairs an errcode and description with one invoice's
 * date, code, number and totals. None of these classes converts or validates, so number
 * formatting, sign rules and truncation fall to the code that fills them.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// Each string property here is backed by a private field that starts as "", so a new item
    /// reads as empty strings; only taxcode starts as null.
    /// </summary>
    internal class Model_Items
    {
        /// <summary>
        /// 说明 设备：需要；用车：非需要
        /// </summary>
        public string sm
        {
            get
            {
                return Sm;
            }
            set
            {
                Sm = value;
            }
        }
        /// <summary>
        /// 项目类型 0：正常项目；1：折扣项目；2：被折扣项目。
        /// </summary>
        public string xmlx
        {
            get
            {
                return Xmlx;
            }
            set
            {
                Xmlx = value;
            }
        }
        /// <summary>
        /// 货物或应税劳务、服务名称 需截取80位
        /// </summary>
        public string xmmc
        {
            // The setter does not shorten the value, so the 80-character cut noted above must be
            // made by the caller before assignment; the same holds for xmdw (22) and ggxh (40).
            get
            {
                return Xmmc;
            }
            set
            {
                Xmmc = value;
            }
        }
        /// <summary>
        /// 单位 设备：需要；用车：非需要
        /// 需截取22位
        /// </summary>
        public string xmdw
        {
            get
            {
                return Xmdw;
            }
            set
            {
                Xmdw = value;
            }
        }
        /// <summary>
        /// 规格型号 设备：需要；用车：非需要
        /// 需截取40位
        /// </summary>
        public string ggxh
        {
            get
            {
                return Ggxh;
            }
            set
            {
                Ggxh = value;
            }
        }
        /// <summary>
        /// 数量 数量不能有负数，如退货时数量传正数，用辅数量；发票为负数时数量传负数，用辅数量；发票为负数时开票金额传负数，用基本数量
        /// </summary>
        public string xmsl
        {
            // Stored as text with no sign check, so a negative quantity is kept unless the caller
            // applies the sign rule above itself.
            get
            {
                return Xmsl;
            }
            set
            {
                Xmsl = value;
            }
        }
        /// <summary>
        /// 单价
        /// </summary>
        public string xmdj
        {
            get
            {
                return Xmdj;
            }
            set
            {
                Xmdj = value;
            }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public string xmje
        {
            get
            {
                return Xmje;
            }
            set
            {
                Xmje = value;
            }
        }
        /// <summary>
        /// 税率
        /// </summary>
        public string sl
        {
            // Amount, rate and tax are separate strings and nothing here recomputes se from xmje
            // and sl, so a caller that changes one must update the others to keep them consistent.
            get
            {
                return Sl;
            }
            set
            {
                Sl = value;
            }
        }
        /// <summary>
        /// 税额
        /// </summary>
        public string se
        {
            get
            {
                return Se;
            }
            set
            {
                Se = value;
            }
        }
        /// <summary>
        /// 車票号码
        /// </summary>
        public string byzd1
        {
            // Unlike the spare byzd slots on the request envelopes, byzd1 to byzd3 on a line carry
            // the specific values named in their notes, still as plain strings with no format
            // check.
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
        /// 车票时间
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
        /// 工号/姓名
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
        /// Has no initializer, so taxcode is null on a new item, and setting item.taxcode.ssflbm
        /// before assigning a Model_TaxCode throws NullReferenceException.
        /// </summary>
        public Model_TaxCode taxcode
        {
            get;
            set;
        }
        private string Sm = "";
        private string Xmlx = "";
        private string Xmmc = "";
        private string Xmdw = "";
        private string Ggxh = "";
        private string Xmsl = "";
        private string Xmdj = "";
        private string Xmje = "";
        private string Sl = "";
        private string Se = "";
        private string Byzd1 = "";
        private string Byzd2 = "";
        private string Byzd3 = "";
    }
    /// <summary>
    /// 商品税编
    /// </summary>
    public class Model_TaxCode
    {
        /// <summary>
        /// "bmbb_version_no": "<编码表版本号>",// 编码表版本号
        /// </summary>
        public string bmbb
        {
            // Model_TaxCode is public, while Model_Items, which references it, is internal; like
            // Model_Items it only stores strings, each starting as "" through its backing field.
            get
            {
                return Bmbb;
            }
            set
            {
                Bmbb = value;
            }
        }
        /// <summary>
        /// 空
        /// </summary>
        public string kce
        {
            get
            {
                return Kce;
            }
            set
            {
                Kce = value;
            }
        }
        /// <summary>
        /// 零税率标识 0：非零税率 1:免税 2:不征收 3:普通零税率 4:先征后退 5:先征后返 6:即征即退
        /// </summary>
        public string lslbs
        {
            // Any string is accepted; values outside the codes listed above are not rejected here.
            get
            {
                return Lslbs;
            }
            set
            {
                Lslbs = value;
            }
        }
        /// <summary>
        /// "qyzbm_edit": "",// 企业自编码
        /// </summary>
        public string qyzbm
        {
            get
            {
                return Qyzbm;
            }
            set
            {
                Qyzbm = value;
            }
        }
        /// <summary>
        /// 商品和服务税收分类编码
        /// ***********************
        /// 适用免抵退税服务的,开票时需上传免税服务的商品和服务税收分类编码如果传的编码编码错误,开票时会报错
        /// </summary>
        public string ssflbm
        {
            // Kept exactly as given; this class does no lookup or format check on the code.
            get
            {
                return Ssflbm;
            }
            set
            {
                Ssflbm = value;
            }
        }
        /// <summary>
        /// 增值税特殊管理
        /// </summary>
        public string ssyhzc
        {
            get
            {
                return Ssyhzc;
            }
            set
            {
                Ssyhzc = value;
            }
        }
        /// <summary>
        /// 增值税特殊管理内容
        /// </summary>
        public string ssyhzcnr
        {
            get
            {
                return Ssyhzcnr;
            }
            set
            {
                Ssyhzcnr = value;
            }
        }
        /// <summary>
        /// All seven backing fields start as "", so a new instance yields empty strings rather than
        /// null.
        /// </summary>
        private string Bmbb = "";
        private string Kce = "";
        private string Lslbs = "";
        private string Qyzbm = "";
        private string Ssflbm = "";
        private string Ssyhzc = "";
        private string Ssyhzcnr = "";
    }
    /// <summary>
    /// Mixes two kinds of property: field-backed strings that start with a value, and
    /// auto-properties (FIsRebate, FNote, FItemIDs, FDetailIDs, FUnitIDs, FPriceDecimal) that start
    /// at the type default, false or null.
    /// </summary>
    internal class Model_ItemsTag
    {
        /// <summary>
        /// 发票行性质  0：正常 1：折扣 2：被折扣
        /// </summary>
        public string FInvRowType
        {
            // Not linked to FShortCode: setting this to "1" leaves FShortCode at whatever it held,
            // so the caller must set FShortCode to "0" for that case itself.
            get
            {
                return strInvRowType;
            }
            set
            {
                strInvRowType = value;
            }
        }
        /// <summary>
        /// 发票行商品税编
        /// </summary>
        public string FTaxCode
        {
            get
            {
                return strTaxCode;
            }
            set
            {
                strTaxCode = value;
            }
        }
        /// <summary>
        /// 是否免抵退发票行
        /// </summary>
        public Boolean FIsRebate
        {
            // A bool auto-property that stays false until set, so a line is not marked as rebate
            // unless a caller does so.
            get;
            set;
        }
        /// <summary>
        /// 折扣折让额的项目序号（发票行性质=1则该值=“0”）
        /// </summary>
        public string FShortCode
        {
            get
            {
                return sShortCode;
            }
            set
            {
                sShortCode = value;
            }
        }
        /// <summary>
        /// 发票行数量，可以为负数
        /// </summary>
        public string FDisQuantity
        {
            // Quantity, prices and amounts in this class are unparsed strings; a caller must parse
            // them before computing, and decimal.Parse rejects the unset value "" with
            // FormatException.
            get
            {
                return sDisQuantity;
            }
            set
            {
                sDisQuantity = value;
            }
        }
        /// <summary>
        /// 发票行单价，可以为负数
        /// </summary>
        public string FDisAuxPrice
        {
            get
            {
                return sDisAuxPrice;
            }
            set
            {
                sDisAuxPrice = value;
            }
        }
        /// <summary>
        /// 原币单价
        /// </summary>
        public string FPrice
        {
            get
            {
                return sPrice;
            }
            set
            {
                sPrice = value;
            }
        }
        /// <summary>
        /// 辅币单价
        /// </summary>
        public string FAuxPrice
        {
            get
            {
                return sAuxPrice;
            }
            set
            {
                sAuxPrice = value;
            }
        }
        /// <summary>
        /// 价税合计原币
        /// </summary>
        public string FAmountIncludeTax
        {
            // The tax-inclusive total is stored separately from FAmount, and neither is computed
            // from price and quantity here, so a caller that changes FDisQuantity or FPrice must
            // recompute both itself.
            get
            {
                return sAmountIncludeTax;
            }
            set
            {
                sAmountIncludeTax = value;
            }
        }
        /// <summary>
        /// 发票行金额，可以为负数
        /// </summary>
        public string FAmount
        {
            get
            {
                return sAmount;
            }
            set
            {
                sAmount = value;
            }
        }
        /// <summary>
        /// 发票行商品或服务名称
        /// </summary>
        public string FItemName
        {
            get
            {
                return sItemName;
            }
            set
            {
                sItemName = value;
            }
        }
        /// <summary>
        /// 发票行商品编号
        /// </summary>
        public string FMaterialID
        {
            get
            {
                return sMaterialID;
            }
            set
            {
                sMaterialID = value;
            }
        }
        /// <summary>
        /// 税收优惠政策
        /// </summary>
        public string FTaxCodePolicy
        {
            get
            {
                return sTaxCodePolicy;
            }
            set
            {
                sTaxCodePolicy = value;
            }
        }
        /// <summary>
        /// 白条
        /// </summary>
        public string FNote
        {
            // From here on the properties are auto-properties with no initializer, so unlike the
            // field-backed ones above they read as null until set; string concatenation tolerates
            // that, but calls such as FNote.Length throw.
            get;
            set;
        }
        /// <summary>
        /// 分录源头内码
        /// </summary>
        public string FItemIDs
        {
            get;
            set;
        }
        /// <summary>
        /// 发票分录NOTE传递到出票红字表
        /// </summary>
        public string FDetailIDs
        {
            get;
            set;
        }
        /// <summary>
        /// 发票分录辅单位内码
        /// </summary>
        public string FUnitIDs
        {
            get;
            set;
        }
        /// <summary>
        /// 发票金额小数位
        /// </summary>
        public string FPriceDecimal
        {
            // Decimal places are held as text, so a caller parses this to an int before rounding
            // with it; for example, "2" leads to Math.Round(value, 2).
            get;
            set;
        }
        /// <summary>
        /// strInvRowType and sShortCode start as "0" rather than "", so a new tag reads as row type
        /// "0" with short code "0"; the other fields start empty.
        /// </summary>
        private string strInvRowType = "0";
        private string strTaxCode = "";
        private string sShortCode = "0";
        private string sDisQuantity = "";
        private string sDisAuxPrice = "";
        private string sPrice = "";
        private string sAuxPrice = "";
        private string sAmountIncludeTax = "";
        private string sAmount = "";
        private string sItemName = "";
        private string sMaterialID = "";
        private string sTaxCodePolicy = "";
    }
    /// <summary>
    /// Each property is a field-backed string starting as "", so a row whose fields were never
    /// filled still returns empty strings, and totals such as hjbhsje stay as text with no check
    /// against one another.
    /// </summary>
    internal class Model_lists
    {
        /// <summary>
        /// errcode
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
        /// description
        /// </summary>
        public string description
        {
            // Held next to errcode in the same row, so one row can carry an error and invoice
            // fields together; setting one does not clear the other.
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
        /// 开票日期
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
        /// 合计金额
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
        /// 合计价税
        /// </summary>
        public string jshjje
        {
            // Stored as given and not derived from hjbhsje plus kphjse, so this class does not
            // detect a mismatch among the three.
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
        /// 清单标识
        /// </summary>
        public string qdbz
        {
            get
            {
                return Qdbz;
            }
            set
            {
                Qdbz = value;
            }
        }
        private string Errcode = "";
        private string Description = "";
        private string Kprq = "";
        private string Fpdm = "";
        private string Fphm = "";
        private string Hjbhsje = "";
        private string Kphjse = "";
        private string Jshjje = "";
        private string Qdbz = "";
    }
}
