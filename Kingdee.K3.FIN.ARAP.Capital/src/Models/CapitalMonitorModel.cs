/*
 * Builds a cash-position forecast for a date range split into periods of iPeriod days: a base-day
 * row, one row per period and a closing total row. The caller sets dtDateBegin, dtDateEnd, iPeriod
 * and strCurrencyID, calls CalculateResultColumnsCount to size the table, then
 * GetCapitalMonitorInfo. That call lays out dtMonitor and fills it from SQL queries chosen by the
 * fetch settings: opening cash, unposted receipts and payments, and expected inflows and outflows
 * per period. Each row's closing balance becomes the next row's opening balance; RefreshModel
 * reruns that chain after adjustment cells change and mirrors it into a grid. The raw query
 * results are kept and can be read back through GetQueryResult.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.COMMON.BusinessProxy;
using ADODB;
using Kingdee.K3.COMMON.DataAccess;
using K3TreeGridView;


namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// 现金头寸监控表model
    /// </summary>
    public class CapitalMonitorModel
    {
        /// <summary>
        /// Grid this model is bound to. The methods update only the K3TreeGrid passed in
        /// by reference.
        /// </summary>
        protected DataGridView _dataGridView;

        /// <summary>
        /// Raw result sets of the four source queries, replaced on each run and handed out as they
        /// are by GetQueryResult. A source whose setting is off keeps its previous table, which is
        /// an empty DataTable until a query first runs.
        /// </summary>
        private DataTable dtCurrentCapitalAmounts = new DataTable();
        private DataTable dtUnPost = new DataTable();
        private DataTable dtFlowIn = new DataTable();
        private DataTable dtFlowOut = new DataTable();

        /// <summary>
        /// Result table. Column 0 holds the row label, FCurCapAmounts to FBalance hold amounts as
        /// strings with zero written as an empty string, and FDateStart and FDateEnd hold the row's
        /// dates. Row 0 is the base day, rows 1 to iRowsCount are the periods, and the last row
        /// holds the totals. Each GetCapitalMonitorInfo call replaces it with a new table.
        /// </summary>
        public DataTable dtMonitor;
        /// <summary>
        /// Filled by PublicFunction.GetCurrentYearAndPeriod("CN") in GetMonitorData. Index 0 is
        /// read as the year and index 1 as the period by GetCurrentCapitalAmounts, and
        /// CreateSQLUnPostFromZZ puts indexes 2 and 3 into its SQL as the lower and upper FDate
        /// bounds.
        /// </summary>
        private string[] arrCYP;

        /// <summary>
        /// 行数
        /// </summary>
        public int iRowsCount = 0; 

        /// <summary>
        /// 间距段
        /// </summary>
        public int iPeriod = 1;

        /// <summary>
        /// 币别
        /// </summary>
        public string strCurrencyID;

        /// <summary>
        /// 现金结存表基准日界限
        /// </summary>
        public DateTime dtDateBegin;

        /// <summary>
        /// 现金结存表期末日界限
        /// </summary>
        public DateTime dtDateEnd;

        /// <summary>
        /// 安全库存金额
        /// </summary>
        public decimal dSafeAmounts = new decimal(0);

        /// <summary>
        /// 获取现金头寸监控表数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetCapitalMonitorInfo()
        {
            // The layout has to exist before GetMonitorData, because the fetch steps write into
            // fixed row and column positions. Both steps size their loops by iRowsCount, so
            // CalculateResultColumnsCount must run first with the current dates and period.
            // Otherwise iRowsCount keeps its earlier value, 0 at first, which leaves only the
            // base-day row and the total row.
            this.CreateDataTableForPage();
            this.GetMonitorData();

            return dtMonitor;
        }

        /// <summary>
        /// Copies the four stored references into the caller's variables. DataTable is a reference
        /// type, so the caller receives the same instances this model holds, and changes on either
        /// side are seen by both.
        /// </summary>
        public void GetQueryResult(ref DataTable dtCurrentCapitalAmounts, ref DataTable dtUnPost, ref DataTable dtFlowIn, ref DataTable dtFlowOut)
        {
            dtCurrentCapitalAmounts = this.dtCurrentCapitalAmounts;
            dtUnPost = this.dtUnPost;
            dtFlowIn = this.dtFlowIn;
            dtFlowOut = this.dtFlowOut;
        }

        /// <summary>
        /// 调整界面后更新数据
        /// </summary>
        public void RefreshModel(ref K3TreeGrid itemGrid)
        {
            // Recomputes every FCurCapAmounts and FBalance value and the total row from what
            // dtMonitor holds now, and writes them into itemGrid as well. It reads only dtMonitor,
            // so edited adjustment amounts must already be stored there. The grid rows must line
            // up one-to-one with the dtMonitor rows, because cells are addressed by the same
            // index.
            this.GetPredictiveCapitalAmounts(ref itemGrid);
        }

        /// <summary>
        /// 计算结果集字段创建个数
        /// </summary>
        /// <returns></returns>
        public bool CalculateResultColumnsCount()
        {
            // TimeSpan.Days counts whole days only, so a range of 9 days and 20 hours counts as 9.
            TimeSpan ts = this.dtDateEnd - this.dtDateBegin;
            int iTotalDays = ts.Days;

            // Ceiling division of the day count by the period length. For example, 10 days with
            // iPeriod 3 gives 3 with remainder 1, so 4 period rows, and 9 days gives exactly 3. An
            // iPeriod of 0 throws DivideByZeroException. An end date before the begin date gives a
            // negative day count, which yields a count of 0 or less.
            iRowsCount = iTotalDays / iPeriod; //天数除以间隔段取整
            if (iTotalDays % iPeriod > 0)
            {
                iRowsCount++; //天数除以间隔段，若存在余数则+1
            }

            // More than 30 period rows is refused. iRowsCount still holds the computed value, so
            // the caller has to check the return value before building the table.
            if (iRowsCount > 30)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 达到相等条件时创建DataTable
        /// </summary>
        /// <returns></returns>
        private void CreateDataTableForPagePassed()
        {
            // Transposed layout that puts one column per period instead of one row. Column 0 has a
            // blank header for the labels, and column 1 is headed with today's month and day
            // without zero padding, such as 3-7.
            dtMonitor = new DataTable();
            dtMonitor.Columns.Add(" ");
            dtMonitor.Columns.Add(DateTime.Now.Month + "-" + DateTime.Now.Day);
            // Period column i is headed with begin plus iPeriod*i days, clamped to dtDateEnd for a
            // last, shorter period. For example, begin Jan 1, end Jan 11 and iPeriod 3 give
            // headers 01-04, 01-07, 01-10 and 01-11, since begin plus 12 days passes the end.
            for (int i = 1; i < iRowsCount + 1; i++)
            {
                if (dtDateBegin.AddDays((iPeriod * i)) > dtDateEnd)
                {
                    dtMonitor.Columns.Add(dtDateEnd.ToString("MM-dd"));
                }
                else
                {
                    dtMonitor.Columns.Add(dtDateBegin.AddDays((iPeriod * i)).ToString("MM-dd"));
                }
            }

            // Each of the seven row arrays has one cell per column: the label column, the today
            // column and iRowsCount period columns. Cell 0 takes a localized label from
            // MultiLanguage.LoadKDString, and every other cell starts as the string "0".
            string[] oTemp = new string[iRowsCount + 2];
            string[] oTemp1 = new string[iRowsCount + 2];
            string[] oTemp2 = new string[iRowsCount + 2];
            string[] oTemp3 = new string[iRowsCount + 2];
            string[] oTemp4 = new string[iRowsCount + 2];
            string[] oTemp5 = new string[iRowsCount + 2];
            string[] oTemp6 = new string[iRowsCount + 2];
            for (int i = 0; i < iRowsCount + 2; i++)
            {
                if (i == 0)
                {
                    oTemp[0] = MultiLanguage.LoadKDString("现有资金");
                    oTemp1[0] = MultiLanguage.LoadKDString("未登帐收付款单");
                    oTemp2[0] = MultiLanguage.LoadKDString("预计流入");
                    oTemp3[0] = MultiLanguage.LoadKDString("调整流入");
                    oTemp4[0] = MultiLanguage.LoadKDString("预计流出");
                    oTemp5[0] = MultiLanguage.LoadKDString("调整流出");
                    oTemp6[0] = MultiLanguage.LoadKDString("预计资金存量");
                }
                else
                {
                    oTemp[i] = "0";
                    oTemp1[i] = "0";
                    oTemp2[i] = "0";
                    oTemp3[i] = "0";
                    oTemp4[i] = "0";
                    oTemp5[i] = "0";
                    oTemp6[i] = "0";
                }
            }

            // The add order fixes what each row index means: current funds, unposted bills,
            // expected inflow, adjusted inflow, expected outflow, adjusted outflow and expected
            // balance.
            dtMonitor.Rows.Add(oTemp);
            dtMonitor.Rows.Add(oTemp1);
            dtMonitor.Rows.Add(oTemp2);
            dtMonitor.Rows.Add(oTemp3);
            dtMonitor.Rows.Add(oTemp4);
            dtMonitor.Rows.Add(oTemp5);
            dtMonitor.Rows.Add(oTemp6); 
        }

        /// <summary>
        /// 创建带分页的DataTable
        /// </summary>
        /// <returns></returns>
        private void CreateDataTableForPage()
        {
            // Column order matters. GetCurrentCapitalAmounts, GetUnPost, GetPredictiveFlowIn and
            // GetPredictiveFlowOut write by index (1, 2, 3 and 5), while the summing and balance
            // methods use these names. Reordering or inserting columns would shift the indexed
            // writes.
            dtMonitor = new DataTable();
            dtMonitor.Columns.Add(new DataColumn("FIndexOne"));
            dtMonitor.Columns.Add(new DataColumn("FCurCapAmounts"));
            dtMonitor.Columns.Add(new DataColumn("FUnPost"));
            dtMonitor.Columns.Add(new DataColumn("FFlowIn"));
            dtMonitor.Columns.Add(new DataColumn("FAdjustFlowIn"));
            dtMonitor.Columns.Add(new DataColumn("FFlowOut"));
            dtMonitor.Columns.Add(new DataColumn("FAdjustFlowOut"));
            dtMonitor.Columns.Add(new DataColumn("FBalance"));
            dtMonitor.Columns.Add(new DataColumn("FDateStart"));
            dtMonitor.Columns.Add(new DataColumn("FDateEnd"));

            // Builds iRowsCount + 1 rows: index 0 for the base day and indexes 1 to iRowsCount for
            // the periods. The fetch and balance methods address the period rows as i + 1 for
            // period number i.
            for (int i = 0; i <= iRowsCount; i++)
            {
                string[] oTemp = new string[10];
                if (i == 0)
                {
                    // The base-day row is dated today in both date columns, written as
                    // year-month-day without zero padding, rather than dtDateBegin.
                    oTemp[0] = MultiLanguage.LoadKDString("期初");
                    oTemp[8] = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day;
                    oTemp[9] = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day;
                }
                else if (iRowsCount == 1)
                {
                    // With a single period, that one row spans the whole range from the day after
                    // dtDateBegin to dtDateEnd, whatever iPeriod is.
                    oTemp[0] = dtDateBegin.AddDays(1).ToString("yyyy-MM-dd") + "-" + dtDateEnd.ToString("yyyy-MM-dd");
                    oTemp[8] = dtDateBegin.AddDays(1).ToString("yyyy-MM-dd");
                    oTemp[9] = dtDateEnd.ToString("yyyy-MM-dd");
                }
                else
                {
                    // With one-day periods, the offset 1 + iPeriod*i - 1 reduces to i, so row i is
                    // the single day begin plus i. Row 1 is therefore the day after dtDateBegin.
                    if (iPeriod == 1)
                    { 
                        oTemp[0] = dtDateBegin.AddDays((1 + iPeriod * i-1)).ToString("yyyy-MM-dd");
                        oTemp[8] = dtDateBegin.AddDays((1 + iPeriod * i-1)).ToString("yyyy-MM-dd");
                        oTemp[9] = dtDateBegin.AddDays((1 + iPeriod * i-1)).ToString("yyyy-MM-dd");                    
                    }
                    else
                    {                    
                        // Row i starts at begin + 1 + iPeriod*(i-1) and normally ends at begin +
                        // iPeriod*i. Once begin + 1 + iPeriod*i passes dtDateEnd, the end is
                        // clamped to dtDateEnd. With begin Jan 1, end Jan 11 and iPeriod 3, the
                        // rows are Jan 2-4, Jan 5-7, Jan 8-10 and finally Jan 11-11.
                        if (dtDateBegin.AddDays((1 + iPeriod * i)) > dtDateEnd)
                        {
                            oTemp[0] = dtDateBegin.AddDays((1 + iPeriod * (i - 1))).ToString("yyyy-MM-dd") + "-" + dtDateEnd.ToString("yyyy-MM-dd");
                            oTemp[8] = dtDateBegin.AddDays(1 + iPeriod * (i - 1)).ToString("yyyy-MM-dd");
                            oTemp[9] = dtDateEnd.ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            oTemp[0] = dtDateBegin.AddDays((1 + iPeriod * (i - 1))).ToString("yyyy-MM-dd") + "-" + dtDateBegin.AddDays(iPeriod * (i - 1)).AddDays(iPeriod).ToString("yyyy-MM-dd");
                            oTemp[8] = dtDateBegin.AddDays(1 + iPeriod * (i - 1)).ToString("yyyy-MM-dd");
                            oTemp[9] = dtDateBegin.AddDays((iPeriod * (i - 1))).AddDays(iPeriod).ToString("yyyy-MM-dd");
                        }
                    }
                }
                dtMonitor.Rows.Add(oTemp);
            }

            //增加一行合计
            string[] oSum = new string[8];
            // The array has eight cells for a ten-column table, so DataRowCollection.Add fills the
            // first eight and leaves FDateStart and FDateEnd empty. The summing methods later fill
            // five of the amount cells; FCurCapAmounts and FBalance stay empty on this row.
            oSum[0] = MultiLanguage.LoadKDString("合计");
            dtMonitor.Rows.Add(oSum); 
        }

        /// <summary>
        /// 生成预估现金头寸监控表数据
        /// </summary>
        /// <returns></returns>
        private void GetMonitorData()
        {
            // Has to run before GetCurrentCapitalAmounts, which reads the year and period from
            // arrCYP.
            arrCYP = PublicFunction.GetCurrentYearAndPeriod("CN");//获取账套年、期信息

            // The fetch settings decide which sources run. bFromXJGL gates the opening-cash and
            // unposted steps, and the other flags each add one SELECT to the inflow or outflow
            // union.
            FetchSettingsModel fsm = FetchSettingsModel.GetFetchSettings();

            // The four fetch steps fill FCurCapAmounts, FUnPost, FFlowIn and FFlowOut in row 0 and
            // the period rows. They must all finish before the balance chain below, which reads
            // those cells.
            GetCurrentCapitalAmounts(fsm);

            GetUnPost(fsm);

            GetPredictiveFlowIn(fsm);

            GetPredictiveFlowOut(fsm);

            // A null grid makes GetPredictiveCapitalAmounts, and the RefreshCalculateSumRow it
            // calls, update only dtMonitor.
            K3TreeGrid ItemGrid = null;
            GetPredictiveCapitalAmounts(ref ItemGrid);

            this.CalculateSumRow();

        }

        /// <summary>
        /// 计算合计行金额
        /// </summary>
        private void CalculateSumRow()
        {
            decimal cellSum1 = 0;
            decimal cellSum2 = 0;
            decimal cellSum3 = 0;
            decimal cellSum4 = 0;
            decimal cellSum5 = 0; 

            // The total row is zeroed before summing because the loop below runs over every row,
            // the total row included. Without this, an earlier total would be added into the new
            // one.
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FUnPost"] = 0;
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FFlowIn"] = 0;
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FAdjustFlowIn"] = 0;
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FFlowOut"] = 0;
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FAdjustFlowOut"] = 0;

            // Only the five flow and adjustment columns are totalled, and row 0 is included.
            // FCurCapAmounts and FBalance carry over from row to row and are not summed. Each cell
            // is read through Util.DbDecimal with 0 as its second argument.
            foreach (DataRow dr in dtMonitor.Rows)
            {
                cellSum1 += Util.DbDecimal(dr["FUnPost"], 0);
                cellSum2 += Util.DbDecimal(dr["FFlowIn"], 0);
                cellSum3 += Util.DbDecimal(dr["FAdjustFlowIn"], 0);
                cellSum4 += Util.DbDecimal(dr["FFlowOut"], 0);
                cellSum5 += Util.DbDecimal(dr["FAdjustFlowOut"], 0);
            }

            // A zero total is written as an empty string, the same way other cells show zero. For
            // example, inflows of 200 and 300 in two rows give "500".
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FUnPost"] = cellSum1 == 0 ? "" : cellSum1.ToString();
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FFlowIn"] = cellSum2 == 0 ? "" : cellSum2.ToString();
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FAdjustFlowIn"] = cellSum3 == 0 ? "" : cellSum3.ToString();
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FFlowOut"] = cellSum4 == 0 ? "" : cellSum4.ToString();
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FAdjustFlowOut"] = cellSum5 == 0 ? "" : cellSum5.ToString();
        }

        /// <summary>
        /// 计算合计行金额,调整界面后刷新合计行金额
        /// </summary>
        public void RefreshCalculateSumRow(ref K3TreeGrid ItemGrid)
        {
            // Same totalling as CalculateSumRow, including zeroing the total row first. It then
            // copies the five totals to the grid row at the index of the last dtMonitor row, so
            // the grid must hold its total row at that position.
            decimal cellSum1 = 0;
            decimal cellSum2 = 0;
            decimal cellSum3 = 0;
            decimal cellSum4 = 0;
            decimal cellSum5 = 0;

            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FUnPost"] = 0;
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FFlowIn"] = 0;
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FAdjustFlowIn"] = 0;
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FFlowOut"] = 0;
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FAdjustFlowOut"] = 0;

            foreach (DataRow dr in dtMonitor.Rows)
            {
                cellSum1 += Util.DbDecimal(dr["FUnPost"], 0);
                cellSum2 += Util.DbDecimal(dr["FFlowIn"], 0);
                cellSum3 += Util.DbDecimal(dr["FAdjustFlowIn"], 0);
                cellSum4 += Util.DbDecimal(dr["FFlowOut"], 0);
                cellSum5 += Util.DbDecimal(dr["FAdjustFlowOut"], 0);
            }

            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FUnPost"] = cellSum1 == 0 ? "" : cellSum1.ToString();
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FFlowIn"] = cellSum2 == 0 ? "" : cellSum2.ToString();
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FAdjustFlowIn"] = cellSum3 == 0 ? "" : cellSum3.ToString();
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FFlowOut"] = cellSum4 == 0 ? "" : cellSum4.ToString();
            dtMonitor.Rows[dtMonitor.Rows.Count - 1]["FAdjustFlowOut"] = cellSum5 == 0 ? "" : cellSum5.ToString();

            if (ItemGrid != null)
            {
                ItemGrid.Rows[dtMonitor.Rows.Count - 1].Cells["FUnPost"].Value = cellSum1 == 0 ? "" : cellSum1.ToString();
                ItemGrid.Rows[dtMonitor.Rows.Count - 1].Cells["FFlowIn"].Value = cellSum2 == 0 ? "" : cellSum2.ToString();
                ItemGrid.Rows[dtMonitor.Rows.Count - 1].Cells["FAdjustFlowIn"].Value = cellSum3 == 0 ? "" : cellSum3.ToString();
                ItemGrid.Rows[dtMonitor.Rows.Count - 1].Cells["FFlowOut"].Value = cellSum4 == 0 ? "" : cellSum4.ToString();
                ItemGrid.Rows[dtMonitor.Rows.Count - 1].Cells["FAdjustFlowOut"].Value = cellSum5 == 0 ? "" : cellSum5.ToString();
            }
        }

        /// <summary>
        /// 获取现有资金（期初）
        /// </summary>
        /// <param name="fsm"></param>
        private void GetCurrentCapitalAmounts(FetchSettingsModel fsm)
        {
            string strPeriod = arrCYP[1];
            string strYear = arrCYP[0];
            // Opening cash is fetched only when bFromXJGL is set. Otherwise row 0 FCurCapAmounts
            // stays as laid out, with no value.
            if (fsm.bFromXJGL)
            {
                // The recordset from FINProxy.GetCurrentZjtcbList for the currency, period and
                // year is converted to a DataTable. It is kept in dtCurrentCapitalAmounts whether
                // or not it produces a value below.
                Recordset rstCurCapAmounts = FINProxy.GetCurrentZjtcbList(strCurrencyID, strPeriod, strYear);
                DataTable sqlCurHandle = Util.ConvertRecordSetToTable(rstCurCapAmounts);
                this.dtCurrentCapitalAmounts = sqlCurHandle;

                // At least two rows are needed because the non-base branch reads the
                // second-to-last row; with fewer rows, column 1 (FCurCapAmounts) of row 0 is left
                // empty. Currency ID "0" takes FYeB from the last row, and any other ID takes FYe
                // from the row before it.
                if (sqlCurHandle.Rows.Count - 2 >= 0)
                {
                    if ("0".Equals(strCurrencyID))//是否是本位币
                    {
                        dtMonitor.Rows[0][1] = sqlCurHandle.Rows[sqlCurHandle.Rows.Count - 1]["FYeB"].ToString();
                    }
                    else
                    {
                        dtMonitor.Rows[0][1] = sqlCurHandle.Rows[sqlCurHandle.Rows.Count - 2]["FYe"].ToString();
                    }
                    // A value that reads as zero is replaced by an empty string, so the cell shows
                    // blank like the other zero amounts.
                    dtMonitor.Rows[0][1] = Util.DbDecimal(dtMonitor.Rows[0][1], 0) == 0 ? "" : dtMonitor.Rows[0][1];
                }
            }
        }

        /// <summary>
        /// 获取未登账收付款单数据
        /// </summary>
        /// <param name="fsm"></param>
        private void GetUnPost(FetchSettingsModel fsm)
        {
            StringBuilder sbuSQL = new StringBuilder();
            // Runs only when bFromXJGL is set; otherwise FUnPost stays empty. The query returns at
            // most one summed row per class code. The net value is the 1006004 total minus the
            // 1006002 total, written to row 0 column 2 (FUnPost). For example, 5000 and 1200 give
            // "3800".
            if (fsm.bFromXJGL)
            {
                sbuSQL.Append(this.CreateSQLUnPostFromXJGL());
                decimal fReceive = 0;//应收议付款单
                decimal fNReceive = 0;//预收应退款单

                // query returns an empty table when the statement fails, so a failed read leaves
                // FUnPost empty instead of throwing.
                DataTable sqlUnPost = this.query(sbuSQL.ToString());
                this.dtUnPost = sqlUnPost;

                foreach (DataRow dr in sqlUnPost.Rows)
                {
                    // The two lookups spell the column totalAmount and TotalAmount. Both find the
                    // column the SQL names totalAmount, because DataTable column lookup falls back
                    // to a case-insensitive match.
                    if (Util.DbString(dr["FClassTypeID_cn"], "").Equals("1006004"))
                    {
                        fReceive += Util.DbDecimal(dr["totalAmount"], 0);
                    }
                    if (Util.DbString(dr["FClassTypeID_cn"], "").Equals("1006002"))
                    {
                        fNReceive += Util.DbDecimal(dr["TotalAmount"], 0);

                    }
                }
                // FUnPost is shown and totalled, but GetPredictiveCapitalAmounts does not add it
                // into FBalance.
                dtMonitor.Rows[0][2] = (fReceive - fNReceive) == 0 ? "" : (fReceive - fNReceive).ToString();
            }
        }
 
        /// <summary>
        /// 预计流入
        /// </summary>
        /// <param name="fsm"></param>
        private void GetPredictiveFlowIn(FetchSettingsModel fsm)
        {
            // Every flow query numbers periods by whole days counted from the day after
            // dtDateBegin. The date is passed as ToShortDateString text, which follows the current
            // culture's short date pattern. iPeriod becomes the divisor in that SQL.
            string strCondtionDate = dtDateBegin.AddDays(1).ToShortDateString();            
            string strCondtionPeriod = iPeriod.ToString();
            StringBuilder sql = new StringBuilder();
            
            // CreateSQLSalesStockOut applies no currency filter, and this check takes its rows
            // only for currency ID "0" or "1".
            if (fsm.bSalesStockOut)
            {
                if ("0".Equals(strCurrencyID) || "1".Equals(strCurrencyID))
                {
                    sql.Append(this.CreateSQLSalesStockOut(strCondtionDate, strCondtionPeriod));
                }
            }
            // Each enabled source adds a SELECT with the same five columns: BillType, BillDate,
            // curAmount, period and TotalAmount. The SELECTs are joined by UNION ALL, so duplicate
            // rows from different sources are all kept. The separator is added only when a SELECT
            // already precedes it.
            if(fsm.bSalesInvoice)
            {
                if (sql.Length > 0)
                {
                    sql.Append(" UNION ALL ");
                }
                sql.Append(this.CreateSQLSalesInvoice(strCondtionDate, strCondtionPeriod));
            }
            if (fsm.bOtherReceivableOrder)
            {
                if (sql.Length > 0)
                {
                    sql.Append(" UNION ALL ");
                }
                sql.Append(this.CreateSQLOtherReceivableOrder(strCondtionDate, strCondtionPeriod));
            }

            // With no source enabled, no query runs. dtFlowIn then keeps its previous table and
            // the FFlowIn cells stay as laid out.
            if (string.IsNullOrEmpty(sql.ToString())) { return; }

            DataTable sqlFlowIn = this.query(sql.ToString());
            this.dtFlowIn = sqlFlowIn;

            if (sqlFlowIn.Rows.Count > 0)
            {
                // Each result row is placed by its period value. A value of -1 marks a bill dated
                // dtDateBegin, and its curAmount goes to row 0; a value of i sends TotalAmount to
                // row i + 1. With iPeriod 3, a bill dated begin plus 4 days is 3 days after begin
                // plus 1, so period 1 and row 2, labelled begin+4 to begin+6. Period values at or
                // above iRowsCount are not placed anywhere.
                for (int i = 0; i < iRowsCount; i++)
                {
                    decimal decdCurAmount = 0;
                    decimal decdAmount = 0;

                    foreach (DataRow dr in sqlFlowIn.Rows)
                    {
                        if (Util.DbInt32(dr["period"], 0) == -1)
                        {
                            decdCurAmount += Util.DbDecimal(dr["curAmount"], 0);
                        }
                        if (Util.DbInt32(dr["period"], 0) == i)
                        {
                            decdAmount += Util.DbDecimal(dr["TotalAmount"], 0);
                        }
                    }
                    // Column 3 is FFlowIn. Row 0 is rewritten with the same total on every pass,
                    // and zero totals are written as empty strings.
                    dtMonitor.Rows[0][3] = decdCurAmount == 0 ? "" : decdCurAmount.ToString();
                    dtMonitor.Rows[i + 1][3] = decdAmount == 0 ? "" : decdAmount.ToString();
                }
            }
        }

        /// <summary>
        /// 预计流出
        /// </summary>
        /// <param name="fsm"></param>
        private void GetPredictiveFlowOut(FetchSettingsModel fsm)
        {
            // Uses the same period numbering and union building as GetPredictiveFlowIn, for the
            // outflow sources.
            string strCondtionDate = dtDateBegin.AddDays(1).ToShortDateString();
            string strCondtionPeriod = iPeriod.ToString();
            StringBuilder sql = new StringBuilder();

            if (fsm.bPurchaseStockIn)
            {
                // CreateSQLPurchaseStockIn applies no currency filter, and this check takes its
                // rows only for currency ID "0" or "1".
                if ("0".Equals(strCurrencyID) || "1".Equals(strCurrencyID))
                {
                    sql.Append(this.CreateSQLPurchaseStockIn(strCondtionDate, strCondtionPeriod)); 
                }
            }
            if(fsm.bPurchaseInvoice)
            {
                if (sql.Length > 0)
                {
                    sql.Append(" UNION ALL ");
                }

                // The IC profile value NoTransCInvoiceARP, read with default "0", picks the
                // purchase invoice query. If the first row's FValue is "1",
                // CreateSQLPurchaseInvoiceSpecial is used; any other value selects
                // CreateSQLPurchaseInvoice.
                DataTable dt = PublicFunction.GetSysProfileValue("IC", "NoTransCInvoiceARP", "0");
                if (dt.Rows.Count > 0)
                {
                    string strValue = dt.Rows[0]["FValue"].ToString();
                    if ("1".Equals(strValue))
                    {
                        sql.Append(this.CreateSQLPurchaseInvoiceSpecial(strCondtionDate, strCondtionPeriod));
                    }
                    else
                    {
                        sql.Append(this.CreateSQLPurchaseInvoice(strCondtionDate, strCondtionPeriod));
                    }
                }
            }
            if (fsm.bOtherDueOrder)
            {
                if (sql.Length > 0)
                {
                    sql.Append(" UNION ALL ");
                }
                sql.Append(this.CreateSQLOtherDueOrder(strCondtionDate, strCondtionPeriod));

            }

            if (string.IsNullOrEmpty(sql.ToString())) { return; }

            DataTable sqlFlowOut = this.query(sql.ToString());
            this.dtFlowOut = sqlFlowOut;

            // Same placement as the inflow loop, written to column 5 (FFlowOut). Period -1
            // curAmount goes into row 0, and period i TotalAmount goes into row i + 1.
            if (sqlFlowOut.Rows.Count > 0)
            {
                for (int i = 0; i < iRowsCount; i++)
                {
                    decimal decdAmount = 0;
                    decimal decdCurAmount = 0;
                    foreach (DataRow dr in sqlFlowOut.Rows)
                    {
                        if (Util.DbInt32(dr["period"], 0) == -1)
                        {
                            decdCurAmount += Util.DbDecimal(dr["curAmount"], 0);
                        }
                        if (Util.DbInt32(dr["period"], 0) == i)
                        {
                            decdAmount += Util.DbDecimal(dr["TotalAmount"], 0);
                        }
                    }
                    dtMonitor.Rows[0][5] = decdCurAmount == 0 ? "" : decdCurAmount.ToString();
                    dtMonitor.Rows[i + 1][5] = decdAmount == 0 ? "" : decdAmount.ToString();
                }
            }
        }

        /// <summary>
        /// 预计资金存量
        /// </summary>
        private void GetPredictiveCapitalAmounts(ref K3TreeGrid itemGrid)
        {
            // The row 0 balance is opening cash plus expected and adjusted inflows, minus expected
            // and adjusted outflows; FUnPost is not part of it. For example, 1000 + 200 + 0 - 50 -
            // 0 gives 1150.
            decimal predictiveCapitalAmounts = Util.DbDecimal(dtMonitor.Rows[0]["FCurCapAmounts"], 0) + Util.DbDecimal(dtMonitor.Rows[0]["FFlowIn"], 0) +
                Util.DbDecimal(dtMonitor.Rows[0]["FAdjustFlowIn"], 0) - Util.DbDecimal(dtMonitor.Rows[0]["FFlowOut"], 0) -
                Util.DbDecimal(dtMonitor.Rows[0]["FAdjustFlowOut"], 0);

            dtMonitor.Rows[0]["FBalance"] = predictiveCapitalAmounts == 0 ? "" : predictiveCapitalAmounts.ToString();

            if (itemGrid!=null)
            {
                itemGrid.Rows[0].Cells["FBalance"].Value = dtMonitor.Rows[0]["FBalance"];
            }
            
            // Each period opens with the previous row's balance, so rows must be processed in
            // order. With row 0 at 1150 and row 1 holding only a 300 outflow, row 1 opens at 1150
            // and closes at 850, and 850 then opens row 2. The loop stops before the total row.
            for (int i = 0; i < iRowsCount; i++)
            {
                dtMonitor.Rows[i + 1]["FCurCapAmounts"] = dtMonitor.Rows[i]["FBalance"];
                dtMonitor.Rows[i + 1]["FBalance"] = Util.DbDecimal(dtMonitor.Rows[i + 1]["FCurCapAmounts"], 0) + Util.DbDecimal(dtMonitor.Rows[i + 1]["FFlowIn"], 0) +
                Util.DbDecimal(dtMonitor.Rows[i + 1]["FAdjustFlowIn"], 0) - Util.DbDecimal(dtMonitor.Rows[i + 1]["FFlowOut"], 0) -
                Util.DbDecimal(dtMonitor.Rows[i + 1]["FAdjustFlowOut"], 0);

                // Zeros in the opening, balance and adjustment cells are blanked only after this
                // row's balance has been computed from them.
                dtMonitor.Rows[i + 1]["FCurCapAmounts"] = Util.DbDecimal(dtMonitor.Rows[i + 1]["FCurCapAmounts"], 0) == 0 ? "" : dtMonitor.Rows[i + 1]["FCurCapAmounts"];
                dtMonitor.Rows[i + 1]["FBalance"] = Util.DbDecimal(dtMonitor.Rows[i + 1]["FBalance"], 0) == 0 ? "" : dtMonitor.Rows[i + 1]["FBalance"];

                dtMonitor.Rows[i + 1]["FAdjustFlowIn"] = Util.DbDecimal(dtMonitor.Rows[i + 1]["FAdjustFlowIn"], 0) == 0 ? "" : dtMonitor.Rows[i + 1]["FAdjustFlowIn"];
                dtMonitor.Rows[i + 1]["FAdjustFlowOut"] = Util.DbDecimal(dtMonitor.Rows[i + 1]["FAdjustFlowOut"], 0) == 0 ? "" : dtMonitor.Rows[i + 1]["FAdjustFlowOut"];

                // Only the opening and balance cells are copied to the grid here; the flow and
                // adjustment cells are left as the grid already has them.
                if (itemGrid != null)
                {
                    itemGrid.Rows[i + 1].Cells["FCurCapAmounts"].Value = dtMonitor.Rows[i + 1]["FCurCapAmounts"];
                    itemGrid.Rows[i + 1].Cells["FBalance"].Value = dtMonitor.Rows[i + 1]["FBalance"];
                }
            }

            // Totals are refreshed last, so they reflect every cell written above. They also go to
            // itemGrid when one is given.
            this.RefreshCalculateSumRow(ref itemGrid);
        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        private DataTable query(string strSQL)
        {
            // When the statement throws, the error message is shown to the user and a new empty
            // DataTable is returned. Callers therefore continue with zero rows instead of an
            // exception.
            DataTable dt = new DataTable();
            AccessFromCom oAccessFromCom = null;
            try
            {
                oAccessFromCom = new AccessFromCom();
                dt = oAccessFromCom.GetDataTable(strSQL);
                oAccessFromCom = null;
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Exclamation);
            }
            finally
            {
                oAccessFromCom = null;
            }

            return dt;
        }

        /// <summary>
        /// 币别内码，仅允许数字
        /// </summary>
        /// <returns></returns>
        private string SafeCurrencyID()
        {
            // Parses the currency ID as an integer and returns its decimal text, so " 12" becomes
            // "12". Text that does not parse becomes NULL, and FCurrencyID = NULL matches no row
            // in SQL, so the currency filter then returns nothing.
            int iCurrencyID;
            return int.TryParse(strCurrencyID, out iCurrencyID) ? iCurrencyID.ToString() : "NULL";
        }

        /// <summary>
        /// 获取现金结存表中的提取现有资金的SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLUnPostFromXJGL()
        {
            // Currency ID "0" sums FAmount_CN; any other ID sums FAmountFor_CN and adds an
            // FCurrencyID filter. Only rows with FAccountingStatus 0 and one of the two class
            // codes that GetUnPost nets are read. They are grouped so each code yields at most one
            // row.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FAmount_CN";
            }
            else
            {
                strField = "FAmountFor_CN";
            }
            sbuSQL.Append("select FClassTypeID_cn,  sum(" + strField + ") as totalAmount from t_RP_NewReceiveBill where FAccountingStatus= 0 and (FClassTypeID_cn='1006004'  or FClassTypeID_cn='1006002' ) ");
            if (!"0".Equals(strCurrencyID))
            {
                // Only non-base currency IDs are filtered, and the ID passes through
                // SafeCurrencyID so only integer text or NULL reaches the SQL. The other builders
                // add the same filter the same way.
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }
            sbuSQL.Append(" Group By FClassTypeID_cn");

            return sbuSQL.ToString();
        }

        /// <summary>
        /// 未登账预收、预付款单（来源于总账的老版本）
        /// </summary>
        /// <returns></returns>
        private string CreateSQLUnPostFromZZ()
        {
            // Sums FAmount or FAmountFor per FClassTypeID for bills with no voucher, within the
            // FDate bounds taken from arrCYP[2] and arrCYP[3]. arrCYP must therefore be filled
            // before this string is built. A bill is dropped when any row with the same FBillID
            // has an FExplanation starting with one of the listed texts.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FAmount";
            }
            else
            {
                strField = "FAmountFor";
            }
            sbuSQL.Append("select FClassTypeID,  sum(" + strField + ") as totalAmount from t_RP_NewReceiveBill nrb where (FVoucherID is null or FVoucherID = 0) " +
                " and (FClassTypeID='1000005' or FClassTypeID_cn='1000014' or FClassTypeID_cn='1000017' " +
                "or FClassTypeID='1000015' or FClassTypeID_cn='1000016'or  FClassTypeID_cn='1000018') " +
                " and not exists (select 1 from t_RP_NewReceiveBill as nrb2 where nrb2.FBillID = nrb.FBillID and "+
                "(FExplanation like '收到应收票据%'  or FExplanation like '应收票据背书%' or FExplanation like '应收票据背书退回%'"+
                "	or FExplanation like '应收票据退票%' or FExplanation like '开出应付票据%' or FExplanation like '应付票据退票%') "+
                ") "+
                " and FDate >= '" + arrCYP[2] + "' and FDate <= '" + arrCYP[3] + "' ");

            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }
            sbuSQL.Append(" Group By FClassTypeID");

            return sbuSQL.ToString();
        }

        /// <summary>
        /// 获取预计流入销售出库单SQL语句
        /// </summary>
        /// <returns></returns>
        public string CreateSQLSalesStockOut(string strCondtionDate, string strCondtionPeriod)
        {
            // Reads sales stock-out lines settling in the range. Amounts are 0 for bills with
            // FHookStatus 2. With nothing invoiced (FAuxQtyInvoice 0), the full FConsignAmount
            // counts. Otherwise the remaining quantity is priced at FConsignPrice: FQty less
            // invoiced and hooked quantity, plus the hooked quantity summed over ICSaleEntry rows
            // sourced from the same bill number. The zero-day test comes before the dtDateBegin
            // test, and the two never both hold.
            StringBuilder sbuSQL = new StringBuilder();
            sbuSQL.Append("select 'SalesStockOut' as BillType, FSettleDate as BillDate, case when b.FHookStatus = 2 then 0 else " +
                " case when FSettleDate = '");
            sbuSQL.Append(dtDateBegin.ToShortDateString());
            sbuSQL.Append("' then case when FAuxQtyInvoice = 0 then FConsignAmount " +
                                       "else (be.FQty - FAuxQtyInvoice - be.FAllHookQTY + (select SUM(FAllHookQTY) " +
                                       "from ICSaleEntry where FSourceBillNo = b.FBillNo) )*FConsignPrice end else 0 end end as curAmount, " +
                            "case when DATEDIFF(DAY,'"+strCondtionDate+"', FSettleDate) = 0 then 0 when FSettleDate = '");
            sbuSQL.Append(dtDateBegin.ToShortDateString());
            sbuSQL.Append("' then -1 when DATEDIFF(DAY,'");
            sbuSQL.Append(strCondtionDate);
            sbuSQL.Append("', FSettleDate)%");
            sbuSQL.Append(strCondtionPeriod);
            sbuSQL.Append(" = 0 then DATEDIFF(DAY,'");
            sbuSQL.Append(strCondtionDate);
            sbuSQL.Append("', FSettleDate)/");
            sbuSQL.Append(strCondtionPeriod);
            sbuSQL.Append(" when DATEDIFF(DAY,'");
            sbuSQL.Append(strCondtionDate);
            sbuSQL.Append("', FSettleDate)%");
            sbuSQL.Append(strCondtionPeriod);
            sbuSQL.Append(" > 0 then DATEDIFF(DAY,'");
            sbuSQL.Append(strCondtionDate);
            sbuSQL.Append("', FSettleDate)/");
            sbuSQL.Append(strCondtionPeriod);
            sbuSQL.Append(" else DATEDIFF(DAY,'");
            sbuSQL.Append(strCondtionDate);
            sbuSQL.Append("', FSettleDate)/");
            sbuSQL.Append(strCondtionPeriod);
            sbuSQL.Append(" end as period, case when b.FHookStatus = 2 then 0 else case when FAuxQtyInvoice = 0 then FConsignAmount " +
                                       "else (be.FQty - FAuxQtyInvoice - be.FAllHookQTY " +
                                       "+ (select SUM(FAllHookQTY) from ICSaleEntry where FSourceBillNo = b.FBillNo) )*FConsignPrice end end as TotalAmount");
            sbuSQL.Append(" from ICStockBillEntry as be inner join ICStockBill as b on b.FInterID = be.FInterID");
            sbuSQL.Append(" where b.FTranType =21 AND FSaleStyle NOT IN (100, 20298) and FSettleDate >= '");
            sbuSQL.Append(dtDateBegin.ToShortDateString());
            sbuSQL.Append("' and FSettleDate <= '");
            sbuSQL.Append(dtDateEnd.ToShortDateString());
            sbuSQL.Append("'");

            return sbuSQL.ToString();
        }

        /// <summary>
        /// 获取预计流入销售发票SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLSalesInvoice(string strCondtionDate, string strCondtionPeriod)
        {
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;
            string strSourceTable = string.Empty;
            string strStartCondition = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FRemainAmount";
            }
            else
            {
                strField = "FRemainAmountFor";
            }

            // Period numbering shared by the builders: a bill dated dtDateBegin gets -1 and its
            // amount as curAmount. Any other bill gets the whole-day difference from the condition
            // date divided by iPeriod, and both the exact and remainder branches give that same
            // quotient. With iPeriod 7, dates from the condition date to six days later get 0, and
            // seven days later gets 1. TotalAmount is 0 where a voucher exists and FSaleStyle is
            // 20298 or 100.
            sbuSQL.Append("select 'SalesInvoice' as BillType, pa.FDate as BillDate,  " +
                "case  when pa.FDate = '" + dtDateBegin.ToShortDateString() + "' then  pa." + strField + " else 0 end as curAmount, " +
                " case  when pa.FDate = '" + dtDateBegin.ToShortDateString() + "' then -1 " +
                " when DATEDIFF(DAY,'"+strCondtionDate+"', pa.FDate) = 0 then 0 " +
                " when DATEDIFF(DAY,'"+strCondtionDate+"', pa.FDate)%"+strCondtionPeriod+" = 0 then DATEDIFF(DAY,'"+strCondtionDate+"', pa.FDate)/"+strCondtionPeriod+
                " when DATEDIFF(DAY,'"+strCondtionDate+"', pa.FDate)%"+strCondtionPeriod+" > 0 then DATEDIFF(DAY,'" +strCondtionDate+"', pa.FDate)/" +strCondtionPeriod+
                " else DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)/"+strCondtionPeriod+" end as period, " +
                " case " +
                " when FVchInterID is not null and FSaleStyle in (20298,100) then 0 "+
                " else pa."+strField+" end as TotalAmount "+
                " from t_RP_Plan_Ar as pa inner join ICSale as s on s.FInterID = pa.FInterID " +
                " where (s.FTranType = 80 or s.FTranType = 86 or s.FTranType = 601 or s.FTranType = 602) and pa.FDate >= '" +
                dtDateBegin.ToShortDateString() + "' and pa.FDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();
        }

        /// <summary>
        /// 获取预计流入销售支出费发票SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLSalesExpenseInvoice(string strCondtionDate, string strCondtionPeriod)
        {
            // Reads expense lines with FTranType 78, FInvType 12521 and FSaleStyle 100 that have
            // no voucher, placed by FSettleDate. Currency ID "0" reads FStdAmount; other IDs read
            // FAmount with the currency filter.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FStdAmount";
            }
            else
            {
                strField = "FAmount";
            }
            sbuSQL.Append("select 'SalesExpenseInvoice' as BillType, FSettleDate as BillDate, case " +
                " when FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then " + strField + " else 0 end as curAmount, " +
                " case " +
                " when FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then -1 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate) = 0 then 0 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%" + strCondtionPeriod + " = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)/" + strCondtionPeriod +
                "when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%" + strCondtionPeriod + " > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)/" + strCondtionPeriod +
                " else DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%" + strCondtionPeriod + " end as period, " +
                " " + strField + " as TotalAmount " +
                "      from ICExpensesEntry as ce" +
                "   inner join ICExpenses as c on c.FInterID = ce.FInterID " +
                "    where c.FTranType = 78 " +
                " and c.FInvType = 12521 " +
                " and c.FSaleStyle = 100 " +
                " and (c.FVchInterID is null or c.FVchInterID = 0)" +
                " and FSettleDate >= '" + dtDateBegin.ToShortDateString() + "' and FSettleDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();
        }

        /// <summary>
        /// 获取预计流入其它应收单SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLOtherReceivableOrder(string strCondtionDate, string strCondtionPeriod)
        {
            // Reads remaining amounts of receivable plan rows whose bill has FClassTypeID 1000021,
            // placed by plan FDate. It uses the same period numbering and column choice as
            // CreateSQLSalesInvoice.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;
            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FRemainAmount";
            }
            else
            {
                strField = "FRemainAmountFor";
            }

            sbuSQL.Append("select 'OtherReceivableOrder' as BillType, pa.FDate as BillDate, " +
                " case " +
                " when pa.FDate = '" + dtDateBegin.ToShortDateString() + "' then pa." + strField + " else 0 end as curAmount, " +
                " case " +
                " when pa.FDate = '" + dtDateBegin.ToShortDateString() + "' then -1 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate) = 0 then 0 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)%" + strCondtionPeriod + " = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)/" + strCondtionPeriod +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)%" + strCondtionPeriod + " > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)/" + strCondtionPeriod +
                " else DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)%" + strCondtionPeriod + " end as period," +
                "   pa." + strField + " as TotalAmount " +
                "    from t_RP_Plan_Ar as pa" +
                "  inner join t_RP_ARPBill as ab on ab.FBillID = pa.FBillID" +
                "  where ab.FClassTypeID = 1000021 and pa.FDate >= '" + dtDateBegin.ToShortDateString() + "' and pa.FDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();
        }

        /// <summary>
        /// 获取预计流入收款单SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLReceivableBill(string strCondtionDate, string strCondtionPeriod)
        {
            // Reads bills of class 1000027 with FStatus 1 or 9, placed by FDueDate. Currency ID
            // "0" reads FNowValue, and other IDs read FNowValueFor.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FNowValue";
            }
            else
            {
                strField = "FNowValueFor";
            }

            sbuSQL.Append("select 'ReceivableBill' as BillType, FDueDate as BillDate, " +
                " case " +
                " when FDueDate = '" + dtDateBegin.ToShortDateString() + "' then " + strField + " else 0 end as curAmount, " +
                " case " +
                " when FDueDate = '" + dtDateBegin.ToShortDateString() + "' then -1 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate) = 0 then 0 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)%" + strCondtionPeriod + " = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)/" + strCondtionPeriod +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)%" + strCondtionPeriod + " > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)/" + strCondtionPeriod +
                " else DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)/" + strCondtionPeriod + " end as period, " + strField + " as TotalAmount " +
                "  from t_RP_Bill" +
                "  where FClassTypeID = 1000027 and (FStatus = 1 or FStatus = 9)" +
                "  and FDueDate >= '" + dtDateBegin.ToShortDateString() + "' and FDueDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();
        }

        /// <summary>
        /// 获取预计流出采购入库单SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLPurchaseStockIn(string strCondtionDate, string strCondtionPeriod)
        {
            // Payable counterpart of CreateSQLSalesStockOut for FTranType 1 bills. It counts
            // FPurchaseAmount when nothing is invoiced; otherwise the remaining quantity is priced
            // at FPurchasePrice, with hooked quantity summed from ICPurchaseEntry. Amounts are 0
            // when FHookStatus is 2. No currency column is chosen or filtered, and
            // GetPredictiveFlowOut runs it only for currency ID "0" or "1".
            StringBuilder sbuSQL = new StringBuilder();

            sbuSQL.Append("select 'PurchaseStockIn' as BillType , FSettleDate as BillDate, "+
                " case when b.FHookStatus = 2 then 0 else "+
                " case " +
                " when FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then " +
                " case when FAuxQtyInvoice = 0 then FPurchaseAmount else (be.FQty - FAuxQtyInvoice - be.FAllHookQTY + (select SUM(FAllHookQTY) " +
                "from ICPurchaseEntry where FSourceBillNo = b.FBillNo) )*FPurchasePrice end else 0 end end as curAmount," +
                " case " +
                " when FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then -1 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate) = 0 then 0 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%" + strCondtionPeriod + " = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)/" + strCondtionPeriod +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%" + strCondtionPeriod + " > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)/" + strCondtionPeriod +
                " else DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)/" + strCondtionPeriod + " end as period, " +
                "  case when b.FHookStatus = 2 then 0 else " +
                " case when FAuxQtyInvoice = 0 then FPurchaseAmount else (be.FQty - FAuxQtyInvoice - be.FAllHookQTY + (select SUM(FAllHookQTY) " +
                "from ICPurchaseEntry where FSourceBillNo = b.FBillNo) )*FPurchasePrice end end as TotalAmount " +
                " from ICStockBillEntry as be inner join ICStockBill as b on b.FInterID = be.FInterID " +
                " where b.FTranType =1 and FSettleDate >= '" + dtDateBegin.ToShortDateString() + "' and FSettleDate <= '" + dtDateEnd.ToShortDateString() + "'");

            return sbuSQL.ToString();
        }

        /// <summary>
        /// 获取预计流出采购发票SQL
        /// </summary>
        /// <returns></returns>
        public string CreateSQLPurchaseInvoice(string strCondtionDate, string strCondtionPeriod)
        {
            // Reads payable plan rows joined to purchase invoices by FInterID, placed by plan
            // FDate. Rows with FPOStyle 251 and a voucher count as 0 in both curAmount and
            // TotalAmount.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FRemainAmount";
            }
            else
            {
                strField = "FRemainAmountFor";
            }

            sbuSQL.Append("select  'PurchaseInvoice' as BillType , rpa.FDate as BillDate, "+
                " case  " +
                " when rpa.FDate = '" + dtDateBegin.ToShortDateString() + "' then  " +
                " case when FPOStyle = 251 and FVchInterID IS NOT NULL then 0 else rpa."+strField+" end else 0 end as curAmount,  "+
                " case  " +
                " when rpa.FDate = '" + dtDateBegin.ToShortDateString() + "' then -1 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate) = 0 then 0  " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)%" + strCondtionPeriod + " = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)/" + strCondtionPeriod +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)%" + strCondtionPeriod + " > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)/" + strCondtionPeriod +
                " else DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)%" + strCondtionPeriod + " end as period,  "+
                " case  " +
                " when FPOStyle = 251 and FVchInterID IS NOT NULL then 0 else rpa." + strField + " end as TotalAmount " +
                "  from t_RP_Plan_Ap as rpa" +
                "  inner join ICPurchase as pa on pa.FInterID = rpa.FInterID" +
                "  where rpa.FDate >= '" + dtDateBegin.ToShortDateString() + "' and rpa.FDate <= '" + dtDateEnd.ToShortDateString() + "' ");

            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();

        }

        /// <summary>
        /// 获取预计流出采购发票SQL特殊情况
        /// </summary>
        /// <returns></returns>
        public string CreateSQLPurchaseInvoiceSpecial(string strCondtionDate, string strCondtionPeriod)
        {
            // Used when NoTransCInvoiceARP is "1". The result is itself two SELECTs joined by
            // UNION ALL: payable plan rows with FPOStyle other than 251, placed by plan FDate, and
            // purchase invoice entry lines, placed by FSettleDate. Each half gets its own currency
            // filter, appended right after its own SELECT.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FRemainAmount";
            }
            else
            {
                strField = "FRemainAmountFor";
            }

            sbuSQL.Append("select 'PurchaseInvoiceSpecial' as BillType ,  rpa.FDate as BillDate,  case   when rpa.FDate = '" + dtDateBegin.ToShortDateString() + "' then   rpa." + strField + " else 0 end as curAmount,   case   when rpa.FDate = '" + dtDateBegin.ToShortDateString() + "' then -1  when DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate) = 0 then 0   when DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)%"+strCondtionPeriod+" = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)/"+strCondtionPeriod+"  when DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)%"+strCondtionPeriod+" > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)/"+strCondtionPeriod+"  else DATEDIFF(DAY,'" + strCondtionDate + "', rpa.FDate)%"+strCondtionPeriod+" end as period,   rpa." + strField + " as TotalAmount   from t_RP_Plan_Ap as rpa   inner join ICPurchase as pa on pa.FInterID = rpa.FInterID   where FPOStyle <> 251 and rpa.FDate >= '" + dtDateBegin.ToShortDateString() + "' and rpa.FDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }
            // strField is reassigned between the halves because the entry lines use FStdAmount or
            // FAmount instead of the remaining-amount columns.
            sbuSQL.Append(" UNION ALL " );
            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FStdAmount";
            }
            else
            {
                strField = "FAmount";
            }
            sbuSQL.Append(" select 'PurchaseInvoiceSpecial' as BillType , FSettleDate as BillDate,  case   when FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then  " + strField + " else 0 end as curAmount,   case   when FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then -1  when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate) = 0 then 0   when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%"+strCondtionPeriod+" = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)/"+strCondtionPeriod+"  when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%"+strCondtionPeriod+" > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)/"+strCondtionPeriod+"  else DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%"+strCondtionPeriod+" end as period,  " + strField + " as TotalAmount   from ICPurchaseEntry as ice   inner join ICPurchase as pa on pa.FInterID = ice.FInterID  where FSettleDate >= '" + dtDateBegin.ToShortDateString() + "' and FSettleDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();

        }

        /// <summary>
        /// 获取预计流出支出费发票SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLExpenceInvoice(string strCondtionDate, string strCondtionPeriod)
        {
            // Reads expense bills of FTranType 77 without a voucher, placed by ice.FSettleDate.
            // curAmount follows the currency choice, while TotalAmount reads FAmount in both
            // cases.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FStdAmount";
            }
            else
            {
                strField = "FAmount";
            }
            sbuSQL.Append("select 'ExpenceInvoice' as BillType , ice.FSettleDate as BillDate, " +
                " case   when ice.FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then " + strField + "  else 0 end as curAmount,  " +
                " case   when ice.FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then -1  when DATEDIFF(DAY,'" + strCondtionDate + "', ice.FSettleDate) = 0 then 0   when DATEDIFF(DAY,'" + strCondtionDate + "', ice.FSettleDate)%" + strCondtionPeriod + " = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', ice.FSettleDate)/" + strCondtionPeriod + "  when DATEDIFF(DAY,'" + strCondtionDate + "', ice.FSettleDate)%" + strCondtionPeriod + " > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', ice.FSettleDate)/" + strCondtionPeriod + "  else DATEDIFF(DAY,'" + strCondtionDate + "', ice.FSettleDate)%" + strCondtionPeriod + " end as period, " +
                " FAmount as TotalAmount " +
                "      from ICExpensesEntry as cee" +
                "   inner join ICExpenses as ice on ice.FInterID = cee.FInterID" +
                "   where ice.FTranType  = 77" +
                " and (ice.FVchInterID IS NULL or ice.FVchInterID = 0)" +
                " and ice.FSettleDate >= '" + dtDateBegin.ToShortDateString() + "' and ice.FSettleDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();

        }

        /// <summary>
        /// 获取预计流出支出费发票SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLSalesExInvoiceOut(string strCondtionDate, string strCondtionPeriod)
        {
            // Reads expense lines of FTranType 78 with FPOStyle 251 and no voucher, placed by
            // FSettleDate. It uses the same column choice and period numbering as
            // CreateSQLSalesExpenseInvoice.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FStdAmount";
            }
            else
            {
                strField = "FAmount";
            }
            sbuSQL.Append("select 'SalesExInvoiceOut' as BillType , FSettleDate as BillDate, case " +
                " when FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then " + strField + " else 0 end as curAmount, " +
                " case " +
                " when FSettleDate = '" + dtDateBegin.ToShortDateString() + "' then -1 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate) = 0 then 0 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%" + strCondtionPeriod + " = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)/" + strCondtionPeriod +
                "when DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%" + strCondtionPeriod + " > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)/" + strCondtionPeriod +
                " else DATEDIFF(DAY,'" + strCondtionDate + "', FSettleDate)%" + strCondtionPeriod + " end as period, " +
                " " + strField + " as TotalAmount " +
                "      from ICExpensesEntry as ce" +
                "   inner join ICExpenses as c on c.FInterID = ce.FInterID " +
                "    where c.FTranType  = 78" +
                " and c.FPOStyle= 251 " +
                " and (c.FVchInterID is null or c.FVchInterID=0)" +
                " and FSettleDate >= '" + dtDateBegin.ToShortDateString() + "' and FSettleDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();

        }

        /// <summary>
        /// 获取预计流出其他应付单SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLOtherDueOrder(string strCondtionDate, string strCondtionPeriod)
        {
            // Payable counterpart of CreateSQLOtherReceivableOrder: reads remaining amounts of
            // payable plan rows whose bill has FClassTypeID 1000022, placed by plan FDate.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FRemainAmount";
            }
            else
            {
                strField = "FRemainAmountFor";
            }
            sbuSQL.Append("select 'OtherDueOrder' as BillType , pa.FDate as BillDate, " +
                " case " +
                " when pa.FDate = '" + dtDateBegin.ToShortDateString() + "' then pa." + strField + " else 0 end as curAmount, " +
                " case " +
                " when pa.FDate = '" + dtDateBegin.ToShortDateString() + "' then -1 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate) = 0 then 0 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)%" + strCondtionPeriod + " = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)/" + strCondtionPeriod +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)%" + strCondtionPeriod + " > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)/" + strCondtionPeriod +
                " else DATEDIFF(DAY,'" + strCondtionDate + "', pa.FDate)%" + strCondtionPeriod + " end as period," +
                "   pa." + strField + " as TotalAmount " +
                "    from t_RP_Plan_Ap as pa" +
                "  inner join t_RP_ARPBill as ab on ab.FBillID = pa.FBillID" +
                "  where ab.FClassTypeID = 1000022 and pa.FDate >= '" + dtDateBegin.ToShortDateString() + "' and pa.FDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();

        }

        /// <summary>
        /// 获取预计流出付款单SQL语句
        /// </summary>
        /// <returns></returns>
        private string CreateSQLDueBill(string strCondtionDate, string strCondtionPeriod)
        {
            // Reads bills of class 1000028 with FStatus 1, placed by FDueDate. Currency ID "0"
            // reads FNowValue; other IDs read FNowValueFor plus the currency filter.
            StringBuilder sbuSQL = new StringBuilder();
            string strField = string.Empty;

            //如果选择原币则显示金额
            if ("0".Equals(strCurrencyID))
            {
                strField = "FNowValue";
            }
            else
            {
                strField = "FNowValueFor";
            }
            sbuSQL.Append("select 'DueBill' as BillType, FDueDate as BillDate, " +
                " case " +
                " when FDueDate = '" + dtDateBegin.ToShortDateString() + "' then " + strField + " else 0 end as curAmount, " +
                " case " +
                " when FDueDate = '" + dtDateBegin.ToShortDateString() + "' then -1 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate) = 0 then 0 " +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)%" + strCondtionPeriod + " = 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)/" + strCondtionPeriod +
                " when DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)%" + strCondtionPeriod + " > 0 then DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)/" + strCondtionPeriod +
                " else DATEDIFF(DAY,'" + strCondtionDate + "', FDueDate)/" + strCondtionPeriod + " end as period, " +
                strField + " as TotalAmount " +
                "  from t_RP_Bill" +
                "  where FClassTypeID = 1000028 and FStatus = 1 " +
                " and FDueDate >= '" + dtDateBegin.ToShortDateString() + "' and FDueDate <= '" + dtDateEnd.ToShortDateString() + "' ");
            if (!"0".Equals(strCurrencyID))
            {
                sbuSQL.Append(" and FCurrencyID= " + this.SafeCurrencyID()); //外币
            }

            return sbuSQL.ToString();

        }
    }
}
