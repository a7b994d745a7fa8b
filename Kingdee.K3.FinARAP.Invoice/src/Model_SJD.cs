/*
 * Request bodies for issuing invoices: Model_SJD for paper invoices and Model_SJD_NEW for
 * electronic ones. Each is a flat set of string properties plus an items list of Model_Items.
 * Every string starts as "", so properties the caller never sets still appear with empty values
 * when serialized. Amounts, flags and type codes are all strings, so their number format and code
 * values are set entirely by the code that fills these objects.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 纸质发票开具的数据段：购销方、合计金额、开票人与明细（字段名即报文的键）
    /// </summary>
    class Model_SJD
    {
        /// <summary>
        /// Private upper-case backing fields are not serialized by Newtonsoft by default; only the
        /// lower-case public properties below produce keys, which keeps the keys lower case.
        /// </summary>
        private String Bz = "";
        private String Ddh = "";
        private String Fhr = "";
        private String Ghf_dzdh = "";
        private String Ghf_mc = "";
        private String Ghf_nsrsbh = "";
        private String Ghf_openid = "";
        private String Ghf_sj = "";
        private String Ghf_yhzh = "";
        private String Hjbhsje = "";
        private String Hsbz = "";
        private String Jshjje = "";
        private String Kphjse = "";
        private String Kplx = "";
        private String Kpy = "";
        private String Kpzl = "";
        private String Sky = "";
        private String Xhf_dzdh = "";
        private String Xhf_mc = "";
        private String Xhf_nsrsbh = "";
        private String Xhf_yhzh = "";
        private String Yfpdm = "";
        private String Yfphm = "";
        private String Ylbz = "";
        public String bz { get { return Bz; } set { Bz = value; } }                         //备注
        public String ddh { get { return Ddh; } set { Ddh = value; } }                      //订单号
        public String fhr { get { return Fhr; } set { Fhr = value; } }                      //复核人
        public String ghf_dzdh { get { return Ghf_dzdh; } set { Ghf_dzdh = value; } }       //购方地址电话
        public String ghf_mc { get { return Ghf_mc; } set { Ghf_mc = value; } }             //购方名称
        public String ghf_nsrsbh { get { return Ghf_nsrsbh; } set { Ghf_nsrsbh = value; } } //购方识别号
        public String ghf_openid { get { return Ghf_openid; } set { Ghf_openid = value; } }
        public String ghf_sj { get { return Ghf_sj; } set { Ghf_sj = value; } }             //购方手机
        public String ghf_yhzh { get { return Ghf_yhzh; } set { Ghf_yhzh = value; } }       //购方银行账号
        /// <summary>
        /// These totals are plain text and are not derived from items here, so the caller must keep
        /// them consistent with the detail lines.
        /// </summary>
        public String hjbhsje { get { return Hjbhsje; } set { Hjbhsje = value; } }          //合计不含税金额
        public String hsbz { get { return Hsbz; } set { Hsbz = value; } }                   //金额是否含税
        public String jshjje { get { return Jshjje; } set { Jshjje = value; } }             //价税合计
        public String kphjse { get { return Kphjse; } set { Kphjse = value; } }             //合计税额
        public String kplx { get { return Kplx; } set { Kplx = value; } }                   //0蓝字 1红字
        public String kpy { get { return Kpy; } set { Kpy = value; } }                      //开票人
        public String kpzl { get { return Kpzl; } set { Kpzl = value; } }                   //发票种类
        public String sky { get { return Sky; } set { Sky = value; } }                      //收款人
        public String xhf_dzdh { get { return Xhf_dzdh; } set { Xhf_dzdh = value; } }       //销方地址电话
        public String xhf_mc { get { return Xhf_mc; } set { Xhf_mc = value; } }             //销方名称
        public String xhf_nsrsbh { get { return Xhf_nsrsbh; } set { Xhf_nsrsbh = value; } } //销方识别号
        public String xhf_yhzh { get { return Xhf_yhzh; } set { Xhf_yhzh = value; } }       //销方银行账号
        public String yfpdm { get { return Yfpdm; } set { Yfpdm = value; } }                //原发票代码
        public String yfphm { get { return Yfphm; } set { Yfphm = value; } }                //原发票号码
        public String ylbz { get { return Ylbz; } set { Ylbz = value; } }                   //预留标志
        /// <summary>
        /// There is no initializer, so items is null until a list is assigned. With default
        /// settings, null is written as null and an empty list as [].
        /// </summary>
        public List<Model_Items> items { get; set; }
    }

    /// <summary>
    /// 电子发票（数电）开具的数据段：无原发票代码号码，另有操作代码、邮箱、清单与特殊冲红标志
    /// </summary>
    class Model_SJD_NEW
    {
        /// <summary>
        /// The same backing-field pattern as Model_SJD: the fields start as "" and only the public
        /// properties become keys.
        /// </summary>
        private String Bz = "";
        private String Czdm = "";
        private String Ddh = "";
        private String Fhr = "";
        private String Ghf_dzdh = "";
        private String Ghf_email = "";
        private String Ghf_mc = "";
        private String Ghf_nsrsbh = "";
        private String Ghf_openid = "";
        private String Ghf_sj = "";
        private String Ghf_yhzh = "";
        private String Hjbhsje = "";
        private String Hsbz = "";
        private String Jshjje = "";
        private String Kphjse = "";
        private String Kplx = "";
        private String Kpy = "";
        private String Kpzl = "";
        private String Qdbz = "";
        private String Sky = "";
        private String Tschbz = "";
        private String Xhf_dzdh = "";
        private String Xhf_mc = "";
        private String Xhf_nsrsbh = "";
        private String Xhf_yhzh = "";
        private String Ylbz = "";
        public String bz { get { return Bz; } set { Bz = value; } }
        public String czdm { get { return Czdm; } set { Czdm = value; } }                   //10开票 20代开
        public String ddh { get { return Ddh; } set { Ddh = value; } }
        public String fhr { get { return Fhr; } set { Fhr = value; } }
        public String ghf_dzdh { get { return Ghf_dzdh; } set { Ghf_dzdh = value; } }
        public String ghf_email { get { return Ghf_email; } set { Ghf_email = value; } }    //购方邮箱
        public String ghf_mc { get { return Ghf_mc; } set { Ghf_mc = value; } }
        public String ghf_nsrsbh { get { return Ghf_nsrsbh; } set { Ghf_nsrsbh = value; } }
        public String ghf_openid { get { return Ghf_openid; } set { Ghf_openid = value; } }
        public String ghf_sj { get { return Ghf_sj; } set { Ghf_sj = value; } }
        public String ghf_yhzh { get { return Ghf_yhzh; } set { Ghf_yhzh = value; } }
        public String hjbhsje { get { return Hjbhsje; } set { Hjbhsje = value; } }
        public String hsbz { get { return Hsbz; } set { Hsbz = value; } }
        public String jshjje { get { return Jshjje; } set { Jshjje = value; } }
        public String kphjse { get { return Kphjse; } set { Kphjse = value; } }
        public String kplx { get { return Kplx; } set { Kplx = value; } }
        public String kpy { get { return Kpy; } set { Kpy = value; } }
        public String kpzl { get { return Kpzl; } set { Kpzl = value; } }
        public String qdbz { get { return Qdbz; } set { Qdbz = value; } }                   //0非清单 1清单
        public String sky { get { return Sky; } set { Sky = value; } }
        public String tschbz { get { return Tschbz; } set { Tschbz = value; } }             //特殊冲红标志
        public String xhf_dzdh { get { return Xhf_dzdh; } set { Xhf_dzdh = value; } }
        public String xhf_mc { get { return Xhf_mc; } set { Xhf_mc = value; } }
        public String xhf_nsrsbh { get { return Xhf_nsrsbh; } set { Xhf_nsrsbh = value; } }
        public String xhf_yhzh { get { return Xhf_yhzh; } set { Xhf_yhzh = value; } }
        public String ylbz { get { return Ylbz; } set { Ylbz = value; } }
        /// <summary>
        /// Like Model_SJD.items, this has no default and is null until assigned.
        /// </summary>
        public List<Model_Items> items { get; set; }
    }
}
