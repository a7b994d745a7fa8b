/*
 * Defines both sides of a call that looks up one invoice by code, number and kind.
 * Model_PaperQuery is the request: the shared envelope strings plus a Model_PaperQuerySJD in sjd
 * that names the invoice. Despite its name, Model_PaperQueryError is the returned shape: it pairs
 * errcode and description with a Model_PaperQueryError_SJD that carries the invoice header, seller
 * and buyer details, status flags and a list of Model_PaperQueryError_Item lines. The classes only
 * hold data; amounts, dates and flags stay as strings and conversion is left to the reader, and
 * the using directive is here for that list.
 */
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// The string properties are field-backed and start as ""; sfrz and sjd are auto-properties
    /// that start as null and must be set before the request is used.
    /// </summary>
    internal class Model_PaperQuery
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
            // Like the four byzd spare fields, tid starts as "" and is not generated here, so a
            // call identifier exists only if the caller assigns one.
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
        public Model_PaperQuerySJD sjd { get; set; }
        private string Czlx = "";
        private string Tid = "";
        private string Byzd1 = "";
        private string Byzd2 = "";
        private string Byzd3 = "";
        private string Byzd4 = "";
        private string Authcode = "";
    }

    /// <summary>
    /// Three field-backed strings that start as ""; nothing ties kpzl to a known kind, so an unset
    /// kpzl stays empty.
    /// </summary>
    internal class Model_PaperQuerySJD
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
        /// 开票种类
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
        private string Fpdm = "";
        private string Fphm = "";
        private string Kpzl = "";
    }
    /// <summary>
    /// sjd has no initializer, so an instance filled with only errcode and description leaves it
    /// null; readers should test sjd for null before reading the invoice fields.
    /// </summary>
    internal class Model_PaperQueryError
    {
        /// <summary>
        /// 错误代码
        /// </summary>
        public string errcode
        {
            // Held as text and not parsed or checked against any list of codes, so compare it as a
            // string.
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
            // Free text kept next to errcode; both start as "", so when they are absent they read
            // as empty, not null.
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
        public Model_PaperQueryError_SJD sjd { get; set; }
        private string Errcode = "";
        private string Description = "";
    }
    /// <summary>
    /// Each string property is field-backed and starts as "", except dybz, zfbz and bszt, which
    /// start as "0"; so an instance whose flags were never filled reads as status "0" rather than
    /// empty.
    /// </summary>
    internal class Model_PaperQueryError_SJD
    {
        /// <summary>
        /// 发票种类 02:专票；026:发票；31:在线发票
        /// </summary>
        public string fpzl
        {
            // Any text is accepted and the kinds listed above are not enforced; the kpzl in
            // Model_PaperQuerySJD is a separate field, and nothing here compares the two.
            get
            {
                return Fpzl;
            }
            set
            {
                Fpzl = value;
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
        /// 票号码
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
        /// 订单号
        /// </summary>
        public string ddh
        {
            get
            {
                return Ddh;
            }
            set
            {
                Ddh = value;
            }
        }
        /// <summary>
        /// 开票日期 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string kprq
        {
            // Held as text; a reader who wants a DateTime parses it with DateTime.ParseExact(kprq,
            // "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), which throws FormatException
            // on the unset value "".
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
        /// 合计不含税金额  分为单位
        /// </summary>
        public string hjbhsje
        {
            // No scaling happens here; a reader showing yuan divides by 100, so "12345" becomes
            // 123.45, and the same applies to kphjse.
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
        /// 合计税额  分为单位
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
        /// 原发票代码 大于或等于原专票的分机号为其余范围红字专票：销售方代码
        /// </summary>
        public string yfpdm
        {
            // An empty yfpdm or yfphm cannot be told apart from one that was never filled, since
            // both read as "".
            get
            {
                return Yfpdm;
            }
            set
            {
                Yfpdm = value;
            }
        }
        /// <summary>
        /// 原发票号码 大于或等于原专票的分机号为其余范围红字专票：序列号
        /// </summary>
        public string yfphm
        {
            get
            {
                return YFphm;
            }
            set
            {
                YFphm = value;
            }
        }
        /// <summary>
        /// 销方纳税号
        /// </summary>
        public string xhf_nsrsbh
        {
            // Seller fields (xhf_*) and buyer fields (ghf_*) are independent strings, and nothing
            // here checks the length or format of the tax numbers.
            get
            {
                return Xhf_nsrsbh;
            }
            set
            {
                Xhf_nsrsbh = value;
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
        /// 销方地址电话
        /// </summary>
        public string xhf_dzdh
        {
            get
            {
                return Xhf_dzdh;
            }
            set
            {
                Xhf_dzdh = value;
            }
        }
        /// <summary>
        /// 销方银行账户
        /// </summary>
        public string xhf_yhzh
        {
            get
            {
                return Xhf_yhzh;
            }
            set
            {
                Xhf_yhzh = value;
            }
        }
        /// <summary>
        /// 购方纳税号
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
        /// 购方手机
        /// </summary>
        public string ghf_sj
        {
            get
            {
                return Ghf_sj;
            }
            set
            {
                Ghf_sj = value;
            }
        }
        /// <summary>
        /// 购方微信或支付宝openid
        /// </summary>
        public string ghf_openid
        {
            get
            {
                return Ghf_openid;
            }
            set
            {
                Ghf_openid = value;
            }
        }
        /// <summary>
        /// 购方地址电话
        /// </summary>
        public string ghf_dzdh
        {
            get
            {
                return Ghf_dzdh;
            }
            set
            {
                Ghf_dzdh = value;
            }
        }
        /// <summary>
        /// 购方银行账户
        /// </summary>
        public string ghf_yhzh
        {
            get
            {
                return Ghf_yhzh;
            }
            set
            {
                Ghf_yhzh = value;
            }
        }
        /// <summary>
        /// 打印状态 0:未打印 1已打印（打印一次就会1）
        /// </summary>
        public string dybz
        {
            // Readers compare the flag as a string, for example dybz == "1"; because it starts as
            // "0", an instance that was never filled reads as not printed.
            get
            {
                return Dybz;
            }
            set
            {
                Dybz = value;
            }
        }
        /// <summary>
        /// 作废状态 0:未作废 1作废
        /// </summary>
        public string zfbz
        {
            // Starts as "0", so a reader that checks zfbz == "1" to skip voided invoices treats an
            // instance that was never filled as not voided.
            get
            {
                return Zfbz;
            }
            set
            {
                Zfbz = value;
            }
        }
        /// <summary>
        /// 报税状态 0:未报税 1报税 2报税HQ
        /// </summary>
        public string bszt
        {
            // The setter accepts any text, so a reader should handle a value outside the three
            // listed rather than assume it is one of "0", "1" or "2".
            get
            {
                return Bszt;
            }
            set
            {
                Bszt = value;
            }
        }
        /// <summary>
        /// 开票员  账套-帐户-开票员
        /// </summary>
        public string kpy
        {
            // kpy, kpyid, sky and fhr are independent strings; setting kpy does not fill fhr, even
            // though the notes describe both the same way.
            get
            {
                return Kpy;
            }
            set
            {
                Kpy = value;
            }
        }
        /// <summary>
        /// 开票员ID
        /// </summary>
        public string kpyid
        {
            get
            {
                return Kpyid;
            }
            set
            {
                Kpyid = value;
            }
        }
        /// <summary>
        /// 收款员 机构里面的收款人，用户登录账套选择的机构
        /// </summary>
        public string sky
        {
            get
            {
                return Sky;
            }
            set
            {
                Sky = value;
            }
        }
        /// <summary>
        /// 发货人 = 账套-帐户-开票员。
        /// </summary>
        public string fhr
        {
            get
            {
                return Fhr;
            }
            set
            {
                Fhr = value;
            }
        }
        /// <summary>
        /// 备注，开具红字译文返回错误原因
        /// </summary>
        public string bz
        {
            get
            {
                return Bz;
            }
            set
            {
                Bz = value;
            }
        }

        /// <summary>
        /// 明细数据(与开票接口返回明细数据格式一致)
        /// </summary>
        public List<Model_PaperQueryError_Item> items { get; set; }

        /// <summary>
        /// items has no backing field and starts as null, so an instance without lines returns null
        /// rather than an empty list; check it for null before iterating.
        /// </summary>
        private string Fpzl = "";
        private string Fpdm = "";
        private string Fphm = "";
        private string Ddh = "";
        private string Kprq = "";
        private string Hjbhsje = "";
        private string Kphjse = "";
        private string Yfpdm = "";
        private string YFphm = "";
        private string Xhf_nsrsbh = "";
        private string Xhf_mc = "";
        private string Xhf_dzdh = "";
        private string Xhf_yhzh = "";
        private string Ghf_nsrsbh = "";
        private string Ghf_mc = "";
        private string Ghf_sj = "";
        private string Ghf_openid = "";
        private string Ghf_dzdh = "";
        private string Ghf_yhzh = "";
        private string Dybz = "0";
        private string Zfbz = "0";
        private string Bszt = "0";
        private string Kpy = "";
        private string Kpyid = "";
        private string Sky = "";
        private string Fhr = "";
        private string Bz = "";
    }
    /// <summary>
    /// Has the same first ten properties as Model_Items but no byzd1 to byzd3 and no taxcode; each
    /// is field-backed and starts as "".
    /// </summary>
    internal class Model_PaperQueryError_Item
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
            // Row type is held as text with no link to any other row, and the setter accepts
            // values beyond the three listed.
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
            // No truncation happens here, so a value longer than the 80 characters noted above is
            // kept whole.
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
            // Text with no sign check; a reader that sums quantities parses each with
            // decimal.Parse, which throws FormatException on "" for an unfilled line.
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
            // Not derived from xmsl and xmdj: xmsl "2" and xmdj "5.00" would suggest "10.00", but
            // the class keeps whatever was filled, so readers should compare the values rather
            // than assume they agree.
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
    }
}
