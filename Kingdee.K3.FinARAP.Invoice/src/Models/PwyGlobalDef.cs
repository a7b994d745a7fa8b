/*
 * Defines request-body shapes for the invoice receiving calls. Each class is a set of string
 * properties whose names become the JSON keys when Json.NET serializes them with default settings.
 * Several bodies carry only the two password fields, while others add city, token, date range or
 * invoice code and number filters.
 */
namespace Kingdee.K3.FinARAP.Invoice.Models
{
    // 接收发票接口请求报文
    public class ModRecvInvRequest
    {
        public string city { get; set; }
        public string access_token { get; set; }
        public string caPass { get; set; }
        public string ptPass { get; set; }
        /// <summary>
        /// The filters sit in a nested object, so they serialize as "data": {...} rather than
        /// beside the token and passwords.
        /// </summary>
        public ModRecvInvRequestData data { get; set; }
    }

    public class ModRecvInvRequestData
    {
        public string rq_q { get; set; }
        public string rzzt { get; set; }
        public string fpdm { get; set; }
        public string fpzt { get; set; }
        public string fplx { get; set; }
        public string rq_z { get; set; }
        public string xfsbh { get; set; }
        public string fphm { get; set; }
    }

    // 发票抵扣统计查询请求报文

    public class ModDkQueryRequest
    {
        public string caPass { get; set; }

        public string ptPass { get; set; }

        public string access_token { get; set; }

        public string city { get; set; }

        public string taxbelong { get; set; }

        public string invcode { get; set; }

        public string invnum { get; set; }

        /// <summary>
        /// Start and end dates are plain strings; no format or range check happens here.
        /// </summary>
        public string checkdate_start { get; set; }

        public string checkdate_end { get; set; }

        public string sellertaxcode { get; set; }

        public string checktype { get; set; }
    }

    // 发票验真请求报文
    public class ModFpCheckRequest
    {
        public string fpdm { get; set; }

        public string fphm { get; set; }

        public string kprq { get; set; }

        public string zt { get; set; }

        public string city { get; set; }

        public string access_token { get; set; }

        public string caPass { get; set; }

        public string ptPass { get; set; }
    }

    // 发票验真成功之后请求报文
    public class ModFpCheckConfirmRequest
    {
        public string city { get; set; }
        public string caPass { get; set; }
        public string ptPass { get; set; }
    }

    // 导出查询统计请求报文
    public class ModTaxQrGyCxRequest
    {
        public string caPass { get; set; }
        public string ptPass { get; set; }
    }


    // 成功或失败之后的回退请求报文
    public class ModRollBackRequest
    {
        public string caPass { get; set; }
        public string ptPass { get; set; }
    }

    // 发票查询请求报文
    public class ModInvQueryRequest
    {
        public string caPass { get; set; }
        public string ptPass { get; set; }
        public string invoice_code { get; set; }
        public string invoice_num { get; set; }
    }
}
