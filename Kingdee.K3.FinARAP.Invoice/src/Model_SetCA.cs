/*
 * Request shape with no logic. It matches Model_EleCancel and Model_EleInfoRequest member for
 * member, except that its sjd is a Model_CA.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_SetCA
    {
        private String Czlx = "";
        public String czlx
        {
            get { return Czlx; }
            set { Czlx = value; }
        }

        private String Tid = "";
        public String tid
        {
            get { return Tid; }
            set { Tid = value; }
        }

        private String Byzd1 = "";
        public String byzd1
        {
            get { return Byzd1; }
            set { Byzd1 = value; }
        }

        private String Byzd2 = "";
        public String byzd2
        {
            get { return Byzd2; }
            set { Byzd2 = value; }
        }

        private String Byzd3 = "";
        public String byzd3
        {
            get { return Byzd3; }
            set { Byzd3 = value; }
        }

        private String Byzd4 = "";
        public String byzd4
        {
            get { return Byzd4; }
            set { Byzd4 = value; }
        }

        public Model_SFRZ sfrz { get; set; }

        /// <summary>
        /// sjd and sfrz are auto-properties that start null, while every string member starts as
        /// "". A request built without assigning them carries null in both.
        /// </summary>
        public Model_CA sjd { get; set; }

        private String Authcode = "";
        public String authcode
        {
            get { return Authcode; }
            set { Authcode = value; }
        }
    }
}
