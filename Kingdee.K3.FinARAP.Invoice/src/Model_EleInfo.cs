/*
 * Request and result shapes with no logic. Model_EleInfoRequest has the same string members as
 * Model_EleCancel (czlx, tid, byzd1 to byzd4, authcode) plus sfrz, but its sjd is a Model_EleSJD
 * holding a single fpqqlsh. Two result envelopes follow: Model_EleInfoResult holds a Model_Invoice
 * and Model_EleInfoResultNew holds a Model_Invoice_New, and both have identical errcode and
 * description members. Model_Invoice is a flat set of string properties, each defaulting to "",
 * plus a list of Model_eleItem rows.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_EleInfoRequest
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
        /// sfrz and sjd have no default object, unlike the string members. A request built without
        /// assigning them carries null in both places.
        /// </summary>
        public Model_SFRZ sfrz { get; set; }

        public Model_EleSJD sjd { get; set; }

        private String Authcode = "";
        public String authcode
        {
            get { return Authcode; }
            set { Authcode = value; }
        }
    }

    class Model_EleSJD
    {
        private String Fpqqlsh = "";
        public String fpqqlsh
        {
            get { return Fpqqlsh; }
            set { Fpqqlsh = value; }
        }
    }

    /// <summary>
    /// 读取电票
    /// </summary>
    class Model_EleInfoResult
    {
        /// <summary>
        /// errcode and description start as "". An empty errcode therefore looks the same as one
        /// that was never set, and code testing it cannot tell the two apart.
        /// </summary>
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
        /// invoice starts null and stays null unless something assigns it.
        /// </summary>
        public Model_Invoice invoice { get; set; }

    }

    /// <summary>
    /// 添加查验二维码和开票二维码(百旺的新接口)
    /// </summary>
    class Model_EleInfoResultNew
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
        /// This member's type is the only difference from Model_EleInfoResult. Code choosing
        /// between the two envelopes is choosing which invoice shape it will read.
        /// </summary>
        public Model_Invoice_New invoice { get; set; }
    }

    class Model_Invoice
    {
        /// <summary>
        /// Every member of Model_Invoice is a string with a "" default, including any numeric or
        /// date values. Nothing here parses or checks their format, so conversion is left to the
        /// reader.
        /// </summary>
        private String Kplx = "";
        public String kplx
        {
            get { return Kplx; }
            set { Kplx = value; }
        }

        private String Kphjse = "";
        public String kphjse
        {
            get { return Kphjse; }
            set { Kphjse = value; }
        }

        private String Pdf_url = "";
        public String pdf_url
        {
            get { return Pdf_url; }
            set { Pdf_url = value; }
        }

        private String Fpzl = "";
        public String fpzl
        {
            get { return Fpzl; }
            set { Fpzl = value; }
        }

        private String Xhf_dzdh = "";
        public String xhf_dzdh
        {
            get { return Xhf_dzdh; }
            set { Xhf_dzdh = value; }
        }

        private String Fpqqlsh = "";
        public String fpqqlsh
        {
            get { return Fpqqlsh; }
            set { Fpqqlsh = value; }
        }

        private String Yfphm = "";
        public String yfphm
        {
            get { return Yfphm; }
            set { Yfphm = value; }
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

        private String Yfpdm = "";
        public String yfpdm
        {
            get { return Yfpdm; }
            set { Yfpdm = value; }
        }

        private String Kprq = "";
        public String kprq
        {
            get { return Kprq; }
            set { Kprq = value; }
        }

        private String Bz = "";
        public String bz
        {
            get { return Bz; }
            set { Bz = value; }
        }

        private String Hjbhsje = "";
        public String hjbhsje
        {
            get { return Hjbhsje; }
            set { Hjbhsje = value; }
        }

        private String Ghf_mc = "";
        public String ghf_mc
        {
            get { return Ghf_mc; }
            set { Ghf_mc = value; }
        }

        private String Ghf_sj = "";
        public String ghf_sj
        {
            get { return Ghf_sj; }
            set { Ghf_sj = value; }
        }

        private String Sky = "";
        public String sky
        {
            get { return Sky; }
            set { Sky = value; }
        }

        private String Jshjje = "";
        public String jshjje
        {
            get { return Jshjje; }
            set { Jshjje = value; }
        }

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

        private String Ghf_nsrsbh = "";
        public String ghf_nsrsbh
        {
            get { return Ghf_nsrsbh; }
            set { Ghf_nsrsbh = value; }
        }

        private String Ddh = "";
        public String ddh
        {
            get { return Ddh; }
            set { Ddh = value; }
        }

        private String Ghf_dzdh = "";
        public String ghf_dzdh
        {
            get { return Ghf_dzdh; }
            set { Ghf_dzdh = value; }
        }

        private String Xhf_yhzh = "";
        public String xhf_yhzh
        {
            get { return Xhf_yhzh; }
            set { Xhf_yhzh = value; }
        }

        private String Fhr = "";
        public String fhr
        {
            get { return Fhr; }
            set { Fhr = value; }
        }

        private String Kabao_url = "";
        public String kabao_url
        {
            get { return Kabao_url; }
            set { Kabao_url = value; }
        }

        private String Kpy = "";
        public String kpy
        {
            get { return Kpy; }
            set { Kpy = value; }
        }

        private String Ghf_yhzh = "";
        public String ghf_yhzh
        {
            get { return Ghf_yhzh; }
            set { Ghf_yhzh = value; }
        }

        private String Fwm = "";
        public String fwm
        {
            get { return Fwm; }
            set { Fwm = value; }
        }

        private String Checkcode = "";
        public String checkcode
        {
            get { return Checkcode; }
            set { Checkcode = value; }
        }

        /// <summary>
        /// Held as a string, not a bool. Compare it as text; bool.Parse accepts only "True" or
        /// "False" text and throws FormatException on anything else.
        /// </summary>
        private String Zfbz = "";
        public String zfbz//0false,1true
        {
            get { return Zfbz; }
            set { Zfbz = value; }
        }

        /// <summary>
        /// items has no initializer and is null on a new instance, so loops over it need a null
        /// check. It is the only collection in Model_Invoice.
        /// </summary>
        public List<Model_eleItem> items { get; set; }
    }
}
