/*
 * Error envelope: Model_EleError pairs errcode and description with a Model_EleError_Data payload
 * of six string fields, each defaulting to "". The payload matches Model_EleCancelError_Data
 * except that it has no invoiceId member.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_EleError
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

        /// <summary>
        /// data starts null, so code must check it before reading its string fields.
        /// </summary>
        public Model_EleError_Data data { get; set; }

    }

    class Model_EleError_Data
    {
        private String Kdorgpdfurl = "";
        public String kdorgpdfurl
        {
            get { return Kdorgpdfurl; }
            set { Kdorgpdfurl = value; }
        }


        private String Serialnum = "";
        public String serialnum
        {
            get { return Serialnum; }
            set { Serialnum = value; }
        }

        private String Snapshoturl = "";
        public String snapshoturl
        {
            get { return Snapshoturl; }
            set { Snapshoturl = value; }
        }

        private String Invoicenum = "";
        public String invoicenum
        {
            get { return Invoicenum; }
            set { Invoicenum = value; }
        }

        private String Pdfurl = "";
        public String pdfurl
        {
            get { return Pdfurl; }
            set { Pdfurl = value; }
        }

        private String Invoicecode = "";
        public String invoicecode
        {
            get { return Invoicecode; }
            set { Invoicecode = value; }
        }
    }
}
