/*
 * Defines a search request with a smaller envelope than its siblings: czlx, the sfrz object and a
 * Model_RedBillSearchSJD holding the criteria, with no tid, byzd fields or authcode.
 */
namespace Kingdee.K3.FinARAP.Invoice
{
    internal class Model_RedBillSearch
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
        /// 税方认证
        /// </summary>
        public Model_SFRZ sfrz { get; set; }
        public Model_RedBillSearchSJD sjd { get; set; }
        private string Czlx = "";
    }
    /// <summary>
    /// Each criterion, including pageno and pagesize, is an auto-property string that starts as
    /// null, so an unset value reads as null rather than "".
    /// </summary>
    internal class Model_RedBillSearchSJD
    {
        public string kjf_jh { get; set; }
        public string kjf_nsrsbh { get; set; }
        public string kjf_sbbh { get; set; }
        public string qstkrq { get; set; }
        public string jstkrq { get; set; }
        public string xhf_nsrsbh { get; set; }
        public string ghf_nsrsbh { get; set; }
        public string xxbbh { get; set; }
        public string xzfw { get; set; }
        public string yqzt { get; set; }
        public string pageno { get; set; }
        public string pagesize { get; set; }
    }
}
