/*
 * Reads and writes received invoices in t_RecvInvoice and t_RecvInvoiceEntry. Query and Execute
 * put the caller's extra values first, as {0}, {1}…, and then replace @IDS with what
 * DataOperator.InList builds from the id string and that same value list. The CheckAllow methods
 * select the chosen invoices that break a rule, and CheckRows turns those rows into a message; the
 * Set methods then change the flags. WriteInvoices upserts JSON invoices by code and number
 * through the HeadFields and EntryFields column maps, WriteEntries replaces their lines, and
 * MatchRecvInvoice links them to purchase invoices by number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Kingdee.K3.COMMON.DataAccess;
using Newtonsoft.Json.Linq;

namespace Kingdee.K3.FinARAP.Invoice.Models
{
    /// <summary>
    /// 收票（进项发票）的数据访问，经宿主的数据组件（AccessFromCom）执行。
    /// 所用的表：t_RecvInvoice 收到的发票（FTickStatus 勾选，FAuthStatus 认证，FArriveStatus 确认到票，FRefundStatus 退票，
    /// FDtlStatus 已取得明细（下载或查验），FMatchBillID 匹配的K3采购发票）及其明细 t_RecvInvoiceEntry；
    /// ICPurchase 采购发票（FJSBillNo 发票号码）；t_SystemProfile（FCategory='EI'）收票设置。
    /// 新写的SQL以{0}、{1}…标记传值，由AccessFromCom写成字面量。
    /// </summary>
    public static class RecvDataOperator
    {
        /// <summary>
        /// 发票表头各列对应的收票服务字段：列名、下载报文的键、全电查验报文的键
        /// </summary>
        private static readonly string[,] HeadFields = new string[,]
        {
            { "FInvoiceCode", "fpdm", "invoiceCode" },
            { "FInvoiceNo", "fphm", "invoiceNo" },
            { "FInvoiceDate", "kprq", "invoiceDate" },
            { "FInvoiceType", "fplx", "invoiceType" },
            { "FInvoiceStatus", "fpzt", "invoiceStatus" },
            { "FSellerName", "xfmc", "salerName" },
            { "FSellerTaxCode", "xfsbh", "salerTaxNo" },
            { "FAmount", "je", "invoiceMoney" },
            { "FTaxAmount", "se", "totalTaxAmount" },
            { "FTotalAmount", "jshj", "totalAmount" },
            { "FCheckCode", "jym", "checkCode" }
        };

        /// <summary>
        /// 发票明细各列对应的收票服务字段
        /// </summary>
        private static readonly string[,] EntryFields = new string[,]
        {
            { "FItemName", "xmmc", "goodsName" },
            { "FModel", "ggxh", "specModel" },
            { "FUnit", "dw", "unit" },
            { "FQty", "sl", "num" },
            { "FPrice", "dj", "unitPrice" },
            { "FAmount", "je", "detailAmount" },
            { "FTaxRate", "slv", "taxRate" },
            { "FTaxAmount", "se", "taxAmount" }
        };

        /// <summary>
        /// Each read of this property creates a new AccessFromCom, so every statement in this class
        /// runs through its own instance.
        /// </summary>
        private static AccessFromCom Access
        {
            get { return new AccessFromCom(); }
        }

        private static DataTable Query(string sql, string sIds, params object[] more)
        {
            // Extra values go first so their placeholders start at {0}; the same list is then
            // handed to InList with the ids, and the whole list is passed with the SQL.
            List<object> values = new List<object>(more);
            return Access.GetDataTable(sql.Replace("@IDS", DataOperator.InList(sIds, values)), values.ToArray());
        }

        private static void Execute(string sql, string sIds, params object[] more)
        {
            List<object> values = new List<object>(more);
            Access.UpdateExecute(sql.Replace("@IDS", DataOperator.InList(sIds, values)), values.ToArray());
        }

        /// <summary>
        /// 不满足条件的发票列为提示；全部满足时返回true
        /// </summary>
        private static bool CheckRows(DataTable dt, string sReason, out string sMsg)
        {
            sMsg = "";
            // The queries select only the failing invoices, so no rows means every chosen invoice
            // passes, and the message stays empty.
            if (dt.Rows.Count == 0)
            {
                return true;
            }
            // For example, two failing rows give the reason line followed by one "code number"
            // line per invoice.
            sMsg = sReason + Environment.NewLine + string.Join(Environment.NewLine,
                dt.Rows.Cast<DataRow>().Select(r => r["FInvoiceCode"] + " " + r["FInvoiceNo"]).ToArray());
            return false;
        }

        #region 设置

        /// <summary>
        /// 读收票设置到RecvConstInfo
        /// </summary>
        public static void InitRecvZdytInfo()
        {
            // Only these eight keys are read; a key absent from the table leaves its RecvConstInfo
            // value unchanged.
            DataTable dt = Access.GetDataTable("SELECT FKey, FValue FROM t_SystemProfile WHERE FCategory = 'EI' AND FKey IN ('RecvClientId',"
                + " 'RecvClientSecrect', 'CaPass', 'PtPass', 'RecvDomain', 'PiaoZoneDomain', 'WssDomain', 'EnableAlive')");
            foreach (DataRow dr in dt.Rows)
            {
                string sValue = dr["FValue"].ToString();
                switch (dr["FKey"].ToString())
                {
                    case "RecvClientId": RecvConstInfo.RecvClientId = sValue; break;
                    case "RecvClientSecrect": RecvConstInfo.RecvClientSecrect = sValue; break;
                    case "CaPass": RecvConstInfo.CaPass = sValue; break;
                    case "PtPass": RecvConstInfo.PtPass = sValue; break;
                    case "RecvDomain": RecvConstInfo.RecvDomain = sValue; break;
                    case "PiaoZoneDomain": RecvConstInfo.PiaoZoneDomain = sValue; break;
                    case "WssDomain": RecvConstInfo.WssDomain = sValue; break;
                    case "EnableAlive": RecvConstInfo.EnableAlive = sValue; break;
                }
            }
        }

        /// <summary>
        /// 同步明细的起始日期：尚无明细的发票中最早的开票日期（yyyy-MM-dd），没有时为空
        /// </summary>
        public static string GetRecvListStartDate()
        {
            DataTable dt = Access.GetDataTable("SELECT MIN(FInvoiceDate) AS FDate FROM t_RecvInvoice WHERE FDtlStatus = 0");
            // MIN over no matching rows still returns one row holding NULL, so the DBNull test is
            // what yields "" when every invoice already has details.
            return dt.Rows.Count == 0 || dt.Rows[0]["FDate"] == DBNull.Value ? "" : Convert.ToDateTime(dt.Rows[0]["FDate"]).ToString("yyyy-MM-dd");
        }

        #endregion

        #region 检查

        /// <summary>
        /// 勾选：未勾选、未退票；取消勾选：已勾选、未认证
        /// </summary>
        public static bool CheckAllowTick(string sIds, bool bTick, out string sMsg)
        {
            // Ticking is refused for an invoice already ticked or refunded, and refunding
            // (CheckAllowRefund) is refused for a ticked one, so the two states exclude each
            // other. Unticking is refused once the invoice is authenticated.
            DataTable dt = bTick
                ? Query("SELECT FInvoiceCode, FInvoiceNo FROM t_RecvInvoice WHERE FID IN (@IDS) AND (FTickStatus = 1 OR FRefundStatus = 1)", sIds)
                : Query("SELECT FInvoiceCode, FInvoiceNo FROM t_RecvInvoice WHERE FID IN (@IDS) AND (FTickStatus = 0 OR FAuthStatus = 1)", sIds);
            return CheckRows(dt, bTick ? "以下发票已勾选或已退票，不能勾选：" : "以下发票未勾选或已认证，不能取消勾选：", out sMsg);
        }

        /// <summary>
        /// 确认到票：未确认、未退票；取消确认：已确认
        /// </summary>
        public static bool CheckAllowArrive(string sIds, bool bArrive, out string sMsg)
        {
            DataTable dt = bArrive
                ? Query("SELECT FInvoiceCode, FInvoiceNo FROM t_RecvInvoice WHERE FID IN (@IDS) AND (FArriveStatus = 1 OR FRefundStatus = 1)", sIds)
                : Query("SELECT FInvoiceCode, FInvoiceNo FROM t_RecvInvoice WHERE FID IN (@IDS) AND FArriveStatus = 0", sIds);
            return CheckRows(dt, bArrive ? "以下发票已确认或已退票，不能确认：" : "以下发票未确认，不能取消确认：", out sMsg);
        }

        /// <summary>
        /// 退票：未退票、未勾选；取消退票：已退票
        /// </summary>
        public static bool CheckAllowRefund(string sIds, bool bRefund, out string sMsg)
        {
            DataTable dt = bRefund
                ? Query("SELECT FInvoiceCode, FInvoiceNo FROM t_RecvInvoice WHERE FID IN (@IDS) AND (FRefundStatus = 1 OR FTickStatus = 1)", sIds)
                : Query("SELECT FInvoiceCode, FInvoiceNo FROM t_RecvInvoice WHERE FID IN (@IDS) AND FRefundStatus = 0", sIds);
            return CheckRows(dt, bRefund ? "以下发票已退票或已勾选，不能退票：" : "以下发票未退票，不能取消退票：", out sMsg);
        }

        /// <summary>
        /// 匹配：已有明细、未退票
        /// </summary>
        public static bool CheckAllowMatch(string sIds, out string sMsg)
        {
            // Matching needs FDtlStatus = 1, which only WriteEntries sets.
            return CheckRows(Query("SELECT FInvoiceCode, FInvoiceNo FROM t_RecvInvoice WHERE FID IN (@IDS) AND (FDtlStatus = 0 OR FRefundStatus = 1)", sIds),
                "以下发票无明细或已退票，不能匹配：", out sMsg);
        }

        /// <summary>
        /// 查验：尚无明细
        /// </summary>
        public static bool CheckAllowValidate(string sIds, out string sMsg)
        {
            // This is the reverse of CheckAllowMatch: only invoices without details may be
            // checked.
            return CheckRows(Query("SELECT FInvoiceCode, FInvoiceNo FROM t_RecvInvoice WHERE FID IN (@IDS) AND FDtlStatus = 1", sIds),
                "以下发票已有明细，无需查验：", out sMsg);
        }

        #endregion

        #region 状态

        /// <summary>
        /// The flag is {0}, ahead of the ids, because Execute places extra values first.
        /// </summary>
        public static void SetArriveStatus(string sIds, bool bArrive)
        {
            Execute("UPDATE t_RecvInvoice SET FArriveStatus = {0} WHERE FID IN (@IDS)", sIds, bArrive);
        }

        public static void SetRefundStatus(string sIds, bool bRefund)
        {
            Execute("UPDATE t_RecvInvoice SET FRefundStatus = {0} WHERE FID IN (@IDS)", sIds, bRefund);
        }

        public static void SetTickStatus(string sIds, bool bTick)
        {
            // FTickDate is set to the current server time on unticking as well as on ticking.
            Execute("UPDATE t_RecvInvoice SET FTickStatus = {0}, FTickDate = GETDATE() WHERE FID IN (@IDS)", sIds, bTick);
        }

        /// <summary>
        /// Rows are found by invoice code and number rather than FID, so every row with that pair
        /// changes; one statement runs per invoice.
        /// </summary>
        public static void SetTickStatus(List<ModInvoice> lstInvoice, bool bTick)
        {
            foreach (ModInvoice inv in lstInvoice)
            {
                Access.UpdateExecute("UPDATE t_RecvInvoice SET FTickStatus = {0}, FTickDate = GETDATE() WHERE FInvoiceCode = {1} AND FInvoiceNo = {2}",
                    bTick, inv.fpdm, inv.fphm);
            }
        }

        /// <summary>
        /// 已勾选未认证的发票置为已认证
        /// </summary>
        public static void SetTickConfirmStatus()
        {
            // Not limited to chosen ids: every ticked, unauthenticated invoice becomes
            // authenticated. This is the same condition GetTickNoAuthData reads, so the two cover
            // the same invoices unless ticks change in between.
            Access.UpdateExecute("UPDATE t_RecvInvoice SET FAuthStatus = 1, FAuthDate = GETDATE() WHERE FTickStatus = 1 AND FAuthStatus = 0");
        }

        /// <summary>
        /// Keyed by invoice code and number, like the list overload of SetTickStatus.
        /// </summary>
        public static void WriteTaxBelong(string sFpdm, string sFphm, string sTaxBelong)
        {
            Access.UpdateExecute("UPDATE t_RecvInvoice SET FTaxBelong = {0} WHERE FInvoiceCode = {1} AND FInvoiceNo = {2}", sTaxBelong, sFpdm, sFphm);
        }

        #endregion

        #region 勾选认证的数据

        /// <summary>
        /// 勾选请求的发票代码、号码、开票日期、勾选状态（逗号分隔）
        /// </summary>
        public static void GetTickInvoiceStr(string sIds, bool bTick, out string sFpdm, out string sFphm, out string sKprq, out string sZt,
            out List<ModInvoice> lstInvoice)
        {
            DataTable dt = Query("SELECT FInvoiceCode, FInvoiceNo, FInvoiceDate FROM t_RecvInvoice WHERE FID IN (@IDS)", sIds);
            // All four strings and the list come from this one row list, so the i-th entries of
            // each refer to the same invoice.
            List<DataRow> rows = dt.Rows.Cast<DataRow>().ToList();
            sFpdm = string.Join(",", rows.Select(r => r["FInvoiceCode"].ToString()).ToArray());
            sFphm = string.Join(",", rows.Select(r => r["FInvoiceNo"].ToString()).ToArray());
            sKprq = string.Join(",", rows.Select(r => Convert.ToDateTime(r["FInvoiceDate"]).ToString("yyyy-MM-dd")).ToArray());
            // The status repeats once per invoice; for example, ticking three invoices gives
            // "1,1,1".
            sZt = string.Join(",", rows.Select(r => bTick ? "1" : "0").ToArray());
            lstInvoice = rows.Select(r => new ModInvoice(r["FInvoiceCode"].ToString(), r["FInvoiceNo"].ToString())).ToList();
        }

        /// <summary>
        /// 所选发票的金额与价税合计
        /// </summary>
        public static List<ModTickInfo> GetSelTickCount(string sIds)
        {
            return Query("SELECT FInvoiceCode, FInvoiceNo, FAmount, FTotalAmount FROM t_RecvInvoice WHERE FID IN (@IDS)", sIds).Rows.Cast<DataRow>()
                .Select(r => new ModTickInfo(Convert.ToDecimal(r["FTotalAmount"]), Convert.ToDecimal(r["FAmount"]), r["FInvoiceCode"].ToString(),
                    r["FInvoiceNo"].ToString())).ToList();
        }

        /// <summary>
        /// 待认证（已勾选未认证）的发票及其汇总提示
        /// </summary>
        public static string GetTickNoAuthData(out List<ModInvoice> lstInvoice)
        {
            // With nothing pending the list is empty and the text reports 0 invoices with zero
            // sums.
            DataTable dt = Access.GetDataTable("SELECT FInvoiceCode, FInvoiceNo, FAmount, FTaxAmount FROM t_RecvInvoice WHERE FTickStatus = 1 AND FAuthStatus = 0");
            List<DataRow> rows = dt.Rows.Cast<DataRow>().ToList();
            lstInvoice = rows.Select(r => new ModInvoice(r["FInvoiceCode"].ToString(), r["FInvoiceNo"].ToString())).ToList();
            // The count and both sums come from the same rows as lstInvoice. For example, amounts
            // 100 and 50.5 give a count of 2 and a total of 150.5 before CalcDecimalAmount.
            return string.Format("本次认证：{0}份，金额合计：{1}元，税额合计：{2}元", rows.Count,
                DecimalHelper.CalcDecimalAmount(rows.Sum(r => Convert.ToDecimal(r["FAmount"]))),
                DecimalHelper.CalcDecimalAmount(rows.Sum(r => Convert.ToDecimal(r["FTaxAmount"]))));
        }

        #endregion

        #region 查验

        /// <summary>
        /// 查验请求：代码、号码、开票日期、不含税金额
        /// </summary>
        public static List<ModCheckRequest> GetValidateParam(string sIds)
        {
            return Query("SELECT FInvoiceCode, FInvoiceNo, FInvoiceDate, FAmount FROM t_RecvInvoice WHERE FID IN (@IDS)", sIds).Rows.Cast<DataRow>()
                .Select(r => new ModCheckRequest(r["FInvoiceCode"].ToString(), r["FInvoiceNo"].ToString(),
                    Convert.ToDateTime(r["FInvoiceDate"]).ToString("yyyy-MM-dd"), r["FAmount"].ToString())).ToList();
        }

        /// <summary>
        /// 全电查验请求：另带校验码后六位，不生成查验链接
        /// </summary>
        public static List<ModCheckNewRequest> GetNewValidateParam(string sIds)
        {
            // Unlike GetValidateParam, this also reads FCheckCode.
            return Query("SELECT FInvoiceCode, FInvoiceNo, FInvoiceDate, FAmount, FCheckCode FROM t_RecvInvoice WHERE FID IN (@IDS)", sIds).Rows
                .Cast<DataRow>().Select(r =>
                {
                    string sCheckCode = r["FCheckCode"].ToString();
                    return new ModCheckNewRequest(r["FInvoiceCode"].ToString(), r["FInvoiceNo"].ToString(),
                        Convert.ToDateTime(r["FInvoiceDate"]).ToString("yyyy-MM-dd"), r["FAmount"].ToString(),
                        sCheckCode.Length > 6 ? sCheckCode.Substring(sCheckCode.Length - 6) : sCheckCode, "0");
                }).ToList();
        }

        #endregion

        #region 写入收到的发票

        /// <summary>
        /// 写入发票表头（收票列表）：新的插入，已有的更新
        /// </summary>
        public static void WriteInvoceHead(JArray invoices, out List<ModInvoice> lstAdd, out List<ModInvoice> lstUnAdd)
        {
            // A header-only write adds no entries, so ids would stay empty and is discarded.
            List<string> ids;
            WriteInvoices(invoices, 1, false, out lstAdd, out lstUnAdd, out ids);
        }

        /// <summary>
        /// 写入带明细的发票（下载）：新的插入，已有的更新；ids为写入的发票内码
        /// </summary>
        public static void WriteInvoceDtl(JArray invoices, out List<ModInvoice> lstAdd, out List<ModInvoice> lstUnAdd, out List<string> ids)
        {
            WriteInvoices(invoices, 1, true, out lstAdd, out lstUnAdd, out ids);
        }

        /// <summary>
        /// 写入查验结果（全电查验报文）
        /// </summary>
        public static void WriteInvoceDtlNew(JArray invoices, out List<ModInvoice> lstUpdate, out List<ModInvoice> lstAdd, out List<string> ids)
        {
            // lstUpdate comes before lstAdd in this signature, unlike WriteInvoceDtl, but each is
            // bound to its namesake in WriteInvoices.
            WriteInvoices(invoices, 2, true, out lstAdd, out lstUpdate, out ids);
        }

        /// <summary>
        /// 写入查验结果（查验报文）
        /// </summary>
        public static void WriteValidateData(JArray invoices, out List<ModInvoice> lstUpdate, out List<ModInvoice> lstAdd, out List<string> ids)
        {
            WriteInvoices(invoices, 1, true, out lstAdd, out lstUpdate, out ids);
        }

        /// <summary>
        /// 按字段对照（iKey：1下载报文 2全电查验报文）写入发票，有明细时替换明细并置FDtlStatus
        /// </summary>
        private static void WriteInvoices(JArray invoices, int iKey, bool bWithDetail, out List<ModInvoice> lstAdd, out List<ModInvoice> lstUpdate,
            out List<string> ids)
        {
            lstAdd = new List<ModInvoice>();
            lstUpdate = new List<ModInvoice>();
            ids = new List<string>();
            // Array elements that are not JSON objects are skipped.
            foreach (JObject inv in invoices.Children<JObject>())
            {
                List<object> values = new List<object>();
                List<string> sets = new List<string>();
                for (int i = 0; i < HeadFields.GetLength(0); i++)
                {
                    // Each header column gets the placeholder of its index; a missing or null key
                    // is written as "".
                    sets.Add(HeadFields[i, 0] + " = {" + values.Count + "}");
                    values.Add((string)inv[HeadFields[i, iKey]] ?? "");
                }
                ModInvoice mod = new ModInvoice((string)values[0], (string)values[1]);
                // An existing row is found by code and number, so a repeated invoice updates that
                // row instead of adding another.
                DataTable dt = Access.GetDataTable("SELECT FID FROM t_RecvInvoice WHERE FInvoiceCode = {0} AND FInvoiceNo = {1}", mod.fpdm, mod.fphm);
                if (dt.Rows.Count > 0)
                {
                    // The FID is added after the 11 header values, so the WHERE uses {11}.
                    values.Add(Convert.ToInt64(dt.Rows[0]["FID"]));
                    Access.UpdateExecute("UPDATE t_RecvInvoice SET " + string.Join(", ", sets.ToArray()) + " WHERE FID = {" + (values.Count - 1) + "}",
                        values.ToArray());
                    lstUpdate.Add(mod);
                }
                else
                {
                    // New rows start with all five status flags at 0, including FDtlStatus. An
                    // existing row keeps its flags because the UPDATE sets header columns only.
                    Access.UpdateExecute("INSERT INTO t_RecvInvoice (" + string.Join(", ", Enumerable.Range(0, HeadFields.GetLength(0)).Select(i => HeadFields[i, 0]).ToArray())
                        + ", FTickStatus, FAuthStatus, FArriveStatus, FRefundStatus, FDtlStatus) VALUES ("
                        + string.Join(", ", Enumerable.Range(0, values.Count).Select(i => "{" + i + "}").ToArray()) + ", 0, 0, 0, 0, 0)", values.ToArray());
                    // The INSERT returns no key, so the new FID is read back by code and number.
                    dt = Access.GetDataTable("SELECT FID FROM t_RecvInvoice WHERE FInvoiceCode = {0} AND FInvoiceNo = {1}", mod.fpdm, mod.fphm);
                    lstAdd.Add(mod);
                }
                // If that read finds no row, no details are written and no id is returned for the
                // invoice.
                if (bWithDetail && dt.Rows.Count > 0)
                {
                    string sFid = dt.Rows[0]["FID"].ToString();
                    WriteEntries(Convert.ToInt64(sFid), inv["items"] as JArray, iKey);
                    ids.Add(sFid);
                }
            }
        }

        private static void WriteEntries(long lFid, JArray items, int iKey)
        {
            // lFid is {0}, and every INSERT and the final UPDATE in the batch reuse it.
            List<object> values = new List<object> { lFid };
            // Old lines are deleted first, so writing an invoice again replaces its details rather
            // than adding to them.
            System.Text.StringBuilder sql = new System.Text.StringBuilder("DELETE FROM t_RecvInvoiceEntry WHERE FID = {0} ");
            string sCols = string.Join(", ", Enumerable.Range(0, EntryFields.GetLength(0)).Select(i => EntryFields[i, 0]).ToArray());
            int iEntry = 0;
            // A missing items array still runs the DELETE and the FDtlStatus update, which leaves
            // the invoice marked as having details with no lines.
            foreach (JObject item in (items ?? new JArray()).Children<JObject>())
            {
                List<string> marks = new List<string>();
                for (int i = 0; i < EntryFields.GetLength(0); i++)
                {
                    marks.Add("{" + values.Count + "}");
                    values.Add((string)item[EntryFields[i, iKey]] ?? "");
                }
                // FEntryID is written as a literal 1, 2, 3…; with eight fields per item, the first
                // item uses {1}–{8} and the second {9}–{16}.
                sql.Append("INSERT INTO t_RecvInvoiceEntry (FID, FEntryID, " + sCols + ") VALUES ({0}, " + (++iEntry) + ", "
                    + string.Join(", ", marks.ToArray()) + ") ");
            }
            sql.Append("UPDATE t_RecvInvoice SET FDtlStatus = 1 WHERE FID = {0}");
            // The delete, the inserts and the flag update go out as one statement text with one
            // value list.
            Access.UpdateExecute(sql.ToString(), values.ToArray());
        }

        /// <summary>
        /// 按发票号码匹配K3采购发票
        /// </summary>
        public static void MatchRecvInvoice(List<string> ids)
        {
            // Only the invoice number is compared, not the code. Rows with no purchase invoice of
            // that number are not touched by the inner join and keep their FMatchBillID.
            Execute("UPDATE r SET FMatchBillID = p.FInterID FROM t_RecvInvoice r INNER JOIN ICPurchase p ON p.FJSBillNo = r.FInvoiceNo"
                + " WHERE r.FID IN (@IDS)", string.Join(",", ids.ToArray()));
        }

        #endregion
    }
}
