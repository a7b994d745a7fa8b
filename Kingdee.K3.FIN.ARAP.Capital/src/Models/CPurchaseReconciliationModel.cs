/*
 * Builds and runs the query behind a purchase reconciliation list, returning one row per receipt
 * entry joined to any saved reconciliation record for that entry. GetPurchaseReconciliationInfo
 * calls CreateDataTableForPage, which builds the SQL text with CreateSQL, runs it through query
 * and stores the table in dtResult. CreateSQL picks one of two queries from the cboRCType filter:
 * stock bills (ICStockBill) when it holds any value other than 1002523, and subcontract receipts
 * (ICShop_SubcIn) otherwise. It then merges in the data-permission FROM and WHERE fragments that
 * GetDataAccessSQL builds from column rules matching the chosen tables. Callers set dicFilter and
 * the status fields before the call, because CreateSQL reads them directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Utils;
using System.Text;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// Holds the caller's filter state and the latest result. Each call to
    /// GetPurchaseReconciliationInfo rebuilds the SQL from the current field values, so changing a
    /// field and calling again gives a fresh table.
    /// </summary>
    public class CPurchaseReconciliationModel
    {
        /// <summary>
        /// 供应商ID
        /// </summary>
        public string strSupplyID = string.Empty;
        /// <summary>
        /// 对账状态
        /// </summary>
        public string strReconciliationStatus = string.Empty;
        /// <summary>
        ///  开票状态
        /// </summary>
        public string strBillingStatus = string.Empty;
        /// <summary>
        /// 对账查询结果集
        /// </summary>
        public DataTable dtResult;

        /// <summary>
        /// Filter values keyed by control name. Both queries read cboRCType, rdoBillDate,
        /// rdoSettleDate, dtmStart, dtmEnd, txtSupplierID, txtBillNo, cboIsDiif and cboRBBill; the
        /// stock query also reads txtDepartID, txtEmpID and txtContractNo. CreateSQL and
        /// GetDataAccessSQL index cboRCType before any null check. This field must therefore be
        /// assigned and hold every key its branch reads, or the Dictionary indexer throws.
        /// </summary>
        public Dictionary<string, string> dicFilter = null;
               
        public DataTable dtData;

        /// <summary>
        /// Rebuilds and runs the query, then returns the same table it stores in dtResult. On a
        /// database error the message is shown and an empty table with no columns is returned, not
        /// null.
        /// </summary>
        public DataTable GetPurchaseReconciliationInfo()
        {
            CreateDataTableForPage();
            return dtResult;
        }
        private void CreateDataTableForPage()
        {
            // Assigning here replaces any earlier result, so dtResult only ever holds the latest
            // run.
            dtResult = query(CreateSQL());
        }

        /// <summary>
        /// 取数据范围策略
        /// </summary>
        private void GetDataAccessSQL(ref string strFrom, ref string strWhere)
        {
            KFO.Vector vectorTablesAccess;       //数据权限设置
            KFO.Dictionary dictTableAccess;      //数据权限设置
            KFO.Dictionary dicRet;               //权限SQL

            // Each dictionary added to this vector is one permission rule. Table and DataCol name
            // the master data; BillTableAs and BillCol name the alias and column in the bill query
            // compared with it. The aliases sb and sbe must match those used in both queries in
            // CreateSQL. isSubc uses the same test as CreateSQL, inverted, so the rules always
            // describe the tables actually queried.
            vectorTablesAccess = new KFO.VectorClass();
            // Subcontract receipts (ICShop_SubcIn) use their own column names.
            bool isSubc = string.IsNullOrEmpty(dicFilter["cboRCType"]) || dicFilter["cboRCType"] == "1002523";

            //供应商
            dictTableAccess = new KFO.DictionaryClass();
            dictTableAccess["Table"] = "t_Supplier";
            dictTableAccess["DataTable"] = "t_Supplier";
            dictTableAccess["DataCol"] = "FItemID";
            dictTableAccess["BillTableAs"] = "sb";
            // Subcontract receipts keep the supplier in FSupplierID and stock bills in FSupplyID,
            // so the column follows the branch.
            dictTableAccess["BillCol"] = isSubc ? "FSupplierID" : "FSupplyID";
            vectorTablesAccess.Add(dictTableAccess);

            //物料
            dictTableAccess = new KFO.DictionaryClass();
            dictTableAccess["Table"] = "t_ICItem";
            dictTableAccess["DataTable"] = "t_ICItem";
            dictTableAccess["DataCol"] = "FItemID";
            dictTableAccess["BillTableAs"] = "sbe";
            dictTableAccess["BillCol"] = "FItemID";
            vectorTablesAccess.Add(dictTableAccess);

            //仓库
            dictTableAccess = new KFO.DictionaryClass();
            dictTableAccess["Table"] = "t_Stock";
            dictTableAccess["DataTable"] = "t_Stock";
            dictTableAccess["DataCol"] = "FItemID";
            dictTableAccess["BillTableAs"] = "sbe";
            dictTableAccess["BillCol"] = "FDCStockID";
            // The warehouse rule is built in every case but added only for stock bills, so
            // subcontract receipts get no warehouse restriction.
            if (!isSubc)
            {
                vectorTablesAccess.Add(dictTableAccess);
            }

            //部门
            dictTableAccess = new KFO.DictionaryClass();
            dictTableAccess["Table"] = "t_Department";
            dictTableAccess["DataTable"] = "t_Department";
            dictTableAccess["DataCol"] = "FItemID";
            // For subcontract receipts the department check runs against the entry's workshop
            // (sbe.FWorkShopID), not a header department column.
            dictTableAccess["BillTableAs"] = isSubc ? "sbe" : "sb";
            dictTableAccess["BillCol"] = isSubc ? "FWorkShopID" : "FDeptID";
            vectorTablesAccess.Add(dictTableAccess);

            //业务员
            dictTableAccess = new KFO.DictionaryClass();
            dictTableAccess["Table"] = "t_Emp";
            dictTableAccess["DataTable"] = "t_Emp";
            dictTableAccess["DataCol"] = "FItemID";
            dictTableAccess["BillTableAs"] = "sb";
            dictTableAccess["BillCol"] = "FEmpID";
            // Like the warehouse rule, the salesperson rule applies to stock bills only.
            if (!isSubc)
            {
                vectorTablesAccess.Add(dictTableAccess);
            }

            // GetTableAccessSQL turns the rule list into SQL fragments. CreateSQL appends From
            // after the fixed joins and ANDs Where onto the base conditions.
            dicRet = PublicFunction.GetTableAccessSQL(vectorTablesAccess);

            // When no dictionary comes back, both ref strings keep the empty values CreateSQL
            // passed in, and the query runs without permission limits.
            if (dicRet != null)
            {
                strFrom = Util.DbString(dicRet.GetValue("From"));
                strWhere = Util.DbString(dicRet.GetValue("Where"));
            }
        }
        /// <summary>
        /// 创建静态数据SQL
        /// </summary>
        private string CreateSQL()
        {
            StringBuilder strSQL = new StringBuilder();
            string strFrom = "";
            string strWhere = "";
            
            // Permission fragments are fetched first because they have to be spliced in between
            // the fixed joins and the WHERE clause.
            GetDataAccessSQL(ref strFrom, ref strWhere);
            // A non-empty value other than 1002523 (for example "1") selects the stock-bill query.
            // An empty value or 1002523 selects the subcontract query.
            if (!string.IsNullOrEmpty(dicFilter["cboRCType"]) && dicFilter["cboRCType"] != "1002523")
            {
                // The batch first reads StartReconDate from t_SystemProfile, falling back to
                // 1900-01-01, and the WHERE clause below drops bills dated earlier. FReconStatus
                // is 1 when the joined reconciliation row has a date. Price and amount come from
                // the purchase columns when FTranType is 1 and from the processing tax columns
                // otherwise. Reconciliation rows are matched on bill and entry ID only.
                strSQL.Append(@" SET NOCOUNT ON 
                            DECLARE @StartReconDate datetime
                            SET @StartReconDate=ISNULL((SELECT FValue FROM t_SystemProfile WHERE FCategory='ARAP' AND FKey='StartReconDate'),'1900-01-01')
                            SELECT  icitem.FTaxRate ,sup.FValueAddRate, sb.FOrgBillInterID,  sb.FROB,  sb.FInterID as FInterID, sbe.FEntryID as FEntryID,  CONVERT(varchar(100), sb.FDate, 23) as Fdate,CONVERT(varchar(100), FSettleDate, 23) as FSettleDate ,sb.FBillNo,FSupplyID, sup.FName as FSupplyIDName,sbe.FItemID,icitem.FNumber, 
                             icitem.FName, icitem.FModel,icitem.FUnitID,mu.FName as muFName, sbe.Fauxqty, sbe.FDCStockID,  
                             st.FName as stFName, sbe.FOrderBillNo , sbe.FContractBillNo,sb.FDeptID, dept.FName as deptFName,   
                             sb.FEmpID, emp1.FName as empFName, sbe.FAuxQtyMust,sbe.FSourceBillNo, sbe.FSourceTranType, 
                             ictran.FName as ictranFName,sb.FExplanation,sbe.FBatchNo,sb.FPOOrdBillNo, ''as FZSX, sbe.FAuxPropID, 
                             sbe.FAuxQtyInvoice,sbe.FQtyInvoice,meau1.fname as fname1,sbe.FQtyMust,sbe.FQty,sbe.FDCSPID,stp.FName as stpFName, 
                             sbe.FKFPeriod,sbe.FKFDate, sbe.FPeriodDate, sb.FPOStyle, subm1.FName as subm1FName, sbe.FMapNumber, 
                             sbe.FMapName, sbe.FSecCoefficient,sbe.FSecQty,sbe.FSecInvoiceQty,sb.FPOMode,subm2.FName as sbum2FName, 
                             sbe.FChkPassItem,icitem.FCUUnitID,meau2.fname as fname2 ,icitem.FSecUnitID,meau3.fname as fname3, sb.FPayCondition, 
                             pcc.FName as pccFName,aux.FName as auxFName, rec.FQty as FConfirmQty, rec.FPrice as FConfirmPrice,  
                             rec.FAmount as FConfirmAmount, rec.FRemark as FRemark, rec.FUserID as confirmFUserID,user1.fname as FReconUserName, CONVERT(varchar(100), rec.FDate, 23) as FReconDate, 
                             case when rec.FDate IS NULL then 0 else 1 end as FReconStatus, rec.FIsDiff,icitem.FPriceDecimal, icitem.FQtyDecimal, (case sb.FTranType when 1 then sbe.FPurchasePrice else sbe.FProcessTaxPrice end) as FPurchasePrice,(case sb.FTranType when 1 then sbe.FPurchaseAmount else sbe.FProcessTaxCost end ) as FPurchaseAmount,t632.FName AS FPurposeID,icitem.FShortNumber,sbe.FProcessCost,sbe.FProcessPrice,sbe.FTaxAmount    
                             FROM ICStockBillEntry as sbe 
                             INNER JOIN ICStockBill as sb on sb.FInterID = sbe.FInterID 
                             LEFT JOIN t_Supplier as sup on sup.FItemID = sb.FSupplyID 
                             LEFT JOIN t_ICItem as icitem on icitem.FItemID = sbe.FItemID 
                             LEFT JOIN t_MeasureUnit as mu on mu.FMeasureUnitID = sbe.FUnitID 
                             LEFT JOIN t_Stock as st on st.FItemID = sbe.FDCStockID 
                             LEFT JOIN t_StockPlace as stp on stp.FSPID = sbe.FDCSPID 
                             LEFT JOIN t_Department as dept on dept.FItemID = sb.FDeptID 
                             LEFT JOIN t_Emp as emp1 on emp1.FItemID = sb.FEmpID 
                             LEFT JOIN ICTransactionType as ictran on ictran.FID = sbe.FSourceTranType 
                             LEFT JOIN t_SubMessage as subm1 on subm1.FInterID = sb.FPOStyle 
                             LEFT JOIN t_SubMessage as subm2 on subm2.FInterID = sb.FPOMode 
                             LEFT JOIN t_MeasureUnit as meau1 on meau1.FMeasureUnitID = icitem.FUnitID 
                             LEFT JOIN t_MeasureUnit as meau2 on meau2.FMeasureUnitID = icitem.FCUUnitID 
                             LEFT JOIN t_MeasureUnit as meau3 on meau3.FMeasureUnitID = icitem.FSecUnitID 
                             LEFT JOIN t_PayColCondition as pcc on pcc.FID = sb.FPayCondition 
                             LEFT JOIN t_AuxItem as aux on aux.FItemID = sbe.FAuxPropID 
                             LEFT JOIN t_RP_ReconPlatform as rec on rec.FInterID = sb.FInterID and rec.FEntryID = sbe.FEntryID  
                             LEFT JOIN t_User as user1 on user1.FUserID = rec.FUserID
                             LEFT JOIN t_Submessage t632 ON sb.FPurposeID = t632.FInterID  AND t632.FInterID<>0 ");
                // The fragment may add joins that refer to sb or sbe, so it has to come after the
                // fixed joins and before WHERE.
                if (!string.IsNullOrEmpty(strFrom))
                {
                    strSQL.Append(strFrom);
                }

                // Keeps only bills with a checker set and not cancelled, dated on or after the
                // reconciliation start date.
                strSQL.Append(@" WHERE sb.FCheckerID>0 AND sb.FCancellation = 0 AND sb.FDate>=@StartReconDate ");
                if (!string.IsNullOrEmpty(strWhere))
                {
                    strSQL.Append(" AND " + strWhere);
                }

                // Used only by this stock-bill branch. If txtSupplierID is also filled, both IN
                // lists are ANDed, so a row must match both.
                if (!string.IsNullOrEmpty(this.strSupplyID))
                {
                    strSQL.Append(" AND sb.FSupplyID in(" + SafeNumberList(this.strSupplyID) + ") ");
                }

                // "1" keeps entries with a dated reconciliation record and "0" keeps those without
                // one; any other value adds no condition.
                if ("1".Equals(this.strReconciliationStatus))
                {
                    strSQL.Append(" AND rec.FDate IS NOT NULL ");
                }
                else if ("0".Equals(this.strReconciliationStatus))
                {
                    strSQL.Append(" AND rec.FDate IS NULL ");
                }

                // The quantity compared with the invoiced quantity depends on the confirmed
                // quantity. With no confirmed quantity it is Fauxqty. Otherwise it is the smaller
                // of the absolute confirmed quantity and the absolute Fauxqty. "1" keeps rows
                // where the invoiced quantity has reached it. Example: Fauxqty 10 and confirmed 8
                // compares 8 with the invoiced quantity, so 8 invoiced passes and 5 does not.
                if ("1".Equals(this.strBillingStatus))
                {
                    strSQL.Append(@" AND (((ABS(ISNULL(rec.FQty,0)) = 0) AND (sbe.Fauxqty - sbe.FAuxQtyInvoice <= 0))
                                OR (((ABS(ISNULL(rec.FQty,0)) <> 0) AND (ABS(ISNULL(sbe.Fauxqty,0)) - ABS(ISNULL(rec.FQty,0)) >=0) AND (ABS(ISNULL(rec.FQty,0)) - ABS(ISNULL(sbe.FAuxQtyInvoice,0)) <=0)) 
                                OR  ((ABS(ISNULL(rec.FQty,0)) <> 0) AND (ABS(ISNULL(sbe.Fauxqty,0)) - ABS(ISNULL(rec.FQty,0)) < 0) AND (ABS(ISNULL(sbe.Fauxqty,0)) - ABS(ISNULL(sbe.FAuxQtyInvoice,0)) <=0)))) ");
                }
                else if ("2".Equals(this.strBillingStatus))
                {
                    // "2" uses the same three cases with the comparison reversed (greater than
                    // zero), so with Fauxqty 10, confirmed 8 and 5 invoiced the row is kept here.
                    strSQL.Append(@" AND (((ABS(ISNULL(rec.FQty,0)) = 0) AND (sbe.Fauxqty - sbe.FAuxQtyInvoice > 0))
                                OR (((ABS(ISNULL(rec.FQty,0)) <> 0) AND (ABS(ISNULL(sbe.Fauxqty,0)) - ABS(ISNULL(rec.FQty,0)) >=0) AND (ABS(ISNULL(rec.FQty,0)) - ABS(ISNULL(sbe.FAuxQtyInvoice,0)) >0)) 
                                OR  ((ABS(ISNULL(rec.FQty,0)) <> 0) AND (ABS(ISNULL(sbe.Fauxqty,0)) - ABS(ISNULL(rec.FQty,0)) < 0) AND (ABS(ISNULL(sbe.Fauxqty,0)) - ABS(ISNULL(sbe.FAuxQtyInvoice,0)) >0)))) ");
                }

                if( dicFilter != null && dicFilter.Count > 0)
                {
                    // The radio values are compared as the text "True". If both are "True", the
                    // bill-date range wins.
                    if(dicFilter["rdoBillDate"] == "True")
                    {
                        // Dates go in as quoted text after quote-doubling, and SQL Server converts
                        // them when comparing with the datetime column. Both ends are inclusive.
                        strSQL.Append(" AND sb.FDate>='" + EscapeSqlString(dicFilter["dtmStart"]) + "' ");
                        strSQL.Append(" AND sb.FDate<='" + EscapeSqlString(dicFilter["dtmEnd"]) + "' ");
                    }
                    else if(dicFilter["rdoSettleDate"] == "True")
                    {
                        strSQL.Append(" AND sb.FSettleDate>='" + EscapeSqlString(dicFilter["dtmStart"]) + "' ");
                        strSQL.Append(" AND sb.FSettleDate<='" + EscapeSqlString(dicFilter["dtmEnd"]) + "' ");
                    }
                    if (!string.IsNullOrEmpty(dicFilter["txtSupplierID"]))
                    {
                        // SafeNumberList strips everything but digits, commas, minus signs and
                        // spaces, so only a comma-separated ID list reaches the IN clause.
                        strSQL.Append(" AND sb.FSupplyID in (" + SafeNumberList(dicFilter["txtSupplierID"]) + ")");
                    }
                    if (!string.IsNullOrEmpty(dicFilter["txtDepartID"]))
                    {
                        strSQL.Append(" AND sb.FDeptID in ( " + SafeNumberList(dicFilter["txtDepartID"]) + ")");
                    }
                    if (!string.IsNullOrEmpty(dicFilter["txtEmpID"]))
                    {
                        strSQL.Append(" AND sb.FEmpID in ( " + SafeNumberList(dicFilter["txtEmpID"]) + ")");
                    }
                    if (!string.IsNullOrEmpty(dicFilter["txtContractNo"]))
                    {
                        // Text filters are exact matches, with single quotes doubled by
                        // EscapeSqlString.
                        strSQL.Append(" AND sbe.FContractBillNo='" + EscapeSqlString(dicFilter["txtContractNo"]) + "'");
                    }
                    if (!string.IsNullOrEmpty(dicFilter["txtBillNo"]))
                    {
                        strSQL.Append(" AND sbe.FOrderBillNo='" + EscapeSqlString(dicFilter["txtBillNo"]) + "'");
                    }
                    if (!string.IsNullOrEmpty(dicFilter["cboIsDiif"]))
                    {
                        // "2" means no filter on FIsDiff; any other value is reduced to digits and
                        // compared directly.
                        if (!"2".Equals(dicFilter["cboIsDiif"]))
                        {
                            strSQL.Append(" AND rec.FIsDiff=" + SafeNumberList(dicFilter["cboIsDiif"]));
                        }
                    }
                    if (!string.IsNullOrEmpty(dicFilter["cboRCType"]))
                    {
                        // The same value that chose this branch also limits the bills to that
                        // FTranType.
                        strSQL.Append(" AND sb.FTranType=" + SafeNumberList(dicFilter["cboRCType"]));
                    }
                    
                    if (!string.IsNullOrEmpty(dicFilter["cboRBBill"]))
                    {
                        // "0" leaves FROB unfiltered; other values restrict it.
                        if (!"0".Equals(dicFilter["cboRBBill"]))
                        {
                            strSQL.Append(" AND sb.FROB=" + SafeNumberList(dicFilter["cboRBBill"]));
                        }
                    }
                    // Rows are sorted by supplier and then bill number, but only when dicFilter
                    // has entries, since the ORDER BY sits inside this block.
                    strSQL.Append(" order by sb.FSupplyID, sb.FBillNo ");
                }
            }
            else
            {
                // Subcontract columns are aliased to the stock query's names (FSupplyID, Fauxqty,
                // FPurchasePrice, FPurchaseAmount, FSettleDate, FAuxQtyInvoice), so callers can
                // read either result with the same names. Reconciliation rows are matched on bill
                // and entry and must also carry FTranType 99.
                strSQL.Append(@" SET NOCOUNT ON 
                            DECLARE @StartReconDate datetime
                            SET @StartReconDate=ISNULL((SELECT FValue FROM t_SystemProfile WHERE FCategory='ARAP' AND FKey='StartReconDate'),'1900-01-01')
                            SELECT sb.FInterID,sbe.FEntryID,sbe.FIndex,t_Currency.FScale ,t_ICItem.FQtyDecimal,t_ICItem.FPriceDecimal,sb.FDate,sb.FBillNo,t_Supplier.FName AS FSupplyIDName,sb.FSupplierID as FSupplyID,sbe.FReceiveQty as Fauxqty,sbe.FPassQty,t_Measureunit.FName AS muFName,sbe.FAuxTaxPrice as FPurchasePrice,sbe.FAmountIncludeTax as FPurchaseAmount,rec.FQty as FConfirmQty, rec.FPrice as FConfirmPrice, rec.FAmount as FConfirmAmount, rec.FIsDiff, case when rec.FDate IS NULL then 0 else 1 end as FReconStatus,rec.FUserID as confirmFUserID,user1.fname as FReconUserName, CONVERT(varchar(100), rec.FDate, 23) as FReconDate,rec.FRemark as FRemark,sbe.FOperSN,t_SubMessage.FName AS FOperIDDSPName,sbe.FICMOBillNo,t_ICItem.FNumber AS FItemIDDSPName,sbe.FSubcOutNo,sbe.FOrderBillNo ,sbe.FBillNo_SRC as FSourceBillNo,ICClassType1.FName_CHS AS ictranFName,t_ICItem.FName AS FItemNameDSPName,sbe.FScrapQty,sbe.FScrapItemQty,sbe.FUnitPrice,sbe.FAmount,sbe.FTaxOfRate as FTaxRate,sbe.FTaxAmount,t_AuxItem.FName AS auxFName,sbe.FAuxPropID,sb.FPaymentDate as FSettleDate,sbe.FBatchNo,t_Department.FName AS FWorkShopIDDSPName,sbe.FFlowCardNo,sbe.FWBBillNo,t_ICItem.FModel,sbe.FInvoiceRelQty as FAuxQtyInvoice,sbe.FInvoiceRelBaseQty as FQtyInvoice,sbe.FItemID,sb.FROB
FROM ICShop_SubcIn sb  INNER JOIN ICShop_SubcInEntry sbe ON sb.FInterID=sbe.FInterID
                             LEFT  JOIN t_Supplier  ON sb.FSupplierID=t_Supplier.FItemID AND t_Supplier.FItemID<>0
                             LEFT  JOIN t_Currency  ON sb.FCurrencyID=t_Currency.FCurrencyID AND t_Currency.FCurrencyID<>0
                             LEFT  JOIN t_SubMessage  ON sbe.FOperID=t_SubMessage.FInterID AND t_SubMessage.FInterID<>0
                             LEFT  JOIN t_ICItem  ON sbe.FItemID=t_ICItem.FItemID AND t_ICItem.FItemID<>0
                             LEFT  JOIN t_Measureunit  ON sbe.FUnitID=t_Measureunit.FItemID AND t_Measureunit.FItemID<>0
                             LEFT  JOIN t_AuxItem  ON sbe.FAuxPropID=t_AuxItem.FItemID AND t_AuxItem.FItemID<>0
                             LEFT  JOIN t_Department  ON sbe.FWorkShopID=t_Department.FItemID AND t_Department.FItemID<>0
                             LEFT  JOIN ICClassType ICClassType1 ON ABS(sbe.FClassID_SRC)=ABS(ICClassType1.FID) AND ICClassType1.FID<>0
                             LEFT JOIN t_RP_ReconPlatform as rec on rec.FInterID = sb.FInterID and rec.FEntryID = sbe.FEntryID  and rec.FTranType=99
                             LEFT JOIN t_User as user1 on user1.FUserID = rec.FUserID
");
                if (!string.IsNullOrEmpty(strFrom))
                {
                    strSQL.Append(strFrom);
                }

                // Here only the checker and start-date conditions apply; no cancellation column is
                // tested.
                strSQL.Append(" WHERE sb.FCheckerID>0 AND sb.FDate>=@StartReconDate ");
                if (!string.IsNullOrEmpty(strWhere))
                {
                    strSQL.Append(" AND " + strWhere);
                }

                // Same reconciliation-status rule as the stock branch.
                if ("1".Equals(this.strReconciliationStatus))
                {
                    strSQL.Append(" AND rec.FDate IS NOT NULL ");
                }
                else if ("0".Equals(this.strReconciliationStatus))
                {
                    strSQL.Append(" AND rec.FDate IS NULL ");
                }

                // This branch applies fewer filters. Department, employee, contract, billing
                // status, cboRCType and strSupplyID have no effect on subcontract receipts.
                if (dicFilter != null && dicFilter.Count > 0)
                {
                    if (dicFilter["rdoBillDate"] == "True")
                    {
                        strSQL.Append(" AND sb.FDate>='" + EscapeSqlString(dicFilter["dtmStart"]) + "' ");
                        strSQL.Append(" AND sb.FDate<='" + EscapeSqlString(dicFilter["dtmEnd"]) + "' ");
                    }
                    else if (dicFilter["rdoSettleDate"] == "True")
                    {
                        // For subcontract receipts the settlement-date option filters
                        // FPaymentDate, the column aliased as FSettleDate above.
                        strSQL.Append(" AND sb.FPaymentDate>='" + EscapeSqlString(dicFilter["dtmStart"]) + "' ");
                        strSQL.Append(" AND sb.FPaymentDate<='" + EscapeSqlString(dicFilter["dtmEnd"]) + "' ");
                    }
                    if (!string.IsNullOrEmpty(dicFilter["txtSupplierID"]))
                    {
                        strSQL.Append(" AND sb.FSupplierID in (" + SafeNumberList(dicFilter["txtSupplierID"]) + ")");
                    }
                    if (!string.IsNullOrEmpty(dicFilter["txtBillNo"]))
                    {
                        strSQL.Append(" AND sbe.FOrderBillNo='" + EscapeSqlString(dicFilter["txtBillNo"]) + "'");
                    }
                    if (!string.IsNullOrEmpty(dicFilter["cboIsDiif"]))
                    {
                        if (!"2".Equals(dicFilter["cboIsDiif"]))
                        {
                            strSQL.Append(" AND rec.FIsDiff=" + SafeNumberList(dicFilter["cboIsDiif"]));
                        }
                    }
                    if (!string.IsNullOrEmpty(dicFilter["cboRBBill"]))
                    {
                        if (!"0".Equals(dicFilter["cboRBBill"]))
                        {
                            strSQL.Append(" AND sb.FROB=" + SafeNumberList(dicFilter["cboRBBill"]));
                        }
                    }
                }
            }
            return strSQL.ToString();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            // Doubles each single quote so the value stays inside its SQL literal. For example,
            // A'B becomes A''B. A null returns null, which string concatenation then treats as
            // empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 只保留数字列表中允许的字符
        /// </summary>
        private static string SafeNumberList(string value)
        {
            // A null stays null; concatenated, it leaves the IN list or comparison empty.
            if (value == null)
            {
                return null;
            }
            StringBuilder sbValue = new StringBuilder();
            foreach (char c in value)
            {
                // Any other character is dropped. For example, "12, 34;x" becomes "12, 34", and a
                // value with no allowed characters becomes an empty string.
                if (char.IsDigit(c) || c == ',' || c == '-' || c == ' ')
                {
                    sbValue.Append(c);
                }
            }
            return sbValue.ToString();
        }

        private DataTable query(string strSQL)
        {
            // This empty table is what the caller gets if the query fails.
            DataTable dt = new DataTable();
            AccessFromCom accessFromCom = null;
            try
            {
                accessFromCom = new AccessFromCom();
                // The whole SQL batch, including its SET and DECLARE statements, is sent as one
                // command.
                dt = accessFromCom.GetDataTable(strSQL);
                accessFromCom = null;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of being rethrown, so callers cannot tell a
                // failure from an empty result except by the missing columns.
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                accessFromCom = null;
            }

            return dt;
        }

    }
}
