/*
 * Two request and reply pairs, plain data only. Model_PaperRollSet sends czlx, sfrz and a
 * Model_PaperRollSetSJD object, while Model_PaperRollQuery sends czlx, sfrz and sjd as a bare
 * string. Both replies carry errcode and description, and the query reply also carries a list of
 * Model_PaperRollQueryInfo.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_PaperRollSet
    {
        private String Czlx = "";
        public String czlx
        {
            get { return Czlx; }
            set { Czlx = value; }
        }
        public Model_SFRZ sfrz { get; set; }
        public Model_PaperRollSetSJD sjd { get; set; }
    }
    public class Model_PaperRollSetSJD
    {
        /// <summary>
        /// Auto-properties without initializers, so these read as null until set, unlike czlx,
        /// which starts as "".
        /// </summary>
        public String fpdm { get; set; }
        public String fphm { get; set; }
        public String kpzl { get; set; }
    }
    class Model_PaperRollSetError
    {
        public String errcode { get; set; }
        public String description { get; set; }
    }

    class Model_PaperRollQuery
    {
        private String Czlx = "";
        public String czlx
        {
            get { return Czlx; }
            set { Czlx = value; }
        }
        public Model_SFRZ sfrz { get; set; }
        public String sjd { get; set; }
    }

    class Model_PaperRollQueryError
    {
        public String errcode { get; set; }
        public String description { get; set; }
        /// <summary>
        /// Nothing here creates the list, so lists stays null unless assigned; check it before
        /// iterating.
        /// </summary>
        public List<Model_PaperRollQueryInfo> lists { get; set; }
    }
    public class Model_PaperRollQueryInfo
    {
        public String fpdm { get; set; }
        public String fphm { get; set; }
        public String fpzl { get; set; }
        public String lgrq { get; set; }
        public String fpjh { get; set; }
        public String lgzs { get; set; }
        public String syfs { get; set; }
    }
}
