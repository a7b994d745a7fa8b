/*
 * Holds plain serializable data for invoice issuing: bit-flag constants for the split and merge
 * modes, a parameter bag for one invoicing request with its selected bill lines, a pair type for
 * one selected line, and a string-only parameter set. No class runs logic beyond get/set; each
 * property reads and writes one backing field. The field initializers are the only defaults, so
 * they are what a caller gets for anything it leaves unset.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice.Models
{
    // 税务开票处理 2013-9-17
    [Serializable]
    public class cInvDataModel  // 主要作为常数使用
    {
        //{{==================== Pwyutilcpp.h
        // 拆分方式
        public const int INV_SPLITTYPE_INTEGER = 0x1; //取整拆分
        /// <summary>
        /// Each split value is its own bit (integer 0x1, rolling 0x2, average 0x4); SplitType
        /// documents these same three numbers.
        /// </summary>
        public const int INV_SPLITTYPE_ROLLING = 0x2; //滚动拆分
        public const int INV_SPLITTYPE_AVERAGE = 0x4; //平均拆分

        // 合并方式
        public const int INV_MERGETYPE_PRICE = 0x1; //价格
        /// <summary>
        /// Merge values are separate bits from 0x1 to 0x20, so several can share one int: price
        /// plus batch number is 0x1 | 0x4 = 0x5, and (MergeType &amp; INV_MERGETYPE_BATCHNO) != 0
        /// picks out one of them.
        /// </summary>
        public const int INV_MERGETYPE_MODEL = 0x2; //型号
        public const int INV_MERGETYPE_BATCHNO = 0x4; //批号
        public const int INV_MERGETYPE_MATERIAL = 0x8; //物料
        /// <summary>
        /// The no-merge value is a bit of its own (0x10) rather than zero, so a MergeType of 0
        /// matches none of these flags, this one included.
        /// </summary>
        public const int INV_MERGETYPE_OFF = 0x10; //不合并
        public const int INV_MERGETYPE_MERGEBATCH = 0x20; //合批次相同的
        //}}==================== Pwyutilcpp.h
    }

    /// <summary>
    /// Carries one invoicing request's settings. A fresh instance has invoice type "1", an empty
    /// selection array, red invoice off, tax-exclusive discount, discount row off, empty strings,
    /// and zero for the numeric fields.
    /// </summary>
    [Serializable]
    public class cInvDataParams
    {
        private string sBatchSplitChar = ""; //批次拆分符号
        private int iFClassTypeID;
        private int iFCurUserID;
        string sFApplication = "";
        private string sInvoiceType = "1";  //开票种类
        private int iMergeType;   //合并方式
        private int iSplitType;//拆分方式

        /// <summary>
        /// Stored as float, so the limit has single precision of about seven significant digits;
        /// 12345678.9 reads back as 12345679.
        /// </summary>
        private float iSplitMaxAmount;//拆分最大金额
        /// <summary>
        /// An int rather than a bool; the property doc names 1 as the value that means the selected
        /// lines are used.
        /// </summary>
        private int iIsHaveSelEntry;//是否使用选中单据明细
        /// <summary>
        /// Starts as an empty array, so a caller that never sets SelBillInfo can loop over it
        /// without a null check; the setter accepts null, which removes that guarantee.
        /// </summary>
        private cInvSelBill[] InvSelBill = new cInvSelBill[] { };

        private bool bIsRedInvBill = false; //是否红字发票
        private bool bIsShowDisCountRow;    //是否显示折扣行
        private bool bIsAmtDiscountInTax = false; //是否金额折扣是否含税
        private string sCustomerID = "";  // 合并标识

        /// <summary>
        /// 当前账套单据的业务类型
        /// DEFAULT 0
        /// </summary>
        public int FClassTypeID
        {
            get { return iFClassTypeID; }
            set { this.iFClassTypeID = value; }
        }

        /// <summary>
        /// 批次拆分符号
        /// </summary>
        public string BatchSplitChar
        {
            get { return sBatchSplitChar; }
            set { this.sBatchSplitChar = value; }
        }

        /// <summary>
        /// 当前登陆用户内码
        /// </summary>
        public int FCurUserID
        {
            get { return iFCurUserID; }
            set { this.iFCurUserID = value; }
        }

        /// <summary>
        /// 客户模块
        /// </summary>
        public string FApplication
        {
            get { return sFApplication; }
            set { this.sFApplication = value; }
        }

        /// <summary>
        /// 开票种类
        /// </summary>
        public string InvoiceType
        {
            get { return sInvoiceType; }
            set { this.sInvoiceType = value; }
        }

        /// <summary>
        /// 合并方式：数量1----价格
        /// </summary>
        public int MergeType
        {
            get { return iMergeType; }
            set { this.iMergeType = value; }
        }

        /// <summary>
        /// 拆分方式
        /// 1：取整拆分
        /// 2：滚动拆分
        /// 4：平均拆分
        /// </summary>
        public int SplitType
        {
            get { return iSplitType; }
            set { this.iSplitType = value; }
        }

        /// <summary>
        /// 拆分最大金额
        /// </summary>
        public float SplitMaxAmount
        {
            get { return iSplitMaxAmount; }
            set { this.iSplitMaxAmount = value; }
        }

        /// <summary>
        /// 是否使用选中的发票明细。
        /// 1：使用选中的发票明细
        /// </summary>
        public int IsHaveSelEntry
        {
            get { return iIsHaveSelEntry; }
            set { this.iIsHaveSelEntry = value; }
        }

        /// <summary>
        /// 选中的单据FID，FEntryID
        /// </summary>
        public cInvSelBill[] SelBillInfo
        {
            get { return InvSelBill; }
            set { this.InvSelBill = value; }
        }

        /// <summary>
        /// 是否为红字发票
        /// </summary>
        public bool IsRedInvBill
        {
            get { return bIsRedInvBill; }
            set { this.bIsRedInvBill = value; }
        }

        /// <summary>
        /// 是否为显示折扣行
        /// true是；false否
        /// </summary>
        public bool IsShowDisCountRow
        {
            get { return bIsShowDisCountRow; }
            set { this.bIsShowDisCountRow = value; }
        }

        /// <summary>
        /// 折扣金额是否算入含税
        /// </summary>
        public bool IsAmtDiscountInTax
        {
            get { return bIsAmtDiscountInTax; }
            set { this.bIsAmtDiscountInTax = value; }
        }

       /// <summary>
       /// 合并标识
       /// 按客户合并为客户的FCustID
       /// </summary>
        public string CustomerID
        {
            get { return sCustomerID; }
            set { sCustomerID = value; }
        }
    }

    /// <summary>
    /// 选中单据信息
    /// </summary>
    [Serializable]
    public class cInvSelBill
    {

        /// <summary>
        /// Leaves both IDs at 0; the two-argument form sets the header and entry IDs in one step,
        /// e.g. new cInvSelBill(100, 2).
        /// </summary>
        public cInvSelBill()
        { }
        public cInvSelBill(int iFInterID, int iFEntryID)
        {
            this.FInterID = iFInterID;
            this.FEntryID = iFEntryID;
        }
        private int iFInterID;
        private int iFEntryID;

        /// <summary>
        /// 发票内码
        /// </summary>
        public int FInterID
        {
            get { return iFInterID; }
            set { this.iFInterID = value; }
        }

        /// <summary>
        /// 发票分录内码
        /// </summary>
        public int FEntryID
        {
            get { return iFEntryID; }
            set { this.iFEntryID = value; }
        }
    }

    /// <summary>
    /// 委托财务开票参数信息 
    /// 传参类型必须为OBJECT的形式
    /// </summary>
    [Serializable]
    public class cInvFinanceParams
    {
        /// <summary>
        /// 对应表：tItem
        /// 主要取值：250单据类型
        /// </summary>
        public string FClassTypeID
        {
            get { return sFClassTypeID; }
            set { this.sFClassTypeID = value; }
        }

        /// <summary>
        /// 单据的CrossDB.FROM + ".dbo." + CrossDB.BUSINESSTABLE + ".FInterID" 
        /// </summary>
        public string FInterID
        {
            get { return sFInterID; }
            set { this.sFInterID = value; }
        }

        /// <summary>
        /// 操作者用户的IDLogin.Company.CurUserID
        /// </summary>
        public string FCurUserID
        {
            get { return sFCurUserID; }
            set { this.sFCurUserID = value; }
        }

        /// <summary>
        /// All three are strings: "0" for the class type and empty strings for the IDs, so the
        /// getters return non-null values until a caller assigns null.
        /// </summary>
        private string sFClassTypeID = "0";

        private string sFInterID = "";

        private string sFCurUserID = "";
    }
}
