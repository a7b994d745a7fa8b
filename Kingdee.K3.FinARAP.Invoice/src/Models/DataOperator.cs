/*
 * Data access for invoicing. Each method builds one SQL statement for the host data component and
 * either returns a DataTable or runs an update. Values travel as numbered {n} marks alongside a
 * value list. InList and Marks number each new mark from the list's current count, so marks from
 * several helpers can share one list without clashing. WriteBackInvData is the central write path:
 * in one batch it inserts an issued invoice with both entry tables and stamps the invoice number
 * on the source sales invoices. Open quantities throughout are a source line's quantity minus the
 * quantities on ICSaleRealEntry2 rows whose invoice is not voided (status 2).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FinARAP.Interface;

namespace Kingdee.K3.FinARAP.Invoice.Models
{
    /// <summary>
    /// 税务开票的数据访问，经宿主的数据组件（AccessFromCom）执行。
    /// 所用的表：ICSale/ICSaleEntry 销售发票（FIsInitInv 初始化标志，FJSBillNo 金税发票号）；
    /// ICSaleReal 开具的发票（FBillNo 发票代码，FJSBillNo 发票号码，FROB=1 红字，FInvoiceStatus=2 作废，FSrcBlueID 红字对应的蓝字）
    /// 及其分录 ICSaleRealEntry（发票明细）、ICSaleRealEntry2（来源销售发票分录，已开票数量由此汇总）；
    /// ICReadInfo/ICReadInfoEntry 红字信息表；t_BilllogEntry 开票日志（FOperType 0开具 1作废 2红冲，FBillID 销售发票内码列表）；
    /// t_SystemProfile（FCategory='EI'）企业信息与开票设置；t_CustInfoMap 客户开票资料；t_CustMeterialMap 客户物料税收编码；t_User 用户。
    /// 新写的SQL以{0}、{1}…标记传值，由AccessFromCom写成字面量。
    /// </summary>
    public static class DataOperator
    {
        /// <summary>
        /// A fresh AccessFromCom is created on every read of this property, so each method call
        /// below works through its own instance.
        /// </summary>
        private static AccessFromCom Access
        {
            get { return new AccessFromCom(); }
        }

        #region 通用

        /// <summary>
        /// 执行查询
        /// </summary>
        public static DataTable getDataTable(string sql)
        {
            return Access.GetDataTable(sql);
        }

        /// <summary>
        /// 执行更新
        /// </summary>
        public static void updateData(string sql)
        {
            Access.UpdateExecute(sql);
        }

        /// <summary>
        /// 内码列表（逗号分隔）写成IN列表的标记，值追加到values；没有有效内码时为NULL
        /// </summary>
        internal static string InList(string sIds, List<object> values)
        {
            // Pieces that do not parse as long, such as blanks or text, are dropped. Example: with
            // one value already in the list, "12, x,15" appends 12 and 15 and returns "{1},{2}".
            // Returning NULL keeps "IN (NULL)" valid SQL that matches no row.
            List<string> marks = new List<string>();
            foreach (string s in (sIds ?? "").Split(','))
            {
                long id;
                if (long.TryParse(s.Trim(), out id))
                {
                    marks.Add("{" + values.Count + "}");
                    values.Add(id);
                }
            }
            return marks.Count == 0 ? "NULL" : string.Join(",", marks.ToArray());
        }

        /// <summary>
        /// 开票日志中涉及所选单据的条件：FBillID是单据内码列表，含任一内码即是
        /// </summary>
        public static string getSQLPart(string sIds)
        {
            // FBillID is wrapped in commas before LIKE so that only whole ids match. For id 5 the
            // pattern is "%,5,%": this matches ",3,5,9," but not ",15,25,". Unlike InList, the
            // marks are formatted into finished SQL here, so callers can splice the text into a
            // larger condition without passing values. Input with no valid id gives "1 = 0", which
            // no row meets.
            List<object> values = new List<object>();
            List<string> parts = new List<string>();
            foreach (string s in (sIds ?? "").Split(','))
            {
                long id;
                if (long.TryParse(s.Trim(), out id))
                {
                    parts.Add("',' + FBillID + ',' LIKE {" + values.Count + "}");
                    values.Add("%," + id + ",%");
                }
            }
            return parts.Count == 0 ? "1 = 0" : AccessFromCom.FormatSql("(" + string.Join(" OR ", parts.ToArray()) + ")", values.ToArray());
        }

        /// <summary>
        /// 去掉重复的内码
        /// </summary>
        public static string distinInterID(string sIds)
        {
            // Pieces are trimmed and empty ones dropped, and comparison is by text. Example: "3,
            // 5,,3" gives "3,5", while "5" and "05" would both be kept.
            return string.Join(",", (sIds ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).Distinct().ToArray());
        }

        /// <summary>
        /// 取一个企业信息设置（t_SystemProfile EI）
        /// </summary>
        private static string GetProfileValue(string sKey)
        {
            // A missing key gives "", and a DBNull value also becomes "" through ToString. Callers
            // that compare with "1" therefore treat an absent setting as off.
            DataTable dt = Access.GetDataTable("SELECT FValue FROM t_SystemProfile WHERE FCategory = 'EI' AND FKey = {0}", sKey);
            return dt.Rows.Count > 0 ? dt.Rows[0]["FValue"].ToString() : "";
        }

        /// <summary>
        /// 保存一个企业信息设置（t_SystemProfile EI）：有则改，无则增
        /// </summary>
        public static void SetProfileValue(string sKey, string sValue)
        {
            // One batch checks for the key and then either updates or inserts, so repeated saves
            // of the same key change the one row instead of adding more.
            Access.UpdateExecute("IF EXISTS (SELECT 1 FROM t_SystemProfile WHERE FCategory = 'EI' AND FKey = {0})"
                + " UPDATE t_SystemProfile SET FValue = {1} WHERE FCategory = 'EI' AND FKey = {0}"
                + " ELSE INSERT INTO t_SystemProfile (FCategory, FKey, FValue) VALUES ('EI', {0}, {1})", sKey, sValue);
        }

        #endregion

        #region 设置与用户

        /// <summary>
        /// 初始化自定义设置：测试账套标志、当前用户
        /// </summary>
        public static void InitZdytInfo()
        {
            // Any value other than "1", including a missing key, sets the flag to false. Both
            // statics are overwritten, so calling this again re-reads the current settings.
            ConstInfo.m_isZdyt = GetProfileValue("IsZdyt") == "1";
            ConstInfo.CurUserId = Kingdee.K3.FinARAP.Invoice.Helpers.K3DataHelper.GetK3UserId();
        }

        /// <summary>
        /// 是否托管（长连接）模式
        /// </summary>
        public static bool IsAliveMode()
        {
            // False when the setting is missing or holds anything other than "1".
            return GetProfileValue("EnableAlive") == "1";
        }

        /// <summary>
        /// 企业信息（FKey、FValue）
        /// </summary>
        public static DataTable getEnterpriseInfo()
        {
            return Access.GetDataTable("SELECT FKey, FValue FROM t_SystemProfile WHERE FCategory = 'EI'");
        }

        /// <summary>
        /// 用户选用的发票卷（按用户保存的JSON）
        /// </summary>
        public static Model_PaperRollQueryInfo GetPaperRollSel(string sUserId)
        {
            // The key is per user, for example "PaperRoll_16394" for user 16394. With nothing
            // saved the result is null, so callers must test for null.
            string sJson = GetProfileValue("PaperRoll_" + sUserId);
            return sJson.Length == 0 ? null : JsonHelper.JsonToObject<Model_PaperRollQueryInfo>(sJson);
        }

        /// <summary>
        /// 用户名称
        /// </summary>
        public static string getUserName(string sUserId)
        {
            // Convert.ToInt64 throws on a non-numeric id. An unknown numeric id returns "".
            DataTable dt = Access.GetDataTable("SELECT FName FROM t_User WHERE FUserID = {0}", Convert.ToInt64(sUserId));
            return dt.Rows.Count > 0 ? dt.Rows[0]["FName"].ToString() : "";
        }

        /// <summary>
        /// 用户设置的开票人、复核人、收款人（EI：DrawerName_用户内码等）及用户名称
        /// </summary>
        public static Dictionary<string, string> linkUserName(string sUserId)
        {
            // All four keys are always present, with "" for anything not set, so callers can index
            // the result without checking.
            Dictionary<string, string> names = new Dictionary<string, string>();
            names["DrawerName"] = GetProfileValue("DrawerName_" + sUserId);
            names["ReviewerName"] = GetProfileValue("ReviewerName_" + sUserId);
            names["PayeeName"] = GetProfileValue("PayeeName_" + sUserId);
            names["FUserName"] = getUserName(sUserId);
            return names;
        }

        /// <summary>
        /// 同上；未设置复核人时取单据审核人
        /// </summary>
        public static Dictionary<string, string> linkUserName(string sUserId, string sCheckerId)
        {
            Dictionary<string, string> names = linkUserName(sUserId);
            // The fallback applies only when no reviewer is set for the user and the bill has a
            // real checker; "0" or "" means there is none. Example: ReviewerName "" and checker
            // "16394" gives the name of user 16394.
            if (names["ReviewerName"] == "" && sCheckerId != "0" && sCheckerId != "")
            {
                names["ReviewerName"] = getUserName(sCheckerId);
            }
            return names;
        }

        #endregion

        #region 销售发票

        /// <summary>
        /// 可初始化（已审核与否都列出，供提示未审核）或可反初始化的销售发票
        /// </summary>
        public static DataTable GetInitOrDeinitInvData(string sIds, bool bIsInit)
        {
            // Ids that do not parse are dropped by InList; with none left, the query returns no
            // rows.
            List<object> values = new List<object>();
            string sql = "SELECT s.FCheckerID, s.FBillNo FROM ICSale s WHERE s.FInterID IN (" + InList(sIds, values) + ")";
            if (bIsInit)
            {
                //未初始化，且有未开足的分录（未开票或部分开票）
                sql += " AND ISNULL(s.FIsInitInv, 0) = 0 AND EXISTS (SELECT 1 FROM ICSaleEntry e WHERE e.FInterID = s.FInterID"
                    + " AND ABS(e.FQty) > ABS(ISNULL((SELECT SUM(r2.FQty) FROM ICSaleRealEntry2 r2 INNER JOIN ICSaleReal r ON r.FID = r2.FID"
                    + " WHERE r.FInvoiceStatus <> 2 AND r2.FID_SRC = e.FInterID AND r2.FEntryID_SRC = e.FEntryID), 0)))";
            }
            else
            {
                sql += " AND s.FIsInitInv = 1";
            }
            return Access.GetDataTable(sql, values.ToArray());
        }

        /// <summary>
        /// 初始化：已审核的单据标记为已开票（系统外开具）；反初始化：去掉初始化标记
        /// </summary>
        public static bool UpdateInitSalesInvData(string sIds, string sUserId, bool bIsInit)
        {
            // The user id goes into the list first, so it takes {0} and the bill ids from InList
            // start at {1}.
            List<object> values = new List<object>();
            values.Add(Convert.ToInt64(sUserId));
            string sIn = InList(sIds, values);
            // Initialisation skips unaudited bills (FCheckerID 0) and bills already initialised,
            // so a mixed selection updates only the eligible rows. The method returns true
            // whatever the number of rows changed.
            if (bIsInit)
            {
                Access.UpdateExecute("UPDATE ICSale SET FIsInitInv = 1, FInitInvUserID = {0}, FInitInvDate = GETDATE()"
                    + " WHERE FInterID IN (" + sIn + ") AND FCheckerID <> 0 AND ISNULL(FIsInitInv, 0) = 0", values.ToArray());
            }
            else
            {
                // Reversal stamps the same user and date columns, so they record who last changed
                // the flag in either direction.
                Access.UpdateExecute("UPDATE ICSale SET FIsInitInv = 0, FInitInvUserID = {0}, FInitInvDate = GETDATE()"
                    + " WHERE FInterID IN (" + sIn + ") AND FIsInitInv = 1", values.ToArray());
            }
            return true;
        }

        /// <summary>
        /// 销售发票的单据编号与金税发票号
        /// </summary>
        public static DataTable getInvoiceInFo(string sIds)
        {
            List<object> values = new List<object>();
            return Access.GetDataTable("SELECT FBillNo, FJSBillNo FROM ICSale WHERE FInterID IN (" + InList(sIds, values) + ")", values.ToArray());
        }

        /// <summary>
        /// 销售发票表头：客户、审核人、单据编号、合同号、销售订单
        /// </summary>
        public static DataTable getSaleHeadInfoByFInterID(string sIds)
        {
            List<object> values = new List<object>();
            // FItemClassID is the constant 1 for every row, which linkCustInfo can take as its
            // item class. FSaleID takes FOrderInterID from a single line of the bill. LEFT JOINs
            // keep bills whose customer or checker row is missing; in that case FCustName is null
            // and the checker name is "".
            return Access.GetDataTable("SELECT s.FInterID, s.FBillNo, s.FCustID, 1 AS FItemClassID, c.FName AS FCustName, s.FCheckerID,"
                + " ISNULL(u.FName, '') AS FCheckerID_DSPName, s.FCompactNo,"
                + " (SELECT TOP 1 e.FOrderInterID FROM ICSaleEntry e WHERE e.FInterID = s.FInterID) AS FSaleID"
                + " FROM ICSale s LEFT JOIN t_Organization c ON c.FItemID = s.FCustID LEFT JOIN t_User u ON u.FUserID = s.FCheckerID"
                + " WHERE s.FInterID IN (" + InList(sIds, values) + ") ORDER BY s.FInterID", values.ToArray());
        }

        /// <summary>
        /// 可开票的销售发票分录：未初始化单据的未开足分录（选了分录时只取所选分录），可开数量与金额扣除已开票的
        /// </summary>
        public static DataTable GetSaleEntryInfoByParams(cInvDataParams cInvParams)
        {
            List<object> values = new List<object>();
            string sWhere;
            // Each selected line adds two values, and its marks are the last two indices. Example:
            // pairs (100,2) then (101,1) give "(e.FInterID = {0} AND e.FEntryID = {1}) OR
            // (e.FInterID = {2} AND e.FEntryID = {3})".
            if (cInvParams.IsHaveSelEntry == 1)
            {
                sWhere = string.Join(" OR ", cInvParams.SelBillInfo.Select(b =>
                {
                    values.Add(b.FInterID);
                    values.Add(b.FEntryID);
                    return "(e.FInterID = {" + (values.Count - 2) + "} AND e.FEntryID = {" + (values.Count - 1) + "})";
                }).ToArray());
            }
            else
            {
                // Without a line selection, every line of the chosen bills is considered; the bill
                // ids come from OperBusiness.GetInvSelFInterIDStr.
                sWhere = "e.FInterID IN (" + InList(OperBusiness.GetInvSelFInterIDStr(cInvParams), values) + ")";
            }
            // The derived table inv sums the quantity and tax-inclusive amount already invoiced
            // per source line, ignoring voided invoices. Example: a line of qty 10 and 1130
            // including tax, with one invoice of 4 for 452, gives FOPInvQty 6 and
            // FOPInvStdAmountInTax 678. The filter uses "<> 0" rather than "> 0" so that negative
            // (red) lines still appear. FPrice is aliased from FAuxTaxPrice, and FAuxPrice is
            // returned separately.
            return Access.GetDataTable("SELECT e.FInterID, e.FEntryID, e.FDetailID, s.FBillNo, s.FClassTypeID, s.FDate AS FDate_SRC, s.FROB,"
                + " e.FItemID AS FMaterialID, i.FName AS FMaterialName, i.FModel AS FSpecModelName, e.FUnitID, mu.FName AS FUnitName,"
                + " e.FBatchNo, i.FQtyDecimal, i.FPriceDecimal, e.FQty, e.FQty - ISNULL(inv.FQty, 0) AS FOPInvQty,"
                + " e.FAuxPrice, e.FAuxTaxPrice AS FPrice, e.FTaxRate, e.FDiscountRate, e.FStdAmount, e.FStdTaxAmount, e.FStdAmtDiscount,"
                + " e.FStdAmount + e.FStdTaxAmount AS FStdAmountIncludeTax,"
                + " e.FStdAmount + e.FStdTaxAmount - ISNULL(inv.FAmountIncludeTax, 0) AS FOPInvStdAmountInTax, e.FNote"
                + " FROM ICSaleEntry e INNER JOIN ICSale s ON s.FInterID = e.FInterID"
                + " LEFT JOIN t_ICItem i ON i.FItemID = e.FItemID LEFT JOIN t_MeasureUnit mu ON mu.FItemID = e.FUnitID"
                + " LEFT JOIN (SELECT r2.FID_SRC, r2.FEntryID_SRC, SUM(r2.FQty) AS FQty, SUM(r2.FAmountIncludeTax) AS FAmountIncludeTax"
                + " FROM ICSaleRealEntry2 r2 INNER JOIN ICSaleReal r ON r.FID = r2.FID WHERE r.FInvoiceStatus <> 2"
                + " GROUP BY r2.FID_SRC, r2.FEntryID_SRC) inv ON inv.FID_SRC = e.FInterID AND inv.FEntryID_SRC = e.FEntryID"
                + " WHERE (" + sWhere + ") AND ISNULL(s.FIsInitInv, 0) = 0 AND e.FQty - ISNULL(inv.FQty, 0) <> 0"
                + " ORDER BY e.FInterID, e.FEntryID", values.ToArray());
        }

        /// <summary>
        /// 电子发票开具后回写金税发票号到销售发票
        /// </summary>
        public static void writeBack(string sInvoiceNo, string sInvoiceCode, string sBillIds)
        {
            // The number takes {0}, so the bill ids start at {1}. Every listed sales invoice
            // receives the same number.
            List<object> values = new List<object>();
            values.Add(sInvoiceNo);
            Access.UpdateExecute("UPDATE ICSale SET FJSBillNo = {0} WHERE FInterID IN (" + InList(sBillIds, values) + ")", values.ToArray());
        }

        #endregion

        #region 客户与物料

        /// <summary>
        /// 客户的开票资料
        /// </summary>
        public static DataTable getCustInfoMap(string sCustId)
        {
            // A customer can have several rows here, one per invoice name, because
            // WriteBackCustMap keys rows on customer plus name.
            return Access.GetDataTable("SELECT FInvCustName, FTaxpayerCode, FCompAddrPhone, FBankAndAccount, FContactNum, FEmail"
                + " FROM t_CustInfoMap WHERE FCustomer = {0}", Convert.ToInt64(sCustId));
        }

        /// <summary>
        /// 客户档案的开票信息；有发票抬头（t_ItemMap）时取抬头为名称
        /// </summary>
        public static void linkCustInfo(string sCustId, string sItemClassId, MatchData cData)
        {
            // {0} is the customer and {1} the item class used to find the title row in t_ItemMap.
            // A non-empty FXMLData replaces the customer name.
            DataTable dt = Access.GetDataTable("SELECT c.FName, c.FAddress, c.FPhone, c.FBank, c.FAccount, c.FTaxNum, c.FMobilePhone, c.FEmail,"
                + " ISNULL(m.FXMLData, '') AS FInvTitle FROM t_Organization c"
                + " LEFT JOIN t_ItemMap m ON m.FItemID = c.FItemID AND m.FItemClassID = {1} AND m.FTable = 'Client'"
                + " WHERE c.FItemID = {0}", Convert.ToInt64(sCustId), Convert.ToInt64(sItemClassId));
            // When the customer is not found, cData is left unchanged, so any values it already
            // held remain.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                cData.CustName = dr["FInvTitle"].ToString() != "" ? dr["FInvTitle"].ToString() : dr["FName"].ToString();
                cData.CustAddress = dr["FAddress"].ToString();
                cData.Phone = dr["FPhone"].ToString();
                cData.CustBank = dr["FBank"].ToString();
                cData.CustAccount = dr["FAccount"].ToString();
                cData.TaxNum = dr["FTaxNum"].ToString();
                cData.MobilePhone = dr["FMobilePhone"].ToString();
                cData.EmailAddress = dr["FEmail"].ToString();
            }
        }

        /// <summary>
        /// 开票后保存购方资料；电子发票另存手机与邮箱
        /// </summary>
        public static void WriteBackCustMap(BuyerInfo buyer, bool bIsEle)
        {
            // For paper invoices the UPDATE leaves the contact number and email untouched, because
            // marks 5 and 6 are absent from SET. An INSERT, however, stores "" for them. Seven
            // values are always passed, so the mark numbers stay fixed in both forms.
            string sContact = bIsEle ? ", FContactNum = {5}, FEmail = {6}" : "";
            Access.UpdateExecute("IF EXISTS (SELECT 1 FROM t_CustInfoMap WHERE FCustomer = {0} AND FInvCustName = {1})"
                + " UPDATE t_CustInfoMap SET FTaxpayerCode = {2}, FCompAddrPhone = {3}, FBankAndAccount = {4}" + sContact
                + " WHERE FCustomer = {0} AND FInvCustName = {1}"
                + " ELSE INSERT INTO t_CustInfoMap (FCustomer, FInvCustName, FTaxpayerCode, FCompAddrPhone, FBankAndAccount, FContactNum, FEmail)"
                + " VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6})",
                Convert.ToInt64(buyer.FCustomer), buyer.FInvCustName, buyer.FTaxpayerCode, buyer.FCompAddrPhone, buyer.FBankAndAccount,
                bIsEle ? buyer.FContactNum : "", bIsEle ? buyer.FEmail : "");
        }

        /// <summary>
        /// 电商客户（EI：ECommerceClient，客户内码列表）
        /// </summary>
        public static List<string> GetECommerceClient()
        {
            // An empty setting gives an empty list. Ids stay as trimmed strings and are not
            // parsed.
            return GetProfileValue("ECommerceClient").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
        }

        /// <summary>
        /// 电商销售订单上的购方开票信息
        /// </summary>
        public static Dictionary<string, string> GetECommerceSaleBuyerInfo(string sSaleId)
        {
            // Keys are added only when the order exists, so a missing order gives an empty
            // dictionary and callers must check for keys before indexing. The key names differ
            // from the columns: for example, FContentPhone holds FBuyerPhone.
            Dictionary<string, string> info = new Dictionary<string, string>();
            DataTable dt = Access.GetDataTable("SELECT FInvoiceTitle, FBuyerTaxCode, FBuyerPhone, FBuyerEmail FROM SEOrder WHERE FInterID = {0}",
                Convert.ToInt64(sSaleId));
            if (dt.Rows.Count > 0)
            {
                info["FCompName"] = dt.Rows[0]["FInvoiceTitle"].ToString();
                info["FTaxpayerCode"] = dt.Rows[0]["FBuyerTaxCode"].ToString();
                info["FContentPhone"] = dt.Rows[0]["FBuyerPhone"].ToString();
                info["FEmailAddress"] = dt.Rows[0]["FBuyerEmail"].ToString();
            }
            return info;
        }

        /// <summary>
        /// 物料的开票名称、税收编码、规格、优惠政策
        /// </summary>
        public static bool linkItemName(string sItemId, string sCustId, ref string sItemName, ref string sTaxCode, ref string sItemSpec, ref string sPolicy)
        {
            // Delegates directly; the return value and the ref values are whatever
            // CDataHelper.LinkItemName produces.
            return CDataHelper.LinkItemName(sItemId, sCustId, ref sItemName, ref sTaxCode, ref sItemSpec, ref sPolicy);
        }

        /// <summary>
        /// 计量单位的开票名称
        /// </summary>
        public static bool linkUnitName(string sUnitId, ref string sUnitName)
        {
            return CDataHelper.LinkUnitName(sUnitId, ref sUnitName);
        }

        /// <summary>
        /// 客户物料的税收编码设置：先取该客户（可为客户内码列表）的，再取通用的（客户为0）
        /// </summary>
        public static DataTable GetCustItemMapInfo(string sItemId, string sCustId)
        {
            // The item is {0} and the customers start at {1}. The 0 is written literally, so the
            // general row qualifies even when no customer id is valid ("IN (NULL, 0)"). Sorting
            // FCustomer descending puts customer-specific rows ahead of the general one. Example:
            // with rows for customer 25 and for 0, asking with "25" returns the 25 row first.
            List<object> values = new List<object> { Convert.ToInt64(sItemId) };
            return Access.GetDataTable("SELECT FJson, FPolicy, FEnjoyPolicy FROM t_CustMeterialMap WHERE FMeterialCode = {0} AND FCustomer IN ("
                + InList(sCustId, values) + ", 0) ORDER BY FCustomer DESC", values.ToArray());
        }

        /// <summary>
        /// 物料的通用税收编码
        /// </summary>
        public static string GetItemTaxCode(string sItemId)
        {
            // Reads only the general row (customer 0). Customer-specific rows are ignored here.
            DataTable dt = Access.GetDataTable("SELECT FTaxCode FROM t_CustMeterialMap WHERE FMeterialCode = {0} AND FCustomer = 0", Convert.ToInt64(sItemId));
            return dt.Rows.Count > 0 ? dt.Rows[0]["FTaxCode"].ToString() : "";
        }

        #endregion

        #region 开具的发票

        /// <summary>
        /// 发票表头；没有该发票时为null（调用方据此提示未取到）
        /// </summary>
        public static DataTable GetFinInvoiceHeadData(string sFinId)
        {
            // Returns null rather than an empty table, so callers must test for null before using
            // Rows.
            DataTable dt = Access.GetDataTable("SELECT * FROM ICSaleReal WHERE FID = {0}", Convert.ToInt64(sFinId));
            return dt.Rows.Count > 0 ? dt : null;
        }

        /// <summary>
        /// 发票明细
        /// </summary>
        public static DataTable GetFinInvoiceEntry1Data(string sFinId)
        {
            return Access.GetDataTable("SELECT * FROM ICSaleRealEntry WHERE FID = {0} ORDER BY FEntryID", Convert.ToInt64(sFinId));
        }

        /// <summary>
        /// 发票的来源销售发票分录
        /// </summary>
        public static DataTable GetFinInvoiceEntry2Data(string sFinId)
        {
            return Access.GetDataTable("SELECT * FROM ICSaleRealEntry2 WHERE FID = {0} ORDER BY FEntryID", Convert.ToInt64(sFinId));
        }

        /// <summary>
        /// 发票明细（清单打印用）
        /// </summary>
        public static DataTable GetFinanceInvEntry1Data(string sFinId)
        {
            // Runs the same query as GetFinInvoiceEntry1Data.
            return GetFinInvoiceEntry1Data(sFinId);
        }

        /// <summary>
        /// 发票的代码、号码、类型与状态
        /// </summary>
        public static DataTable GetFinanceInvData(string sClassTypeId, string sFinId)
        {
            // The aliases expose FBillNo as the code and FJSBillNo as the number, matching how
            // WriteBackInvData stores them. The row is returned only when FBillType equals
            // sClassTypeId.
            return Access.GetDataTable("SELECT FID, FInvoiceType, FBillNo AS FInvoiceCode, FJSBillNo AS FInvoiceNo, FInvoiceStatus, FJSDate AS FInvoiceDate,"
                + " FROB AS FIsRedInvoice FROM ICSaleReal WHERE FID = {0} AND FBillType = {1}", Convert.ToInt64(sFinId), sClassTypeId);
        }

        /// <summary>
        /// 按发票代码、号码取开具的发票内码，没有时为"0"
        /// </summary>
        public static string GetFinIdByInvoice(string sFpdm, string sFphm)
        {
            // The result is the string "0" when no invoice has this code and number.
            DataTable dt = Access.GetDataTable("SELECT FID FROM ICSaleReal WHERE FBillNo = {0} AND FJSBillNo = {1}", sFpdm, sFphm);
            return dt.Rows.Count > 0 ? dt.Rows[0]["FID"].ToString() : "0";
        }

        /// <summary>
        /// 是否蓝字发票
        /// </summary>
        public static bool IsBlue(string sFinId)
        {
            DataTable dt = Access.GetDataTable("SELECT FROB FROM ICSaleReal WHERE FID = {0}", Convert.ToInt64(sFinId));
            // A missing invoice, or any FROB other than "1" (null included), counts as blue.
            return dt.Rows.Count == 0 || dt.Rows[0]["FROB"].ToString() != "1";
        }

        /// <summary>
        /// 蓝字发票的单据类型
        /// </summary>
        public static string GetFinClassType(string sFinId)
        {
            DataTable dt = Access.GetDataTable("SELECT FBillType FROM ICSaleReal WHERE FID = {0}", Convert.ToInt64(sFinId));
            return dt.Rows.Count > 0 ? dt.Rows[0]["FBillType"].ToString() : "";
        }

        /// <summary>
        /// 红字发票的单据类型：取所冲蓝字发票的
        /// </summary>
        public static string GetRedFinClassType(string sFinId)
        {
            // The red invoice is joined to its blue original through FSrcBlueID. The result is ""
            // when either row is missing.
            DataTable dt = Access.GetDataTable("SELECT b.FBillType FROM ICSaleReal r INNER JOIN ICSaleReal b ON b.FID = r.FSrcBlueID WHERE r.FID = {0}",
                Convert.ToInt64(sFinId));
            return dt.Rows.Count > 0 ? dt.Rows[0]["FBillType"].ToString() : "";
        }

        /// <summary>
        /// 发票日期与客户（取来源销售发票的客户）
        /// </summary>
        public static Dictionary<string, string> GetFinInfo(string sFinId)
        {
            Dictionary<string, string> info = new Dictionary<string, string>();
            // The invoice needs at least one source line in ICSaleRealEntry2, otherwise the
            // dictionary is empty. When several source bills exist, only one customer comes back.
            // FDate is turned into text with ToString.
            DataTable dt = Access.GetDataTable("SELECT TOP 1 r.FDate, s.FCustID FROM ICSaleReal r INNER JOIN ICSaleRealEntry2 r2 ON r2.FID = r.FID"
                + " INNER JOIN ICSale s ON s.FInterID = r2.FID_SRC WHERE r.FID = {0}", Convert.ToInt64(sFinId));
            if (dt.Rows.Count > 0)
            {
                info["FDate"] = dt.Rows[0]["FDate"].ToString();
                info["FCustID"] = dt.Rows[0]["FCustID"].ToString();
            }
            return info;
        }

        /// <summary>
        /// 保存开具的发票：表头、发票明细、来源分录，并回写金税发票号到来源销售发票
        /// </summary>
        public static bool WriteBackInvData(Dictionary<string, string> head, DataTable dtPreview, DataTable dtEdit)
        {
            // Everything runs as one batch: insert the header, capture SCOPE_IDENTITY into @FID,
            // insert the entry rows with @FID, then update the sources. The order matters, because
            // the entries need @FID and the final UPDATE finds the source bills through the
            // ICSaleRealEntry2 rows just inserted.
            List<object> values = new List<object>();
            System.Text.StringBuilder sql = new System.Text.StringBuilder("DECLARE @FID INT ");
            //发票代码存于FBillNo
            Dictionary<string, string> cols = head.ToDictionary(k => k.Key == "FInvoiceCode" ? "FBillNo" : k.Key, k => k.Value);
            sql.Append("INSERT INTO ICSaleReal (FDate, " + string.Join(", ", cols.Keys.ToArray()) + ") VALUES (GETDATE(), "
                + Marks(cols.Values, values) + ") SET @FID = SCOPE_IDENTITY() ");
            AppendEntries(sql, "ICSaleRealEntry", dtPreview, values);
            AppendEntries(sql, "ICSaleRealEntry2", dtEdit, values);
            // head must contain FJSBillNo, or the lookup throws. The number is added last, so its
            // mark comes after all header and entry marks. Example: 5 header values, 2 preview
            // rows of 3 columns and 1 edit row of 2 columns make 13 values, so the number is {13}.
            values.Add(head["FJSBillNo"]);
            sql.Append("UPDATE ICSale SET FJSBillNo = {" + (values.Count - 1) + "} WHERE FInterID IN (SELECT FID_SRC FROM ICSaleRealEntry2 WHERE FID = @FID)");
            Access.UpdateExecute(sql.ToString(), values.ToArray());
            return true;
        }

        /// <summary>
        /// 各值写成标记，值追加到values
        /// </summary>
        private static string Marks(IEnumerable<object> items, List<object> values)
        {
            // Numbering from values.Count lets several calls share one list. With 3 values already
            // present, two items become "{3}, {4}".
            List<string> marks = new List<string>();
            foreach (object item in items)
            {
                marks.Add("{" + values.Count + "}");
                values.Add(item);
            }
            return string.Join(", ", marks.ToArray());
        }

        /// <summary>
        /// Every DataTable column is inserted under its own name, so the names must be columns of
        /// sTable and must not include FID or FEntryID, which are supplied here. FEntryID numbers
        /// rows 1, 2, … in DataTable order. An empty table appends nothing.
        /// </summary>
        private static void AppendEntries(System.Text.StringBuilder sql, string sTable, DataTable dt, List<object> values)
        {
            string sCols = string.Join(", ", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sql.Append("INSERT INTO " + sTable + " (FID, FEntryID, " + sCols + ") VALUES (@FID, " + (i + 1) + ", "
                    + Marks(dt.Rows[i].ItemArray, values) + ") ");
            }
        }

        /// <summary>
        /// 打印状态（按发票内码）
        /// </summary>
        public static void UpdatePrintStatus(string sFinId, string sStatus)
        {
            // sStatus is written as given.
            Access.UpdateExecute("UPDATE ICSaleReal SET FPrintStatus = {0} WHERE FID = {1}", sStatus, Convert.ToInt64(sFinId));
        }

        /// <summary>
        /// 打印状态（按发票代码、号码）
        /// </summary>
        public static void UpdatePrintStatus(string sFpdm, string sFphm, string sStatus)
        {
            // Matches on code and number, so every row with that pair is updated.
            Access.UpdateExecute("UPDATE ICSaleReal SET FPrintStatus = {0} WHERE FBillNo = {1} AND FJSBillNo = {2}", sStatus, sFpdm, sFphm);
        }

        /// <summary>
        /// 作废发票：保留开票日期，状态置为作废，来源销售发票去掉金税发票号（已开票数量随之释放）
        /// </summary>
        public static void ClearOpenedInvoiceInfo(string sFinId)
        {
            // Both statements share {0} and run together. The invoice row is kept and only marked
            // with status 2. That status is what returns its quantity to the open-quantity queries
            // above, because they skip status 2.
            Access.UpdateExecute("UPDATE ICSaleReal SET FInvoiceStatus = 2 WHERE FID = {0}"
                + " UPDATE ICSale SET FJSBillNo = '' WHERE FInterID IN (SELECT FID_SRC FROM ICSaleRealEntry2 WHERE FID = {0})", Convert.ToInt64(sFinId));
        }

        /// <summary>
        /// 红字发票作废后，所冲蓝字发票恢复为未红冲
        /// </summary>
        public static void WriteBackBlueStatus(string sFinId)
        {
            // When the red invoice has no FSrcBlueID, the subquery yields NULL and no row is
            // updated.
            Access.UpdateExecute("UPDATE ICSaleReal SET FIsMakeRed = 0 WHERE FID = (SELECT FSrcBlueID FROM ICSaleReal WHERE FID = {0})",
                Convert.ToInt64(sFinId));
        }

        #endregion

        #region 红字信息表

        /// <summary>
        /// 红字信息表对应的蓝字发票
        /// </summary>
        public static string GetFinIdFromRedInfo(string sRedInfoId)
        {
            // Only one entry's FID_SRC is read. The result is "" when the table has no entries.
            DataTable dt = Access.GetDataTable("SELECT TOP 1 FID_SRC FROM ICReadInfoEntry WHERE FID = {0}", Convert.ToInt64(sRedInfoId));
            return dt.Rows.Count > 0 ? dt.Rows[0]["FID_SRC"].ToString() : "";
        }

        /// <summary>
        /// 红字信息表明细
        /// </summary>
        public static DataTable GetRedInfoEntryData(string sRedInfoId)
        {
            return Access.GetDataTable("SELECT * FROM ICReadInfoEntry WHERE FID = {0} ORDER BY FEntryID", Convert.ToInt64(sRedInfoId));
        }

        /// <summary>
        /// 申请结果：信息表编号、申请单号、状态码与说明
        /// </summary>
        public static void WriteBackAppInfo(string sRedInfoId, string sHzxxbm, string sSqdh, string sZtm, string sZtms)
        {
            Access.UpdateExecute("UPDATE ICReadInfo SET FInfoNo = {0}, FApplyNo = {1}, FStatusCode = {2}, FStatusDesc = {3} WHERE FID = {4}",
                sHzxxbm, sSqdh, sZtm, sZtms, Convert.ToInt64(sRedInfoId));
        }

        /// <summary>
        /// 红字信息表表头
        /// </summary>
        public static DataTable GetRedInfo(string sRedInfoId)
        {
            long lId;
            // Unlike the other lookups, a non-numeric id does not throw; it queries FID 0 instead.
            return Access.GetDataTable("SELECT * FROM ICReadInfo WHERE FID = {0}", long.TryParse(sRedInfoId, out lId) ? lId : 0);
        }

        /// <summary>
        /// 写入从税盘下载的红字信息表（FAppSource 2）：信息表编号未有时写表头与明细，明细FJson为税收分类编码，税率存百分数
        /// </summary>
        public static void WriteDownloadedRedInfo(Model_RedBillSearchErrorLists info)
        {
            // A null invoice is replaced by an empty object, so its fields go in as null values.
            // The header marks fill {0} to {12}, with hzxxbm at {0}. The IF NOT EXISTS test reuses
            // that {0}, so downloading a table whose info number is already stored inserts
            // nothing. The entry marks continue from {13}.
            Model_RedBillSearchErrorInvoice inv = info.invoice ?? new Model_RedBillSearchErrorInvoice();
            List<object> values = new List<object>();
            string sHead = Marks(new object[] { info.hzxxbm, info.sqdh, info.ztm, info.ztms, inv.fpdm, inv.fphm, inv.ghf_mc, inv.ghf_nsrsbh,
                inv.xhf_mc, inv.xhf_nsrsbh, inv.hjbhsje, inv.kphjse, inv.jshjje }, values);
            System.Text.StringBuilder sql = new System.Text.StringBuilder("IF NOT EXISTS (SELECT 1 FROM ICReadInfo WHERE FInfoNo = {0}) BEGIN DECLARE @FID INT"
                + " INSERT INTO ICReadInfo (FAppSource, FInfoNo, FApplyNo, FStatusCode, FStatusDesc, FInvoiceCode, FInvoiceNo, FBuyerName, FBuyerTaxpayerCode,"
                + " FSellerName, FSellerTaxpayerCode, FAmount, FTaxAmount, FAmountIncludeTax, FIsMakeInvoice) VALUES (2, " + sHead + ", 0) SET @FID = SCOPE_IDENTITY() ");
            // iEntry is incremented before use, so FEntryID starts at 1.
            int iEntry = 0;
            foreach (Model_RedBillInfoSJD2_Item item in inv.items ?? new List<Model_RedBillInfoSJD2_Item>())
            {
                decimal dRate;
                // The rate is parsed with the invariant culture and stored as a percentage. "0.13"
                // becomes "13", "0.135" becomes "13.5", and a null or unparseable rate becomes
                // "0".
                string sRate = decimal.TryParse(item.sl, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out dRate)
                    ? (dRate * 100).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : "0";
                sql.Append("INSERT INTO ICReadInfoEntry (FID, FEntryID, FTaxServicesName, FOpInvModel, FOpInvUnit, FOpInvQty, FOpInvPrice, FOpInvAmount,"
                    + " FOpInvTaxRate, FOpInvTaxAmount, FJson) VALUES (@FID, " + (++iEntry) + ", "
                    + Marks(new object[] { item.xmmc, item.ggxh, item.xmdw, item.xmsl, item.xmdj, item.xmje, sRate, item.se, JsonHelper.ObjectToJson(item.taxcode) }, values) + ") ");
            }
            // END closes the BEGIN opened with the IF, so the header and all entries are skipped
            // together.
            sql.Append("END");
            Access.UpdateExecute(sql.ToString(), values.ToArray());
        }

        /// <summary>
        /// 信息表已开具红字发票
        /// </summary>
        public static void WriteBackRedInfoStatus(string sRedInfoId, string sFpdm, string sFphm)
        {
            Access.UpdateExecute("UPDATE ICReadInfo SET FIsMakeInvoice = 1, FRedInvoiceCode = {0}, FRedInvoiceNo = {1} WHERE FID = {2}",
                sFpdm, sFphm, Convert.ToInt64(sRedInfoId));
        }

        #endregion

        #region 开票日志与流水

        /// <summary>
        /// 写开票日志：键为t_BilllogEntry的列
        /// </summary>
        public static void writeLog(Dictionary<string, string> entry)
        {
            List<object> values = new List<object>();
            // Keys become column names and values become marks in the same enumeration order, so
            // every key must be a t_BilllogEntry column.
            Access.UpdateExecute("INSERT INTO t_BilllogEntry (" + string.Join(", ", entry.Keys.ToArray()) + ") VALUES ("
                + Marks(entry.Values, values) + ")", values.ToArray());
        }

        /// <summary>
        /// 电子发票开具结果回写到待开的日志行
        /// </summary>
        public static void UpdateLog(Dictionary<string, string> entry)
        {
            // Only rows for this exact FBillID text that still have an empty FInvoiceNo are
            // filled. Once a row is filled, running this again changes nothing. All eight keys
            // must be present, or the lookup throws.
            Access.UpdateExecute("UPDATE t_BilllogEntry SET FInvoiceNo = {0}, FInvoiceTime = {1}, FInvoiceCode = {2}, FTax = {3}, FSum = {4},"
                + " FSumTax = {5}, FEleURL = {6} WHERE FBillID = {7} AND FInvoiceNo = ''",
                entry["FInvoiceNo"], entry["FInvoiceTime"], entry["FInvoiceCode"], entry["FTax"], entry["FSum"], entry["FSumTax"], entry["FEleURL"],
                entry["FBillID"]);
        }

        /// <summary>
        /// 写作废日志（FOperType 1）
        /// </summary>
        public static void WriteInvalidLog(string sFinId, string sUserId)
        {
            // FOR XML PATH joins the distinct source bill ids with leading commas, and STUFF
            // removes the first one. Example: sources 12 and 15 give "12,15", the list format that
            // getSQLPart searches. When the invoice is not found, the SELECT yields no rows and
            // nothing is inserted.
            Access.UpdateExecute("INSERT INTO t_BilllogEntry (FClassTypeID, FBillType, FInvoiceType, FInvoiceCode, FInvoiceNo, FBillID, FUserName,"
                + " FMakeInvTime, FOperType) SELECT '1000070', FBillType, FInvoiceType, FBillNo, FJSBillNo,"
                + " STUFF((SELECT ',' + CAST(FID_SRC AS VARCHAR) FROM ICSaleRealEntry2 WHERE FID = {0} GROUP BY FID_SRC FOR XML PATH('')), 1, 1, ''),"
                + " (SELECT FName FROM t_User WHERE FUserID = {1}), GETDATE(), 1 FROM ICSaleReal WHERE FID = {0}",
                Convert.ToInt64(sFinId), Convert.ToInt64(sUserId));
        }

        /// <summary>
        /// 开票流水的操作类型：发票种类（0专用 2普通 51电子）_开票类型（0蓝字 1红字）
        /// </summary>
        public static string ConvertInvoideRecordType(bool bIsRed, ConstInfo.InvoiceType invoiceType, string sClassTypeId)
        {
            // Example: a red electronic invoice gives "51_1". A blue paper invoice for which
            // getInvoiceType returns "0" gives "0_0".
            string sKpzl = invoiceType == ConstInfo.InvoiceType.EleInvoice ? "51" : MatchMsg.getInvoiceType(sClassTypeId);
            return sKpzl + "_" + (bIsRed ? "1" : "0");
        }

        /// <summary>
        /// 追加开票流水到StartupPath下的流水文件，权限检查时上传
        /// </summary>
        public static void WriteInvoideRecord(string sType, string sMakeTime)
        {
            string sPath = System.Windows.Forms.Application.StartupPath + "\\" + ConstInfo.InvRecordFile;
            // The whole file is read, one item appended and the file rewritten. A missing file, or
            // JSON that deserialises to null, starts a new empty record list.
            Model_invoice_record record = File.Exists(sPath) ? JsonHelper.JsonToObject<Model_invoice_record>(File.ReadAllText(sPath)) : null;
            if (record == null)
            {
                record = new Model_invoice_record { FInvoiceRecordList = new Model_invoide_record_list { FInvoiceItem = new List<Model_invoice_record_item>() } };
            }
            record.FInvoiceRecordList.FInvoiceItem.Add(new Model_invoice_record_item { FType = sType, FMakeTime = sMakeTime });
            File.WriteAllText(sPath, JsonHelper.ObjectToJson(record));
        }

        #endregion
    }
}
