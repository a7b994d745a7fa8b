/*
 * Public holder for eight string values, each with a documented meaning and each starting as "".
 * It has no logic, and unlike most types in this namespace it is public, so code outside the
 * assembly can create and read it.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 税盘信息
    /// </summary>
    public class Model_TaxDiskInfoEntry
    {
        private String Qymc = "";
        /// <summary>
        /// 企业名称
        /// </summary>
        public String qymc
        {
            get { return Qymc; }
            set { Qymc = value; }
        }

        private String Qynsrsbh = "";
        /// <summary>
        /// 纳税识别号
        /// </summary>
        public String qynsrsbh
        {
            get { return Qynsrsbh; }
            set { Qynsrsbh = value; }
        }

        private String Qydzdh = "";
        /// <summary>
        /// 地址电话
        /// </summary>
        public String qydzdh
        {
            get { return Qydzdh; }
            set { Qydzdh = value; }
        }

        private String Qykhhjzh = "";
        /// <summary>
        /// 开户行及账号
        /// </summary>
        public String qykhhjzh
        {
            get { return Qykhhjzh; }
            set { Qykhhjzh = value; }
        }

        /// <summary>
        /// jspjh and jsph are separate strings, and nothing here keeps them consistent with each
        /// other.
        /// </summary>
        private String Jspjh = "";
        /// <summary>
        /// 金税盘机号
        /// </summary>
        public String jspjh
        {
            get { return Jspjh; }
            set { Jspjh = value; }
        }

        private String Jsph = "";
        /// <summary>
        /// 金税盘编号
        /// </summary>
        public String jsph
        {
            get { return Jsph; }
            set { Jsph = value; }
        }


        /// <summary>
        /// csbz and ssbz are strings rather than bools, so they are compared as text, and an unset
        /// one reads as "" rather than false.
        /// </summary>
        private String Csbz = "";
        /// <summary>
        /// 测试标志
        /// </summary>
        public String csbz
        {
            get { return Csbz; }
            set { Csbz = value; }
        }

        private String Ssbz = "";
        /// <summary>
        /// 税控标志
        /// </summary>
        public String ssbz
        {
            get { return Ssbz; }
            set { Ssbz = value; }
        }
    }
}
