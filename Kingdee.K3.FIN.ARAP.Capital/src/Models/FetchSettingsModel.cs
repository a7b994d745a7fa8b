/*
 * Loads and saves the cash-monitor fetch options, which are stored as rows of t_SystemProfile
 * under FCategory 'CashMonitor' with keys that begin 'Fetch_'. GetFetchSettings reads every such
 * row into a new model. It turns each stored value into a boolean flag and parses the
 * Fetch_SafeAmount text into dicSafeAmount. SaveFetchSettings does the reverse: it writes each
 * flag as '1' or '0' and re-encodes the dictionary. Both methods go through AccessFromCom and show
 * any database exception as a warning message instead of throwing it. Saving issues only UPDATE
 * statements, so it changes rows that already exist and adds none.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Utils;
using System.Data;
using System.Windows.Forms;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    public class FetchSettingsModel
    {
        /// <summary>
        /// 确认是否抓取现金管理收支明细表计划分析数据
        /// </summary>
        public bool bFromXJGL;

        /// <summary>
        /// Safe-amount entries, each a key mapped to its amount text, parsed from the
        /// Fetch_SafeAmount value. GetFetchSettings replaces this instance only when it reads that
        /// row, and CreateSQLForSafeAmounts writes every entry back.
        /// </summary>
        public Dictionary<string, string> dicSafeAmount = new Dictionary<string, string>();

        /// <summary>
        /// 确认是否抓取销售出库单中的价税合计
        /// </summary>
        public bool bSalesStockOut = false;

        /// <summary>
        /// 确认是否抓取销售发票中的价税合计
        /// </summary>
        public bool bSalesInvoice = false;

        /// <summary>
        /// 确认是否抓取销售费用发票中的价税合计
        /// </summary>
        public bool bSalesExpenceInvoice = false;

        /// <summary>
        /// 确认应付单是否配置的抓取其他应收单
        /// </summary>
        public bool bOtherReceivableOrder = false;

        /// <summary>
        /// 确认是否抓取收款单中的实收金额
        /// </summary>
        public bool bReceivableBill = false;

        /// <summary>
        /// 确认是否抓取采购入库单中的价税合计
        /// </summary>
        public bool bPurchaseStockIn = false;

        /// <summary>
        /// 确认是否抓取采购发票中的价税合计
        /// </summary>
        public bool bPurchaseInvoice = false;

        /// <summary>
        /// 确认是否抓取采购费用发票中的价税合计
        /// </summary>
        public bool bExpenceInvoice = false;

        /// <summary>
        /// 确认是否抓取委托代销结算单中的价税合计
        /// </summary>
        public bool bSalesExpInvoiceOut = false;

        /// <summary>
        /// 确认应付单是否配置的抓取其他应付单
        /// </summary>
        public bool bOtherDueOrder = false;

        /// <summary>
        /// 确认是否抓取付款单中的实付金额
        /// </summary>
        public bool bDueBill = false;

        /// <summary>
        /// Always returns a non-null model. If the query throws, the warning is shown and dt stays
        /// null, so the defaults branch below is taken.
        /// </summary>
        public static FetchSettingsModel GetFetchSettings()
        {
            FetchSettingsModel f = new FetchSettingsModel();
            string strSql = "SELECT FKey, FValue FROM  t_SystemProfile WHERE FCategory = 'CashMonitor' AND FKey LIKE 'Fetch_%'";
            DataTable dt = null;
            AccessFromCom ac = null;
            try
            {
                ac = new AccessFromCom();
                dt = ac.GetDataTable(strSql);
                ac = null;
            }
            catch (Exception e)
            {
                PublicFunction.ShowMessage(e.Message, true, MessageBoxIcon.Warning);
            }
            finally { ac = null; }
            // Only an empty or failed read applies the defaults below; if any row exists, keys
            // without a row keep false and dicSafeAmount stays empty.
            if (dt != null && dt.Rows.Count > 0)
            {
                bool b;
                foreach (DataRow dr in dt.Rows)
                {
                    // FValue is compared as an object, so the flag is true only for the exact
                    // string "1". The value "0", any other text, or a database null all give
                    // false.
                    b = "1".Equals(dr["FValue"]) ? true : false;
                    // Keys are matched exactly and case-sensitively, and unknown Fetch_ keys fall
                    // to default and are ignored. If the same flag key appears in several rows,
                    // the last row read wins.
                    switch (dr["FKey"].ToString())
                    {
                        case "Fetch_FromXJGL": f.bFromXJGL = b;
                            break;
                        case "Fetch_SalesStockOut": f.bSalesStockOut = b;
                            break;
                        case "Fetch_SalesInvoice": f.bSalesInvoice = b;
                            break;
                        case "Fetch_SalesExpenceInvoice": f.bSalesExpenceInvoice = false;
                            break;
                        case "Fetch_OtherReceivableOrder": f.bOtherReceivableOrder = b;
                            break;
                        case "Fetch_ReceivableBill": f.bReceivableBill = b;
                            break;
                        case "Fetch_PurchaseStockIn": f.bPurchaseStockIn = b;
                            break;
                        case "Fetch_PurchaseInvoice": f.bPurchaseInvoice = b;
                            break;
                        case "Fetch_ExpenceInvoice": f.bExpenceInvoice = false;
                            break;
                        case "Fetch_SalesExpInvoiceOut": f.bSalesExpInvoiceOut = false;
                            break;
                        case "Fetch_OtherDueOrder": f.bOtherDueOrder = b;
                            break;
                        case "Fetch_DueBill": f.bDueBill = b;
                            break;
                        case "Fetch_SafeAmount":
                            // An empty stored value gives an empty dictionary. Any other value
                            // goes to AnalysisSafeAmount, including a database null, whose
                            // ToString is empty and therefore also comes back as an empty
                            // dictionary.
                            if ("".Equals(dr["FValue"]))
                            {
                                f.dicSafeAmount = new Dictionary<string, string>();
                            }
                            else
                            {
                                f.dicSafeAmount = AnalysisSafeAmount(dr["FValue"].ToString());
                            }
                            break;
                        default: break;
                    }
                }
            }
            else
            {
                // With no rows at all, nine flags default to true, while bExpenceInvoice,
                // bSalesExpenceInvoice and bSalesExpInvoiceOut stay false. dicSafeAmount keeps its
                // initial empty dictionary.
                f.bDueBill = true;
                f.bExpenceInvoice = false;
                f.bFromXJGL = true;
                f.bOtherDueOrder = true;
                f.bOtherReceivableOrder = true;
                f.bPurchaseStockIn = true;
                f.bPurchaseInvoice = true;
                f.bReceivableBill = true;
                f.bSalesExpenceInvoice = false;
                f.bSalesExpInvoiceOut = false;
                f.bSalesInvoice = true;
                f.bSalesStockOut = true;
            }
            return f;
        }

        /// <summary>
        /// Writes the model back as one batch: twelve flag UPDATEs followed by the safe-amount
        /// UPDATE, all sent in a single UpdateExecute call. A failure is shown as a warning and not
        /// rethrown, so callers cannot tell from the call whether the save succeeded.
        /// </summary>
        public static void SaveFetchSettings(FetchSettingsModel fsm)
        {
            StringBuilder sb = new StringBuilder();
            // Each flag is written as the literal '1' or '0', the same encoding GetFetchSettings
            // reads back with its "1" comparison.
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bFromXJGL ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_FromXJGL' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bSalesStockOut ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_SalesStockOut' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bSalesInvoice ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_SalesInvoice' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bSalesExpenceInvoice ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_SalesExpenceInvoice' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bOtherReceivableOrder ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_OtherReceivableOrder' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bReceivableBill ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_ReceivableBill' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bPurchaseStockIn ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_PurchaseStockIn' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bPurchaseInvoice ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_PurchaseInvoice' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bExpenceInvoice ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_ExpenceInvoice' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bSalesExpInvoiceOut ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_SalesExpInvoiceOut' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bOtherDueOrder ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_OtherDueOrder' ;");
            sb.Append("UPDATE  t_SystemProfile SET FValue='" + (fsm.bDueBill ? "1" : "0") + "' WHERE FCategory='CashMonitor' and FKey='Fetch_DueBill' ;");
            // Appended last. It always sets Fetch_SafeAmount, so an empty dictionary writes an
            // empty value.
            sb.Append(CreateSQLForSafeAmounts(fsm));
            AccessFromCom ac = null;
            try
            {
                ac = new AccessFromCom();
                ac.UpdateExecute(sb.ToString());
                ac = null;
            }
            catch (Exception e)
            {
                PublicFunction.ShowMessage(e.Message, true, MessageBoxIcon.Warning);
            }
            finally { ac = null; }
        }

        /// <summary>
        /// 构建SQL语句
        /// </summary>
        /// <returns></returns>
        private static string CreateSQLForSafeAmounts(FetchSettingsModel fsm)
        {
            // Encodes every entry, in enumeration order, as key_value$ placed back to back inside
            // one quoted literal; for example, {A:100, B:50} becomes 'A_100$B_50$'.
            // AnalysisSafeAmount splits on these same two characters, so keys and values must not
            // contain '_' or '$' if they are to read back unchanged.
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE  t_SystemProfile SET FValue='");
            foreach (KeyValuePair<string, string> kv in fsm.dicSafeAmount)
            {
                // Single quotes are doubled for each entry so that a quote in a key or value stays
                // inside the SQL string literal instead of ending it.
                sb.Append((kv.Key + "_" + kv.Value + "$").Replace("'", "''"));
            }
            sb.Append("' WHERE FCategory='CashMonitor' and FKey='Fetch_SafeAmount' ;");
            return sb.ToString();
        }

        private static Dictionary<string, string> AnalysisSafeAmount(string strValue)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(strValue) || "".Equals(strValue.Trim())) return dic;
            try
            {
                if (strValue.LastIndexOf("$") == strValue.Length -1)
                {
                    strValue.Remove(strValue.LastIndexOf("$"));
                }
                string[] sv = strValue.Split('$');
                string[] svItem;
                foreach (string item in sv)
                {
                    // Pieces without '_', such as an empty piece after a trailing '$', are
                    // skipped.
                    if (item.IndexOf('_') < 0) continue;
                    // Only the first two parts are used, so 'A_1_2' yields key 'A' and value '1'.
                    // A repeated key keeps its first value, so 'A_1$A_2' gives A=1.
                    svItem = item.Split('_');
                    if (!dic.ContainsKey(svItem[0]))
                    {
                        dic.Add(svItem[0], svItem[1]);
                    }
                }
                return dic;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
