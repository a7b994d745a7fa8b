/*
 * Two shapes for the same kind of record. Model_TaxTypeCode keeps id, keywords, name, note,
 * specialpolicy, taxrate and version as bare public fields that start null. Model_Nodes holds
 * those seven as properties starting as "" and adds abbr. Model_ErrCode wraps errcode and
 * description around a list of Model_Nodes.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_TaxTypeCode
    {
        /// <summary>
        /// Public fields, not properties, with no initializers. Reflection that lists only
        /// properties will not see them, and an unset one reads as null.
        /// </summary>
        public String id;
        public String keywords;
        public String name;
        public String note;
        public String specialpolicy;
        public String taxrate;
        public String version;
    }


    class Model_ErrCode
    {
        private String Description = "";
        public String description
        {
            get { return Description; }
            set { Description = value; }
        }

        private String Errcode = "";
        public String errcode
        {
            get { return Errcode; }
            set { Errcode = value; }
        }
        /// <summary>
        /// nodes starts null, since nothing here creates the list.
        /// </summary>
        public List<Model_Nodes> nodes { get; set; }
    }
    class Model_Nodes
    {
        private String Abbr = "";
        public String abbr
        {
            get { return Abbr; }
            set { Abbr = value; }
        }

        private String Id = "";
        public String id
        {
            get { return Id; }
            set { Id = value; }
        }

        private String Keywords = "";
        public String keywords
        {
            get { return Keywords; }
            set { Keywords = value; }
        }

        private String Name = "";
        public String name
        {
            get { return Name; }
            set { Name = value; }
        }

        private String Note = "";
        public String note
        {
            get { return Note; }
            set { Note = value; }
        }

        private String Specialpolicy = "";
        public String specialpolicy
        {
            get { return Specialpolicy; }
            set { Specialpolicy = value; }
        }

        /// <summary>
        /// taxrate is kept as text; converting it to a number is left to the reader.
        /// </summary>
        private String Taxrate = "";
        public String taxrate
        {
            get { return Taxrate; }
            set { Taxrate = value; }
        }

        private String Version = "";
        public String version
        {
            get { return Version; }
            set { Version = value; }
        }
    }

}
