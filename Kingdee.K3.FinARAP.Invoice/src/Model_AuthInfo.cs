/*
 * Plain holders for reply envelopes. Each envelope class pairs errcode and description strings
 * with a data member whose shape differs per envelope. Model_AuthInfo carries one Model_Data,
 * Model_AuthInfo_Code carries one Model_Data_Code, and Model_Tid carries a List of Model_Data_Tid.
 * No type here runs any logic: values go in and out only through the getters and setters. Nested
 * members such as data start null until assigned, so readers should check data before reaching
 * into it.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.K3.FinARAP.Invoice
{
    class Model_AuthInfo
    {
        /// <summary>
        /// Backing fields start as empty strings, so reading errcode or description on a new
        /// instance gives "" rather than null. Assigning null through the setter still stores null.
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
        /// Auto-property with no initializer, so it is null until set, unlike the string members
        /// above.
        /// </summary>
        public Model_Data data { get; set; }
    }

    class Model_Data
    {
        /// <summary>
        /// Every value here is kept as a string, whatever it holds; this class parses no numbers or
        /// dates.
        /// </summary>
        private String Access_token = "";
        public String access_token
        {
            get { return Access_token; }
            set { Access_token = value; }
        }

        private String Expires_in = "";
        public String expires_in
        {
            get { return Expires_in; }
            set { Expires_in = value; }
        }

        private String Uid = "";
        public String uid
        {
            get { return Uid; }
            set { Uid = value; }
        }

        private String Nickname = "";
        public String nickname
        {
            get { return Nickname; }
            set { Nickname = value; }
        }

        private String Avatar = "";
        public String avatar
        {
            get { return Avatar; }
            set { Avatar = value; }
        }

    }

    /// <summary>
    /// Same envelope layout as Model_AuthInfo; only the type of data differs.
    /// </summary>
    class Model_AuthInfo_Code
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

        public Model_Data_Code data { get; set; }
    }

    class Model_Data_Code
    {
        private String Expires_in = "";
        public String expires_in
        {
            get { return Expires_in; }
            set { Expires_in = value; }
        }

        private String Auth_code = "";
        public String auth_code
        {
            get { return Auth_code; }
            set { Auth_code = value; }
        }

    }
    class Model_Tid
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
        /// Defaults to null, not to an empty list, so callers that iterate data must handle null.
        /// </summary>
        public List<Model_Data_Tid> data { get; set; }


    }
    class Model_Data_Tid
    {
        /// <summary>
        /// Only tid and name have empty-string defaults. The members from sname through eid have no
        /// initializer and read as null on a new instance.
        /// </summary>
        private String Tid = "";
        public String tid
        {
            get { return Tid; }
            set { Tid = value; }
        }

        private String Name = "";
        public String name
        {
            get { return Name; }
            set { Name = value; }
        }

        private String Sname;
        public String sname
        {
            get { return Sname; }
            set { Sname = value; }
        }

        private String Avatar;
        public String avatar
        {
            get { return Avatar; }
            set { Avatar = value; }
        }

        private String Is_admin;
        public String is_admin
        {
            get { return Is_admin; }
            set { Is_admin = value; }
        }

        private String Type;
        public String type
        {
            get { return Type; }
            set { Type = value; }
        }

        private String Secret;
        public String secret
        {
            get { return Secret; }
            set { Secret = value; }
        }

        private String Is_creator;
        public String is_creator
        {
            get { return Is_creator; }
            set { Is_creator = value; }
        }

        private String Is_auth;
        public String is_auth
        {
            get { return Is_auth; }
            set { Is_auth = value; }
        }

        private String Eid;
        public String eid
        {
            get { return Eid; }
            set { Eid = value; }
        }
    }
}
