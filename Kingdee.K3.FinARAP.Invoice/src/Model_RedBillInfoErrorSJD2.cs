/*
 * Plain holder of seven string values (fpdm, fphm, fpzl, hzxxbm, sqdh, ztm and ztms), each
 * starting as "". Model_RedBillInfoError2 uses it as its sjd member.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_RedBillInfoErrorSJD2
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

        private String Fpzl = "";

        public String fpzl
        {
            get { return Fpzl; }
            set { Fpzl = value; }
        }

        private String Hzxxbm = "";

        public String hzxxbm
        {
            get { return Hzxxbm; }
            set { Hzxxbm = value; }
        }

        private String Sqdh = "";

        public String sqdh
        {
            get { return Sqdh; }
            set { Sqdh = value; }
        }

        /// <summary>
        /// Because every value here defaults to "", an empty ztm or ztms cannot be told apart from
        /// one that was never set.
        /// </summary>
        private String Ztm = "";

        public String ztm
        {
            get { return Ztm; }
            set { Ztm = value; }
        }

        private String Ztms = "";

        public String ztms
        {
            get { return Ztms; }
            set { Ztms = value; }
        }
    }
}
