/*
 * Response classes for tax-client replies. Model_Error carries errcode and description, and each
 * derived class adds the payload of one kind of reply: a per-invoice result list, disk info, the
 * current code and number pair, or tax-code short names. Model_CA stands alone as the body for
 * setting the CA. Each string backing field starts as "", so a key missing from the reply leaves
 * an empty string, while the object and list properties stay null.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 税控客户端的应答：错误码与说明
    /// </summary>
    class Model_Error
    {
        private String Errcode = "";
        private String Description = "";
        /// <summary>
        /// Only the public lower-case properties are seen by Newtonsoft; the private upper-case
        /// fields differ from them only in case.
        /// </summary>
        public String errcode { get { return Errcode; } set { Errcode = value; } }
        public String description { get { return Description; } set { Description = value; } }
    }

    /// <summary>
    /// 纸质发票开具的应答：每张发票一条结果
    /// </summary>
    class Model_InvoiceError : Model_Error
    {
        /// <summary>
        /// Null when the reply has no lists key, so check it before iterating.
        /// </summary>
        public Model_lists[] lists { get; set; }
    }

    /// <summary>
    /// 税盘基础信息的应答
    /// </summary>
    class Model_TaxDiskInfo : Model_Error
    {
        public Model_TaxDiskInfoEntry sjd { get; set; }
    }

    /// <summary>
    /// 当前专用发票代码号码的应答
    /// </summary>
    class Model_SpecInfoError : Model_Error
    {
        public Model_SpecInfoSJD sjd { get; set; }
    }

    class Model_SpecInfoSJD
    {
        private String Zyfpdm = "";
        private String Zyfphm = "";
        /// <summary>
        /// The pair carried in the sjd of Model_SpecInfoError; both values are "" until set.
        /// </summary>
        public String zyfpdm { get { return Zyfpdm; } set { Zyfpdm = value; } }
        public String zyfphm { get { return Zyfphm; } set { Zyfphm = value; } }
    }

    /// <summary>
    /// 当前普通发票代码号码的应答
    /// </summary>
    class Model_CommonInfoError : Model_Error
    {
        public Model_CommonInfoSJD sjd { get; set; }
    }

    class Model_CommonInfoSJD
    {
        private String Ptfpdm = "";
        private String Ptfphm = "";
        public String ptfpdm { get { return Ptfpdm; } set { Ptfpdm = value; } }
        public String ptfphm { get { return Ptfphm; } set { Ptfphm = value; } }
    }

    /// <summary>
    /// 税收分类编码简称的应答
    /// </summary>
    internal class Model_ShortTaxCodeError : Model_Error
    {
        /// <summary>
        /// Null when the reply has no ssflbms key.
        /// </summary>
        public List<Model_ShortTaxCode_Items> ssflbms { get; set; }
    }

    /// <summary>
    /// 设置CA的数据段
    /// </summary>
    class Model_CA
    {
        private String Ca = "";
        /// <summary>
        /// When this object is serialized, the single key is ca, and an unset value is written as
        /// "" rather than null.
        /// </summary>
        public String ca { get { return Ca; } set { Ca = value; } }
    }
}
