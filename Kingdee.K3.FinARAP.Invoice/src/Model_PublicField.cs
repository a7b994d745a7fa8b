/*
 * Holds the member set shared by several request types in this namespace: czlx, tid and byzd1 to
 * byzd4 as strings starting as "", plus an sfrz of type Model_SFRZ that starts null. It has no sjd
 * or authcode, and no type here inherits from it.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_PublicField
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
    }
}
