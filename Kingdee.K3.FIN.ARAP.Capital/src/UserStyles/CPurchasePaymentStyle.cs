/*
 * Defines the default column layout of a grid of bills and their amounts. GetDefaultColSet appends
 * one CColHead per column to the inherited mGridHead list, and GridHeadType names the layout
 * through ColStyleType.Enum_ARAP_PurchasePayment. Columns are added in display order, with a
 * shared counter giving each its Order. User-facing captions run through
 * MultiLanguage.LoadKDString, and the NeverShow helper columns follow the listed ones. Each
 * column's alignment is settled inside the CColHead constructor from its type and show-type
 * argument.
 */
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.COMMON.Utils;



namespace Kingdee.K3.FIN.ARAP.Capital.UserStyles
{
    /// <summary>
    /// 预付款管理
    /// </summary>
    public class CPurchasePaymentStyle : CGridStyle
    {
        /// <summary>
        /// 预付款管理
        /// </summary>
        /// <param name="userID">用户标识</param>
        public CPurchasePaymentStyle(int userID) : base(userID) { }

        /// <summary>
        /// 表头信息
        /// </summary>
        protected override ColStyleType GridHeadType
        {
            // Identifies this column set among the ColStyleType values; the constructor only
            // passes userID on to the base.
            get { return ColStyleType.Enum_ARAP_PurchasePayment; }
        }

        /// <summary>
        /// 列表设置
        /// </summary>
        protected override void GetDefaultColSet()
        {
            #region 列表构造
            // Pre-incremented in each call below, so the first column gets Order 1 and each later
            // column the next number, in the order the Add calls run; inserting a line shifts the
            // Order of every column after it.
            int Order = 0;

            // The only frozen column. As ColChkBox it is centred (MiddleCenter) by the
            // constructor, and readonly true is passed explicitly though it is also the default.
            // Every column in this method passes ID 1, so ID does not tell columns apart; Key
            // does.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("选择"), "Selected", Enum_ColType.ColChkBox, 40, 40, Enum_ColVisble.True, ++Order, true, true));
            // ColString columns come out MiddleRight, not MiddleLeft, because the constructor's
            // first test matches ColString as well as ColDecimal. Width and default width are
            // passed equal for each column here.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("核算项目类别"), "ItemClassID", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("核算项目代码"), "CustNumber", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("核算项目名称"), "CustName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("币别"), "Currency", Enum_ColType.ColString, 60, 60, Enum_ColVisble.True, ++Order));
            // Flase, spelled as in the enum, is a separate value from the NeverShow used further
            // down; both are stored unchanged in CColHead.Visible.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("汇率类型"), "ExchangeRateType", Enum_ColType.ColString, 60, 60, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("汇率"), "ExchangeRate", Enum_ColType.ColString, 60, 60, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据号"), "BillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据类型"), "BillType", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据日期"), "BillDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("财务日期"), "FinancialDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++Order));
            // These two payment-amount columns pass frozen false and readonly false, so they are
            // the only listed non-NeverShow columns not left read-only. The "right" argument
            // changes nothing here, since ColString is already right-aligned.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("本次付款申请金额"), "PlanAPApplyAmountFor", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++Order, false, false, "right"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("本次付款金额"), "PlanAPAmountFor", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++Order, false, false, "right"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("税控日期"), "EnsureInvoiceDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("税控发票号"), "EnsureInvoiceNo", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("采购方式代码"), "PaymentStyle", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("采购方式"), "PaymentStyleName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("冻结标志"), "FreezeFlag", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("往来科目代码"), "AccountID", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("往来科目"), "AccountName", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++Order));            
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("备注（合同号）"), "BeiZhu", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("付款条件"), "Condition", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("制单"), "ZhiDan", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("审核"), "ShenHe", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("记账"), "JiZhang", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("摘要"), "Digest", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++Order));            
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("部门代码"), "DeptID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("部门"), "Dept", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("业务员代码"), "OperaID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("业务员"), "Operator", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("应付日期"), "APDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++Order));
            // ColDecimal amount columns also land on MiddleRight. Of each pair whose second
            // caption ends in 本位币 (AmountFor/Amount, RemainAmountFor/RemainAmount), only the first
            // starts visible.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("应付金额"), "AmountFor", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("应付金额（本位币）"), "Amount", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("余额"), "RemainAmountFor", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("余额（本位币）"), "RemainAmount", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++Order));
            // ColInt matches neither constructor test, so these two day-count columns keep the
            // field default MiddleLeft.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("过期天数"), "ExpiresDays", Enum_ColType.ColInt, 70, 70, Enum_ColVisble.True, ++Order));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("未过期天数"), "NotExpiresDays", Enum_ColType.ColInt, 80, 80, Enum_ColVisble.True, ++Order));

            //隐藏列
            mGridHead.Add(new CColHead(1, "DetailID", "DetailID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++Order));
            // These NeverShow columns mostly use the key itself as caption without LoadKDString,
            // so those captions are not translated.
            mGridHead.Add(new CColHead(1, "EntryID", "EntryID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "InterID", "InterID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "BillID", "BillID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "ClassTypeID", "ClassTypeID", Enum_ColType.ColString, 10, 10, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "BillNoHide", "BillNoHide", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "CustNumberHide", "CustNumberHide", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "CustID", "CustID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "CustNameHide", "CustNameHide", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "CurrencyID", "CurrencyID", Enum_ColType.ColString, 60, 60, Enum_ColVisble.NeverShow, ++Order));
            // Hidden yet passed readonly false, as are PlanAPAmountForHide, PlanAPApplyAmount and
            // PlanAPApplyAmountForHide; these four are the NeverShow columns with editable flags.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("本次付款金额本位币"), "PlanAPAmount", Enum_ColType.ColDecimal, 90, 90, Enum_ColVisble.NeverShow, ++Order, false, false));
            // A second checkbox column, centred like Selected but set to NeverShow and not frozen.
            mGridHead.Add(new CColHead(1, "SelectedHide", "SelectedHide", Enum_ColType.ColChkBox, 40, 40, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "PlanAPAmountForHide", "PlanAPAmountForHide", Enum_ColType.ColDecimal, 90, 90, Enum_ColVisble.NeverShow, ++Order, false, false));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("本次付款申请金额本位币"), "PlanAPApplyAmount", Enum_ColType.ColDecimal, 90, 90, Enum_ColVisble.NeverShow, ++Order, false, false));
            mGridHead.Add(new CColHead(1, "PlanAPApplyAmountForHide", "PlanAPApplyAmountForHide", Enum_ColType.ColDecimal, 90, 90, Enum_ColVisble.NeverShow, ++Order, false, false));
            mGridHead.Add(new CColHead(1, "ItemClassIDHide", "ItemClassIDHide", Enum_ColType.ColString, 110, 110, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "ItemClassNameHide", "ItemClassNameHide", Enum_ColType.ColString, 110, 110, Enum_ColVisble.NeverShow, ++Order));
            mGridHead.Add(new CColHead(1, "CurrencyNumber", "CurrencyNumber", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++Order));
            // The last column added, so it holds the highest Order; any column appended after it
            // continues the sequence from here.
            mGridHead.Add(new CColHead(1, "ExchangeRateHide", "ExchangeRateHide", Enum_ColType.ColString, 60, 60, Enum_ColVisble.NeverShow, ++Order));

            #endregion
        }



    }
}
