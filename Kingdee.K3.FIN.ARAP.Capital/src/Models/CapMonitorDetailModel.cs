/*
 * Builds the small summary table shown for one kind of capital-monitoring detail: bank balances,
 * unposted receipts and payments in two layouts, or forecast inflows and outflows. The caller sets
 * the public fields (strType, dtData, strCurrencyID, strCurrencyName, iPeriod, dtDateEnd) and then
 * calls GetCapitalMonitorInfo. That call loads fetch settings into fsm, picks a layout from
 * strType, creates dtMonitor with its fixed label rows and aggregates dtData into it. Each Create
 * method and its matching SetData method rely on the same row and column indexes, so a change to
 * one needs the same change in the other.
 */
using System;
using System.Data;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.COMMON.DataAccess;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// 资金监控Model
    /// </summary>
    public class CapMonitorDetailModel
    {
        protected System.Windows.Forms.DataGridView _dataGridView;
        /// <summary>
        /// Result table. It is replaced by a new instance on every GetCapitalMonitorInfo call, so
        /// references taken earlier keep the old data.
        /// </summary>
        public DataTable dtMonitor;

        /// <summary>
        /// 查询设置
        /// </summary>
        private FetchSettingsModel fsm;

        /// <summary>
        /// 获取资金监控信息
        /// </summary>
        public DataTable GetCapitalMonitorInfo()
        {
            // fsm must be loaded before the filler methods run, because the balance and unposted
            // fillers read its bFromXJGL flag.
            fsm = FetchSettingsModel.GetFetchSettings();
            this.CreateDataTableForPage(strType);
            return dtMonitor;
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefreshModel()
        {
           
        }

        public int iColumnsCount = 0;

        /// <summary>
        /// 详细页面类型
        /// </summary>
        public string strType = String.Empty;
        /// <summary>
        /// Only its comparison with "0" matters here: it picks FYeB instead of FYe as the balance
        /// column in the bank-balance layout.
        /// </summary>
        public string strCurrencyID = String.Empty;
        /// <summary>
        /// Written into the currency column of every row the fillers touch.
        /// </summary>
        public string strCurrencyName = String.Empty;
        /// <summary>
        /// 天数
        /// </summary>
        public int iPeriod = 1;
        public DateTime dtDateBegin;
        /// <summary>
        /// Inclusive upper end of the forecast window; the lower end lies iPeriod - 1 days earlier.
        /// </summary>
        public DateTime dtDateEnd;
        /// <summary>
        /// 数据集
        /// </summary>
        public DataTable dtData;
        /// <summary>
        /// Maps strType to a layout by comparing it with each enum member's name, case-sensitively.
        /// A string that matches none, including the default empty string, falls through to
        /// CurrentAmounts. A null strType throws on the first Equals call.
        /// </summary>
        private void CreateDataTableForPage(string strType)
        {
            enumCapMonDetailType enumType = enumCapMonDetailType.CurrentAmounts;
            dtMonitor = new DataTable();
            if (strType.Equals(enumCapMonDetailType.CurrentAmounts.ToString()))
            {
                enumType = enumCapMonDetailType.CurrentAmounts;
            }
            if (strType.Equals(enumCapMonDetailType.UnPostXJ.ToString()))
            {
                enumType = enumCapMonDetailType.UnPostXJ;
            }
            if (strType.Equals(enumCapMonDetailType.UnPostZZ.ToString()))
            {
                enumType = enumCapMonDetailType.UnPostZZ;
            }
            if (strType.Equals(enumCapMonDetailType.FlowIn.ToString()))
            {
                enumType = enumCapMonDetailType.FlowIn;
            }
            if (strType.Equals(enumCapMonDetailType.FlowOut.ToString()))
            {
                enumType = enumCapMonDetailType.FlowOut;
            }

            // Each case first replaces dtMonitor with the layout's label table and only then fills
            // it, since the fillers write into existing rows by index.
            switch (enumType)
            {
                case enumCapMonDetailType.CurrentAmounts:
                     dtMonitor = CreateDTForCurrentAmounts();
                     SetDataForCurrentCapitalAmounts();
                    break;
                case enumCapMonDetailType.UnPostXJ:
                   dtMonitor = CreateDTForUnPostXJ();
                   SetDataForUnPostFrom();
                    break;
                // Both unposted layouts share SetDataForUnPostFrom, which tells them apart by row
                // count.
                case enumCapMonDetailType.UnPostZZ:
                    dtMonitor = CreateDTForUnPostZZ();
                    SetDataForUnPostFrom();
                    break;
                case enumCapMonDetailType.FlowIn:
                     dtMonitor = CreateDTForFlowIn();
                     SetDataForFlowIn();
                    break;
                case enumCapMonDetailType.FlowOut:
                     dtMonitor = CreateDTForFlowOut();
                     SetDataForFlowOut();
                    break;
            }
        }
        /// <summary>
        /// 银行账户余额
        /// </summary>
        private DataTable CreateDTForCurrentAmounts()
        {
            // The collection initializer calls Columns.Add once per name, giving six string
            // columns in the order the balance filler writes its array. The table starts with no
            // rows.
            DataTable dtch = new DataTable()
            {
                Columns = { "FAccountNo","FAccountName", "FCurrency", "FBankName", "FBankAccount","FBalance" }
            };
            return dtch;
        }
        private DataTable CreateDTForUnPostXJ()
        {
            // Three label rows: receipts, payments, and a combined row at index 2. Their currency
            // and amount cells are filled later by SetDataForUnPostFrom.
            DataTable dt = new DataTable();
            dt.Columns.Add("FIndexOne");
            dt.Columns.Add("FCurrency");
            dt.Columns.Add("FAmount");
            // Each array has three slots to match the three columns; only slot 0, the label, is
            // set.
            string[] str = new string[3];
            string[] str1 = new string[3];
            string[] str2 = new string[3];
            str[0] = MultiLanguage.LoadKDString("未登帐的收款单");
            str1[0] = MultiLanguage.LoadKDString("未登帐的付款单");
            str2[0] = MultiLanguage.LoadKDString("未登帐的收付款单");
            dt.Rows.Add(str);
            dt.Rows.Add(str1);
            dt.Rows.Add(str2);
            return dt;
        }
        private DataTable CreateDTForUnPostZZ()
        {
            // Seven label rows. SetDataForUnPostFrom fills only row 0 (receipts), row 3 (payments)
            // and row 6 (combined), so the other four rows keep just their labels.
            DataTable dt = new DataTable();
            dt.Columns.Add("FIndexOne");
            dt.Columns.Add("FCurrency");
            dt.Columns.Add("FAmount");
            string[] str = new string[3];
            string[] str1 = new string[3];
            string[] str2 = new string[3];
            string[] str3 = new string[3];
            string[] str4 = new string[3];
            string[] str5 = new string[3];
            string[] str6 = new string[3];
            str[0] = MultiLanguage.LoadKDString("未登帐的收款单");
            str1[0] = MultiLanguage.LoadKDString("未登帐的预收单");
            str2[0] = MultiLanguage.LoadKDString("未登帐的应付退款单");
            str3[0] = MultiLanguage.LoadKDString("未登帐的付款单");
            str4[0] = MultiLanguage.LoadKDString("未登帐的预付单");
            str5[0] = MultiLanguage.LoadKDString("未登帐的应收退款单");
            str6[0] = MultiLanguage.LoadKDString("未登帐的收付款单");
            dt.Rows.Add(str);
            dt.Rows.Add(str1);
            dt.Rows.Add(str2);
            dt.Rows.Add(str3);
            dt.Rows.Add(str4);
            dt.Rows.Add(str5);
            dt.Rows.Add(str6);
            return dt;
        }
        private DataTable CreateDTForFlowIn()
        {
            // Three bill-type rows followed by a total row at index 3, which SetDataForFlowIn
            // fills by position.
            DataTable dtch = new DataTable();
            dtch.Columns.Add("FBillType");
            dtch.Columns.Add("FCurrency");
            dtch.Columns.Add("FAmount");
            string[] str = new string[3];
            string[] str1 = new string[3];
            string[] str2 = new string[3];
            string[] str3 = new string[3];
            str[0] = MultiLanguage.LoadKDString("销售出库单");
            str1[0] = MultiLanguage.LoadKDString("销售发票");
            str2[0] = MultiLanguage.LoadKDString("其他应收单");
            str3[0] = MultiLanguage.LoadKDString("预计流入");
            dtch.Rows.Add(str);
            dtch.Rows.Add(str1);
            dtch.Rows.Add(str2);
            dtch.Rows.Add(str3);
            return dtch;
        }
        private DataTable CreateDTForFlowOut()
        {
            // Same shape as the inflow table: three bill-type rows and a total row at index 3,
            // filled by SetDataForFlowOut.
            DataTable dtch = new DataTable();
            dtch.Columns.Add("FBillType");
            dtch.Columns.Add("FCurrency");
            dtch.Columns.Add("FAmount");
            string[] str = new string[3];
            string[] str1 = new string[3];
            string[] str2 = new string[3];
            string[] str3 = new string[3];
            str[0] = MultiLanguage.LoadKDString("外购入库单");
            str1[0] = MultiLanguage.LoadKDString("采购发票");
            str2[0] = MultiLanguage.LoadKDString("其他应付单");
            str3[0] = MultiLanguage.LoadKDString("预计流出");
            dtch.Rows.Add(str);
            dtch.Rows.Add(str1);
            dtch.Rows.Add(str2);
            dtch.Rows.Add(str3);
            return dtch;
        }
        /// <summary>
        /// 银行账户
        /// </summary>
        private void SetDataForCurrentCapitalAmounts()
        {

            #region 资金管理单独判断
            // Rows are added only when fsm.bFromXJGL is true. Otherwise dtMonitor is returned with
            // its six columns but no rows.
            if (fsm.bFromXJGL == true)
            {
                // With strCurrencyID "0" the balance comes from FYeB; any other value, including
                // empty, reads FYe.
                string myFieldname = "0".Equals(strCurrencyID) == true ? "FYeB" : "FYe";
                foreach (DataRow dr in dtData.Rows)
                {
                    // The array order must match the six columns created in
                    // CreateDTForCurrentAmounts. Each value is copied as text via ToString.
                    string[] str = new string[6];
                    str[0] = dr["FKmdm"].ToString();
                    str[1] = dr["FKmmc"].ToString();
                    str[2] = dr["FBb"].ToString();
                    str[3] = dr["FYhmc"].ToString();
                    str[4] = dr["FYhzh"].ToString();
                    str[5] = dr[myFieldname].ToString();
                    dtMonitor.Rows.Add(str);
                }
            }

            #endregion
        }
        /// <summary>
        /// 未登账单从资金管理调用
        /// </summary>
        private void SetDataForUnPostFrom()
        {
            #region  设置资金管理datatable值
            // When the flag is false, the table keeps only its label rows with empty amounts.
            if (fsm.bFromXJGL == true)
            {
                decimal d_IC = 0; //收款
                decimal d_MC = 0; //付款
                foreach (DataRow dr in dtData.Rows)
                {
                    // Rows are split by FClassTypeID_cn: "1006004" adds to d_IC and "1006002" adds
                    // to d_MC. Rows with any other code are ignored. A DBNull TotalAmount on a
                    // matching row makes Convert.ToDecimal throw.
                    if ("1006004".Equals(dr["FClassTypeID_cn"].ToString()))
                    {
                        d_IC += System.Convert.ToDecimal(dr["TotalAmount"]);
                    }

                    if ("1006002".Equals(dr["FClassTypeID_cn"].ToString()))
                    {
                        d_MC += System.Convert.ToDecimal(dr["TotalAmount"]);
                    }
                }

                // The payment row is index 3 in the ledger layout and 1 in the cash layout; the
                // net row is always last.
                int iPayRow = dtMonitor.Rows.Count > 3 ? 3 : 1;
                int iNetRow = dtMonitor.Rows.Count - 1;
                dtMonitor.Rows[0][1] = strCurrencyName;
                dtMonitor.Rows[iPayRow][1] = strCurrencyName;
                dtMonitor.Rows[0][2] = d_IC;
                dtMonitor.Rows[iPayRow][2] = d_MC;
                // Example: receipts totalling 500 and payments totalling 200 give 300 in the last
                // row. The currency cell of that row is not set.
                dtMonitor.Rows[iNetRow][2] = d_IC - d_MC;

            }

            #endregion

        }
        /// <summary>
        /// 流入预测明细
        /// </summary>
        private void SetDataForFlowIn()
        {
            #region 设置流入预测datatable值

            decimal d_FLOWIN1 = 0;
            decimal d_FLOWIN2 = 0;
            decimal d_FLOWIN3 = 0;
            decimal d_FLOWIN4 = 0;
            
            foreach (DataRow dr in dtData.Rows)
            {
                // Keeps bills whose BillDate lies between iPeriod - 1 days before dtDateEnd and
                // dtDateEnd, both ends inclusive, compared as full DateTime values. With iPeriod 7
                // and dtDateEnd on day 10, bills from day 4 through day 10 count. With iPeriod 1
                // the lower bound is dtDateEnd itself.
                if (System.Convert.ToDateTime(dr["BillDate"]) >= (dtDateEnd.AddDays(-(iPeriod - 1)))
                    &&
                    System.Convert.ToDateTime(dr["BillDate"]) <= dtDateEnd)
                {
                    // The three BillType checks are separate ifs, but any one value matches at
                    // most one of them; unmatched types are skipped.
                    if ("SalesStockOut".Equals(dr["BillType"].ToString()))
                    {
                        d_FLOWIN1 += Convert.ToDecimal(dr["TotalAmount"]);
                    }

                    if ("SalesInvoice".Equals(dr["BillType"].ToString()))
                    {
                        d_FLOWIN2 += Convert.ToDecimal(dr["TotalAmount"]);
                    }

                    if ("OtherReceivableOrder".Equals(dr["BillType"].ToString()))
                    {
                        d_FLOWIN3 += Convert.ToDecimal(dr["TotalAmount"]);
                    }
                }
            }
            // All four rows, including the total row, get the currency name.
            dtMonitor.Rows[0][1] = strCurrencyName;
            dtMonitor.Rows[1][1] = strCurrencyName;
            dtMonitor.Rows[2][1] = strCurrencyName;
            dtMonitor.Rows[3][1] = strCurrencyName;
            dtMonitor.Rows[0][2] = d_FLOWIN1;
            dtMonitor.Rows[1][2] = d_FLOWIN2;
            dtMonitor.Rows[2][2] = d_FLOWIN3;
            // The total row sums the per-type figures; for example, 100, 250 and 50 give 400.
            dtMonitor.Rows[3][2] = d_FLOWIN1 + d_FLOWIN2 + d_FLOWIN3 + d_FLOWIN4;

            #endregion

        }
        /// <summary>
        /// 流出预测明细
        /// </summary>
        private void SetDataForFlowOut()
        {
            #region 设置流出预测datatable值
            decimal d_FLOWOUT1 = 0;
            decimal d_FLOWOUT2 = 0;
            decimal d_FLOWOUT3 = 0;
            decimal d_FLOWOUT4 = 0;

            foreach (DataRow dr in dtData.Rows)
            {
                // Uses the same inclusive date window as SetDataForFlowIn.
                if (System.Convert.ToDateTime(dr["BillDate"]) >= (dtDateEnd.AddDays(-(iPeriod - 1)))
                    &&
                    System.Convert.ToDateTime(dr["BillDate"]) <= dtDateEnd)
                {
                    if ("PurchaseStockIn".Equals(dr["BillType"].ToString()))
                    {
                        d_FLOWOUT1 += Convert.ToDecimal(dr["TotalAmount"]);
                    }

                    // Ordinary and special purchase invoices are both summed into the single
                    // purchase-invoice row at index 1.
                    if ("PurchaseInvoice".Equals(dr["BillType"].ToString())
                        ||
                        "PurchaseInvoiceSpecial".Equals(dr["BillType"].ToString()))
                    {
                        d_FLOWOUT2 += Convert.ToDecimal(dr["TotalAmount"]);
                    }

                    if ("OtherDueOrder".Equals(dr["BillType"].ToString()))
                    {
                        d_FLOWOUT3 += Convert.ToDecimal(dr["TotalAmount"]);
                    }
                }
            }

            dtMonitor.Rows[0][1] = strCurrencyName;
            dtMonitor.Rows[1][1] = strCurrencyName;
            dtMonitor.Rows[2][1] = strCurrencyName;
            dtMonitor.Rows[3][1] = strCurrencyName;
            dtMonitor.Rows[0][2] = d_FLOWOUT1;
            dtMonitor.Rows[1][2] = d_FLOWOUT2;
            dtMonitor.Rows[2][2] = d_FLOWOUT3;
            dtMonitor.Rows[3][2] = d_FLOWOUT1 + d_FLOWOUT2 + d_FLOWOUT3 + d_FLOWOUT4;
            #endregion

        }
        /// <summary>
        /// Runs strSQL through AccessFromCom and returns the resulting table. On any exception it
        /// shows the message as a warning and returns the empty DataTable created at the start,
        /// instead of rethrowing.
        /// </summary>
        private DataTable query(string strSQL)
        {
            DataTable dt = new DataTable();
            AccessFromCom afc = null;
            try
            {
                afc = new AccessFromCom();
                dt = afc.GetDataTable(strSQL);
                afc = null;
            }
            catch (Exception ex)
            {
                 PublicFunction.ShowMessage(ex.Message,true, System.Windows.Forms.
                    MessageBoxIcon.Warning);
            }
            finally
            {
                afc = null;
            }
            return dt;

        }
    }
}
