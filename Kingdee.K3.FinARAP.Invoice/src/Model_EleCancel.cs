/*
 * Request and reply shapes, all plain properties with no logic. Model_EleCancel carries czlx, tid,
 * the four byzd slots and authcode as strings. It also has an sfrz member of the shared Model_SFRZ
 * type and an sjd member of type Model_EleCancelSJD. Model_EleCancelError wraps errcode and
 * description around a Model_EleCancelError_Data payload of string fields.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_EleCancel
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

        /// <summary>
        /// Nested objects such as sfrz and sjd are auto-properties that start null, so a caller
        /// building a request must create and assign them itself.
        /// </summary>
        public Model_SFRZ sfrz { get; set; }

        private String Authcode = "";
        public String authcode
        {
            get { return Authcode; }
            set { Authcode = value; }
        }

        public Model_EleCancelSJD sjd { get; set; }
    }
    class Model_EleCancelSJD
    {
        private String Fpqqlsh = "";
        public String fpqqlsh
        {
            get { return Fpqqlsh; }
            set { Fpqqlsh = value; }
        }

        /// <summary>
        /// Model_EleSJD holds only fpqqlsh; this type adds new_fpqqlsh. Both default to "", so an
        /// unset value reads as an empty string rather than null.
        /// </summary>
        private String New_fpqqlsh = "";
        public String new_fpqqlsh
        {
            get { return New_fpqqlsh; }
            set { New_fpqqlsh = value; }
        }
    }

    class Model_EleCancelError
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

        public Model_EleCancelError_Data data { get; set; }

    }

    class Model_EleCancelError_Data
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

        /// <summary>
        /// invoiceId appears only in this payload. Model_EleError_Data has the other six fields but
        /// not this one, so the two types are not interchangeable.
        /// </summary>
        private String InvoiceId = "";
        public String invoiceId
        {
            get { return InvoiceId; }
            set { InvoiceId = value; }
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
