/*
 * Builds the default column layout for the sales reconciliation list grid, a CGridStyle subclass
 * bound to one user ID. The GridHeadType override supplies the column-style enum value for this
 * grid. GetDefaultColSet appends 83 CColHead entries to the inherited mGridHead list and numbers
 * them from 1 to 83 with a shared running counter. The order of the Add calls fixes each column's
 * position. Visible columns are grouped before optional ones, and hidden technical fields come
 * last.
 */
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.COMMON.Utils;
namespace Kingdee.K3.FIN.ARAP.Capital.UserStyles
{
    /// <summary>
    /// 销售对账单列表基础资料 UI
    /// </summary>
    public class CSalesReconciliationStyle : CGridStyle
    {
        /// <summary>
        /// Passes the user ID straight to CGridStyle and keeps no state of its own, so any per-user
        /// handling of the layout happens in the base class.
        /// </summary>
        public CSalesReconciliationStyle(int userID)
            : base(userID) {
        }
        /// <summary>
        /// 销售对账单列表UI
        /// </summary>
        protected override ColStyleType GridHeadType
        {
            get
            {
                // Identifies this grid as the sales reconciliation list. Another grid style that
                // returns the same enum value would share this identity, so each subclass needs
                // its own member.
                return ColStyleType.Enum_ARAP_SalesReconciliation;
            }
        }
        /// <summary>
        /// Appends the default columns to mGridHead in display order without clearing the list
        /// first. Each CColHead gets the same argument layout: a leading 1, a caption, the data
        /// field name, a column type, two widths (always passed as the same number here), a
        /// visibility value, the position from the counter, two flags and the alignment. Every
        /// column in this method is left-aligned, and every column passes true for the second flag.
        /// </summary>
        protected override void GetDefaultColSet() 
        {
            // Running position counter. It starts at 0 and each Add uses ++intColumn, so the first
            // column gets position 1. Inserting a line in the middle shifts the position of every
            // column after it by one.
            int intColumn = 0;
              #region [获取列显示方式]
            // The first three columns (positions 1 to 3) hold the transaction type, header ID and
            // entry ID. Their captions are the raw field names and are not localised, because they
            // are NeverShow. They still appear first, so the row keys sit at fixed positions 1 to
            // 3 ahead of every visible column.
            mGridHead.Add(new CColHead(1, "FTranType", "FTranType", Enum_ColType.ColChkBox, 28, 28, Enum_ColVisble.NeverShow, ++intColumn, true, true, "left"));
            mGridHead.Add(new CColHead(1, "FInterID", "FInterID", Enum_ColType.ColChkBox, 28, 28, Enum_ColVisble.NeverShow, ++intColumn, true, true, "left"));
            mGridHead.Add(new CColHead(1, "FEntryID", "FEntryID", Enum_ColType.ColChkBox, 28, 28, Enum_ColVisble.NeverShow, ++intColumn, true, true, "left"));
            // The selection check box at position 4 is the first column with visibility True. It
            // is the only check-box column that is not NeverShow, and its width is 40 rather than
            // the 28 used by the three hidden key columns.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString(""), "FSel", Enum_ColType.ColChkBox, 40, 40, Enum_ColVisble.True, ++intColumn, true, true, "left"));
            // Columns at positions 1 to 6 (through the bill number on the next line) pass true for
            // the first flag. From the settlement date at position 7 onward, every column passes
            // false. This splits the layout into a leading block of key, selection, date and
            // number columns and a trailing block of detail columns.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据日期"), "Fdate", Enum_ColType.ColDate, 90, 90, Enum_ColVisble.True, ++intColumn, true, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据编号"), "FBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++intColumn, true, true, "left"));
            // Visibility Flase marks a column that is defined but not shown by default, unlike
            // NeverShow. For example, the settlement date at position 7 sits between the bill
            // number and the customer name, but it starts out hidden.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("收款日期"), "FSettleDate", Enum_ColType.ColDate, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            // The purchasing-unit caption is bound to FSupplyIDName. Its hidden numeric
            // counterpart FSupplyID is added near the end of the list at position 81.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("购货单位"), "FSupplyIDName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("产品长代码"), "FFullNumber", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("产品名称"), "FItemName", Enum_ColType.ColString, 90, 90,Enum_ColVisble.True, ++intColumn,  false,  true,  "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对应名称"), "FMapName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对应代码"), "FMapNumber", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("规格型号"), "FItemModel", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("数量单位"), "FUnitIDName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            // Quantity, price and amount columns for the delivered goods use ColDecimal and a
            // narrower width of 70, while names and codes use 90.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("实发数量"), "Fauxqty", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("销售单价"), "FConsignPrice", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("销售金额"), "FConsignAmount", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("发货仓库代码"), "FDCStockIDNumber", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("发货仓库名称"), "FDCStockIDName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            // The confirmed quantity, price and amount columns (positions 20 to 22) are the
            // counterparts of the delivered quantity, price and amount at positions 15 to 17. They
            // are declared as ColString rather than ColDecimal.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认数量"), "FConfirmQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认销售单价"), "FConfirmPrice", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认销售金额"), "FConfirmAmount", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            // Reconciliation comment column. Together with the invoiced quantity and difference
            // flag that follow, it completes the run of visible columns up to position 25.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账意见"), "FRemark", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("已开票数量"), "FAuxQtyInvoice", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("是否差异"), "FIsDiff", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            // The unbilled-confirmed-quantity and billing-status columns are the only ones given
            // width 110. Both start hidden.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认未开票数量"), "FNoBillingQty", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("开票状态"), "FBillingStatus", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            // Reconciler, reconciliation date, reconciliation status and send date (positions 28
            // to 31) are the last columns shown by default. Twenty-one columns in total have
            // visibility True.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账人"), "FReconUserName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账日期"), "FReconDate", Enum_ColType.ColDate, 90, 90, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账状态"), "FReconStatus", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("发送日期"), "FSendDate", Enum_ColType.ColDate, 90, 90, Enum_ColVisble.True, ++intColumn, false, true, "left"));
            // From the sales style at position 32 through the customer order line at position 73,
            // every column is Flase. This is a long block of optional document, item, warehouse,
            // unit, discount and order fields that start out hidden.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("销售方式"), "FSaleStyleName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("是否VMI"), "FIsVMI", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("供应商名称"), "FEntrySupplyName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("产品代码"), "FItemIDName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("批号"), "FBatchNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("销售业务类型"), "FMarketingStyleName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对方单据号"), "FPOOrdBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("订单单号"), "FOrderBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("合同单号"), "FContractBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("源单单号"), "FSourceBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("源单类型"), "FSourceTranType", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("部门"), "FDeptIDName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("业务员"), "FEmpIDName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("摘要"), "FExplanation", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("交货地点"), "FFetchAdd", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助属性"), "FAuxPropIDName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助属性代码"), "FAuxPropIDNumber", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            // Base-unit and common-unit quantities sit next to their display-unit counterparts.
            // For example, the invoiced quantity in base units is at position 49, while the
            // invoiced quantity in the display unit is visible at position 24.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位开票数量"), "FQtyInvoice", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位"), "FBaseUnitID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位实发数量"), "FBaseQty", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("应发数量"), "FAuxQtyMust", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位应发数量"), "FBaseQtyMust", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("常用单位"), "FCUUnitName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("常用单位数量"), "FCUUnitQty", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("仓位"), "FSPName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("保质期(天)"), "FKFPeriod", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("生产/采购日期"), "FKFDate", Enum_ColType.ColDate, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("有效期至"), "FPeriodDate", Enum_ColType.ColDate, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("赠品单据号码"), "FZPBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助单位"), "FSecUnitName", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            // The conversion rate, secondary quantity, discount rate and discount amount all use
            // ColDecimal with width 70, matching the other numeric columns.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("换算率"), "FSecCoefficient", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助数量"), "FSecQty", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("折扣率(%)"), "FDiscountRate", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("折扣额"), "FDiscountAmount", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助单位开票数量"), "FSecInvoiceQty", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("计划跟踪号"), "FMTONo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("检验是否良品"), "FChkPassItem", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("收款条件"), "FPayCondition", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("网上订单号"), "FOLOrderBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("退货通知单号"), "FReturnNoticeBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("客户订单号"), "FClientOrderNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("客户订单行号"), "FClientEntryID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++intColumn, false, true, "left"));
            // The last ten columns (positions 74 to 83) are NeverShow. They carry
            // decimal-precision settings, flags and IDs bound to the rows rather than values shown
            // to the user. With the three key columns at the start, they bring the NeverShow total
            // to 13.
            mGridHead.Add(new CColHead(1, "FQtyDecimal", "FQtyDecimal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, "FPriceDecimal", "FPriceDecimal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, "FROB", "FROB", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            // From here on, the hidden columns pass their field name through
            // MultiLanguage.LoadKDString as the caption. The three lines just above use the field
            // name directly, without that call.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FCustomerID"), "FCustomerID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FOrgBillInterID"), "FOrgBillInterID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FTaxRate"), "FTaxRate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FValueAddRate"), "FValueAddRate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FSupplyID"), "FSupplyID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FListEntryID "), "FListEntryID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            // Final column at position 83. A new column appended after this line would get
            // position 84, and no existing position would change.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FBillNoHide"), "FBillNoHide", Enum_ColType.ColString, 90, 90, Enum_ColVisble.NeverShow, ++intColumn, false, true, "left"));
            #endregion
        }
    }
}
