/*
 * Builds and runs the SQL behind the payables side of the capital platform. The main query builds
 * three branches from one template, for purchase invoices, other payable bills and opening-balance
 * data, and unions them. Each branch is joined to open t_RP_Plan_Ap lines and filtered by filter,
 * search and data-permission conditions, and lines with nothing left to apply for are dropped.
 * Other methods read one bill's open amounts per line, the open payment requests of chosen source
 * bills, their sums per bill number, a user's over-payment option, and set or clear a bill's
 * payment lock. User values are collected as marked values, while table and column names come from
 * fixed strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Utils;
using KFO;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// 采购付款平台的数据：应付付款计划（采购发票、其他应付单、期初数据）、付款申请、超付控制和付款冻结。
    /// 与 CSalesCollectionModel 对应，取 t_RP_Plan_Ap；SQL 中的 {0}、{1}… 由 AccessFromCom 换成值的字面量。
    /// </summary>
    public class CPurchasePaymentModel
    {
        /// <summary>
        /// 付款申请单的单据类型
        /// </summary>
        private const int PayApplyClassTypeID = 1000040;

        #region 取数据时需要的账套库SQL
        /// <summary>
        /// 数据权限的 From 子句和 Where 条件（绑定到派生表 aa 的列）
        /// </summary>
        private void GetDataAccessSQL(ref string strFrom, ref string strWhere)
        {
            Vector vTables = new VectorClass();
            // Each row holds a table, its key column, and the column of derived table aa it binds
            // to; for example, t_Department.FItemID binds to aa.FPurDeptID. These aa columns are
            // the aliases that Branch produces.
            string[,] tables = {
                { "t_Item", "FItemID", "FItemID" },
                { "t_currency", "FCurrencyID", "FCurrencyID" },
                { "t_Account", "FAccountID", "FCussentAcctID" },
                { "t_Department", "FItemID", "FPurDeptID" },
                { "t_Emp", "FItemID", "FEmpID" } };
            for (int i = 0; i < tables.GetLength(0); i++)
            {
                Dictionary dic = new DictionaryClass();
                dic["Table"] = tables[i, 0];
                dic["DataTable"] = tables[i, 0];
                dic["DataCol"] = tables[i, 1];
                dic["BillTableAs"] = "aa";
                dic["BillCol"] = tables[i, 2];
                vTables.Add(dic);
            }

            Dictionary returnSql = PublicFunction.GetTableAccessSQL(vTables);
            // With no result, the refs keep their incoming values, which the caller sets to empty
            // so that no permission clause is added.
            if (returnSql != null)
            {
                strFrom = Util.DbString(returnSql["From"], "");
                strWhere = Util.DbString(returnSql["Where"], "");
            }
        }
        #endregion

        /// <summary>
        /// 参数值：Add 返回它在 SQL 中的标记 {n}
        /// </summary>
        private class SqlValues : List<object>
        {
            /// <summary>
            /// Marks are numbered by their position in the list, so a mark can be reused anywhere
            /// in the SQL, as the date marks are in all three branches.
            /// </summary>
            public string Mark(object value)
            {
                Add(value);
                return "{" + (Count - 1) + "}";
            }

            /// <summary>
            /// 逗号分隔的内码，每个一个标记，如 "12,7" → "{0},{1}"
            /// </summary>
            public string MarkIds(string ids)
            {
                List<string> marks = new List<string>();
                foreach (string id in ids.Split(','))
                {
                    // Each piece is parsed as a long under invariant culture, so an empty or
                    // non-numeric piece throws FormatException; for example, "12,,7" fails on the
                    // empty middle piece.
                    marks.Add(Mark(long.Parse(id.Trim(), CultureInfo.InvariantCulture)));
                }
                return string.Join(",", marks.ToArray());
            }
        }

        #region 根据条件查找采购付款清单
        /// <summary>
        /// 根据条件查找应付付款计划清单
        /// </summary>
        /// <param name="dicFilter">过滤条件（frmSCFilter 的键）</param>
        /// <param name="dicSearch">查询条件（ItemClassID、CustomID、CurrencyID、EndDate）</param>
        /// <param name="dtResult">返回付款清单数据集</param>
        /// <returns>-1失败，1成功</returns>
        public long lngGetPurchasePaymentDataByFilter(Dictionary<string, string> dicFilter, Dictionary<string, string> dicSearch, out DataTable dtResult)
        {
            dtResult = null;
            long lngResult = -1;
            AccessFromCom access = null;
            try
            {
                // One SqlValues serves the whole query, so marks from the filter and the search
                // never collide.
                SqlValues values = new SqlValues();
                // 三个分支各自的日期、单号、发票号条件，以及共用的连接条件
                string strInvoiceWhere = "", strBillWhere = "", strBegWhere = "", strJoinWhere = "", strSearchWhere = "";
                // The department and employee joins stay LEFT unless the filter names departments
                // or employees, in which case INNER drops rows without a match.
                string deptJoin = "LEFT  JOIN", empJoin = "LEFT  JOIN";
                string accessFrom = "", accessWhere = "";
                GetDataAccessSQL(ref accessFrom, ref accessWhere);

                if (dicFilter != null && dicFilter.Count > 0)
                {
                    // When any filter is given, dtmStart and dtmEnd must both be present;
                    // otherwise the indexer throws, and the catch returns -1.
                    string start = values.Mark(dicFilter["dtmStart"]);
                    string end = values.Mark(dicFilter["dtmEnd"]);
                    // Filtering by plan date applies one condition on t_RP_Plan_Ap to all
                    // branches. Otherwise the bill date or the financial date is tested on each
                    // branch's own header table, and the financial date (FFincDate) is the
                    // default.
                    if (dicFilter.ContainsKey("rdoARDate") && dicFilter["rdoARDate"] == "True")
                    {
                        strInvoiceWhere = " and t_RP_Plan_Ap.FDate between " + start + " and " + end;
                        strBillWhere = strInvoiceWhere;
                        strBegWhere = strInvoiceWhere;
                    }
                    else
                    {
                        string column = dicFilter.ContainsKey("rdoBillDate") && dicFilter["rdoBillDate"] == "True" ? "FDate" : "FFincDate";
                        strInvoiceWhere = " and ICPurchase." + column + " between " + start + " and " + end;
                        strBillWhere = " and t_RP_ARPBill." + column + " between " + start + " and " + end;
                        strBegWhere = " and t_rp_BegData." + column + " between " + start + " and " + end;
                    }
                    if (dicFilter.ContainsKey("cboItemClassID") && dicFilter["cboItemClassID"] != "" && dicFilter["cboItemClassID"] != "0")
                    {
                        // strJoinWhere collects conditions shared by all three branches and is
                        // later replaced into each branch at {join}.
                        strJoinWhere += " and t_ItemClass.FItemClassID = " + values.MarkIds(dicFilter["cboItemClassID"]);
                    }
                    if (dicFilter.ContainsKey("cboCurrencyID") && dicFilter["cboCurrencyID"] != "" && dicFilter["cboCurrencyID"] != "0")
                    {
                        strJoinWhere += " and t_currency.FCurrencyID = " + values.Mark(dicFilter["cboCurrencyID"]);
                    }
                    if (dicFilter.ContainsKey("txtItemID") && dicFilter["txtItemID"] != "")
                    {
                        strJoinWhere += " and t_Item1.FItemID in (" + values.MarkIds(dicFilter["txtItemID"]) + ")";
                    }
                    if (dicFilter.ContainsKey("txtDeptID") && dicFilter["txtDeptID"] != "")
                    {
                        deptJoin = "INNER  JOIN";
                        strJoinWhere += " and t_Department.FItemID in (" + values.MarkIds(dicFilter["txtDeptID"]) + ")";
                    }
                    if (dicFilter.ContainsKey("txtEmpID") && dicFilter["txtEmpID"] != "")
                    {
                        empJoin = "INNER  JOIN";
                        strJoinWhere += " and t_Emp.FItemID in (" + values.MarkIds(dicFilter["txtEmpID"]) + ")";
                    }
                    if (dicFilter.ContainsKey("txtBillNo") && dicFilter["txtBillNo"] != "")
                    {
                        // One mark serves all three branches; the other payable bill keeps its
                        // number in FNumber.
                        string billNo = values.Mark(dicFilter["txtBillNo"]);
                        strInvoiceWhere += " and ICPurchase.FBillNo = " + billNo;
                        strBillWhere += " and t_RP_ARPBill.FNumber = " + billNo;
                        strBegWhere += " and t_rp_BegData.FBillNo = " + billNo;
                    }
                    if (dicFilter.ContainsKey("txtEnInvoiceNo") && dicFilter["txtEnInvoiceNo"] != "")
                    {
                        // 其他应付单没有发票号，给了发票号就不取它
                        string invoiceNo = values.Mark(dicFilter["txtEnInvoiceNo"]);
                        strInvoiceWhere += " and ICPurchase.FJSBillNo = " + invoiceNo;
                        // The "1 = 2" condition keeps the branch in the union but makes it return
                        // no rows.
                        strBillWhere += " and 1 = 2";
                        strBegWhere += " and t_rp_BegData.FJSBillNo = " + invoiceNo;
                    }
                }
                if (dicSearch != null && dicSearch.Count > 0)
                {
                    if (dicSearch.ContainsKey("ItemClassID") && dicSearch["ItemClassID"] != "" && dicSearch["ItemClassID"] != "0")
                    {
                        strSearchWhere += " and t_ItemClass.FItemClassID = " + values.MarkIds(dicSearch["ItemClassID"]);
                    }
                    if (dicSearch.ContainsKey("CustomID") && dicSearch["CustomID"] != "")
                    {
                        strSearchWhere += " and t_Item1.FItemID in (" + values.MarkIds(dicSearch["CustomID"]) + ")";
                    }
                    if (dicSearch.ContainsKey("CurrencyID") && dicSearch["CurrencyID"] != "" && dicSearch["CurrencyID"] != "0")
                    {
                        strSearchWhere += " and t_currency.FCurrencyID = " + values.Mark(dicSearch["CurrencyID"]);
                    }
                    if (dicSearch.ContainsKey("EndDate") && dicSearch["EndDate"] != "")
                    {
                        // EndDate keeps only plan lines dated on or before the given value; these
                        // search conditions go to {search}, after the filter's {join}.
                        strSearchWhere += " and t_RP_Plan_Ap.FDate <= " + values.Mark(dicSearch["EndDate"]);
                    }
                }

                // Each branch yields the same columns in the same order, as UNION ALL requires;
                // fields a table lacks are filled with null, '' or 0.
                StringBuilder strSQL = new StringBuilder("select * from (");
                // 采购发票（普通、增值税、进口单证）
                strSQL.Append(Branch("ICPurchase", "FInterID", "FSupplyID", "FDeptID", "FEmpID", "FCussentAcctID", "FBillNo",
                    "ICPurchase.FJSDate", "ICPurchase.FJSBillNo", "ICPurchase.FCompactNo", "ICPurchase.FNote",
                    "POStyle.FID", "POStyle.FName", "ICPurchase.FLockBill", "ICPurchaseEntry", "FInterID",
                    "zhidan.FUserID = ICPurchase.FBillerID", "shenhe.FUserID = ICPurchase.FCheckerID", "jizhang.FUserID = ICPurchase.FPosterID",
                    "t_RP_Plan_Ap.FIsInit = 0 and ICPurchase.FArApStatus in (1,2,3,4,5,7)" + strInvoiceWhere,
                    " left join t_SubMessage POStyle on ICPurchase.FPOStyle = POStyle.FInterID",
                    "ICPurchase.FClassTypeID in (1000003,1000004,1007140) and isnull(ICPurchase.FCancellation,0) = 0"));
                strSQL.Append(" union all ");
                // 其他应付单
                strSQL.Append(Branch("t_RP_ARPBill", "FBillID", "FCustomer", "FDepartment", "FEmployee", "FAccountID", "FNumber",
                    "null", "''", "t_RP_ARPBill.FContractNo", "t_RP_ARPBill.FExplanation",
                    "''", "''", "0", "t_rp_arpbillEntry", "FBillID",
                    "zhidan.FUserID = t_RP_ARPBill.FPreparer", "shenhe.FUserID = t_RP_ARPBill.FChecker", "1 = 2",
                    "t_RP_Plan_Ap.FIsInit = 0 and t_RP_ARPBill.FRP = 0 and t_RP_ARPBill.FStatus <> 0" + strBillWhere,
                    "", "t_RP_ARPBill.FClassTypeID in (1000022)"));
                strSQL.Append(" union all ");
                // 期初数据
                strSQL.Append(Branch("t_rp_BegData", "FInterID", "FComID", "FDepID", "FEmpID", "FAccountID", "FBillNo",
                    "t_rp_BegData.FJSDate", "t_rp_BegData.FJSBillNo", "t_rp_BegData.FContractNo", "t_rp_BegData.FExplanation",
                    "''", "''", "t_rp_BegData.FLockBill", "t_rp_BegDataEntry", "FInterID",
                    "zhidan.FUserID = t_rp_BegData.FBillerID", "1 = 2", "1 = 2",
                    "t_RP_Plan_Ap.FIsInit = 1 and t_rp_BegData.FCheckStatus in (0,2)" + strBegWhere,
                    "", "t_rp_BegData.FClassTypeID in (1000502,1000503,1000521)"));
                strSQL.Append(") aa ");
                // The placeholders are replaced across the whole builder, so all three branches
                // get the same join types and conditions. This happens before the permission From
                // text is appended, so that text is never altered.
                strSQL.Replace("{dept}", deptJoin).Replace("{emp}", empJoin).Replace("{join}", strJoinWhere).Replace("{search}", strSearchWhere);
                if (!string.IsNullOrEmpty(accessFrom))
                {
                    strSQL.Append(accessFrom);
                }
                // FPlanAPAmountFor sums the bill's entries as open amount minus committed plus
                // link-checked; a plan line is dropped when this sum is zero, even if the line
                // itself is still open.
                strSQL.Append(" where aa.FPlanAPAmountFor <> 0 ");
                if (!string.IsNullOrEmpty(accessWhere))
                {
                    strSQL.Append(" AND " + accessWhere);
                }
                // 同一单据的计划行相邻，平台按单号分组
                strSQL.Append(" Order By aa.FItemID,aa.FBillNo,aa.FEntryID ");

                access = new AccessFromCom();
                // The result is 1 whenever the query runs, including when no rows match.
                dtResult = access.GetDataTable(strSQL.ToString(), values.ToArray());
                lngResult = 1;
            }
            catch (Exception err)
            {
                lngResult = -1;
                PublicFunction.ShowMessage(err.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                access = null;
            }
            return lngResult;
        }

        /// <summary>
        /// 一种单据的付款计划行。{dept}、{emp}、{join}、{search} 在拼好后替换。
        /// </summary>
        private static string Branch(string table, string key, string supplier, string dept, string emp, string account, string billNo,
            string invoiceDate, string invoiceNo, string contractNo, string note, string poStyle, string poStyleName, string lockBill,
            string entryTable, string entryKey, string biller, string checker, string poster, string planWhere, string extraJoin, string where)
        {
            // {0} is filled with "For" or "" to sum foreign or home amounts over the bill's
            // entries. Only this string goes through string.Format, so the value marks in
            // planWhere and the {dept}-style placeholders in the returned text stay as written.
            string open = "select SUM(e.FRemainAmount{0}-e.FAmount{0}_Commit+e.FLinkCheckAmount{0}) from " + entryTable + " e where e." + entryKey + "=" + table + "." + entryKey;
            // The plan and apply amount pairs carry the same sums. The optional LEFT JOINs for
            // users, account, payment condition and rate type give nulls when there is no match,
            // without dropping the plan line.
            return "SELECT " + table + "." + account + " as FCussentAcctID," + table + "." + dept + " as FPurDeptID," + table + "." + emp + " as FEmpID,"
                + poStyle + " as FPOStyle," + poStyleName + " as FPOStyleName," + lockBill + " as FLockBill,"
                + "zhidan.FName as ZhiDan,shenhe.FName as ShenHe,jizhang.FName as JiZhang,t_Department.FNumber as FDeptID,t_Department.FName as FDeptName,"
                + "t_Emp.FNumber as FOperID,t_Emp.FName as FOperator,t_ExchangeRate.FName as FExchangeRateType," + table + ".FExchangeRate,"
                + "t_RP_Plan_Ap.FDetailID,t_RP_Plan_Ap.FEntryID,t_RP_Plan_Ap.FInterID,t_RP_Plan_Ap.FBillID,t_Item1.FItemClassID,t_ItemClass.FName as ItemClassType,"
                + "t_Item1.FNumber as FCustID_FNDName,t_Item1.FItemID,t_Item1.FName as FCustID_DSPName,t_currency.FName as FCurrencyName,"
                + table + "." + billNo + " as FBillNo," + table + ".FClassTypeID," + table + ".FDate as FBillDate," + table + ".FFincDate,"
                + invoiceDate + " as FEnsureInvoiceDate," + invoiceNo + " as FEnsureInvoiceNo," + contractNo + " as FBeiZhu,t_PayColConditionEntry.FName as FCondition," + note + " as FNote,"
                + "t_RP_Plan_Ap.FDate as FAPDate,t_RP_Plan_Ap.FAmount,t_RP_Plan_Ap.FAmountFor,t_RP_Plan_Ap.FRemainAmount,t_RP_Plan_Ap.FRemainAmountFor,"
                + "datediff(d,t_RP_Plan_Ap.FDate,GETDATE()) as FExpiresDays," + table + ".FCurrencyID,t_Account.FNumber as FAccountID,t_Account.FName as FAcctID_DSPName,"
                + "t_currency.FScale,t_currency.FNumber as CurrencyNumber,"
                + "(" + string.Format(open, "For") + ") as FPlanAPAmountFor,(" + string.Format(open, "") + ") as FPlanAPAmount,"
                + "(" + string.Format(open, "For") + ") as FPayApplyAmountFor,(" + string.Format(open, "") + ") as FPayApplyAmount"
                + " FROM " + table + " INNER JOIN t_RP_Plan_Ap ON " + table + "." + key + "=t_RP_Plan_Ap." + key + " and t_RP_Plan_Ap.FRemainAmountFor<>0 and " + planWhere
                + " INNER JOIN t_ItemClass ON " + table + ".FItemClassID=t_ItemClass.FItemClassID AND t_ItemClass.FItemClassID<>0"
                + " INNER JOIN t_Item t_Item1 ON " + table + "." + supplier + "=t_Item1.FItemID AND t_Item1.FItemID<>0"
                + " INNER JOIN t_currency ON " + table + ".FCurrencyID=t_currency.FCurrencyID AND t_currency.FCurrencyID<>0"
                + " {dept} t_Department ON " + table + "." + dept + "=t_Department.FItemID AND t_Department.FItemID<>0"
                + " {emp} t_Emp ON " + table + "." + emp + "=t_Emp.FItemID AND t_Emp.FItemID<>0"
                + " LEFT JOIN t_User zhidan ON " + biller + " AND zhidan.FUserID<>0"
                + " LEFT JOIN t_User shenhe ON " + checker + " AND shenhe.FUserID<>0"
                + " LEFT JOIN t_User jizhang ON " + poster + " AND jizhang.FUserID<>0"
                + " LEFT JOIN t_Account ON " + table + "." + account + "=t_Account.FAccountID AND t_Account.FAccountID<>0"
                + " LEFT JOIN t_PayColConditionEntry ON " + table + ".FPayCondition=t_PayColConditionEntry.FID"
                + " LEFT JOIN t_ExchangeRate ON " + table + ".FExchangeRateType=t_ExchangeRate.FID"
                + extraJoin
                + " where " + where + " {join} {search}";
        }
        #endregion

        #region 选中单据的可申请金额
        /// <summary>
        /// 选中单据各计划行还能申请付款的金额（与 CSalesCollectionModel.m_lngGetSelEntryAmount 对应）
        /// </summary>
        /// <param name="strBillID">单据内码（其他应付单为 FBillID）</param>
        /// <param name="strClassTypeID">单据类型</param>
        /// <param name="dtResult">FClassTypeID、FInterID、FDetailID、FPayApplyAmountFor</param>
        /// <returns>-1失败，1成功</returns>
        public long m_lngGetSelEntryApplyAmount(string strBillID, string strClassTypeID, out DataTable dtResult)
        {
            long lngResult = -1;
            string strEntityTableName = "";
            string strTableName = "";
            string strKeyColumnName = "";
            dtResult = null;
            // The class type picks the header table, the entry table and the key: 1000003, 1000004
            // and 1007140 go to purchase invoices, 1000022 to other payables, and 1000502, 1000503
            // and 1000521 to opening data. Any other type leaves the names empty, so the query
            // fails and the catch returns -1.
            if (strClassTypeID == "1000003" || strClassTypeID == "1000004" || strClassTypeID == "1007140")
            {
                strEntityTableName = "ICPurchaseEntry";
                strTableName = "ICPurchase";
                strKeyColumnName = "FInterID";
            }
            else if (strClassTypeID == "1000022")
            {
                strEntityTableName = "t_rp_arpbillEntry";
                strTableName = "t_rp_arpbill";
                strKeyColumnName = "FBillID";
            }
            else if (strClassTypeID == "1000502" || strClassTypeID == "1000503" || strClassTypeID == "1000521")
            {
                strEntityTableName = "t_rp_BegDataEntry";
                strTableName = "t_rp_BegData";
                strKeyColumnName = "FInterID";
            }
            AccessFromCom access = null;
            try
            {
                // Lines whose open amount minus committed plus link-checked is zero are left out,
                // and the result is ordered by FDetailID.
                string strSQL = "select a.FClassTypeID,a." + strKeyColumnName + " as FInterID,b.FDetailID,(b.FRemainAmountFor-b.FAmountFor_Commit+b.FLinkCheckAmountFor) as FPayApplyAmountFor from "
                    + strTableName + " a," + strEntityTableName + " b where a." + strKeyColumnName + "=b." + strKeyColumnName
                    + " and b.FRemainAmountFor-b.FAmountFor_Commit+b.FLinkCheckAmountFor <> 0 and b." + strKeyColumnName + " = {0} order by b.FDetailID";
                access = new AccessFromCom();
                // strBillID must be a single numeric id; anything else throws inside the try and
                // returns -1.
                dtResult = access.GetDataTable(strSQL, long.Parse(strBillID, CultureInfo.InvariantCulture));
                lngResult = 1;
            }
            catch (Exception err)
            {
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

        #region 付款申请单
        /// <summary>
        /// 源单的未付完的付款申请单，余额小的在前
        /// </summary>
        /// <param name="lstBill">源单：BillID、ClassTypeID</param>
        /// <param name="dtResult">付款申请单</param>
        /// <returns>-1失败，1成功</returns>
        public long lngGetPayApplyBillData(List<Dictionary<string, string>> lstBill, out DataTable dtResult)
        {
            long lngResult = -1;
            dtResult = null;
            AccessFromCom access = null;
            try
            {
                SqlValues values = new SqlValues();
                List<string> sources = new List<string>();
                // Each source bill adds one bracketed id-and-class pair, and the pairs are joined
                // with OR. An empty list leaves "and ()", so the query fails and the catch returns
                // -1.
                foreach (Dictionary<string, string> bill in lstBill)
                {
                    sources.Add("(e.FID_SRC = " + values.MarkIds(bill["BillID"]) + " and e.FClassID_SRC = " + values.MarkIds(bill["ClassTypeID"]) + ")");
                }
                string strSQL = "select t_ItemClass.FName as ItemClassTypeName,t_Item.FItemClassID,t_Item.FName as CustomName,t_Item.FItemID,"
                    + "t_currency.FName as CurrencyName,t_currency.FScale,a.FBillID,e.FID_SRC,e.FClassID_SRC,a.FNumber,a.FDate,a.FExchangeRate as FExchangerate,"
                    + "e.FAmountFor as famountFor,e.FAmount as famount,e.FAmountFor-e.FCheckAmountFor as FReadyPayAmountFor,e.FAmount-e.FCheckAmount as FReadyPayAmount,"
                    + "PayType.FName as FPayType,a.FRPBank,a.FBankAcct,a.FBankAcctName,a.FExplanation,a.FCurrencyID"
                    + " from t_RP_NewReceiveBill a inner join t_RP_NewReceiveBillEntry e on a.FBillID = e.FBillID"
                    + " inner join t_Item on a.FCustomer = t_Item.FItemID"
                    + " inner join t_ItemClass on t_Item.FItemClassID = t_ItemClass.FItemClassID"
                    + " inner join t_currency on a.FCurrencyID = t_currency.FCurrencyID"
                    + " left join t_SubMessage PayType on a.FPayType = PayType.FInterID"
                    + " where a.FClassTypeID = " + values.Mark(PayApplyClassTypeID) + " and e.FAmountFor <> e.FCheckAmountFor"
                    + " and (" + string.Join(" or ", sources.ToArray()) + ")"
                    + " order by e.FAmountFor-e.FCheckAmountFor, a.FBillID";
                access = new AccessFromCom();
                dtResult = access.GetDataTable(strSQL, values.ToArray());
                lngResult = 1;
            }
            catch (Exception err)
            {
                lngResult = -1;
                PublicFunction.ShowMessage(err.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                access = null;
            }
            return lngResult;
        }

        /// <summary>
        /// 各源单（按单据号码）未付完的付款申请金额：FBillNo、FPayApplyAmountFor、FPayApplyAmount
        /// </summary>
        public void GetLinkUnpaidAmount(ref DataTable dtResult)
        {
            // The source union maps each table's id, class type and bill number to shared names;
            // other payable bills are limited to FRP = 0, as in the main query. Open amounts of
            // different source bills that share a number are added together.
            string strSQL = "select src.FBillNo,SUM(e.FAmountFor-e.FCheckAmountFor) as FPayApplyAmountFor,SUM(e.FAmount-e.FCheckAmount) as FPayApplyAmount"
                + " from t_RP_NewReceiveBill a inner join t_RP_NewReceiveBillEntry e on a.FBillID = e.FBillID"
                + " inner join (select FInterID as FID,FClassTypeID,FBillNo from ICPurchase"
                + " union all select FBillID,FClassTypeID,FNumber from t_RP_ARPBill where FRP = 0"
                + " union all select FInterID,FClassTypeID,FBillNo from t_rp_BegData) src on e.FID_SRC = src.FID and e.FClassID_SRC = src.FClassTypeID"
                + " where a.FClassTypeID = {0} and e.FAmountFor <> e.FCheckAmountFor"
                + " group by src.FBillNo";
            // This method has no try. An exception reaches the caller, and because the assignment
            // happens after the query, the caller's table is left unchanged.
            dtResult = new AccessFromCom().GetDataTable(strSQL, PayApplyClassTypeID);
        }
        #endregion

        #region 超付控制
        /// <summary>
        /// 用户的超付控制选项（t_UserProfile 的 PPay_LinkUnpaidAmount，FKey 为 1 时控制）
        /// </summary>
        public bool blnLinkUnpaidAmount(int intUserID)
        {
            DataTable dt = new AccessFromCom().GetDataTable(
                "SELECT FKey FROM t_UserProfile WHERE FCategory = {0} AND FUserID = {1}", "PPay_LinkUnpaidAmount", intUserID);
            // Only the first matching row counts; no row, or a FKey other than "1", gives false.
            return dt != null && dt.Rows.Count > 0 && dt.Rows[0]["FKey"].ToString() == "1";
        }
        #endregion

        #region 付款冻结
        /// <summary>
        /// 冻结或解冻一张单据的付款（采购发票或期初数据）
        /// </summary>
        /// <param name="strInterID">单据内码</param>
        /// <param name="strBillNo">单据号码</param>
        /// <param name="intFlag">1-冻结 0-解冻</param>
        /// <returns>给用户看的结果</returns>
        public string lngFreeze(string strInterID, string strBillNo, int intFlag)
        {
            string strAction = intFlag == 1 ? MultiLanguage.LoadKDString("冻结") : MultiLanguage.LoadKDString("解冻");
            try
            {
                // One batch updates both tables with the same values. The number of rows changed
                // is not checked, so success is reported whenever no exception occurs.
                new AccessFromCom().UpdateExecute(
                    "UPDATE ICPurchase SET FLockBill = {0} WHERE FInterID = {1} AND FBillNo = {2};"
                    + "UPDATE t_rp_BegData SET FLockBill = {0} WHERE FInterID = {1} AND FBillNo = {2}",
                    intFlag, long.Parse(strInterID, CultureInfo.InvariantCulture), strBillNo);
                return MultiLanguage.LoadResFormat("单据%1%2成功。", strBillNo, strAction);
            }
            catch (Exception err)
            {
                // Errors are returned as text rather than shown or thrown, so the caller decides
                // how to display the result.
                return MultiLanguage.LoadResFormat("单据%1%2失败：%3", strBillNo, strAction, err.Message);
            }
        }
        #endregion
    }
}
