/*
 * Data shapes with no logic. Model_RedBillInfoSJD2 holds string header values plus a list of
 * Model_RedBillInfoSJD2_Item rows; each row is a set of strings plus a Model_TaxCode member.
 * Model_RedBillInfoError2 wraps errcode, description and a Model_RedBillInfoErrorSJD2. Most
 * strings start as "", but hsbz, sqsm, szlb and xxblx start with fixed non-empty text, so a new
 * header already carries those values and builders override them only when they mean to.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_RedBillInfoSJD2
    {
        private String Fpdm = "";
        public String fpdm
        {
            get { return Fpdm; }
            set { Fpdm = value; }
        }

        private String Fphm = "";
        public String fphm
        {
            get { return Fphm; }
            set { Fphm = value; }
        }

        private String Ghf_mc = "";
        public String ghf_mc
        {
            get { return Ghf_mc; }
            set { Ghf_mc = value; }
        }

        private String Ghf_nsrsbh = "";
        public String ghf_nsrsbh
        {
            get { return Ghf_nsrsbh; }
            set { Ghf_nsrsbh = value; }
        }

        private String Hjbhsje = "";
        public String hjbhsje
        {
            get { return Hjbhsje; }
            set { Hjbhsje = value; }
        }

        private String Hjse = "";
        public String hjse
        {
            get { return Hjse; }
            set { Hjse = value; }
        }

        /// <summary>
        /// Starts as "1" rather than "", so an instance that is never filled in still reports "1"
        /// here, and string.IsNullOrEmpty checks will not show it as unset.
        /// </summary>
        private String Hsbz = "1";
        public String hsbz
        {
            get { return Hsbz; }
            set { Hsbz = value; }
        }

        /// <summary>
        /// items starts null, so callers must create the list before adding rows.
        /// </summary>
        public List<Model_RedBillInfoSJD2_Item> items { get; set; }

        /// <summary>
        /// Defaults to "2"; like hsbz, szlb and xxblx, it has a non-empty starting value.
        /// </summary>
        private String Sqsm = "2";
        public String sqsm
        {
            get { return Sqsm; }
            set { Sqsm = value; }
        }

        private String Szlb = "1";
        public String szlb
        {
            get { return Szlb; }
            set { Szlb = value; }
        }

        private String Tkrq = "";
        public String tkrq
        {
            get { return Tkrq; }
            set { Tkrq = value; }
        }

        private String Xhf_mc = "";
        public String xhf_mc
        {
            get { return Xhf_mc; }
            set { Xhf_mc = value; }
        }

        private String Xhf_nsrsbh = "";
        public String xhf_nsrsbh
        {
            get { return Xhf_nsrsbh; }
            set { Xhf_nsrsbh = value; }
        }

        /// <summary>
        /// Defaults to "0", the last of the four non-empty defaults in this class.
        /// </summary>
        private String Xxblx = "0";
        public String xxblx
        {
            get { return Xxblx; }
            set { Xxblx = value; }
        }

    }

    public class Model_RedBillInfoSJD2_Item
    {
        private String Ggxh = "";
        public String ggxh
        {
            get { return Ggxh; }
            set { Ggxh = value; }
        }

        /// <summary>
        /// Every value in a row is a string, including any numeric one. This class does no
        /// arithmetic, so header values such as hjbhsje and hjse are not recomputed from the rows.
        /// </summary>
        private String Se = "";
        public String se
        {
            get { return Se; }
            set { Se = value; }
        }

        private String Sl = "";
        public String sl
        {
            get { return Sl; }
            set { Sl = value; }
        }

        /// <summary>
        /// taxcode starts null, unlike the string members of the row.
        /// </summary>
        public Model_TaxCode taxcode { get; set; }

        private String Xmdj = "";
        public String xmdj
        {
            get { return Xmdj; }
            set { Xmdj = value; }
        }

        private String Xmdw = "";
        public String xmdw
        {
            get { return Xmdw; }
            set { Xmdw = value; }
        }

        private String Xmje = "";
        public String xmje
        {
            get { return Xmje; }
            set { Xmje = value; }
        }

        private String Xmmc = "";
        public String xmmc
        {
            get { return Xmmc; }
            set { Xmmc = value; }
        }

        private String Xmsl = "";
        public String xmsl
        {
            get { return Xmsl; }
            set { Xmsl = value; }
        }
    }

    class Model_RedBillInfoError2
    {
        private String Errcode = "";
        public String errcode
        {
            get { return Errcode; }
            set { Errcode = value; }
        }

        private String Description = "";
        public String description
        {
            get { return Description; }
            set { Description = value; }
        }

        public Model_RedBillInfoErrorSJD2 sjd { get; set; }
    }
}
