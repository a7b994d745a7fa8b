/*
 * Holds an envelope of czlx and the sfrz object whose sjd carries a list of
 * Model_ShortTaxCode_Items, each pairing a tax classification code ssflbm with its abbreviation
 * abbr. sjd and its ssflbms list both start as null, so a caller creates both before adding
 * entries. ssflbm starts as "", while abbr, an auto-property, starts as null.
 */
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice
{
    internal class Model_getShortTaxCode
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
        /// <summary>
        /// 数据段
        /// </summary>
        public Model_SJD_ShortTaxCode sjd { get; set; }

        private string Czlx = "";
    }
    internal class Model_SJD_ShortTaxCode
    {
        public List<Model_ShortTaxCode_Items> ssflbms { get; set; }
    }
    internal class Model_ShortTaxCode_Items
    {
        private string Ssflbm = "";

        public string ssflbm
        {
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
        /// 税收分类编码简称
        /// </summary>
        public string abbr { get; set; }
    }
}
