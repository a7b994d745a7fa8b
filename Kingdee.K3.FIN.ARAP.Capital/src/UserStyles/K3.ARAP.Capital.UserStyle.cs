/*
 * Builds the column layout of a reconciliation grid for one of three reconciliation kinds, chosen
 * by the shared static field intRCType. GridHeadType maps that value to a ColStyleType, and
 * GetDefaultColSet appends CColHead entries to the inherited mGridHead list, numbering them with a
 * running position counter. Both members read intRCType each time they run, so it must hold the
 * wanted kind before the header type is read or the default columns are built. The field is
 * static, so a value assigned for one instance is seen by every other instance. The three branches
 * reuse many field keys but differ in captions, visibility, order and the extra columns they add.
 */
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;

namespace Kingdee.K3.FIN.ARAP.Capital.UserStyles
{
    /// <summary>
    /// 采购对账
    /// </summary>
    public class CPurchaseReconciliationStyle : CGridStyle
    {
        /// <summary>
        /// Passes the user ID straight to the CGridStyle base and sets nothing of its own. The
        /// reconciliation kind therefore never comes from a constructor argument, only from the
        /// static intRCType at the time the members below run.
        /// </summary>
        public CPurchaseReconciliationStyle(int userID) : base(userID) { }

        /// <summary>
        /// 显示的表头
        /// </summary>
        protected override ColStyleType GridHeadType
        {
            // Reads intRCType on every access and caches nothing, so the returned header type
            // changes as soon as the static field is reassigned, even on an instance that was
            // created earlier.
            get
            {
                // Checked in order. The purchase reconciliation value gives the purchase header
                // and the SCRK value gives the subcontract in-stock header. Every other integer
                // reaches the final else, including Enum_ARAP_ReconciliationWWGX and any value
                // that matches none of the three kinds.
                if (CPurchaseReconciliationStyle.intRCType == (int)ARAPBillType.Enum_ARAP_ReconciliationPO)
                {
                    return ColStyleType.Enum_ARAP_PurchaseReconciliation;
                }
                else if (CPurchaseReconciliationStyle.intRCType == (int)ARAPBillType.Enum_ARAP_ReconciliationSCRK)
                {
                    return ColStyleType.Enum_ARAP_SubcInStocktReconciliation;
                }
                else
                {
                    // This is the fallback for the WWGX kind and for any unrecognised value.
                    // GetDefaultColSet has no matching fallback: for a value outside the three
                    // known kinds it adds only the three leading columns, while this getter still
                    // returns the subcontract operation header type.
                    return ColStyleType.Enum_ARAP_SubcOperInReconciliation;
                }
            }
        }

        /// <summary>
        /// 设置默认的列集合
        /// </summary>
        protected override void GetDefaultColSet()
        {
            // Local counter used with pre-increment, so the first column gets position 1 and each
            // later Add gets the next integer. It restarts at zero on every call. Positions follow
            // the order of the Add lines, so moving a line changes the position of that column and
            // of every column after it. Because the three leading columns take positions 1 to 3,
            // the Date column that opens each branch always gets position 4.
            int gridPos = 0;

            // The first three entries are added for every intRCType value, before any branch is
            // chosen: two NeverShow key columns and the FSel selection column. Their first boolean
            // flag is true. In each branch only Date and FBillNo also pass true for that flag;
            // every other column passes false.
            mGridHead.Add(new CColHead(1, "FInterID", "FInterID", Enum_ColType.ColString, 28, 28, Enum_ColVisble.NeverShow, ++gridPos, true, true, "left"));//fInterID
            // Together with FInterID above, this hidden pair uses its raw field key as the
            // caption, without going through MultiLanguage.LoadKDString.
            mGridHead.Add(new CColHead(1, "FEntryID", "FEntryID", Enum_ColType.ColString, 28, 28, Enum_ColVisble.NeverShow, ++gridPos, true, true, "left"));//FEntryID
            // The only ColChkBox column in any branch. Unlike the two key columns before it, its
            // caption is passed through MultiLanguage.LoadKDString.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("选择"), "FSel", Enum_ColType.ColChkBox, 32, 32, Enum_ColVisble.True, ++gridPos, true, true, "left"));//选择

            // Purchase reconciliation branch: 68 columns at positions 4 to 71, so 71 in all with
            // the three leading ones. FBillNo follows Date directly here, while the SCRK branch
            // puts SettleDate between them.
            if (intRCType == (int)ARAPBillType.Enum_ARAP_ReconciliationPO)
            {
                // Every CColHead call in this method passes the same number twice and the
                // alignment string "left", and each one's second boolean is true. Between rows,
                // only the caption, field key, column type, visibility, position and the first
                // flag change.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据日期"), "Date", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, true, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据编号"), "FBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++gridPos, true, true, "left"));
                // Enum_ColVisble has three values in use here: True, Flase and NeverShow.
                // NeverShow is given only to the internal key and helper columns. In this branch
                // Flase is given to secondary data such as SettleDate, ItemNumber, the warehouse
                // fields and the unit breakdowns.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("付款日期"), "SettleDate", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("供应商"), "FSupplyIDName", Enum_ColType.ColString, 60, 60, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("物料长代码"), "ItemNumber", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("物料名称"), "ItemName", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("规格型号"), "ItemModel", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("数量单位"), "Unit", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // The received quantity, price and amount use ColDecimal. The matching confirmed
                // columns FConfirmQty, FConfirmPrice and FConfirmAmount further down are declared
                // ColString. The same type split appears in the SCRK and WWGX branches.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("实收数量"), "Fauxqty", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("采购单价"), "FPurchasePrice", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // FPurchaseAmount is shown in this branch and in WWGX, but it is set to Flase in
                // the SCRK branch.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("采购金额"), "FPurchaseAmount", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("收料仓库代码"), "DCStockID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("收料仓库名称"), "DCStock", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // The keys FConfirmQty, FConfirmPrice and FConfirmAmount are identical in all
                // three branches; only the captions change. For example, FConfirmPrice is 确认采购单价
                // here, 确认含税加工单价 in SCRK and 确认含税单价 in WWGX.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认数量"), "FConfirmQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认采购单价"), "FConfirmPrice", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认采购金额"), "FConfirmAmount", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // FRemark sits before the invoicing columns here. In SCRK and WWGX it comes after
                // FReconStatus, so it gets a different position in each branch.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账意见"), "FRemark", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // FAuxQtyInvoice is set to True in every branch. Its caption is 已开票数量 here and in
                // WWGX, and 开票数量 in SCRK.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("已开票数量"), "FAuxQtyInvoice", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // FIsDiff, FNoBillingQty and FBillingStatus appear as a consecutive trio with the
                // same captions and visibility in all three branches, and they are followed by
                // FReconUserName, FReconDate and FReconStatus.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("是否差异"), "FIsDiff", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认未开票数量"), "FNoBillingQty", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("开票状态"), "FBillingStatus", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账人"), "FReconUserName", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账日期"), "FReconDate", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账状态"), "FReconStatus", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // MapName and MapNumber, both Flase, are added only in the purchase and SCRK
                // branches. The WWGX branch has no counterpart.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对应名称"), "MapName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对应代码"), "MapNumber", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("订单单号"), "OrderBillNo", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("合同单号"), "ContractBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("部门代码"), "DeptID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("部门"), "Dept", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("业务员代码"), "OperaID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("业务员"), "Operator", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // Like the other quantity fields that are not the main received quantity,
                // FAuxQtyMust is declared ColString here and in SCRK. WWGX does not add it.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("应收数量"), "FAuxQtyMust", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("源单单号"), "SourceBillNo", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("源单类型"), "SourceTranType", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("摘要"), "Explanation", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("物料代码"), "ItemID", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("批号"), "BatchNo", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对方单据号"), "POOrdBillNo", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // FAuxPropName and FAuxPropID are added as an adjacent ColInt pair, set to Flase,
                // in all three branches. The second one uses a different pair of numbers (80, 80)
                // from its neighbours.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助属性"), "FAuxPropName", Enum_ColType.ColInt, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助属性代码"), "FAuxPropID", Enum_ColType.ColInt, 80, 80, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // The basic-unit group (FQtyInvoice, StdUnit, StdUnitQtyMust, StdUnitQtyReal) and
                // the common-unit trio after it also appear in SCRK. WWGX keeps only FQtyInvoice
                // from this group.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位开票数量"), "FQtyInvoice", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位"), "StdUnit", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位应收数量"), "StdUnitQtyMust", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位实收数量"), "StdUnitQtyReal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("常用单位"), "CommonUnit", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("常用单位应收数量"), "CommonUnitQtyMust", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("常用单位实收数量"), "CommonUnitQtyReal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // The location and shelf-life columns DCSPName, KFPeriod, KFDate and PeriodDate
                // are shared with SCRK and are Flase in both branches.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("仓位"), "DCSPName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("保质期(天)"), "KFPeriod", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("生产/采购日期"), "KFDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("有效期至"), "PeriodDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // POStyleName, ZPBillNo, POModeName and PayCondition are added only in this
                // branch. The other two kinds have no such columns.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("采购方式"), "POStyleName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("赠品单据号码"), "ZPBillNo", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // The secondary-unit group SecUnitID, SecCoefficient, FSecQty and SecInvoiceQty is
                // repeated in the same order in SCRK and is absent from WWGX.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助单位"), "SecUnitID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("换算率"), "SecCoefficient", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助数量"), "FSecQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助单位开票数量"), "SecInvoiceQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("采购模式"), "POModeName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("检验是否良品"), "ChkPassItem", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("付款条件"), "PayCondition", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // The hidden tail FQtyDecimal, FPriceDecimal, FROB, FSupplyID and FOrgBillInterID
                // is added in this same order near the end of every branch. Only branch-specific
                // hidden extras follow it: FTaxRate and FValueAddRate here, FValueAddRate in SCRK,
                // and FIndex in WWGX.
                mGridHead.Add(new CColHead(1, "FQtyDecimal", "FQtyDecimal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//fQtyDecimal  数量小数位
                mGridHead.Add(new CColHead(1, "FPriceDecimal", "FPriceDecimal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//fPriceDecimal  单价小数位
                mGridHead.Add(new CColHead(1, "FROB", "FROB", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//fROB  红蓝字
                mGridHead.Add(new CColHead(1, "FSupplyID", "FSupplyID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FSupplyID  供应商内码
                mGridHead.Add(new CColHead(1, "FOrgBillInterID", "FOrgBillInterID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FOrgBillInterID  源单单据内码
                // Here FTaxRate is a NeverShow column whose caption is its own key passed through
                // LoadKDString. SCRK and WWGX add the same key earlier in their column lists, as a
                // Flase column with the caption 税率.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FTaxRate"), "FTaxRate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FTaxRate
                // Closes the purchase branch at position 71. SCRK also ends with FValueAddRate;
                // WWGX has no FValueAddRate column.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FValueAddRate"), "FValueAddRate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FValueAddRate
            }
            else if (intRCType == (int)ARAPBillType.Enum_ARAP_ReconciliationSCRK)
            {
                // Subcontract in-stock branch: 63 columns at positions 4 to 66. It keeps the
                // purchase field keys for shared data but renames the captions for processing
                // work. FSupplyIDName becomes 加工单位, FPurchasePrice becomes 含税加工单价 and
                // FPurchaseAmount becomes 含税加工费.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("日期"), "Date", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, true, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("付款日期"), "SettleDate", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // With SettleDate added first at position 5, FBillNo lands at position 6 instead
                // of 5. As in the other branches, only Date and FBillNo pass true for the first
                // flag.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据编号"), "FBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++gridPos, true, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("加工单位"), "FSupplyIDName", Enum_ColType.ColString, 60, 60, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // FPurposeID and FShortNumber are added only in this branch. ItemNumber, which is
                // Flase in the purchase branch, is set to True here.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("委外类型"), "FPurposeID", Enum_ColType.ColString, 60, 60, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("加工材料代码"), "FShortNumber", Enum_ColType.ColString, 60, 60, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("加工材料长代码"), "ItemNumber", Enum_ColType.ColString, 60, 60, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("加工材料名称"), "ItemName", Enum_ColType.ColString, 60, 60, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单位"), "Unit", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("实收数量"), "Fauxqty", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("含税加工单价"), "FPurchasePrice", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // FPurchaseAmount is Flase in this branch, while the purchase and WWGX branches
                // show it. In the other direction, DCStock two lines below is set to True here but
                // is Flase in the purchase branch.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("含税加工费"), "FPurchaseAmount", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("收料仓库代码"), "DCStockID", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("收料仓库名称"), "DCStock", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认数量"), "FConfirmQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认含税加工单价"), "FConfirmPrice", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认含税加工费"), "FConfirmAmount", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("是否差异"), "FIsDiff", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认未开票数量"), "FNoBillingQty", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("开票状态"), "FBillingStatus", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账人"), "FReconUserName", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账日期"), "FReconDate", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账状态"), "FReconStatus", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // FRemark follows the three reconciliation status columns in this branch. In the
                // purchase branch it sits before FAuxQtyInvoice.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账意见"), "FRemark", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("订单单号"), "OrderBillNo", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // ItemModel is Flase here but True in the purchase and WWGX branches, so this kind
                // hides the specification column.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("规格型号"), "ItemModel", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("应收数量"), "FAuxQtyMust", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("源单单号"), "SourceBillNo", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("源单类型"), "SourceTranType", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // Explanation keeps the same key as in the purchase branch, but its caption here
                // is 备注 instead of 摘要.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("备注"), "Explanation", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("批号"), "BatchNo", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("物料代码"), "ItemID", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助属性"), "FAuxPropName", Enum_ColType.ColInt, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助属性代码"), "FAuxPropID", Enum_ColType.ColInt, 80, 80, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // FAuxQtyInvoice is the 35th column of this branch, so it gets position 38 (3
                // leading columns + 35). In the purchase branch it sits at position 20.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("开票数量"), "FAuxQtyInvoice", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位开票数量"), "FQtyInvoice", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位"), "StdUnit", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位应收数量"), "StdUnitQtyMust", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位实收数量"), "StdUnitQtyReal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("常用单位"), "CommonUnit", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("常用单位应收数量"), "CommonUnitQtyMust", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("常用单位实收数量"), "CommonUnitQtyReal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("仓位"), "DCSPName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("保质期(天)"), "KFPeriod", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("生产/采购日期"), "KFDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("有效期至"), "PeriodDate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对应名称"), "MapName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对应代码"), "MapNumber", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助单位"), "SecUnitID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("换算率"), "SecCoefficient", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助数量"), "FSecQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助单位开票数量"), "SecInvoiceQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("检验是否良品"), "ChkPassItem", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // FProcessCost and FProcessPrice are added only in this branch. FTaxAmount and
                // FTaxRate, which follow them, also appear in WWGX with the same captions and
                // Flase visibility.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("加工费"), "FProcessCost", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("税额"), "FTaxAmount", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("加工单价"), "FProcessPrice", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("税率"), "FTaxRate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // The shared hidden tail begins here at position 61, five columns before the end
                // of the branch.
                mGridHead.Add(new CColHead(1, "FQtyDecimal", "FQtyDecimal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//fQtyDecimal  数量小数位
                mGridHead.Add(new CColHead(1, "FPriceDecimal", "FPriceDecimal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//fPriceDecimal  单价小数位
                mGridHead.Add(new CColHead(1, "FROB", "FROB", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//fROB  红蓝字
                mGridHead.Add(new CColHead(1, "FSupplyID", "FSupplyID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FSupplyID  供应商内码
                mGridHead.Add(new CColHead(1, "FOrgBillInterID", "FOrgBillInterID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FOrgBillInterID  源单单据内码
                // Closes the SCRK branch at position 66. No hidden FTaxRate precedes it, because
                // FTaxRate was already added at position 60 as a Flase column.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("FValueAddRate"), "FValueAddRate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FValueAddRate
            }
            else if (intRCType == (int)ARAPBillType.Enum_ARAP_ReconciliationWWGX)
            {
                // Subcontract operation branch: 50 columns at positions 4 to 53. It has no
                // warehouse, MapName or unit-conversion groups, and adds operation keys such as
                // FPassQty, FOperSN, FICMOBillNo and FSubcOutNo. Date is captioned 接收日期 here and
                // Fauxqty is 接收数量.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("接收日期"), "Date", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, true, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据编号"), "FBillNo", Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++gridPos, true, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("加工单位"), "FSupplyIDName", Enum_ColType.ColString, 60, 60, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("接收数量"), "Fauxqty", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // FPassQty is a ColDecimal column found only in this branch. It sits between the
                // received quantity and the unit, so Unit moves to position 9 instead of 11 as in
                // the purchase branch.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("合格数量"), "FPassQty", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单位"), "Unit", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // The shared FPurchasePrice and FPurchaseAmount keys carry tax-inclusive captions
                // here (含税单价, 价税合计). The separate FUnitPrice and FAmount columns further down are
                // Flase.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("含税单价"), "FPurchasePrice", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("价税合计"), "FPurchaseAmount", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认数量"), "FConfirmQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认含税单价"), "FConfirmPrice", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认价税合计"), "FConfirmAmount", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("是否差异"), "FIsDiff", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("确认未开票数量"), "FNoBillingQty", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("开票状态"), "FBillingStatus", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账人"), "FReconUserName", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账日期"), "FReconDate", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账状态"), "FReconStatus", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("对账意见"), "FRemark", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // Every column from FOperSN through FSubcOutNo is set to True. FItemNameDSPName,
                // ItemModel and FAuxQtyInvoice further down are also shown; most other columns
                // after FSubcOutNo are Flase.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("工序号"), "FOperSN", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("工序名称"), "FOperIDDSPName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("生产任务单号"), "FICMOBillNo", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("产品代码"), "FItemIDDSPName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("委外工序转出单号"), "FSubcOutNo", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // The OrderBillNo key is reused here with the caption 销售订单号, whereas the purchase
                // and SCRK branches caption it 订单单号.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("销售订单号"), "OrderBillNo", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("源单单号"), "SourceBillNo", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("源单类型"), "SourceTranType", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("产品名称"), "FItemNameDSPName", Enum_ColType.ColString, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                // FScrapQty and FScrapItemQty, both Flase, are added only in this branch.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("因工报废数量"), "FScrapQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("因料报废数量"), "FScrapItemQty", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // FUnitPrice, FAmount, FTaxRate and FTaxAmount form a hidden block beside the
                // tax-inclusive FPurchasePrice and FPurchaseAmount, which are shown.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单价"), "FUnitPrice", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("金额"), "FAmount", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("税率"), "FTaxRate", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("税额"), "FTaxAmount", Enum_ColType.ColString, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助属性"), "FAuxPropName", Enum_ColType.ColInt, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("辅助属性代码"), "FAuxPropID", Enum_ColType.ColInt, 80, 80, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // Because Date is position 4, SettleDate lands at position 39 here (the 36th
                // column of the branch). It is position 6 in the purchase branch and 5 in SCRK, so
                // the same key does not keep a fixed position across kinds.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("付款日期"), "SettleDate", Enum_ColType.ColString, 90, 90, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("批号"), "BatchNo", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // FWorkShopIDDSPName, FFlowCardNo and FWBBillNo are added only in this branch, and
                // all three are Flase.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("生产车间"), "FWorkShopIDDSPName", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("流转卡号"), "FFlowCardNo", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("工序计划单号"), "FWBBillNo", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // ItemModel appears late in this branch but is set to True, as in the purchase
                // branch.
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("规格型号"), "ItemModel", Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("已开票数量"), "FAuxQtyInvoice", Enum_ColType.ColDecimal, 70, 70, Enum_ColVisble.True, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("基本单位开票数量"), "FQtyInvoice", Enum_ColType.ColString, 70, 70, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("物料代码"), "ItemID", Enum_ColType.ColDecimal, 110, 110, Enum_ColVisble.Flase, ++gridPos, false, true, "left"));
                // The shared hidden tail begins at position 47 in this branch. No FTaxRate or
                // FValueAddRate follows it here.
                mGridHead.Add(new CColHead(1, "FQtyDecimal", "FQtyDecimal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//fQtyDecimal  数量小数位
                mGridHead.Add(new CColHead(1, "FPriceDecimal", "FPriceDecimal", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//fPriceDecimal  单价小数位
                mGridHead.Add(new CColHead(1, "FROB", "FROB", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//fROB  红蓝字
                mGridHead.Add(new CColHead(1, "FSupplyID", "FSupplyID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FSupplyID  供应商内码
                mGridHead.Add(new CColHead(1, "FOrgBillInterID", "FOrgBillInterID", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FOrgBillInterID  源单单据内码

                // FIndex, found in no other branch, is the last column at position 53 (3 leading +
                // 50).
                mGridHead.Add(new CColHead(1, "FIndex", "FIndex", Enum_ColType.ColString, 70, 70, Enum_ColVisble.NeverShow, ++gridPos, false, true, "left"));//FIndex
            }
        }

        /// <summary>
        /// Public and static, so every instance and both members above share one value. It starts
        /// at 1, and this class reads it but never assigns it. The kind used is therefore whatever
        /// was last assigned from outside, or 1 if nothing was. Building grids of two kinds needs a
        /// fresh assignment before each build, because the last assignment wins for all instances.
        /// </summary>
        public static int intRCType = 1;
    }
}
