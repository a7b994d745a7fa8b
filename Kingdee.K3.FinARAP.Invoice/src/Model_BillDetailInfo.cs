/*
 * Plain data holders with no behaviour. RebateInfo keeps a row index with two decimal values and a
 * flag. MatchData keeps string contact and account details behind properties, while BuyerInfo
 * exposes its string details as bare public fields. They differ in defaults, which matters to
 * whoever reads them: the backed properties of MatchData start as "", while its EmailAddress, its
 * MobilePhone field and every BuyerInfo field start as null.
 */
using System;
using Kingdee.K3.FinARAP.Invoice;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 用于返点整单
    /// </summary>
    public class RebateInfo
    {
        /// <summary>
        /// Public fields rather than properties, each given an explicit zero or false. These equal
        /// the C# defaults, so a new instance reads Index 0, both decimals 0 and HasDiscountRow
        /// false.
        /// </summary>
        public int Index = 0;
        public decimal OrgAmount = 0;
        public decimal RebateAmount = 0;
        public bool HasDiscountRow = false;
    }

    #region 个人明细模型
    /// <summary>
    /// 获取客户信息组合list
    /// </summary>
    public class MatchData
    {
        /// <summary>
        /// 客户名称
        /// </summary>
        private String custName = "";
        /// <summary>
        /// Each property of this kind wraps a private field that starts as "", so reading it before
        /// assignment gives an empty string.
        /// </summary>
        public String CustName
        {
            get { return custName; }
            set { custName = value; }
        }

        /// <summary>
        /// 联系方式
        /// </summary>
        private String phone = "";
        public String Phone
        {
            get { return phone; }
            set { phone = value; }
        }

        /// <summary>
        /// 客户地址
        /// </summary>
        private String custAddress = "";
        public String CustAddress
        {
            get { return custAddress; }
            set { custAddress = value; }
        }

        /// <summary>
        /// 客户开户账号
        /// </summary>
        private String custAccount = "";
        public String CustAccount
        {
            get { return custAccount; }
            set { custAccount = value; }
        }

        /// <summary>
        /// 客户开户银行
        /// </summary>
        private String custBank = "";
        public String CustBank
        {
            get { return custBank; }
            set { custBank = value; }
        }

        /// <summary>
        /// 税号
        /// </summary>
        private String taxNum = "";
        public String TaxNum
        {
            get { return taxNum; }
            set { taxNum = value; }
        }

        /// <summary>
        /// 票据领取人名称
        /// </summary>
        private String selName = "";
        public String SelName
        {
            get { return selName; }
            set { selName = value; }
        }

        /// <summary>
        /// 票据领取人联系方式
        /// </summary>
        private String selPhone = "";
        public String SelPhone
        {
            get { return selPhone; }
            set { selPhone = value; }
        }
        /// <summary>
        /// 二维码URL得到的openid
        /// </summary>
        private String openID = "";
        /// <summary>
        /// Stored exactly as assigned; this class does no checking on it.
        /// </summary>
        public String OpenID
        {
            get { return openID; }
            set { openID = value; }
        }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string EmailAddress { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        public string MobilePhone;
    }
    #endregion

    #region 单位明细模型
    /// <summary>
    /// 获取购方信息
    /// </summary>
    public class BuyerInfo
    {

        /// <summary>
        /// 客户名称
        /// </summary>
        public String FCustomer;

        /// <summary>
        /// 购方抬头
        /// </summary>
        public String FInvCustName;

        /// <summary>
        /// KF_税号
        /// </summary>
        public String FTaxpayerCode;

        /// <summary>
        /// KF_公司地址电话
        /// </summary>
        public String FCompAddrPhone;

        /// <summary>
        /// KF_开户行账号
        /// </summary>
        public String FBankAndAccount;

        /// <summary>
        /// KF_联系电话
        /// </summary>
        public String FContactNum;

        /// <summary>
        /// KF_邮箱
        /// </summary>
        public String FEmail;
    }
    #endregion
}
