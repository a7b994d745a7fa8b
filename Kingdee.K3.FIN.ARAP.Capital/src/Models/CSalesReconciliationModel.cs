/*
 * Builds and runs the query behind a sales reconciliation list. The query reads approved sales
 * delivery lines, joins each one to its customer, item, stock, unit and other base data, and adds
 * any reconciliation record for the entry and the latest send date. The caller sets the public
 * fields (customer IDs, reconciliation status, billing status and the dialog filter dictionary)
 * and then calls GetData. GetData gets permission joins and conditions from GetDataAccessSQL,
 * appends the fixed SELECT and joins and then each filter in turn, and runs the text through
 * AccessFromCom. Free text reaches the SQL through SqlText and ID lists through SqlIdList.
 * GetFilterSQL and GetQuickSearchSQL each append their own set of conditions to a StringBuilder
 * they are given, reading keys from the dictionary passed with it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using KFO;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// GetData reads its filter settings from these public fields each time it is called and keeps
    /// no other state between calls, so the same instance can be queried again after the fields are
    /// changed.
    /// </summary>
    public class CSalesReconciliationModel
    {
        /// <summary>
        /// 集团客户费磋商
        /// </summary>
        public string strCustomerID = string.Empty;

        /// <summary>
        /// 对账状态
        /// </summary>
        public string strReconciliationStatus = string.Empty;

        /// <summary>
        /// 开票状态
        /// </summary>
        public string strBillingStatus = string.Empty;

        /// <summary>
        /// 对账查询条件
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> dicFilter = null;


        /// <summary>
        /// 销售对账单查询数据集
        /// </summary>
        public DataTable dtResult;

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value stays inside one quoted SQL literal, e.g.
            // O'Neil becomes O''Neil. A null value gives an empty string rather than an exception.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 只保留数字列表中的合法字符
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlIdList(string value)
        {
            // A null or empty input returns an empty string here, so the loop below never sees a
            // null.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            // Digits, commas, minus signs and spaces are kept and every other character is
            // dropped. For example, "12, 15;x" becomes "12, 15". This lets the result go into an
            // IN (...) list or after an equals sign without quotes.
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if ((c >= '0' && c <= '9') || c == ',' || c == '-' || c == ' ')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取查询过滤SQL
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="dctFilter"></param>
        private void GetFilterSQL(StringBuilder strSql, Dictionary<string, string> dctFilter)
        {
            //业务日期范围
            if (Kingdee.K3.COMMON.Utils.Util.DBBool(dctFilter["IsBillDate"], false))
            {
                // BETWEEN includes both ends. If EndDate has no time part, lines dated later that
                // day compare greater than midnight and are excluded.
                strSql.Append(" AND v1.Fdate BETWEEN '" + SqlText(dctFilter["StartDate"]) + "' AND '" + SqlText(dctFilter["EndDate"]) + "'");
            }
            else if (Kingdee.K3.COMMON.Utils.Util.DBBool(dctFilter["IsARDate"], false))
            {
                // Reached only when IsBillDate is not read as true. When neither flag is true, no
                // date condition is added at all. Each DBBool call passes false as its fallback.
                strSql.Append(" AND v1.FSettleDate BETWEEN '" + SqlText(dctFilter["StartDate"]) + "' AND '" + SqlText(dctFilter["EndDate"]) + "'");
            }
            //客户
            if (!string.IsNullOrEmpty(dctFilter["Customer"]))
            {
                // In this method, customer, department and salesperson are matched on the FNumber
                // code of the joined record, not on internal IDs. Each key read here must exist in
                // the dictionary, because the Dictionary indexer throws KeyNotFoundException for a
                // missing key. Only an empty value skips a condition.
                strSql.Append(" AND t4.FNumber='" + SqlText(dctFilter["Customer"]) + "'");
            }
            //部门
            if (!string.IsNullOrEmpty(dctFilter["Dept"]))
            {
                // t105 is a LEFT OUTER JOIN in GetData's query, so when this condition is set it
                // also drops lines whose department is missing.
                strSql.Append(" AND t105.FNumber='" + SqlText(dctFilter["Dept"]) + "'");
            }
            //业务员
            if (!string.IsNullOrEmpty(dctFilter["SalesMan"]))
            {
                // Like the department test, this matches the code of the joined t106 employee, so
                // lines without a salesperson fall out when the filter is set.
                strSql.Append(" AND t106.FNumber='" + SqlText(dctFilter["SalesMan"]) + "'");
            }            
            //合同号
            if (!string.IsNullOrEmpty(dctFilter["ContractNo"]))
            {
                // Exact equality on the entry's contract number. No wildcard is added, so part of
                // a number matches nothing.
                strSql.Append(" AND u1.FContractBillNo='" + SqlText(dctFilter["ContractNo"]) + "'");
            }
            //订单号
            if (!string.IsNullOrEmpty(dctFilter["OrderBillNo"]))
            {
                // Exact equality on the order number stored on the entry line, not on the header.
                strSql.Append(" AND u1.FOrderBillNo='" + SqlText(dctFilter["OrderBillNo"]) + "'");
            }
            //对账状态
            if ("0".Equals(dctFilter["AccountStatus"]))
            {
                // A line counts as reconciled only when a reconciliation row exists with a
                // positive FUserID. A missing row (a NULL from the left join) counts as
                // unreconciled.
                strSql.Append(" AND ISNULL(rec.FUserID,0)=0");
            }
            else if ("1".Equals(dctFilter["AccountStatus"]))
            {
                // Any AccountStatus value other than "0" or "1" adds no reconciliation status
                // condition.
                strSql.Append(" AND ISNULL(rec.FUserID,0)>0");
            }
            //对账结果
            if ("0".Equals(dctFilter["AccountDiff"]))
            {
                // Here "0" selects lines with a difference (FIsDiff=1) and "1" selects lines
                // without one. This is the reverse of the cboAccountDiff filter in GetData, which
                // compares the value to FIsDiff directly.
                strSql.Append(" AND  rec.FIsDiff=1");
            }
            else if ("1".Equals(dctFilter["AccountDiff"]))
            {
                // rec.FIsDiff is compared without ISNULL. A line that has no reconciliation row
                // fails this test and the one above, so either choice excludes unreconciled lines.
                strSql.Append(" AND rec.FIsDiff=0");
            }
        }

        /// <summary>
        /// 获取快速查询SQL过滤字段
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="dctFilter"></param>
        private void GetQuickSearchSQL(StringBuilder strSql, Dictionary<string, string> dctFilter)
        {
            //客户ID
            if (!string.IsNullOrEmpty(dctFilter["Customer"]))
            {
                // Customer and AccountStatus are read here without a ContainsKey check, so those
                // two keys must be present. StartDate and EndDate below may be absent.
                strSql.Append(" AND t4.FNumber='" + SqlText(dctFilter["Customer"]) + "'");
            }
            if (dctFilter.ContainsKey("StartDate"))
            {
                //开始日期
                if (!string.IsNullOrEmpty(dctFilter["StartDate"]))
                {
                    // Each bound is added on its own, so a quick search can give only a start date
                    // or only an end date. Both bounds are inclusive and always compare the bill
                    // date, never the settle date.
                    strSql.Append(" AND v1.Fdate >='" + SqlText(dctFilter["StartDate"]) + "'");
                }
            }
            if (dctFilter.ContainsKey("EndDate"))
            {
                //结束日期
                if (!string.IsNullOrEmpty(dctFilter["EndDate"]))
                {
                    // For example, StartDate 2 and EndDate missing adds only the lower bound. A
                    // missing or empty EndDate leaves the range open at the top.
                    strSql.Append(" AND v1.Fdate <='" + SqlText(dctFilter["EndDate"]) + "'");
                }
            }
            
            //对账状态
            if ("0".Equals(dctFilter["AccountStatus"]))
            {
                // Same reconciliation test as in GetFilterSQL. This method adds no department,
                // salesperson, contract, order or difference conditions.
                strSql.Append(" AND ISNULL(rec.FUserID,0)=0");
            }
            else if ("1".Equals(dctFilter["AccountStatus"]))
            {
                strSql.Append(" AND ISNULL(rec.FUserID,0)>0");
            }
        }
        //销售发票-默认序时簿
        private void GetDataAccessSQL(ref string strFrom, ref string strWhere)
        {
            // Each dictionary added to this vector describes one base-data table for the
            // permission lookup. Table and DataTable name the table, DataCol is its key column,
            // BillTableAs is the alias of the bill table in GetData's query, and BillCol is the
            // column under that alias that points at the table.
            KFO.Vector vector = new KFO.VectorClass();
            KFO.Dictionary dictionary = null;
            KFO.Dictionary resultDictionary = null;
            dictionary = new KFO.DictionaryClass();
            // Organization rows are linked through v1.FSupplyID, the header column that GetData
            // also joins to t4 as the customer.
            object orgTable = "t_Organization";
            dictionary.let_Value("Table", orgTable);
            object orgDataTable = "t_Organization";
            dictionary.let_Value("DataTable", orgDataTable);
            object orgDataCol = "FItemID";
            dictionary.let_Value("DataCol", orgDataCol);
            object orgBillTableAs = "v1";
            dictionary.let_Value("BillTableAs", orgBillTableAs);
            object orgBillCol = "FSupplyID";
            dictionary.let_Value("BillCol", orgBillCol);
            vector.Add(dictionary);
            dictionary = new KFO.DictionaryClass();
            // Items are linked through the entry alias u1 and its FItemID column, the same link
            // GetData uses for t14.
            object itemTable = "t_ICItem";
            dictionary.let_Value("Table", itemTable);
            object itemDataTable = "t_ICItem";
            dictionary.let_Value("DataTable", itemDataTable);
            object itemDataCol = "FItemID";
            dictionary.let_Value("DataCol", itemDataCol);
            object itemBillTableAs = "u1";
            dictionary.let_Value("BillTableAs", itemBillTableAs);
            object itemBillCol = "FItemID";
            dictionary.let_Value("BillCol", itemBillCol);
            vector.Add(dictionary);
            dictionary = new KFO.DictionaryClass();
            // Stocks are linked through u1.FDCStockID, the column GetData inner-joins to t8.
            object stockTable = "t_Stock";
            dictionary.let_Value("Table", stockTable);
            object stockDataTable = "t_Stock";
            dictionary.let_Value("DataTable", stockDataTable);
            object stockDataCol = "FItemID";
            dictionary.let_Value("DataCol", stockDataCol);
            object stockBillTableAs = "u1";
            dictionary.let_Value("BillTableAs", stockBillTableAs);
            object stockBillCol = "FDCStockID";
            dictionary.let_Value("BillCol", stockBillCol);
            vector.Add(dictionary);
            dictionary = new KFO.DictionaryClass();
            // Suppliers are linked through the entry column u1.FEntrySupply, which GetData
            // left-joins as tSup.
            object supplierTable = "t_Supplier";
            dictionary.let_Value("Table", supplierTable);
            object supplierDataTable = "t_Supplier";
            dictionary.let_Value("DataTable", supplierDataTable);
            object supplierDataCol = "FItemID";
            dictionary.let_Value("DataCol", supplierDataCol);
            object supplierBillTableAs = "u1";
            dictionary.let_Value("BillTableAs", supplierBillTableAs);
            object supplierBillCol = "FEntrySupply";
            dictionary.let_Value("BillCol", supplierBillCol);
            vector.Add(dictionary);
            dictionary = new KFO.DictionaryClass();
            // Departments are linked through the header column v1.FDeptID. The dialog filter in
            // GetData also tests this column directly.
            object deptTable = "t_Department";
            dictionary.let_Value("Table", deptTable);
            object deptDataTable = "t_Department";
            dictionary.let_Value("DataTable", deptDataTable);
            object deptDataCol = "FItemID";
            dictionary.let_Value("DataCol", deptDataCol);
            object deptBillTableAs = "v1";
            dictionary.let_Value("BillTableAs", deptBillTableAs);
            object deptBillCol = "FDeptID";
            dictionary.let_Value("BillCol", deptBillCol);
            vector.Add(dictionary);
            dictionary = new KFO.DictionaryClass();
            // Employees are linked through v1.FEmpID. The aliases v1 and u1 used in all six
            // entries must match the aliases in GetData's FROM clause, or the generated SQL refers
            // to tables the query does not have.
            object empTable = "t_Emp";
            dictionary.let_Value("Table", empTable);
            object empDataTable = "t_Emp";
            dictionary.let_Value("DataTable", empDataTable);
            object empDataCol = "FItemID";
            dictionary.let_Value("DataCol", empDataCol);
            object empBillTableAs = "v1";
            dictionary.let_Value("BillTableAs", empBillTableAs);
            object empBillCol = "FEmpID";
            dictionary.let_Value("BillCol", empBillCol);
            vector.Add(dictionary);
            // All six descriptions go to GetTableAccessSQL in one call. It returns a dictionary
            // whose From and Where entries are read below.
            resultDictionary = Kingdee.K3.COMMON.Utils.PublicFunction.GetTableAccessSQL(vector);
            // When the result is null, both ref parameters keep the values the caller passed in.
            // GetData passes empty strings, so in that case no permission joins or conditions are
            // added.
            if (resultDictionary != null)
            {
                // DbString is given an empty string as its default, so a missing From entry leaves
                // strFrom empty and GetData then skips the permission joins.
                strFrom = Kingdee.K3.COMMON.Utils.Util.DbString(resultDictionary.GetValue("From", Missing.Value), "");
                strWhere = Kingdee.K3.COMMON.Utils.Util.DbString(resultDictionary.GetValue("Where", Missing.Value), "");
            }
        }


        /// <summary>
        /// Returns approved (FCheckerID&gt;0), uncancelled sales deliveries (FTranType=21) dated on
        /// or after the ARAP StartReconDate profile value. If that profile value is missing, the
        /// date defaults to 1900-01-01. On any exception the error is shown to the user, and an
        /// empty DataTable with no columns is returned, so callers must not assume the columns
        /// exist.
        /// </summary>
        public DataTable GetData()
        {
            DataTable dt = new DataTable();

            StringBuilder strSql = new StringBuilder();

            Kingdee.K3.COMMON.DataAccess.AccessFromCom dacForm = null;

            // These empty starting values matter. If GetDataAccessSQL leaves them unchanged, the
            // IsNullOrEmpty checks below add nothing.
            string strFrom = "";
            string strWhere = "";
            // Must run before the SQL is assembled. strFrom goes after the fixed joins and before
            // WHERE, and strWhere goes after the base WHERE conditions.
            GetDataAccessSQL(ref strFrom, ref strWhere);

            // SET NOCOUNT ON stops row-count messages from the SET statement coming back ahead of
            // the result set. The reconciliation table rec is left-joined per entry (FType=1, with
            // matching FTranType, FInterID and FEntryID). Lines that have never been reconciled
            // therefore still appear, with NULL confirm fields. FRedFlag is 'Y' whenever FROB is
            // not 1.
            strSql.Append(@"SET NOCOUNT ON 
                DECLARE @StartReconDate datetime
                SET @StartReconDate=ISNULL((SELECT FValue FROM t_SystemProfile WHERE FCategory='ARAP' AND FKey='StartReconDate'),'1900-01-01')
                select u1.FTaxRate , t4.FValueAddRate, v1.FOrgBillInterID, t4.FItemID as FCustomerID, v1.FROB, u1.FDetailID AS FListEntryID,
                0 AS FSel,null as FCurrencyName,null as FCurrencyRate,
                t16.FName AS FPlanVchTplName,
                t13.FName AS FActualVchTplName,
                v1.FPlanVchTplID AS FPlanVchTplID,
                v1.FActualVchTplID AS FActualVchTplID,
                (u1.FQty-u1.FAllHookQTY) AS FHookQTY,
                v1.FSupplyID AS FSupplyID,
                v1.FVchInterID AS FVchInterID,
                v1.FTranType AS FTranType,
                v1.FInterID AS FInterID,
                u1.FEntryID AS FEntryID,
                v1.Fdate AS Fdate,
                v1.FSettleDate AS FSettleDate,
                case  when v1.FCheckerID>0 then 'Y' when v1.FCheckerID<0 then 'Y' else '' end AS FCheck,
                case when v1.FCancellation=1 then 'Y' else '' end AS FCancellation,
                v1.FBillNo,v1.FBillNo AS FBillNoHide,
                v1.FPrintCount AS FPrintCount,
                t7.FName AS FSaleStyleName,
                t4.FName AS FSupplyIDName,
                tVMI.FName AS FIsVMI,
                tSup.FName AS FEntrySupplyName,
                t8.FName AS FDCStockIDName,
                t14.FShortNumber AS FItemIDName,
                t14.FNumber AS FFullNumber,
                t14.Fname AS FItemName,
                t14.Fmodel AS FItemModel,
                t17.FName AS FUnitIDName,
                u1.FBatchNo AS FBatchNo,
                u1.Fauxqty AS Fauxqty,
                u1.Fauxprice AS Fauxprice,
                u1.Famount AS Famount,
                t9.FName AS FFManagerIDName,
                t10.FName AS FSManagerIDName,
                t11.FName AS FuserName,
                t24.FName AS FCheckerName,
                t4.FItemID AS FCustID,
                case  when v1.FVchInterID>0 then 'Y' when v1.FVchInterID<0 then 'Y' else '' end AS FVoucherStatus,
                u1.FNote AS FNote,
                (SELECT (SELECT FName FROM t_VoucherGroup WHERE FGroupID=t_Voucher.FGroupID)+'-'+CONVERT(Varchar(30),FNumber)   FROM  t_Voucher  WHERE  FVoucherid=v1.FVchInterID)  AS FVoucherNumber,
                CASE WHEN v1.FHookStatus=1 THEN 'P' WHEN V1.FHookStatus=2 THEN 'Y' ELSE '' END  AS FHookStatus,
                t40.FName AS FMarketingStyleName,
                v1.FMarketingStyle AS FMarketingStyle,
                v1.FPOOrdBillNo AS FPOOrdBillNo,
                u1.FAllHookQTY AS FAllHookQTY,
                u1.FQty-u1.FAllHookQTY AS FUNHookQTY,
                u1.FCurrentHookQTY AS FCurrentHookQTY,
                u1.FOrderBillNo AS FOrderBillNo,
                u1.FContractBillNo AS FContractBillNo,
                u1.FSourceBillNo AS FSourceBillNo,
                t70.FName AS FSourceTranType,
                t105.FName AS FDeptIDName,
                t106.FName AS FEmpIDName,
                t107.FName AS FManagerIDName,
                v1.FExplanation AS FExplanation,
                v1.FFetchAdd AS FFetchAdd,
                v1.FCheckDate AS FCheckDate,
                 (CASE t112.FName WHEN '*' THEN '' ELSE t112.FName END)  AS FAuxPropIDName,
                t112.FNumber AS FAuxPropIDNumber,
                t14.FQtyDecimal AS FQtyDecimal,
                t14.FPriceDecimal AS FPriceDecimal,
                v1.FOrgBillInterID AS FOrgBillInterID,
                v1.FStatus AS FStatus,
                case when (v1.FOrgBillInterID <> 0) then 'Y' else null  end AS FHasSplitBill,
                u1.FAuxQtyInvoice AS FAuxQtyInvoice,
                u1.FQtyInvoice AS FQtyInvoice,
                t30.FName AS FBaseUnitID,
                u1.FQty AS FBaseQty,
                u1.FAuxQtyMust AS FAuxQtyMust,
                u1.FQtyMust AS FBaseQtyMust,
                u1.FAuxPlanPrice AS FAuxPlanPrice,
                u1.FPlanAmount AS FPlanAmount,
                Case WHEN t14.FStoreUnitID=0 THEN '' Else  t500.FName end AS FCUUnitName,
                Case WHEN t14.FStoreUnitID=0 THEN '' Else  u1.FQty/t500.FCoefficient end AS FCUUnitQty,
                Case When v1.FCurrencyID is Null Or v1.FCurrencyID='' then (Select FScale From t_Currency Where FCurrencyID=1) else t503.FScale end   AS FAmountDecimal,
                 (CASE t510.FName WHEN '*' THEN '' ELSE t510.FName END)  AS FSPName,
                u1.FKFPeriod AS FKFPeriod,
                u1.FKFDate AS FKFDate,
                u1.FPeriodDate AS FPeriodDate,
                case when (v1.FROB <> 1) then 'Y' else '' end AS FRedFlag,
                t523.FBillNo AS FZPBillNo,
                u1.FMapName AS FMapName,
                u1.FMapNumber AS FMapNumber,
                u1.FConsignPrice AS FConsignPrice,
                u1.FConsignAmount AS FConsignAmount,
                 (CASE t550.FName WHEN '*' THEN '' ELSE t550.FName END)  AS FRelateBrIDName,
                (CASE v1.FBrID WHEN 0 THEN NULL ELSE t560.FName END) AS FBrID,
                CASE WHEN v1.FTranStatus=1 THEN 'Y' ELSE '' END AS FTranStatus,
                t8.FNumber AS FDCStockIDNumber,
                t552.FName AS FSecUnitName,
                u1.FSecCoefficient AS FSecCoefficient,
                u1.FSecQty AS FSecQty,
                T650.FName AS FVIPCardId,
                v1.FVIPScore AS FVIPScore,
                u1.FDiscountRate AS FDiscountRate,
                u1.FDiscountAmount AS FDiscountAmount,
                v1.FHolisticDiscountRate AS FHolisticDiscountRate,
                v1.FPOSName AS FPOSName,
                t651.FNumber AS FNumber,
                u1.FSecInvoiceQty AS FSecInvoiceQty,
                t123.FName AS FPlanMode,
                u1.FMTONo AS FMTONo,
                u1.FServiceRequestNo AS FServiceRequestNo,
                CASE WHEN v1.FOrderAffirm=2 THEN 'Y' ELSE '' END AS FOrderRefuse,
                t44.FName AS FConsigneeName,
                v1.FConsignee AS FConsignee,
                CASE WHEN u1.FClosing=1 THEN 'Y' ELSE '' END AS FClosing,
                tq224.FName AS FChkPassItem,
                v1.FConfirmDate AS FConfirmDate,
                tcf.FName AS FConfirmer,
                v1.FConfirmMem AS FConfirmMem,
                CASE v1.FConfirmStatus WHEN 1 THEN 'Y' WHEN 2 THEN 'N' ELSE '' END AS FConfirmStatus,
                u1.FConfirmMemEntry AS FConfirmMemEntry,
                t_Pay.FName AS FPayCondition,
                v1.FReceiver AS FReceiver,
                u1.FOLOrderBillNo AS FOLOrderBillNo,
                u1.FReturnNoticeBillNo AS FReturnNoticeBillNo,
                u1.FClientOrderNo AS FClientOrderNo,
                u1.FClientEntryID AS FClientEntryID,
                u1.FProductFileQty AS FProductFileQty,rec.FQty AS FConfirmQty,rec.FPrice AS FConfirmPrice,rec.FAmount AS FConfirmAmount,rec.FIsDiff,
                us.FName AS FReconUserName,CONVERT(varchar(100), rec.FDate, 23) AS FReconDate,rec.FRemark, t14.FPriceDecimal, t14.FQtyDecimal,
                (select MAX(sr.FSendDate) from t_AR_SendReport sr inner join t_AR_SendReportEntry sre on sr.FID=sre.FID  where sre.FSendEntryID=u1.FDetailID and sre.FSendClassID=21 and sr.FSendType=1 and sr.FSendStatus=0) as FSendDate 
                from ICStockBill v1 
                INNER JOIN ICStockBillEntry u1 ON     v1.FInterID = u1.FInterID   AND u1.FInterID <>0 
                INNER JOIN t_Organization t4 ON     v1.FSupplyID = t4.FItemID   AND t4.FItemID <>0 
                LEFT OUTER JOIN t_SubMessage t7 ON     v1.FSaleStyle = t7.FInterID   AND t7.FInterID <>0 
                INNER JOIN t_Stock t8 ON     u1.FDCStockID = t8.FItemID   AND t8.FItemID <>0 
                LEFT OUTER JOIN t_Emp t9 ON     v1.FFManagerID = t9.FItemID   AND t9.FItemID <>0 
                LEFT OUTER JOIN t_Emp t10 ON     v1.FSManagerID = t10.FItemID   AND t10.FItemID <>0 
                INNER JOIN t_User t11 ON     v1.FBillerID = t11.FUserID   AND t11.FUserID <>0 
                INNER JOIN t_ICItem t14 ON     u1.FItemID = t14.FItemID   AND t14.FItemID <>0 
                INNER JOIN t_MeasureUnit t17 ON     u1.FUnitID = t17.FItemID   AND t17.FItemID <>0 
                LEFT OUTER JOIN t_User t24 ON     v1.Fcheckerid = t24.FUserID   AND t24.FUserID <>0 
                INNER JOIN t_MeasureUnit t30 ON     t14.FUnitID = t30.FItemID   AND t30.FItemID <>0 
                LEFT OUTER JOIN t_SubMessage t40 ON     v1.FMarketingStyle = t40.FInterID   AND t40.FInterID <>0 
                LEFT OUTER JOIN v_ICTransType t70 ON     u1.FSourceTranType = t70.FID   AND t70.FID <>0 
                LEFT OUTER JOIN ICVoucherTpl t16 ON     v1.FPlanVchTplID = t16.FInterID   AND t16.FInterID <>0 
                LEFT OUTER JOIN ICVoucherTpl t13 ON     v1.FActualVchTplID = t13.FInterID   AND t13.FInterID <>0 
                LEFT OUTER JOIN t_Department t105 ON     v1.FDeptID = t105.FItemID   AND t105.FItemID <>0 
                LEFT OUTER JOIN t_Emp t106 ON     v1.FEmpID = t106.FItemID   AND t106.FItemID <>0 
                LEFT OUTER JOIN t_Emp t107 ON     v1.FManagerID = t107.FItemID   AND t107.FItemID <>0 
                LEFT OUTER JOIN t_AuxItem t112 ON     u1.FAuxPropID = t112.FItemid   AND t112.FItemid <>0 
                LEFT OUTER JOIN t_MeasureUnit t500 ON     t14.FStoreUnitID = t500.FItemID   AND t500.FItemID <>0 
                LEFT OUTER JOIN t_Currency t503 ON     v1.FCurrencyID = t503.FCurrencyID   AND t503.FCurrencyID <>0 
                LEFT OUTER JOIN t_StockPlace t510 ON     u1.FDCSPID = t510.FSPID   AND t510.FSPID <>0 
                LEFT OUTER JOIN ZPStockBill t523 ON     v1.FInterID = t523.FRelateBillInterID   AND t523.FRelateBillInterID <>0 
                LEFT OUTER JOIN t_SonCompany t550 ON     v1.FRelateBrID = t550.FItemID   AND t550.FItemID <>0 
                LEFT OUTER JOIN t_MeasureUnit t552 ON     t14.FSecUnitID = t552.FItemID   AND t552.FItemID <>0 
                LEFT OUTER JOIN t_SonCompany t560 ON     v1.FBrID = t560.FItemID   AND t560.FItemID <>0 
                LEFT OUTER JOIN rtl_vip t650 ON   v1.FVIPCardId = t650.Fid  AND t650.Fid<>0 
                LEFT OUTER JOIN Rtl_WorkShift t651 ON   v1.FWorkShiftID = t651.FID  AND t651.FID<>0 
                INNER JOIN t_SubMessage t123 ON   u1.FPlanMode = t123.FInterID  AND t123.FInterID<>0 
                LEFT OUTER JOIN t_Organization t44 ON   v1.FConsignee = t44.FItemID  AND t44.FItemID<>0 
                LEFT OUTER JOIN t_SubMessage tVMI ON   u1.FIsVMI = tVMI.FInterID  AND tVMI.FInterID<>0 
                LEFT OUTER JOIN t_Supplier tSup ON   u1.FEntrySupply = tSup.FItemID  AND tSup.FItemID<>0 
                LEFT OUTER JOIN t_SubMessage tq224 ON   u1.FChkPassItem = tq224.FInterID  AND tq224.FInterID<>0 
                LEFT OUTER JOIN t_User tcf ON     v1.FConfirmer = tcf.FUserID   AND tcf.FUserID <>0 
                LEFT OUTER JOIN t_PayColCondition t_Pay ON   v1.FPayCondition = t_Pay.FID  AND t_Pay.FID<>0 
                LEFT JOIN t_RP_ReconPlatform rec ON rec.FType=1 AND v1.FTranType=rec.FTranType AND v1.FInterID=rec.FInterID AND u1.FEntryID=rec.FEntryID
                LEFT OUTER JOIN t_User us ON rec.FUserID = us.FUserID AND us.FUserID <>0");
            // The permission joins reference aliases v1 and u1, so they must follow the base
            // joins.
            if (!string.IsNullOrEmpty(strFrom))
            {
                strSql.Append(strFrom);
            }
            // The base filter requires transaction type 21, a positive checker ID, no
            // cancellation, and a bill date on or after @StartReconDate, which is declared at the
            // top of the same batch. The FCheck column also shows 'Y' for a negative checker ID,
            // but such rows never pass this condition.
            strSql.Append(" where v1.FTranType=21 AND v1.FCheckerID>0 AND v1.FCancellation = 0 AND v1.FDate>=@StartReconDate");
            //数据权限
            if (!string.IsNullOrEmpty(strWhere))
            {
                // strWhere is appended after AND exactly as GetTableAccessSQL returned it, with no
                // parentheses added here.
                strSql.Append(" AND " + strWhere);
            }
            //集团客户费磋商过滤
            if (!string.IsNullOrEmpty(strCustomerID))
            {
                // strCustomerID is cleaned by SqlIdList, so only digits, commas, minus signs and
                // spaces reach the IN list. If the dialog's txtCustomerID is also set, a line must
                // be in both lists.
                strSql.Append(@" AND t4.FItemID in (" + SqlIdList(strCustomerID) + ")");
            }
            //对账状态
            if ("1".Equals(strReconciliationStatus))
            {
                // Any strReconciliationStatus value other than "1" or "0", including the empty
                // default, adds no reconciliation condition.
                strSql.Append(@" AND ISNULL(rec.FUserID,0)>0 ");
            }
            else if ("0".Equals(strReconciliationStatus))
            {
                strSql.Append(@" AND ISNULL(rec.FUserID,0)=0 ");
            }
            //开票状态
            if ("1".Equals(strBillingStatus))
            {
                // Status "1" compares the invoiced quantity with a target quantity. With no
                // confirmed quantity, the target is the delivered auxiliary quantity. When the
                // confirmed quantity is nonzero and not above the delivered quantity, the target
                // is the confirmed quantity. When the confirmed quantity is above the delivered
                // quantity, the target is the delivered quantity. The last two cases use absolute
                // values. For example, delivered 10, confirmed 8 and invoiced 8 give 10-8>=0 and
                // 8-8<=0, so the line matches "1".
                strSql.Append(@" AND (((ABS(ISNULL(rec.FQty,0)) = 0) AND (u1.Fauxqty - u1.FAuxQtyInvoice <= 0))
                                OR (((ABS(ISNULL(rec.FQty,0)) <> 0) AND (ABS(ISNULL(u1.Fauxqty,0)) - ABS(ISNULL(rec.FQty,0)) >=0) AND (ABS(ISNULL(rec.FQty,0)) - ABS(ISNULL(u1.FAuxQtyInvoice,0)) <=0)) 
                                OR  ((ABS(ISNULL(rec.FQty,0)) <> 0) AND (ABS(ISNULL(u1.Fauxqty,0)) - ABS(ISNULL(rec.FQty,0)) < 0) AND (ABS(ISNULL(u1.Fauxqty,0)) - ABS(ISNULL(u1.FAuxQtyInvoice,0)) <=0)))) ");
            }
            else if ("2".Equals(strBillingStatus))
            {
                // Status "2" uses the same three cases with each final comparison reversed. For
                // example, delivered 10, confirmed 8 and invoiced 5 give 8-5=3>0, so the line
                // matches "2". The first case has no ISNULL, so a line with a NULL delivered or
                // invoiced quantity and no confirmed quantity matches neither status.
                strSql.Append(@" AND (((ABS(ISNULL(rec.FQty,0)) = 0) AND (u1.Fauxqty - u1.FAuxQtyInvoice > 0))
                                OR (((ABS(ISNULL(rec.FQty,0)) <> 0) AND (ABS(ISNULL(u1.Fauxqty,0)) - ABS(ISNULL(rec.FQty,0)) >=0) AND (ABS(ISNULL(rec.FQty,0)) - ABS(ISNULL(u1.FAuxQtyInvoice,0)) >0)) 
                                OR  ((ABS(ISNULL(rec.FQty,0)) <> 0) AND (ABS(ISNULL(u1.Fauxqty,0)) - ABS(ISNULL(rec.FQty,0)) < 0) AND (ABS(ISNULL(u1.Fauxqty,0)) - ABS(ISNULL(u1.FAuxQtyInvoice,0)) >0)))) ");
            }
            // The dialog filter is applied only when the dictionary has entries. Every key read
            // below must then be present, or the indexer throws.
            if (dicFilter != null && dicFilter.Count > 0)
            {
                // The radio values are compared with the text "True", so a bool converted to a
                // string is expected. The bill date is used first, and the settle date only when
                // the bill date is not selected. Both bounds are inclusive.
                if (dicFilter["rbnBillDate"] == "True")
                {
                    // dtpStartDate and dtpEndDate must both be present whenever a date radio value
                    // is "True". Their text is placed inside quotes and left to SQL Server to
                    // convert to a date.
                    strSql.Append(" AND v1.Fdate >='" + SqlText(dicFilter["dtpStartDate"]) + "' ");
                    strSql.Append(" AND v1.Fdate <='" + SqlText(dicFilter["dtpEndDate"]) + "' ");                    
                }
                else if (dicFilter["rbnARDate"] == "True")
                {
                    // Same inclusive range on the settle date, used only when the bill date radio
                    // is not "True". If neither radio is "True", no date condition is added.
                    strSql.Append(" AND v1.FSettleDate >='" + SqlText(dicFilter["dtpStartDate"]) + "' ");
                    strSql.Append(" AND v1.FSettleDate <='" + SqlText(dicFilter["dtpEndDate"]) + "' ");
                }
                // The customer, department and salesperson filters take comma-separated internal
                // IDs, not numbers.
                if (!string.IsNullOrEmpty(dicFilter["txtCustomerID"]))
                {
                    strSql.Append(@" AND t4.FItemID in (" + SqlIdList(dicFilter["txtCustomerID"]) + ")");
                }
                if (!string.IsNullOrEmpty(dicFilter["txtDeptID"]))
                {
                    // Department and salesperson are matched on the header's own ID columns.
                    // Unlike GetFilterSQL, a match does not depend on the t105 or t106 join
                    // finding a row.
                    strSql.Append(@" AND v1.FDeptID in (" + SqlIdList(dicFilter["txtDeptID"]) + ")");
                }
                if (!string.IsNullOrEmpty(dicFilter["txtSalesManID"]))
                {
                    strSql.Append(@" AND v1.FEmpID in (" + SqlIdList(dicFilter["txtSalesManID"]) + ")");
                }
                if (!string.IsNullOrEmpty(dicFilter["txtContractNo"]))
                {
                    // Exact equality on the entry's contract number after quotes are doubled by
                    // SqlText. Partial numbers match nothing.
                    strSql.Append(@" AND u1.FContractBillNo='" + SqlText(dicFilter["txtContractNo"]) + "'");
                }
                if (!string.IsNullOrEmpty(dicFilter["txtOrderBillNo"]))
                {
                    // Exact equality on the order number held on the entry line.
                    strSql.Append(@" AND u1.FOrderBillNo='" + SqlText(dicFilter["txtOrderBillNo"]) + "'");
                }
                // A value of "2" means all lines. Other values are compared directly with
                // rec.FIsDiff, so "1" selects lines with a difference. Unreconciled lines have a
                // NULL FIsDiff and are excluded by either value.
                if (!string.IsNullOrEmpty(dicFilter["cboAccountDiff"]))
                {
                    if (!"2".Equals(dicFilter["cboAccountDiff"]))
                    {
                        // SqlIdList leaves a plain value such as "1" unchanged. The value is
                        // placed without quotes after the equals sign, so FIsDiff is compared as a
                        // number.
                        strSql.Append(" AND rec.FIsDiff=" + SqlIdList(dicFilter["cboAccountDiff"]));
                    }
                }
                // A value of "0" means both red and blue bills. Other values must equal FROB
                // exactly.
                if (!string.IsNullOrEmpty(dicFilter["cboRBBill"]))
                {
                    if (!"0".Equals(dicFilter["cboRBBill"]))
                    {
                        // A value such as "-1" passes SqlIdList unchanged, because the minus sign
                        // is kept, and then matches FROB=-1.
                        strSql.Append(" AND v1.FROB=" + SqlIdList(dicFilter["cboRBBill"]));
                    }
                }
            }

            // Orders by customer name ascending, then bill number descending. FInterID and
            // FEntryID make the row order stable within a bill. ISNULL keeps NULL names and bill
            // numbers sorted as empty strings.
            strSql.Append(" order by ISNULL(t4.FName,'')  ASC, ISNULL(v1.FBillNo,'')  DESC , v1.FInterID,u1.FEntryID");
            // Nothing reaches the database until this point, so a failure while building the SQL
            // text would not be caught by this try block.
            try
            {
                //设置数据访问该表达式
                dacForm = new Kingdee.K3.COMMON.DataAccess.AccessFromCom();
                // The DECLARE, the SET of @StartReconDate and the SELECT are sent together as one
                // command text, and GetDataTable returns the resulting rows as a DataTable.
                dt = dacForm.GetDataTable(strSql.ToString());            

            }
            catch (System.Exception ex)
            {
                // The exception is not rethrown. Callers receive the empty table created at the
                // start of this method.
                Kingdee.K3.COMMON.Utils.PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // The reference is dropped whether the query succeeded or failed.
                dacForm = null;
            }
            // Returns either the query result or, after an error, the empty table created at the
            // start of the method.
            return dt;
        }       
    }
}
