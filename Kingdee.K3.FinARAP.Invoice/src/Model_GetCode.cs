/*
 * Request shape with no logic. It has the same czlx, tid, byzd1 to byzd4, sfrz and authcode
 * members found in the other request types, plus wndtitle.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_GetCode
    {
        private String Wndtitle = "";
        public String wndtitle
        {
            get { return Wndtitle; }
            set { Wndtitle = value; }
        }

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
        /// In the other request types sjd is a nested object; here it is a plain string defaulting
        /// to "". Whatever is put in it must already be in final text form.
        /// </summary>
        private String Sjd = "";
        public String sjd
        {
            get { return Sjd; }
            set { Sjd = value; }
        }

        private String Authcode = "";
        public String authcode
        {
            get { return Authcode; }
            set { Authcode = value; }
        }

    }
}
