/*
 * Holds client_id, timestamp and signature as strings, each starting as "". Several request types
 * here carry one as their sfrz member, and nothing in this class computes or checks the signature.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_SFRZ
    {
        private String Client_id = "";
        public String client_id
        {
            get { return Client_id; }
            set { Client_id = value; }
        }

        private String Timestamp = "";
        public String timestamp
        {
            get { return Timestamp; }
            set { Timestamp = value; }
        }

        private String Signature = "";
        public String signature
        {
            get { return Signature; }
            set { Signature = value; }
        }
    }
}
