/*
 * Reads and rewrites the receivable and payable settlement plan lines of a single bill.
 * lngGetSCPlanData picks one of six queries by bill class type, each returning the same column set
 * of open plan lines (FRemainAmountFor<>0) for one bill and currency. lngUpdateSCPlanData replaces
 * a bill's open plan lines with the rows a caller edited: it reads the IDs of the current open
 * lines, builds one INSERT per edited row copying bill-level columns from the first open line,
 * appends a DELETE of the old lines, and sends everything as one batch. Both methods return 1 on
 * success and -1 on failure, discarding exceptions. They agree on which key column (FBillID or
 * FInterID) and which FIsInit value identify a bill's lines, so the lines the update deletes are
 * the ones the read shows.
 */
using Kingdee.K3.COMMON.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    public class CSCPlanChangeModel
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL string literal, e.g.
        /// a'b becomes a''b; null stays null, and concatenating null into a string adds nothing.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取应收应付核销计划数据
        /// </summary>
        public long lngGetSCPlanData(string strInterID, string strClassTypeID, string strCurrencyID, ref DataTable dtResult)
        {
            // The result starts at -1 and dtResult is cleared first, so a caller sees -1 with a
            // null table whenever the query does not complete.
            long lngErr = -1L;
            dtResult = null;
            string strMainSql = string.Empty;
            // strClassTypeID is only compared against fixed codes and never concatenated into SQL,
            // so only the two values embedded in the queries go through EscapeSql.
            strInterID = EscapeSql(strInterID);
            strCurrencyID = EscapeSql(strCurrencyID);
            // Each branch selects the same columns under the same aliases (FBillNo, FARDate,
            // FCustID_DSPName, FCurrencyName, FScale and the plan amounts), so the caller gets one
            // table layout for every bill type; an unlisted class type leaves strMainSql empty.
            if (strClassTypeID == "1000021")  //其他应收单
            {
                // Other receivable bills link to their plan lines through FBillID and are limited
                // to FRP=1 and non-opening lines (FIsInit=0); the INNER JOIN on t_Item drops bills
                // without a matching customer.
                strMainSql = @"SELECT t_RP_Plan_Ar.FDetailID,t_RP_Plan_Ar.FEntryID,t_RP_Plan_Ar.FInterID,t_RP_Plan_Ar.FBillID,t_ItemClass.FName as ItemClassType,t_Item1.FName AS FCustID_DSPName,t_currency.FName as FCurrencyName,t_RP_ARPBill.FNumber as FBillNo,t_RP_ARPBill.FClassTypeID,t_RP_Plan_Ar.fdate AS 'FARDate',t_RP_Plan_Ar.FAmount,t_RP_Plan_Ar.FAmountFor ,t_RP_Plan_Ar.FRemainAmount,t_RP_Plan_Ar.FRemainAmountFor ,t_RP_ARPBill.FExchangeRate,t_currency.FScale FROM t_RP_ARPBill  INNER JOIN t_RP_Plan_Ar  ON t_RP_ARPBill.FBillID=t_RP_Plan_Ar.FBillID AND t_RP_Plan_Ar.FIsInit=0 and t_RP_ARPBill.FRP=1 and t_RP_Plan_Ar.FRemainAmountFor<>0  and t_RP_ARPBill.FCurrencyID='" + strCurrencyID + "' and t_RP_Plan_Ar.FBillID='" + strInterID + @"'
                         LEFT  JOIN t_ItemClass  ON t_RP_ARPBill.FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0
                         INNER  JOIN t_Item t_Item1 ON t_RP_ARPBill.FCustomer=t_Item1.FItemID AND t_Item1.FItemID<>0 
                         LEFT  JOIN t_currency  ON t_RP_ARPBill.FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0
                         LEFT  JOIN t_Department  ON t_RP_ARPBill.FDepartment=t_Department.FItemID AND t_Department.FItemID<>0
                         LEFT  JOIN t_Emp  ON t_RP_ARPBill.FEmployee=t_Emp.FItemID AND t_Emp.FItemID<>0  
                         LEFT  JOIN t_User t_User1 ON t_RP_ARPBill.FChecker=t_User1.FUserID AND t_User1.FUserID<>0
                         LEFT  JOIN t_PayColConditionEntry  ON t_RP_ARPBill.FPayCondition=t_PayColConditionEntry.FID
                         where t_RP_ARPBill.FClassTypeID in (1000021)  AND t_RP_ARPBill.FSubSystemID>=0 ";
            }
            else if (strClassTypeID == "1000000" || strClassTypeID == "1000002")//销售发票、红字销售发票
            {
                // Invoices link through FInterID instead; the WHERE clause also keeps only
                // invoices found in t_rp_contact with ftype=3 and not cancelled, a NULL
                // FCancellation counting as 0.
                strMainSql = @"SELECT t_RP_Plan_Ar.FDetailID,t_RP_Plan_Ar.FEntryID,t_RP_Plan_Ar.FInterID,t_RP_Plan_Ar.FBillID,t_ItemClass.FName as ItemClassType,t_Item1.FName AS FCustID_DSPName,t_currency.FName as FCurrencyName,ICSale.FBillNo,ICSale.FClassTypeID,t_RP_Plan_Ar.fdate AS 'FARDate',t_RP_Plan_Ar.FAmount,t_RP_Plan_Ar.FAmountFor ,t_RP_Plan_Ar.FRemainAmount,t_RP_Plan_Ar.FRemainAmountFor ,ICSale.FExchangeRate,t_currency.FScale FROM ICSale  INNER JOIN t_RP_Plan_Ar  ON ICSale.FInterID=t_RP_Plan_Ar.FInterID AND t_RP_Plan_Ar.FIsInit=0 and t_RP_Plan_Ar.FRemainAmountFor<>0  and ICSale.FCurrencyID='" + strCurrencyID + "' and t_RP_Plan_Ar.FInterID='" + strInterID + @"'
                         LEFT  JOIN t_ItemClass  ON ICSale.FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0
                         INNER  JOIN t_Item t_Item1 ON ICSale.FCustID=t_Item1.FItemID AND t_Item1.FItemID<>0 
                         LEFT  JOIN t_currency  ON ICSale.FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0
                         LEFT  JOIN t_Department  ON ICSale.FDeptID=t_Department.FItemID AND t_Department.FItemID<>0
                         LEFT  JOIN t_Emp  ON ICSale.FEmpID=t_Emp.FItemID AND t_Emp.FItemID<>0
                         LEFT  JOIN t_User t_User1 ON ICSale.FCheckerID=t_User1.FUserID AND t_User1.FUserID<>0
                         LEFT  JOIN t_PayColConditionEntry  ON ICSale.FPayCondition=t_PayColConditionEntry.FID
                         where ICSale.FClassTypeID in (1000000,1000002)  AND  ( ICSale.FSubSystemID>=0 and ICSale.finterid in(select finvoiceid from t_rp_contact where ftype=3 and finvoiceid>0) and isnull(ICSale.FCancellation,0)=0 )";
            }
            else if (strClassTypeID == "1000022")//其他应付单
            {
                // Mirrors the other-receivable query against t_RP_Plan_Ap, picking payable bills
                // by FRP=0.
                strMainSql = @"SELECT t_RP_Plan_Ap.FDetailID,t_RP_Plan_Ap.FEntryID,t_RP_Plan_Ap.FInterID,t_RP_Plan_Ap.FBillID,t_ItemClass.FName as ItemClassType,t_Item1.FName AS FCustID_DSPName,t_currency.FName as FCurrencyName,t_RP_ARPBill.FNumber as FBillNo,t_RP_ARPBill.FClassTypeID,t_RP_Plan_Ap.fdate AS 'FARDate',t_RP_Plan_Ap.FAmount,t_RP_Plan_Ap.FAmountFor ,t_RP_Plan_Ap.FRemainAmount,t_RP_Plan_Ap.FRemainAmountFor ,t_RP_ARPBill.FExchangeRate,t_currency.FScale FROM t_RP_ARPBill  INNER JOIN t_RP_Plan_Ap  ON t_RP_ARPBill.FBillID=t_RP_Plan_Ap.FBillID AND t_RP_Plan_Ap.FIsInit=0 and t_RP_ARPBill.FRP=0 and t_RP_Plan_Ap.FRemainAmountFor<>0  and t_RP_ARPBill.FCurrencyID='" + strCurrencyID + "' and t_RP_Plan_Ap.FBillID='" + strInterID + @"'
                         LEFT  JOIN t_ItemClass  ON t_RP_ARPBill.FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0
                         INNER  JOIN t_Item t_Item1 ON t_RP_ARPBill.FCustomer=t_Item1.FItemID AND t_Item1.FItemID<>0 
                         LEFT  JOIN t_currency  ON t_RP_ARPBill.FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0
                         LEFT  JOIN t_Department  ON t_RP_ARPBill.FDepartment=t_Department.FItemID AND t_Department.FItemID<>0
                         LEFT  JOIN t_Emp  ON t_RP_ARPBill.FEmployee=t_Emp.FItemID AND t_Emp.FItemID<>0  
                         LEFT  JOIN t_User t_User1 ON t_RP_ARPBill.FChecker=t_User1.FUserID AND t_User1.FUserID<>0
                         LEFT  JOIN t_PayColConditionEntry  ON t_RP_ARPBill.FPayCondition=t_PayColConditionEntry.FID
                         where t_RP_ARPBill.FClassTypeID in (1000022)  AND t_RP_ARPBill.FSubSystemID>=0 ";
            }
            else if (strClassTypeID == "1000003" || strClassTypeID == "1000004" || strClassTypeID == "1007140")//采购发票,红字采购发票,采购普通发票
            {
                // Purchase invoices link through FInterID and take the counterparty from
                // FSupplyID; unlike the other branches this one has no FSubSystemID filter.
                strMainSql = @"SELECT t_RP_Plan_Ap.FDetailID,t_RP_Plan_Ap.FEntryID,t_RP_Plan_Ap.FInterID,t_RP_Plan_Ap.FBillID,t_ItemClass.FName as ItemClassType,t_Item1.FName AS FCustID_DSPName,t_currency.FName as FCurrencyName,ICPurchase.FBillNo,ICPurchase.FClassTypeID,t_RP_Plan_Ap.fdate AS 'FARDate',t_RP_Plan_Ap.FAmount,t_RP_Plan_Ap.FAmountFor ,t_RP_Plan_Ap.FRemainAmount,t_RP_Plan_Ap.FRemainAmountFor ,ICPurchase.FExchangeRate,t_currency.FScale FROM ICPurchase  INNER JOIN t_RP_Plan_Ap  ON ICPurchase.FInterID=t_RP_Plan_Ap.FInterID AND t_RP_Plan_Ap.FIsInit=0 and t_RP_Plan_Ap.FRemainAmountFor<>0  and ICPurchase.FCurrencyID='" + strCurrencyID + "' and t_RP_Plan_Ap.FInterID='" + strInterID + @"'
                         LEFT  JOIN t_ItemClass  ON ICPurchase.FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0
                         INNER  JOIN t_Item t_Item1 ON ICPurchase.FSupplyID=t_Item1.FItemID AND t_Item1.FItemID<>0 
                         LEFT  JOIN t_currency  ON ICPurchase.FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0
                         LEFT  JOIN t_Department  ON ICPurchase.FDeptID=t_Department.FItemID AND t_Department.FItemID<>0
                         LEFT  JOIN t_Emp  ON ICPurchase.FEmpID=t_Emp.FItemID AND t_Emp.FItemID<>0
                         LEFT  JOIN t_User t_User1 ON ICPurchase.FCheckerID=t_User1.FUserID AND t_User1.FUserID<>0
                         LEFT  JOIN t_PayColConditionEntry  ON ICPurchase.FPayCondition=t_PayColConditionEntry.FID
                         where ICPurchase.FClassTypeID in (1000003,1000004,1007140) ";
            }
            else if (strClassTypeID == "1000500" || strClassTypeID == "1000501" || strClassTypeID == "1000520")//客户往来应收期初
            {
                // Opening-balance entries come from t_rp_BegData and own the FIsInit=1 plan lines;
                // the counterparty is FComID and there is no checker join.
                strMainSql = @"SELECT t_RP_Plan_Ar.FDetailID,t_RP_Plan_Ar.FEntryID,t_RP_Plan_Ar.FInterID,t_RP_Plan_Ar.FBillID,t_ItemClass.FName as ItemClassType,t_Item1.FName AS FCustID_DSPName,t_currency.FName as FCurrencyName,t_rp_BegData.FBillNo,t_rp_BegData.FClassTypeID,t_RP_Plan_Ar.fdate AS 'FARDate',t_RP_Plan_Ar.FAmount,t_RP_Plan_Ar.FAmountFor ,t_RP_Plan_Ar.FRemainAmount,t_RP_Plan_Ar.FRemainAmountFor ,t_rp_BegData.FExchangeRate,t_currency.FScale FROM t_rp_BegData  INNER JOIN t_RP_Plan_Ar  ON t_rp_BegData.FInterID=t_RP_Plan_Ar.FInterID AND t_RP_Plan_Ar.FIsInit=1 and t_RP_Plan_Ar.FRemainAmountFor<>0  and t_rp_BegData.FCurrencyID='" + strCurrencyID + "' and t_RP_Plan_Ar.FInterID='" + strInterID + @"'
                         LEFT  JOIN t_ItemClass  ON t_rp_BegData.FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0
                         INNER  JOIN t_Item t_Item1 ON t_rp_BegData.FComID=t_Item1.FItemID AND t_Item1.FItemID<>0 
                         LEFT  JOIN t_currency  ON t_rp_BegData.FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0
                         LEFT  JOIN t_Department  ON t_rp_BegData.FDepID=t_Department.FItemID AND t_Department.FItemID<>0
                         LEFT  JOIN t_Emp  ON t_rp_BegData.FEmpID=t_Emp.FItemID AND t_Emp.FItemID<>0
                         LEFT  JOIN t_PayColConditionEntry  ON t_rp_BegData.FPayCondition=t_PayColConditionEntry.FID
                         where t_rp_BegData.FClassTypeID in (1000500,1000501,1000520)  AND t_rp_BegData.FSubSystemID>=0";
            }
            else if (strClassTypeID == "1000502" || strClassTypeID == "1000503" || strClassTypeID == "1000521") //供应商往来应付期初
            {
                // Same as the receivable opening query but against t_RP_Plan_Ap.
                strMainSql = @"SELECT t_RP_Plan_Ap.FDetailID,t_RP_Plan_Ap.FEntryID,t_RP_Plan_Ap.FInterID,t_RP_Plan_Ap.FBillID,t_ItemClass.FName as ItemClassType,t_Item1.FName AS FCustID_DSPName,t_currency.FName as FCurrencyName,t_rp_BegData.FBillNo,t_rp_BegData.FClassTypeID,t_RP_Plan_Ap.fdate AS 'FARDate',t_RP_Plan_Ap.FAmount,t_RP_Plan_Ap.FAmountFor ,t_RP_Plan_Ap.FRemainAmount,t_RP_Plan_Ap.FRemainAmountFor ,t_rp_BegData.FExchangeRate,t_currency.FScale FROM t_rp_BegData  INNER JOIN t_RP_Plan_Ap  ON t_rp_BegData.FInterID=t_RP_Plan_Ap.FInterID AND t_RP_Plan_Ap.FIsInit=1 and t_RP_Plan_Ap.FRemainAmountFor<>0  and t_rp_BegData.FCurrencyID='" + strCurrencyID + "' and t_RP_Plan_Ap.FInterID='" + strInterID + @"'
                         LEFT  JOIN t_ItemClass  ON t_rp_BegData.FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0
                         INNER  JOIN t_Item t_Item1 ON t_rp_BegData.FComID=t_Item1.FItemID AND t_Item1.FItemID<>0 
                         LEFT  JOIN t_currency  ON t_rp_BegData.FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0
                         LEFT  JOIN t_Department  ON t_rp_BegData.FDepID=t_Department.FItemID AND t_Department.FItemID<>0
                         LEFT  JOIN t_Emp  ON t_rp_BegData.FEmpID=t_Emp.FItemID AND t_Emp.FItemID<>0
                         LEFT  JOIN t_PayColConditionEntry  ON t_rp_BegData.FPayCondition=t_PayColConditionEntry.FID
                         where t_rp_BegData.FClassTypeID in (1000502,1000503,1000521)  AND t_rp_BegData.FSubSystemID>=0";
            }
            AccessFromCom acccom = null;
            try
            {
                acccom = new AccessFromCom();
                // A table with zero rows still counts as success; only an exception gives -1.
                dtResult = acccom.GetDataTable(strMainSql);
                lngErr = 1L;
            }
            catch (Exception)
            {
                // The exception is discarded; since the assignment to dtResult never happened, the
                // caller gets -1 and a null table.
                lngErr = -1L;
            }
            finally
            {
                acccom = null;
            }
            return lngErr;
        }

        /// <summary>
        /// 更新应收应付核销计划数据
        /// </summary>
        public long lngUpdateSCPlanData(string strRP, List<Dictionary<string, string>> lstPlanData)
        {
            // lstPlanData holds one dictionary per edited plan row; row 0 also supplies
            // strClassTypeID and strInterID for the whole bill, and every row needs colARDate,
            // colAmount, colAmountFor, colRemain and colRemainFor. strRP "P" targets the payable
            // table, any other value the receivable one.
            long lngRes = -1L;
            // A null list throws here, outside the try block, so that case raises instead of
            // returning -1.
            int count = lstPlanData.Count;
            StringBuilder sql = new StringBuilder();
            // An empty list returns -1 without touching the database, so the existing lines are
            // never removed without replacements.
            if (count <= 0)
                return -1L;

            // Numbers the new lines' FEntryID from 1 in list order through the pre-increment
            // below: three edited rows get 1, 2 and 3.
            int lnkID = 0;
            AccessFromCom acccom = null;
            try
            {
                acccom = new AccessFromCom();
                string strDelPlanSql = "";
                // 1000021 and 1000022 bills are keyed by FBillID and all others by FInterID,
                // matching the join column lngGetSCPlanData uses for each type.
                string strFilter = (lstPlanData[0]["strClassTypeID"] == "1000021" || lstPlanData[0]["strClassTypeID"] == "1000022") ? "FBillID" : "FInterID";
                // Opening-balance bills own the FIsInit=1 lines; every other type owns the FIsInit=0 lines.
                string strIsInit = new[] { "1000500", "1000501", "1000520", "1000502", "1000503", "1000521" }.Contains(lstPlanData[0]["strClassTypeID"]) ? "1" : "0";

                // The IDs are read before any INSERT is built, so the new lines, which also carry
                // nonzero remaining amounts, never end up in the delete list.
                if (strRP == "P")
                {
                    // Collects the open plan lines of the bill, the ones lngGetSCPlanData loads, so
                    // that they are deleted at the end; settled lines stay.
                    strDelPlanSql = "select FDetailID from t_RP_Plan_Ap where " + strFilter + " = '" + EscapeSql(lstPlanData[0]["strInterID"]) + "' and FIsInit = " + strIsInit + " and FRemainAmountFor<>0";
                }
                else
                {
                    strDelPlanSql = "select FDetailID from t_RP_Plan_Ar where " + strFilter + " = '" + EscapeSql(lstPlanData[0]["strInterID"]) + "' and FIsInit = " + strIsInit + " and FRemainAmountFor<>0";
                }

                DataTable tblDelPlan = null;
                tblDelPlan = acccom.GetDataTable(strDelPlanSql);

                // With no open line there is no row to copy the bill-level columns from, so
                // nothing is inserted.
                if (tblDelPlan == null || tblDelPlan.Rows.Count <= 0)
                {
                    return -1L;
                }

                // Row 0 keeps these column names, so its INSERT copies FPlanAmount,
                // FPlanAmountFor, FPlanCheckAmount and FPlanCheckAmountFor from the template line;
                // with three rows, only the first new line carries the template's plan totals.
                string strPlanAmount = "FPlanAmount";
                string strPlanAmountFor = "FPlanAmountFor";
                string strPlanCheckAmount = "FPlanCheckAmount";
                string strPlanCheckAmountFor = "FPlanCheckAmountFor";
                // Each new line copies FOrgID, FType, FExplanation, FInterID, FBillID, FRP and
                // FIsInit from the first open line and takes its date and amounts from the
                // edited row.
                for (int i = 0; i < count; i++)
                {
                    // From row 1 on the four plan columns become the literal 0 and stay 0 for the
                    // rest of the loop.
                    if (i > 0)
                    {
                        strPlanAmount = "0";
                        strPlanAmountFor = "0";
                        strPlanCheckAmount = "0";
                        strPlanCheckAmountFor = "0";
                    }
                    // Both branches build the same INSERT ... SELECT and differ only in the table;
                    // statements are only appended to sql here, and nothing runs until
                    // UpdateExecute.
                    if (strRP == "P")
                    {
                        // The date goes through DateTime.Parse and is rewritten as yyyy-MM-dd, and
                        // each amount goes through decimal.Parse, both with the current culture; a
                        // value that fails to parse throws into the catch before any statement is
                        // sent. The SELECT reads the template from tblDelPlan.Rows[0], the first
                        // open line.
                        sql.Append(@"INSERT INTO t_RP_Plan_Ap
               (FOrgID
               ,FDate
               ,FAmount
               ,FAmountFor
               ,FRemainAmount
               ,FRemainAmountFor
               ,FType
               ,FExplanation
               ,FInterID
               ,FBillID
               ,FEntryID
               ,FRP
               ,FIsInit
               ,FPlanAmount
               ,FPlanAmountFor
               ,FPlanCheckAmount
               ,FPlanCheckAmountFor)
    SELECT FOrgID
          ,'" + DateTime.Parse(lstPlanData[i]["colARDate"]).ToString("yyyy-MM-dd") + @"'
          ," + decimal.Parse(lstPlanData[i]["colAmount"]) + @"
          ," + decimal.Parse(lstPlanData[i]["colAmountFor"]) + @"
          ," + decimal.Parse(lstPlanData[i]["colRemain"]) + @"
          ," + decimal.Parse(lstPlanData[i]["colRemainFor"]) + @"
          ,FType
          ,FExplanation
          ,FInterID
          ,FBillID
          ," + ++lnkID + @"
          ,FRP
          ,FIsInit
          ," + strPlanAmount + @"
          ," + strPlanAmountFor + @"
          ," + strPlanCheckAmount + @"
          ," + strPlanCheckAmountFor + @"
      FROM t_RP_Plan_Ap where FDetailID = '" + tblDelPlan.Rows[0][0].ToString() + "';\r\n");
                    }
                    else
                    {
                        // Receivable counterpart of the INSERT above, reading its template row
                        // from t_RP_Plan_Ar.
                        sql.Append(@"INSERT INTO t_RP_Plan_Ar
               (FOrgID
               ,FDate
               ,FAmount
               ,FAmountFor
               ,FRemainAmount
               ,FRemainAmountFor
               ,FType
               ,FExplanation
               ,FInterID
               ,FBillID
               ,FEntryID
               ,FRP
               ,FIsInit
               ,FPlanAmount
               ,FPlanAmountFor
               ,FPlanCheckAmount
               ,FPlanCheckAmountFor)
    SELECT FOrgID
          ,'" + DateTime.Parse(lstPlanData[i]["colARDate"]).ToString("yyyy-MM-dd") + @"'
          ," + decimal.Parse(lstPlanData[i]["colAmount"]) + @"
          ," + decimal.Parse(lstPlanData[i]["colAmountFor"]) + @"
          ," + decimal.Parse(lstPlanData[i]["colRemain"]) + @"
          ," + decimal.Parse(lstPlanData[i]["colRemainFor"]) + @"
          ,FType
          ,FExplanation
          ,FInterID
          ,FBillID
          ," + ++lnkID + @"
          ,FRP
          ,FIsInit
          ," + strPlanAmount + @"
          ," + strPlanAmountFor + @"
          ," + strPlanCheckAmount + @"
          ," + strPlanCheckAmountFor + @"
      FROM t_RP_Plan_Ar where FDetailID = '" + tblDelPlan.Rows[0][0].ToString() + "';\r\n");
                    }
                }

                // Builds the comma list of old line IDs; IDs 11 and 12 give "11,12," and the
                // Substring below cuts the trailing comma. The list always has at least one ID
                // because an empty result returned earlier.
                StringBuilder sbInPlanID = new StringBuilder();
                for (int i = 0; i < tblDelPlan.Rows.Count; i++)
                {
                    sbInPlanID.Append(tblDelPlan.Rows[i][0].ToString() + ",");
                }

                // The DELETE comes after all INSERTs because each INSERT selects from the template
                // line, which is among the rows being deleted and must still exist when that
                // INSERT runs.
                if (strRP == "P")
                {
                    sql.Append("delete from t_RP_Plan_Ap where FDetailID in (" + sbInPlanID.ToString().Substring(0, sbInPlanID.Length - 1) + ")");
                }
                else
                {
                    sql.Append("delete from t_RP_Plan_Ar where FDetailID in (" + sbInPlanID.ToString().Substring(0, sbInPlanID.Length - 1) + ")");
                }
                // All INSERT statements and the DELETE go to the database in this one call,
                // separated by semicolons and line breaks.
                acccom.UpdateExecute(sql.ToString());
                lngRes = 1L;
            }
            catch (Exception)
            {
                // Any failure in reading, parsing or executing ends as -1, with the exception
                // discarded.
                lngRes = -1L;
            }
            finally
            {
                sql = null;
                acccom = null;
            }
            return lngRes;
        }
    }
}
