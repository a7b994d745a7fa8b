/*
 * Declares request and result types for the hosted invoice service: token and download bodies,
 * check bodies that constructors fill in one call, a certificate-info request with nested args,
 * and records for a successful invoice's totals and for a failed entry. ModInvoiceComparer lets
 * hash-based collections treat two ModInvoice objects as the same invoice when code and number
 * match, whatever their references.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice.Models
{
    /// <summary>
    /// 发票托管授权认证请求
    /// </summary>
    public class ModAuthTokenRequest
    {
        public string clientid { get; set; }
        public string clientsec { get; set; }
    }

    /// <summary>
    /// 发票托管Token请求
    /// </summary>
    public class ModTokenRequest
    {
        public string client_id { get; set; }
        public string signature { get; set; }
        public string timestamp { get; set; }
    }

    /// <summary>
    /// 发票托管不认证下载发票请求
    /// </summary>
    public class ModInvDataNoAuthRequest
    {
        /// <summary>
        /// Same eight fields as ModInvDataAuthRequest; the two classes differ only in type, so the
        /// endpoint a body reaches is set by the operation passed with it, not by its shape.
        /// </summary>
        public string access_token { get; set; }
        public string fphm { get; set; }
        public string fplx { get; set; }
        public string startdate { get; set; }
        public string nsrsbh { get; set; }
        public string fpdm { get; set; }
        public string fpzt { get; set; }
        public string enddate { get; set; }
    }

    /// <summary>
    /// 发票托管认证下载发票请求
    /// </summary>
    public class ModInvDataAuthRequest
    {
        public string access_token { get; set; }
        public string fphm { get; set; }
        public string fplx { get; set; }
        public string startdate { get; set; }
        public string nsrsbh { get; set; }
        public string fpdm { get; set; }
        public string fpzt { get; set; }
        public string enddate { get; set; }
    }

    /// <summary>
    /// 发票查验请求
    /// </summary>
    public class ModCheckRequest
    {
        public ModCheckRequest()
        {
        }

        /// <summary>
        /// Argument order is code, number, date, amount; since all four are strings, swapping two
        /// still compiles.
        /// </summary>
        public ModCheckRequest(string fpdm, string fphm, string kprq, string fpje)
        {
            this.fpdm = fpdm;
            this.fphm = fphm;
            this.kprq = kprq;
            this.fpje = fpje;
        }

        public string fpdm { get; set; }
        public string fphm { get; set; }
        public string kprq { get; set; }
        public string fpje { get; set; }
    }

    /// <summary>
    /// 全电发票查验
    /// </summary>
    public class ModCheckNewRequest
    {

        public ModCheckNewRequest()
        {
        }

        public ModCheckNewRequest(string invoiceCode, string invoiceNo, string invoiceDate, string invoiceMoney, string checkCode, string isCreateUrl)
        {
            this.invoiceCode = invoiceCode;
            this.invoiceNo = invoiceNo;
            this.invoiceDate = invoiceDate;
            this.invoiceMoney = invoiceMoney;
            this.checkCode = checkCode;
            this.isCreateUrl = isCreateUrl;
        }

        public string invoiceCode { get; set; }
        public string invoiceNo { get; set; }
        public string invoiceDate { get; set; }
        public string invoiceMoney { get; set; }
        public string checkCode { get; set; }
        public string isCreateUrl { get; set; }
    }

    /// <summary>
    /// 发票实体
    /// </summary>
    public class ModInvoice
    {
        public string fpdm { get; set; }
        public string fphm { get; set; }

        /// <summary>
        /// The only constructor takes both keys, so every instance starts with code and number
        /// assigned, though either may be null.
        /// </summary>
        public ModInvoice(string sFpdm, string sFphm)
        {
            this.fpdm = sFpdm;
            this.fphm = sFphm;
        }
    }

    /// <summary>
    /// 按发票代码和发票号码比较发票实体是否相同
    /// </summary>
    public class ModInvoiceComparer : IEqualityComparer<ModInvoice>
    {
        public bool Equals(ModInvoice x, ModInvoice y)
        {
            // The same reference, including both being null, counts as equal before any field is
            // read.
            if (Object.ReferenceEquals(x, y))
            {
                return true;
            }

            // One null side, or a different code or number, is unequal; string inequality is
            // ordinal, so "A1" and "a1" differ.
            if (x == null || y == null || x.fpdm != y.fpdm || x.fphm != y.fphm)
            {
                return false;
            }

            return true;
        }

        public int GetHashCode(ModInvoice obj)
        {
            // XOR of the two field hashes keeps equal invoices on the same hash; code "X" with
            // number "Y" and code "Y" with number "X" collide, but Equals still separates them. A
            // null code or number throws here.
            int iFpdmHashCode = obj.fpdm.GetHashCode();
            int iFphmHashCode = obj.fphm.GetHashCode();

            return iFpdmHashCode ^ iFphmHashCode;
        }
    }

    /// <summary>
    /// 解析证书请求
    /// </summary>
    public class ModGetcertinfoRequest
    {
        public string funcname { get; set; }
        public ModGetcertinfoRequestArgs args { get; set; }
    }

    /// <summary>
    /// 解析所有参数请求
    /// </summary>
    public class ModGetcertinfoRequestArgs
    {
        public string cert { get; set; }
        /// <summary>
        /// An int, so it serializes as a JSON number rather than a string like the other fields.
        /// </summary>
        public int certinfono { get; set; }
    }

    /// <summary>
    /// 成功票识，合计金额数，发票代码，发票号码
    /// </summary>
    public class ModTickInfo
    {
        /// <summary>
        /// Argument order is the tax-inclusive total first, then the amount total, then code and
        /// number.
        /// </summary>
        public ModTickInfo(decimal fTaxAmount, decimal fAmount, string fFpdm, string fFphm)
        {
            this.FTaxAmount = fTaxAmount;
            this.FAmount = fAmount;
            this.FFpdm = fFpdm;
            this.FFphm = fFphm;
        }

        /// <summary>
        /// 价税合计
        /// </summary>
        public decimal FTaxAmount { get; set; }

        /// <summary>
        /// 金额合计
        /// </summary>
        public decimal FAmount { get; set; }

        /// <summary>
        /// 发票代码
        /// </summary>
        public string FFpdm { get; set; }

        /// <summary>
        /// 发票号码
        /// </summary>
        public string FFphm { get; set; }
    }

    /// <summary>
    /// 失败记录Array(“FId”:”id”,”FIndex”:”index”,”FReason”:”reason”) 
    /// </summary>
    public class ModEntryFailedInfo
    {
        /// <summary>
        /// All three values, the row index included, are strings; nothing is parsed or checked
        /// here.
        /// </summary>
        public ModEntryFailedInfo(string fId, string fIndex, string fReason)
        {
            this.FId = fId;
            this.FIndex = fIndex;
            this.FReason = fReason;
        }

        /// <summary>
        /// 发票分录ID
        /// </summary>
        public string FId { get; set; }

        /// <summary>
        /// 出错的行
        /// </summary>
        public string FIndex { get; set; }

        /// <summary>
        /// 出错原因
        /// </summary>
        public string FReason { get; set; }
    }
}
