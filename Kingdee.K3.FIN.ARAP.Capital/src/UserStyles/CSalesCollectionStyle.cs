/*
 * Builds the default column layout for the sales collection grid. The constructor hands the user
 * ID to CGridStyle, GridHeadType reports the sales collection style type, and GetDefaultColSet
 * appends 55 CColHead entries to the inherited mGridHead list in display order. Each column is
 * flagged True, Flase or NeverShow, and every NeverShow column comes at the end. Only the leading
 * Selected check box passes true as the ninth argument. Only PlanSCAmountFor, PlanSCAmountForHide
 * and PlanSCAmount pass false as the tenth.
 */
using System;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.UserStyles
{
    /// <summary>
    /// 销售收款单保存 的用户个性化类
    /// </summary>
    public class CSalesCollectionStyle : CGridStyle
    {
        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="userID">用户ID</param>
        public CSalesCollectionStyle(int userID) : base(userID) { }

        #endregion

        #region Propreties

        /// <summary>
        /// 表头类型
        /// </summary>
        protected override ColStyleType GridHeadType
        {
            get
            {
                // Returns Enum_ARAP_SalesCollection, unlike the capital monitor detail styles,
                // which both return Enum_ARAP_CapitalMonitor.
                return ColStyleType.Enum_ARAP_SalesCollection;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// 获取用户默认列设置
        /// </summary>
        protected override void GetDefaultColSet()
        {
            // Each Add passes ++flowID, so the counter is bumped before it is read and the order
            // of the calls sets FlowDirection: Selected gets 1, ItemClassID 2, FSendDate 38 and
            // FItemID 55. Inserting or moving a call renumbers every later column. Every column
            // passes 1 as ID and the same value for Width and MinWidth.
            Int32 flowID = 0;
            //					ID, Name, ColName, Typ, Width, MinWidth, ShowFlag, FlowDirection,AllowEdit,AllowImport,Alignment
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("选择"), "Selected", Enum_ColType.ColChkBox, 40, 40, Enum_ColVisble.True, ++flowID, true, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("核算项目类别"), "ItemClassID", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("核算项目代码"), "CustNumber", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("核算项目名称"), "CustName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("币别"), "Currency", Enum_ColType.ColString, 60, 60, Enum_ColVisble.True, ++flowID, false, true, "left"));
            // ExchangeRateType and ExchangeRate are the first columns flagged Flase rather than
            // True. BillNo through EnsureInvoiceNo go back to True, then SaleStyle through
            // Operator are all Flase again.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("汇率类型"), "ExchangeRateType", Enum_ColType.ColString, 60, 60, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("汇率"), "ExchangeRate", Enum_ColType.ColString, 60, 60, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据号"), "BillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据类型"), "BillType", Enum_ColType.ColString, 100, 100, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据日期"), "BillDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("财务日期"), "FinancialDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++flowID, false, true, "left"));
            // This is the only right-aligned column, and one of three that pass false as the tenth
            // argument. It is typed ColString, while its hidden counterpart PlanSCAmountForHide is
            // ColDecimal.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("本次收款金额"), "PlanSCAmountFor", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++flowID, false, false, "right"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("税控日期"), "EnsureInvoiceDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("税控发票号"), "EnsureInvoiceNo", Enum_ColType.ColString, 100, 100, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("销售方式代码"), "SaleStyle", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("销售方式"), "SaleStyleName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("结算方式代码"), "SettleID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("结算方式"), "SettleName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("往来科目代码"), "AccountID", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("往来科目"), "AccountName", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("备注（合同号）"), "BeiZhu", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            //收款条件
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("收款条件"), "Condition", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("制单"), "ZhiDan", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("审核"), "ShenHe", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("记账"), "JiZhang", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("摘要"), "Digest", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("部门代码"), "DeptID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("部门"), "Dept", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("业务员代码"), "OperaID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("业务员"), "Operator", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++flowID, false, true, "left"));
            // ARDate is a ColString column, as are BillDate and FinancialDate, while FSendDate
            // below is typed ColDate.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("应收日期"), "ARDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++flowID, false, true, "left"));
            // The four receivable and balance amount columns are ColDecimal but aligned left,
            // unlike the right-aligned PlanSCAmountFor.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("应收金额"), "AmountFor", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("应收金额（本位币）"), "Amount", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("余额"), "RemainAmountFor", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("余额（本位币）"), "RemainAmount", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.True, ++flowID, false, true, "left"));
            // ExpiresDays and NotExpiresDays are the only ColInt columns in the grid.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("过期天数"), "ExpiresDays", Enum_ColType.ColInt, 70, 70, Enum_ColVisble.True, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("未过期天数"), "NotExpiresDays", Enum_ColType.ColInt, 80, 80, Enum_ColVisble.True, ++flowID, false, true, "left"));

            // FSendDate is the last True column, at flowID 38, and the only one typed ColDate.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("发送日期"), "FSendDate", Enum_ColType.ColDate, 80, 80, Enum_ColVisble.True, ++flowID, false, true, "left"));
                      

            //下面的为隐藏列
            mGridHead.Add(new CColHead(1, "DetailID", "DetailID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            // From DetailID at 39 to FItemID at 55, every column is NeverShow. Most pass their own
            // literal name as the caption without MultiLanguage.LoadKDString, which only
            // YiShouFor, YiShou and PlanSCAmount use in this block.
            mGridHead.Add(new CColHead(1, "EntryID", "EntryID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, "InterID", "InterID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, "BillID", "BillID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("已收金额"), "YiShouFor", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("已收金额（本位币）"), "YiShou", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            // ClassTypeID is given a width of 10, the narrowest column in the grid.
            mGridHead.Add(new CColHead(1, "ClassTypeID", "ClassTypeID", Enum_ColType.ColString, 10, 10, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            // BillNoHide, CustNumberHide, SelectedHide, ItemClassIDHide, ExchangeRateHide and
            // PlanSCAmountForHide repeat visible column names with a Hide suffix. Each has the
            // same column type as its visible partner, except PlanSCAmountForHide, which is
            // ColDecimal.
            mGridHead.Add(new CColHead(1, "BillNoHide", "BillNoHide", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, "CustNumberHide", "CustNumberHide", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, "CurrencyID", "CurrencyID", Enum_ColType.ColString, 60, 60, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            // Like PlanSCAmount after it, this passes false as the tenth argument, matching the
            // visible PlanSCAmountFor.
            mGridHead.Add(new CColHead(1, "PlanSCAmountForHide", "PlanSCAmountForHide", Enum_ColType.ColDecimal, 90, 90, Enum_ColVisble.NeverShow, ++flowID, false, false, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("本次收款金额本位币"), "PlanSCAmount", Enum_ColType.ColDecimal, 90, 90, Enum_ColVisble.NeverShow, ++flowID, false, false, "left"));
            // SelectedHide is a ColChkBox like Selected, but it passes false as the ninth
            // argument, which only Selected sets to true.
            mGridHead.Add(new CColHead(1, "SelectedHide", "SelectedHide", Enum_ColType.ColChkBox, 40, 40, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, "ItemClassIDHide", "ItemClassIDHide", Enum_ColType.ColString, 110, 110, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, "CurrencyNumber", "CurrencyNumber", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            mGridHead.Add(new CColHead(1, "ExchangeRateHide", "ExchangeRateHide", Enum_ColType.ColString, 60, 60, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
            // FItemID is the last column added, so it takes flowID 55, and any column appended
            // after it continues from 56.
            mGridHead.Add(new CColHead(1, "FItemID", "FItemID", Enum_ColType.ColString, 60, 60, Enum_ColVisble.NeverShow, ++flowID, false, true, "left"));
        }
        #endregion
    }
}
