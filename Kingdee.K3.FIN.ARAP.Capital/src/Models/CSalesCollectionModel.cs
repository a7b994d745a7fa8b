/*
 * Builds and runs queries over receivable plan lines for a sales-collection list, and returns the
 * rows as DataTables. The main query unions three sources: sales invoices, receivable bills and
 * opening-balance records. Each source is joined to its t_RP_Plan_Ar lines, customer, currency,
 * department and employee. The union is wrapped as alias aa, data-permission joins from
 * GetDataAccessSQL are added, and only bills with a non-zero committable amount are kept. A second
 * query returns the per-entry committable amounts of one document using the same formula. Filter
 * text is spliced into the SQL through EscapeSql or ToIdList. Query failures are shown in a
 * message box and reported by a -1 return.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.COMMON.DataAccess;
using KFO;
using System.Data;
using System.Windows.Forms;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// Holds no state. Each call builds its SQL from its own arguments and opens a fresh
    /// AccessFromCom, so one instance can serve any number of calls.
    /// </summary>
    public class CSalesCollectionModel
    {
        #region 取数据时需要的账套库SQL
        /// <summary>
        /// 取数据时需要的账套库SQL
        /// </summary>
        /// <param name="strFrom">返回的数据权限From子句</param>
        /// <param name="strWhere">返回的数据权限Where条件</param>
        private void GetDataAccessSQL(ref string strFrom, ref string strWhere)
        {
            // Each entry pairs a master-data table and its key column with the column of derived
            // table aa that holds that key. PublicFunction.GetTableAccessSQL turns the list into
            // the From and Where text that the list query appends after aa.
            Vector vTables = new VectorClass();

            // A new DictionaryClass is created before each entry, so every Add receives its own
            // object rather than one dictionary overwritten five times.
            Dictionary dic = null;
            dic = new DictionaryClass();
            dic["Table"] = "t_Item";
            dic["DataTable"] = "t_Item";
            dic["DataCol"] = "FItemID";
            dic["BillTableAs"] = "aa";
            dic["BillCol"] = "FItemID";
            vTables.Add(dic);

            dic = new DictionaryClass();
            dic["Table"] = "t_currency";
            dic["DataTable"] = "t_currency";
            dic["DataCol"] = "FCurrencyID";
            dic["BillTableAs"] = "aa";
            dic["BillCol"] = "FCurrencyID";
            vTables.Add(dic);

            dic = new DictionaryClass();
            dic["Table"] = "t_Account";
            dic["DataTable"] = "t_Account";
            dic["DataCol"] = "FAccountID";
            dic["BillTableAs"] = "aa";
            // Here the key names differ: t_Account.FAccountID maps to aa.FCussentAcctID, just as
            // department and employee FItemID map to FSaleDeptID and FEmpID. Every aa column named
            // in these entries must stay in the select list of all three union branches, or the
            // appended permission SQL refers to a column aa lacks.
            dic["BillCol"] = "FCussentAcctID";
            vTables.Add(dic);

            dic = new DictionaryClass();
            dic["Table"] = "t_Department";
            dic["DataTable"] = "t_Department";
            dic["DataCol"] = "FItemID";
            dic["BillTableAs"] = "aa";
            dic["BillCol"] = "FSaleDeptID";
            vTables.Add(dic);

            dic = new DictionaryClass();
            dic["Table"] = "t_Emp";
            dic["DataTable"] = "t_Emp";
            dic["DataCol"] = "FItemID";
            dic["BillTableAs"] = "aa";
            dic["BillCol"] = "FEmpID";
            vTables.Add(dic);

            // When the helper returns null, both ref strings keep the values the caller passed in.
            // The list query passes "", so no permission SQL is added.
            Dictionary returnSql = PublicFunction.GetTableAccessSQL(vTables);
            if (returnSql != null)
            {
                strFrom = Util.DbString(returnSql["From"], "");
                strWhere = Util.DbString(returnSql["Where"], "");
            }
        }
        #endregion

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside its quoted literal: a'b becomes
            // a''b. A null value comes back as null, which string concatenation renders as
            // nothing, giving an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits on commas, parses each part as a long in the invariant culture, and writes the
        /// number back, so " 12, 007" becomes "12,7". An empty or non-numeric part, including one
        /// left by a trailing comma, throws FormatException. A value beyond the long range throws
        /// OverflowException. Callers check for "" before calling.
        /// </summary>
        private static string ToIdList(string value)
        {
            string[] parts = value.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim(), System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }

        #region 根据条件查找时间段内的销售收款清单
        /// <summary>
        /// 根据条件查找时间段内的销售收款清单
        /// </summary>
        /// <param name="dicFilter">过滤条件</param>
        /// <param name="dicSearch">查询条件</param>
        /// <param name="dtResult">返回收款清单数据集</param>
        /// <returns>成功标示；-1失败，1成功</returns>
        public long m_lngGetSalesCollectionDataByFilter(Dictionary<string, string> dicFilter, Dictionary<string, string> dicSearch, out DataTable dtResult)
        {
            // dtResult stays null unless the query succeeds, and lngResult stays -1 until then.
            dtResult = null;
            long lngResult = -1;
            string strFirstDateWhere = string.Empty;
            string strSecDateWhere = string.Empty;
            string strThrDateWhere = string.Empty;
            string strItemClassIDWhere = "";
            string strItemIDWhere = string.Empty;
            string strDeptIDWhere = string.Empty;
            string strEmpIDWhere = string.Empty;
            string strBillNoWhere = string.Empty;
            string strBillNoForArAPBillWhere = string.Empty;
            string strBillNoForSettlementWhere = string.Empty;
            string strInvoiceWhere = string.Empty;
            string strInvoiceForArAPBillWhere = string.Empty;
            string strInvoiceForSettlementWhere = string.Empty;
            string strCurrencyIDWhere = "";
            string deptJoinString = "LEFT  JOIN";
            string empJoinString = "LEFT  JOIN";
            string accessFrom = "";
            string accessWhere = "";
            // Fetched up front. Its From and Where text are used only after the union text is
            // built.
            GetDataAccessSQL(ref accessFrom, ref accessWhere);

            // Every other dicFilter key is checked with ContainsKey, but dtmStart and dtmEnd are
            // read directly, so a non-empty filter lacking either throws KeyNotFoundException.
            // With a null or empty filter, no date clause is added. The ToIdList calls in this
            // block sit outside the try, so a malformed ID list reaches the caller instead of the
            // message box.
            if (dicFilter != null && dicFilter.Count > 0)
            {
                // Each date mode fills three clauses, one per union branch: {0} is invoices, {1}
                // is receivable bills and {11} is opening balances. In the due-date mode all three
                // filter on the plan date, t_RP_Plan_Ar.fdate.
                if (dicFilter.ContainsKey("rdoARDate") && dicFilter["rdoARDate"] == "True")
                {
                    strFirstDateWhere = " and t_RP_Plan_Ar.fdate between '" + EscapeSql(dicFilter["dtmStart"]) + "' and '" + EscapeSql(dicFilter["dtmEnd"]) + "' ";
                    strSecDateWhere = " and t_RP_Plan_Ar.fdate between '" + EscapeSql(dicFilter["dtmStart"]) + "' and '" + EscapeSql(dicFilter["dtmEnd"]) + "' ";
                    strThrDateWhere = " and t_RP_Plan_Ar.fdate between '" + EscapeSql(dicFilter["dtmStart"]) + "' and '" + EscapeSql(dicFilter["dtmEnd"]) + "' ";
                }
                else if (dicFilter.ContainsKey("rdoBillDate") && dicFilter["rdoBillDate"] == "True")
                {
                    // rdoARDate is tested first, so if both flags are "True" the due-date mode
                    // wins. Bill-date mode filters each source on its own FDate.
                    strFirstDateWhere = " and ICSale.FDate between '" + EscapeSql(dicFilter["dtmStart"]) + "' and '" + EscapeSql(dicFilter["dtmEnd"]) + "' ";
                    strSecDateWhere = " and t_RP_ARPBill.FDate between '" + EscapeSql(dicFilter["dtmStart"]) + "' and '" + EscapeSql(dicFilter["dtmEnd"]) + "' ";
                    strThrDateWhere = " and t_rp_BegData.FDate between '" + EscapeSql(dicFilter["dtmStart"]) + "' and '" + EscapeSql(dicFilter["dtmEnd"]) + "' ";
                }
                else
                {
                    // Any other case, including both flags missing, filters on each source's
                    // FFincDate. Dates are compared as quoted text, so dtmStart and dtmEnd must be
                    // in a format the database converts to a date.
                    strFirstDateWhere = " and ICSale.FFincDate between '" + EscapeSql(dicFilter["dtmStart"]) + "' and '" + EscapeSql(dicFilter["dtmEnd"]) + "' ";
                    strSecDateWhere = " and t_RP_ARPBill.FFincDate between '" + EscapeSql(dicFilter["dtmStart"]) + "' and '" + EscapeSql(dicFilter["dtmEnd"]) + "' ";
                    strThrDateWhere = " and t_rp_BegData.FFincDate between '" + EscapeSql(dicFilter["dtmStart"]) + "' and '" + EscapeSql(dicFilter["dtmEnd"]) + "' ";
                }

                //核算项目类别
                if (dicFilter.ContainsKey("cboItemClassID") && dicFilter["cboItemClassID"] != "" && dicFilter["cboItemClassID"] != "0")
                {
                    // Goes into the ON clause of an INNER JOIN through {2} in all three branches,
                    // so it drops non-matching rows just as a WHERE condition would. "" and "0"
                    // mean no restriction.
                    strItemClassIDWhere = " and t_ItemClass.FItemClassID= " + ToIdList(dicFilter["cboItemClassID"]);
                }
                //币别
                if (dicFilter.ContainsKey("cboCurrencyID") && dicFilter["cboCurrencyID"] != "" && dicFilter["cboCurrencyID"] != "0")
                {
                    // The currency ID is written as a quoted literal through EscapeSql, unlike the
                    // numeric ID lists, which go through ToIdList.
                    strCurrencyIDWhere = " and t_currency.FCurrencyID = '" + EscapeSql(dicFilter["cboCurrencyID"]) + "' ";
                }
                if (dicFilter.ContainsKey("txtItemID") && dicFilter["txtItemID"] != "")
                {
                    // txtItemID may hold several comma-separated customer IDs: "5,9" yields
                    // t_Item1.FItemID in (5,9).
                    strItemIDWhere = " and t_Item1.FItemID in (" + ToIdList(dicFilter["txtItemID"]) + ") ";
                }
                if (dicFilter.ContainsKey("txtDeptID") && dicFilter["txtDeptID"] != "")
                {
                    // The department join is LEFT by default so that rows without a department
                    // survive. A condition in a LEFT JOIN's ON clause would only blank the
                    // department columns, so the join becomes INNER to make the IN list actually
                    // remove rows.
                    deptJoinString = "INNER  JOIN";
                    strDeptIDWhere = " and t_Department.FItemID in (" + ToIdList(dicFilter["txtDeptID"]) + ") ";
                }
                if (dicFilter.ContainsKey("txtEmpID") && dicFilter["txtEmpID"] != "")
                {
                    // Same switch as for the department, applied to the employee join through
                    // {14}.
                    empJoinString = "INNER  JOIN";
                    strEmpIDWhere = " and t_Emp.FItemID in (" + ToIdList(dicFilter["txtEmpID"]) + ") ";
                }

                if (dicFilter.ContainsKey("txtBillNo") && dicFilter["txtBillNo"] != "")
                {
                    // One bill number is matched against each source's own number column, through
                    // {7}, {9} and {12} in turn.
                    strBillNoWhere = " and ICSale.FBillNo = '" + EscapeSql(dicFilter["txtBillNo"]) + "' ";
                    strBillNoForArAPBillWhere = " and t_RP_ARPBill.FNumber = '" + EscapeSql(dicFilter["txtBillNo"]) + "' ";
                    strBillNoForSettlementWhere = " and t_rp_BegData.FBillNo = '" + EscapeSql(dicFilter["txtBillNo"]) + "' ";
                }
                if (dicFilter.ContainsKey("txtEnInvoiceNo") && dicFilter["txtEnInvoiceNo"] != "")
                {
                    strInvoiceWhere = " and ICSale.FJSBillNo = '" + EscapeSql(dicFilter["txtEnInvoiceNo"]) + "' ";
                    // The receivable-bill branch selects '' as its invoice number, so none of its
                    // rows could match. 1 = 2 empties that branch, while the invoice and
                    // opening-balance branches filter on FJSBillNo.
                    strInvoiceForArAPBillWhere = " and 1 = 2";
                    strInvoiceForSettlementWhere = " and t_rp_BegData.FJSBillNo = '" + EscapeSql(dicFilter["txtEnInvoiceNo"]) + "' ";
                }
            }
            // The dicSearch clauses go into the WHERE of every branch through {15} to {18}. They
            // are ANDed with the dicFilter clauses, so a row must pass both sets.
            string strItemClassIDWhere2 = string.Empty;
            string strItemIDWhere2 = string.Empty;
            string strCurrencyIDWhere2 = string.Empty;
            string strEndDateWhere = string.Empty;
            if (dicSearch != null && dicSearch.Count > 0)
            {
                if (dicSearch.ContainsKey("ItemClassID") && dicSearch["ItemClassID"] != "" && dicSearch["ItemClassID"] != "0")
                {
                    // Same form as the dicFilter class clause, with "" and "0" again meaning no
                    // restriction.
                    strItemClassIDWhere2 = " and t_ItemClass.FItemClassID = " + ToIdList(dicSearch["ItemClassID"]);
                }
                if (dicSearch.ContainsKey("CustomID") && dicSearch["CustomID"] != "")
                {
                    strItemIDWhere2 = " and t_Item1.FItemID in (" + ToIdList(dicSearch["CustomID"]) + ") ";
                }
                if (dicSearch.ContainsKey("CurrencyID") && dicSearch["CurrencyID"] != "" && dicSearch["CurrencyID"] != "0")
                {
                    strCurrencyIDWhere2 = " and t_currency.FCurrencyID = '" + EscapeSql(dicSearch["CurrencyID"]) + "' ";
                }
                //强制明细截止日期
                if (dicSearch.ContainsKey("EndDate") && dicSearch["EndDate"] != "")
                {
                    // Only an upper bound on the plan date. When a dicFilter date range on fdate
                    // is also present, both apply and the tighter bound decides.
                    strEndDateWhere = " and t_RP_Plan_Ar.fdate <= '" + EscapeSql(dicSearch["EndDate"]) + "' ";
                }                
            }



            // AppendFormat fills {0} to {19} from the twenty arguments in the order they follow
            // the text. Any literal brace added to the SQL must be doubled, or AppendFormat throws
            // FormatException.
            StringBuilder strSQL = new StringBuilder();
            // Rows are plan lines whose foreign-currency remainder is non-zero, with FIsInit 0 for
            // invoices and bills and 1 for opening balances. UNION ALL needs the same columns in
            // the same order in every branch, so columns a source lacks are filled with '' or
            // null. FExpiresDays counts days from the plan date to now: a plan date ten days ago
            // gives 10, and a future date gives a negative number. FSendDate is the latest
            // matching send-report date, or null when there is none.
            strSQL.AppendFormat(@"select * from 
                (SELECT ICSale.FCussentAcctID,ICSale.FDeptID as FSaleDeptID,ICSale.FEmpID,SaleStyle.fid as 'FSaleStyle',SaleStyle.FName as 'FSaleStyleName',zhidan.FName as 'ZhiDan',shenhe.FName as 'ShenHe',jizhang.FName as 'JiZhang',t_Department.FNumber as 'FDeptID',t_Emp.FNumber as 'FOperID',t_ExchangeRate.FName as 'FExchangeRateType',ICSale.FExchangeRate,t_Settle.FNumber as 'FSettleID',t_Settle.FName as 'FSettleName',t_RP_Plan_Ar.FDetailID,t_RP_Plan_Ar.FEntryID,t_RP_Plan_Ar.FInterID,t_RP_Plan_Ar.FBillID,t_Item1.FItemClassID,t_ItemClass.FName as 'ItemClassType',t_Item1.FNumber AS 'FCustID_FNDName',t_Item1.FItemID,t_Item1.FName AS 'FCustID_DSPName',t_currency.FName as 'FCurrencyName',ICSale.FBillNo,ICSale.FClassTypeID,ICSale.FDate as 'FBillDate',ICSale.FFincDate ,ICSale.FJSDate as 'FEnsureInvoiceDate',ICSale.FJSBillNo as 'FEnsureInvoiceNo',ICSale.FCompactNo as 'FBeiZhu' ,t_PayColConditionEntry.FName as 'FCondition',ICSale.FNote ,t_Department.fName as 'FDeptName',t_Emp.fName as 'FOperator',t_RP_Plan_Ar.fdate AS 'FARDate',t_RP_Plan_Ar.FAmount,t_RP_Plan_Ar.FAmountFor ,t_RP_Plan_Ar.FRemainAmount,t_RP_Plan_Ar.FRemainAmountFor ,datediff(d,t_RP_Plan_Ar.fdate,GETDATE()) as 'FExpiresDays',ICSale.FCurrencyID,t_Account.FNumber as 'FAccountID',t_Account.FName AS 'FAcctID_DSPName',t_currency.FScale,t_currency.FNumber as 'CurrencyNumber',(select SUM(ICSaleEntry.FRemainAmountFor-ICSaleEntry.FAmountFor_Commit+ICSaleEntry.FLinkCheckAmountFor) from ICSaleEntry where ICSaleEntry.FInterID=ICSale.FInterID ) as 'FPlanSCAmountFor',(select SUM(ICSaleEntry.FRemainAmount-ICSaleEntry.FAmount_Commit+ICSaleEntry.FLinkCheckAmount) from ICSaleEntry where ICSaleEntry.FInterID=ICSale.FInterID ) as 'FPlanSCAmount',(select MAX(sr.FSendDate) from t_AR_SendReport sr inner join t_AR_SendReportEntry sre on sr.FID=sre.FID  where sre.FSendEntryID=t_RP_Plan_Ar.FDetailID and sre.FSendClassID=ICSale.FClassTypeID and sr.FSendType=1 and sr.FSendStatus=0) as FSendDate FROM ICSale  INNER JOIN t_RP_Plan_Ar  ON ICSale.FInterID=t_RP_Plan_Ar.FInterID AND t_RP_Plan_Ar.FIsInit=0 and t_RP_Plan_Ar.FRemainAmountFor<>0 and ICSale.FArApStatus in (1,2,3,4,5,7) {0} {7} {8}
                 INNER  JOIN t_ItemClass  ON ICSale.FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0 {2}
                 INNER  JOIN t_Item t_Item1 ON ICSale.FCustID=t_Item1.FItemID AND t_Item1.FItemID<>0 {3}
                 INNER  JOIN t_currency  ON ICSale.FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0 {4}
                 {13} t_Department  ON ICSale.FDeptID=t_Department.FItemID AND t_Department.FItemID<>0 {5}
                 {14} t_Emp  ON ICSale.FEmpID=t_Emp.FItemID AND t_Emp.FItemID<>0 {6}
                 LEFT  JOIN t_User zhidan ON icsale.FBillerID=zhidan.fuserid AND zhidan.fuserid<>0
                 LEFT  JOIN t_User shenhe ON icsale.FCheckerID=shenhe.fuserid AND shenhe.fuserid<>0 
                 LEFT  JOIN t_User jizhang ON ICSale.FPosterID=jizhang.fuserid AND jizhang.fuserid<>0
                 LEFT  JOIN t_User t_User1 ON ICSale.FCheckerID=t_User1.FUserID AND t_User1.FUserID<>0
                 LEFT  JOIN t_Account  ON ICSale.FCussentAcctID=t_Account.FAccountID AND t_Account.FAccountID<>0
                 LEFT  JOIN t_PayColConditionEntry  ON ICSale.FPayCondition=t_PayColConditionEntry.FID
                 LEFT  JOIN t_ExchangeRate  ON ICSale.FExchangeRateType=t_ExchangeRate.FID
                 left join t_Settle on ICSale.FSettleID=t_Settle.FItemID and t_Settle.FItemID>0  AND t_Settle.FDeleted=0
                left join (SELECT FInterID,fid, FName FROM t_SubMessage Where FInterID>0  AND FDeleted=0  And FTypeID=101 AND (FInterID<>20298) And (FInterID<>20298)) SaleStyle on ICSale.FSaleStyle=SaleStyle.FInterID
                 where ICSale.FClassTypeID in (1000000,1000002)  AND  ( ICSale.FSubSystemID>=0 and ICSale.finterid in(select finvoiceid from t_rp_contact where ftype=3 and finvoiceid>0) and isnull(ICSale.FCancellation,0)=0 ) {15} {16} {17} {18}
                union all
                SELECT t_RP_ARPBill.FAccountID as FCussentAcctID,t_RP_ARPBill.FDepartment as FSaleDeptID,t_RP_ARPBill.FEmployee as FEmpID,'' as 'FSaleStyle','' as 'FSaleStyleName',zhidan.FName as 'ZhiDan',shenhe.FName as 'ShenHe','' as 'JiZhang',t_Department.FNumber as 'FDeptID',t_Emp.FNumber as 'FOperID',t_ExchangeRate.FName as 'FExchangeRateType',t_rp_arpbill.FExchangeRate,'' as 'FSettleID','' as 'FSettleName',t_RP_Plan_Ar.FDetailID,t_RP_Plan_Ar.FEntryID,t_RP_Plan_Ar.FInterID,t_RP_Plan_Ar.FBillID,t_Item1.FItemClassID,t_ItemClass.FName as 'ItemClassType',t_Item1.FNumber AS 'FCustID_FNDName',t_Item1.FItemID,t_Item1.FName AS 'FCustID_DSPName',t_currency.FName as 'FCurrencyName',t_RP_ARPBill.FNumber as 'FBillNo',t_RP_ARPBill.FClassTypeID,t_RP_ARPBill.FDate as 'FBillDate',t_RP_ARPBill.FFincDate ,null as 'FEnsureInvoiceDate','' as 'FEnsureInvoiceNo',t_RP_ARPBill.FContractNo as 'FBeiZhu' ,t_PayColConditionEntry.FName as 'FCondition',t_RP_ARPBill.FExplanation as 'FNote' ,t_Department.fName as 'FDeptName',t_Emp.fName as 'FOperator',t_RP_Plan_Ar.fdate AS 'FARDate',t_RP_Plan_Ar.FAmount,t_RP_Plan_Ar.FAmountFor ,t_RP_Plan_Ar.FRemainAmount,t_RP_Plan_Ar.FRemainAmountFor,datediff(d,t_RP_Plan_Ar.fdate,GETDATE()) as 'FExpiresDays',t_RP_ARPBill.FCurrencyID,t_Account.FNumber as 'FAccountID',t_Account.FName AS 'FAcctID_DSPName',t_currency.FScale,t_currency.FNumber as 'CurrencyNumber',(select SUM(t_rp_arpbillEntry.FRemainAmountFor-t_rp_arpbillEntry.FAmountFor_Commit+t_rp_arpbillEntry.FLinkCheckAmountFor) from t_rp_arpbillEntry where t_rp_arpbillEntry.FBillID=t_RP_ARPBill.FBillID ) as 'FPlanSCAmountFor',(select SUM(t_rp_arpbillEntry.FRemainAmount-t_rp_arpbillEntry.FAmount_Commit+t_rp_arpbillEntry.FLinkCheckAmount) from t_rp_arpbillEntry where t_rp_arpbillEntry.FBillID=t_RP_ARPBill.FBillID ) as 'FPlanSCAmount',(select MAX(sr.FSendDate) from t_AR_SendReport sr inner join t_AR_SendReportEntry sre on sr.FID=sre.FID  where sre.FSendEntryID=t_RP_Plan_Ar.FDetailID and sre.FSendClassID=t_RP_ARPBill.FClassTypeID and sr.FSendType=1and sr.FSendStatus=0) as FSendDate FROM t_RP_ARPBill  INNER JOIN t_RP_Plan_Ar  ON t_RP_ARPBill.FBillID=t_RP_Plan_Ar.FBillID AND t_RP_Plan_Ar.FIsInit=0 and t_RP_Plan_Ar.FRemainAmountFor<>0 and t_RP_ARPBill.FStatus<>0 {1} {9} {10} 
                 INNER  JOIN t_ItemClass  ON t_RP_ARPBill.FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0 {2}
                 INNER  JOIN t_Item t_Item1 ON t_RP_ARPBill.FCustomer=t_Item1.FItemID AND t_Item1.FItemID<>0 {3}
                 INNER  JOIN t_currency  ON t_RP_ARPBill.FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0 {4}
                 {13} t_Department  ON t_RP_ARPBill.FDepartment=t_Department.FItemID AND t_Department.FItemID<>0 {5}
                 {14} t_Emp  ON t_RP_ARPBill.FEmployee=t_Emp.FItemID AND t_Emp.FItemID<>0 {6} 
                 LEFT  JOIN t_User zhidan ON t_RP_ARPBill.FPreparer=zhidan.fuserid AND zhidan.fuserid<>0
                 LEFT  JOIN t_User shenhe ON t_RP_ARPBill.FChecker=shenhe.fuserid AND shenhe.fuserid<>0 
                 LEFT  JOIN t_User t_User1 ON t_RP_ARPBill.FChecker=t_User1.FUserID AND t_User1.FUserID<>0
                 LEFT  JOIN t_Account  ON t_RP_ARPBill.FAccountID=t_Account.FAccountID AND t_Account.FAccountID<>0
                 LEFT  JOIN t_PayColConditionEntry  ON t_RP_ARPBill.FPayCondition=t_PayColConditionEntry.FID
                 LEFT  JOIN t_ExchangeRate  ON t_RP_ARPBill.FExchangeRateType=t_ExchangeRate.FID
                 where t_RP_ARPBill.FClassTypeID in (1000021)  AND t_RP_ARPBill.FSubSystemID>=0  {15} {16} {17} {18}
                union all
                SELECT t_rp_BegData.FAccountID as FCussentAcctID,t_rp_BegData.FDepID as FSaleDeptID,t_rp_BegData.FEmpID as FEmpID,'' as 'FSaleStyle','' as 'FSaleStyleName',zhidan.FName as 'ZhiDan','' as 'ShenHe','' as 'JiZhang',t_Department.FNumber as 'FDeptID',t_Emp.FNumber as 'FOperID',t_ExchangeRate.FName as 'FExchangeRateType',t_rp_BegData.FExchangeRate,'' as 'FSettleID','' as 'FSettleName',t_RP_Plan_Ar.FDetailID,t_RP_Plan_Ar.FEntryID,t_RP_Plan_Ar.FInterID,t_RP_Plan_Ar.FBillID,t_Item1.FItemClassID,t_ItemClass.FName as 'ItemClassType',t_Item1.FNumber AS 'FCustID_FNDName',t_Item1.FItemID,t_Item1.FName AS 'FCustID_DSPName',t_currency.FName as 'FCurrencyName',t_rp_BegData.FBillNo,t_rp_BegData.FClassTypeID,t_rp_BegData.FDate as 'FBillDate',t_rp_BegData.FFincDate ,t_rp_BegData.FJSDate as 'FEnsureInvoiceDate',t_rp_BegData.FJSBillNo as 'FEnsureInvoiceNo',t_rp_BegData.FContractNo as 'FBeiZhu' ,t_PayColConditionEntry.FName as 'FCondition',t_rp_BegData.FExplanation as 'FNote' ,t_Department.fName as 'FDeptName',t_Emp.fName as 'FOperator',t_RP_Plan_Ar.fdate AS 'FARDate',t_RP_Plan_Ar.FAmount,t_RP_Plan_Ar.FAmountFor ,t_RP_Plan_Ar.FRemainAmount,t_RP_Plan_Ar.FRemainAmountFor ,datediff(d,t_RP_Plan_Ar.fdate,GETDATE()) as 'FExpiresDays',t_rp_BegData.FCurrencyID,t_Account.FNumber as 'FAccountID',t_Account.FName AS 'FAcctID_DSPName',t_currency.FScale,t_currency.FNumber as 'CurrencyNumber',(select SUM(t_rp_BegDataEntry.FRemainAmountFor-t_rp_BegDataEntry.FAmountFor_Commit+t_rp_BegDataEntry.FLinkCheckAmountFor) from t_rp_BegDataEntry where t_rp_BegDataEntry.FInterID=t_rp_BegData.FInterID ) as 'FPlanSCAmountFor',(select SUM(t_rp_BegDataEntry.FRemainAmount-t_rp_BegDataEntry.FAmount_Commit+t_rp_BegDataEntry.FLinkCheckAmount) from t_rp_BegDataEntry where t_rp_BegDataEntry.FInterID=t_rp_BegData.FInterID ) as 'FPlanSCAmount',(select MAX(sr.FSendDate) from t_AR_SendReport sr inner join t_AR_SendReportEntry sre on sr.FID=sre.FID  where sre.FSendEntryID=t_RP_Plan_Ar.FDetailID and sre.FSendClassID=t_rp_BegData.FClassTypeID and sr.FSendType=1 and sr.FSendStatus=0) as FSendDate FROM t_rp_BegData  INNER JOIN t_RP_Plan_Ar  ON t_rp_BegData.FInterID=t_RP_Plan_Ar.FInterID AND t_RP_Plan_Ar.FIsInit=1 and t_RP_Plan_Ar.FRemainAmountFor <> 0 and t_rp_BegData.FCheckStatus  in (0,2) {11} {12} {19}
                 inner  JOIN t_ItemClass  ON t_rp_BegData.FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0 {2} 
                 INNER  JOIN t_Item t_Item1 ON t_rp_BegData.FComID=t_Item1.FItemID AND t_Item1.FItemID<>0 {3}
                 INNER  JOIN t_currency  ON t_rp_BegData.FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0 {4}
                 {13} t_Department  ON t_rp_BegData.FDepID=t_Department.FItemID AND t_Department.FItemID<>0 {5}
                 {14} t_Emp  ON t_rp_BegData.FEmpID=t_Emp.FItemID AND t_Emp.FItemID<>0 {6}
                 LEFT  JOIN t_User zhidan ON t_rp_BegData.FBillerID=zhidan.fuserid AND zhidan.fuserid<>0
                 LEFT  JOIN t_Account  ON t_rp_BegData.FAccountID=t_Account.FAccountID AND t_Account.FAccountID<>0
                 LEFT  JOIN t_PayColConditionEntry  ON t_rp_BegData.FPayCondition=t_PayColConditionEntry.FID
                 LEFT  JOIN t_ExchangeRate  ON t_rp_BegData.FExchangeRateType=t_ExchangeRate.FID
                 where t_rp_BegData.FClassTypeID in (1000500,1000501,1000520) AND t_rp_BegData.FSubSystemID>=0 {15} {16} {17} {18} 
                  ) aa ", strFirstDateWhere, strSecDateWhere, strItemClassIDWhere, strItemIDWhere, strCurrencyIDWhere, strDeptIDWhere, strEmpIDWhere, strBillNoWhere, strInvoiceWhere, strBillNoForArAPBillWhere, strInvoiceForArAPBillWhere, strThrDateWhere, strBillNoForSettlementWhere, deptJoinString, empJoinString, strItemClassIDWhere2, strItemIDWhere2, strCurrencyIDWhere2, strEndDateWhere, strInvoiceForSettlementWhere);
            // accessFrom is appended straight after the alias aa, so it must start with its own
            // join keyword and refer to the union by that alias.
            if (!string.IsNullOrEmpty(accessFrom))
            {
                strSQL.Append(accessFrom);
            }
            // FPlanSCAmountFor sums remaining minus committed plus link-check amount over all
            // entries of the bill. Entries 100-30+0 and 50-50+0 give 70, so the bill's rows stay.
            // If every entry is fully committed, the sum is 0 and all the bill's plan lines drop.
            // A bill with no entries sums to NULL, and NULL <> 0 is not true, so its rows drop
            // too.
            strSQL.Append(" where aa.FPlanSCAmountFor <> 0  ");
            if (!string.IsNullOrEmpty(accessWhere))
            {
                // The permission condition is ANDed after the amount test, so it can only narrow
                // the result.
                strSQL.Append(" AND " + accessWhere);
            }

            // Sorting by customer, then bill number, then entry keeps each bill's plan lines
            // together for each customer.
            strSQL.Append(" Order By aa.FItemID,aa.FBillNo,aa.FEntryID ");

            AccessFromCom access = null;
            try
            {
                access = new AccessFromCom();

                // Any exception from building the connection or running the query goes to the
                // catch below.
                dtResult = access.GetDataTable(strSQL.ToString());
                lngResult = 1;
                access = null;
            }
            catch (Exception err)
            {
                // On failure the message is shown and dtResult stays null, so callers must check
                // for -1 before reading it.
                lngResult = -1;
                PublicFunction.ShowMessage(err.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                access = null;
            }
            // Returns 1 even when the table has no rows.
            return lngResult;
        }
        #endregion

        #region 获取选中销售收款单抛送金额，如果没送为全额
        /// <summary>
        /// 获取选中销售收款单抛送金额，如果没送为全额
        /// </summary>
        /// <param name="strFInterID">应收应付单InterID</param>
        /// <param name="strClassTypeID">单据类型</param>
        /// <param name="dtResult">返回抛送金额</param>
        /// <returns>-1表示处理失败，1表示处理成功</returns>
        public long m_lngGetSelEntryAmount(string strFInterID, string strClassTypeID, out DataTable dtResult)
        {
            long lngResult = -1;
            string strEntityTableName = "";
            string strTableName = "";
            string strKeyColumnName = "";
            string strSQL = "";
            // The class type chooses the header table, the entry table and the key column that
            // joins them.
            dtResult = null;
            //获取分录表
            if (strClassTypeID == "1000000" || strClassTypeID == "1000002")
            {
                strEntityTableName = "ICSaleEntry";
                strTableName = "ICSale";
                strKeyColumnName = "FInterID";
            }
            else if (strClassTypeID == "1000003" || strClassTypeID == "1000004" || strClassTypeID == "1007140")
            {
                strEntityTableName = "ICPurchaseEntry";
                strTableName = "ICPurchase";
                strKeyColumnName = "FInterID";
            }
            else if (strClassTypeID == "1000021" || strClassTypeID == "1000022")
            {
                // Receivable bills link header and entries on FBillID. The query aliases that key
                // as FInterID, so the result has the same column names for every source.
                strEntityTableName = "t_rp_arpbillEntry";
                strTableName = "t_rp_arpbill";
                strKeyColumnName = "FBillID";
            }
            else if (strClassTypeID == "1000500" || strClassTypeID == "1000501" || strClassTypeID == "1000520" || strClassTypeID == "1000502" || strClassTypeID == "1000503" || strClassTypeID == "1000521")
            {
                // Both the receivable-side and the payable-side opening-balance class types share
                // these tables and the FInterID key.
                strEntityTableName = "t_rp_BegDataEntry";
                strTableName = "t_rp_BegData";
                strKeyColumnName = "FInterID";
            }
            // An unlisted class type leaves all three names empty, and they are still spliced into
            // the query text.
            AccessFromCom access = null;
            try
            {
                // Uses the same per-entry formula as the list query's FPlanSCAmountFor, so for an
                // invoice, receivable bill or opening balance the returned FCommitAmountFor values
                // add up to that bill's FPlanSCAmountFor. Fully committed entries are left out.
                // ToIdList runs inside the try here, so a non-numeric strFInterID is caught,
                // shown, and gives -1.
                strSQL = "select a.FClassTypeID,a." + strKeyColumnName + " as FInterID, b.FDetailID,(b.FRemainAmountFor-b.FAmountFor_Commit+b.FLinkCheckAmountFor) as FCommitAmountFor,(b.FRemainAmount-b.FAmount_Commit+b.FLinkCheckAmount) as FCommitAmount from " + strTableName + " a," + strEntityTableName + " b where a." + strKeyColumnName + "=b." + strKeyColumnName + " and b.FRemainAmountFor-b.FAmountFor_Commit+b.FLinkCheckAmountFor <> 0 and b." + strKeyColumnName + " = " + ToIdList(strFInterID) + " order by b.FDetailID";
                access = new AccessFromCom();

                dtResult = access.GetDataTable(strSQL);
                lngResult = 1;
                access = null;
            }
            catch (Exception err)
            {
                // As in the list query, dtResult stays null on failure and the message is shown
                // before -1 is returned.
                lngResult = -1;
                PublicFunction.ShowMessage(err.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                access = null;
            }
            return lngResult;
        }
        #endregion
    }
}
