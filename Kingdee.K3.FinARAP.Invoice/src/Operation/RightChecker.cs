/*
 * Pre-checks run before invoicing; each returns a bool or a type string, and some show a message
 * to the user. checkSoftWare and checkRight look at installed client versions and license rights.
 * checkRight caches success in ConstInfo flags and uploads a leftover record file. The other
 * checks query the t_BilllogEntry log by bill IDs to see whether bills were already invoiced or
 * combined, or issued on paper or electronically. Invoice type "1" means paper and "2" electronic,
 * as the red-invoice messages show. Most database errors are logged and reported as false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FinARAP.Invoice.Models;
using Kingdee.K3.InvoiceCheck;


namespace Kingdee.K3.FinARAP.Invoice.Operation
{
    class RightChecker
    {
        /// <summary>
        /// Both client programs must pass. For type "1" the first passes when
        /// DataOperator.IsAliveMode() is true or its version string compares at or above the
        /// threshold. Type "2" skips it, and any other type leaves isAiSw false and so the result
        /// false. The second program's version is checked for every type. Messages collect in sMsg
        /// and are shown together once.
        /// </summary>
        public static bool checkSoftWare(string invoiceType)
        {
            bool isAiSw = false;
            bool isPwySw = false;
            string FHXStr = "";
            string sResult = "";
            string sMsg = "";
            LicenseHelper.getRegeditInfo(ref FHXStr, ref sResult);
            LogHelper.Info("航信版本：" + FHXStr + ", 票无忧版本：" + sResult);

            //Json 托管表
            bool isToken = DataOperator.IsAliveMode();
            if (invoiceType == "1")
            {
                if (isToken)
                {
                    isAiSw = true;
                }
                else if (FHXStr != "" && string.Compare(FHXStr, "V2.1.20.160825") >= 0)
                {
                    isAiSw = true;
                }
                else
                {
                    sMsg = MultiLanguage.LoadKDString("税控发票开票软件未安装或软件版本低于V2.1.20.160825，请到www.ejinsui.com.cn下载最新安装包！", "EBO") + Environment.NewLine;
                    // Keeps sMsg non-null so the later += and the != "" test work if the text
                    // lookup returns null.
                    sMsg = sMsg ?? "";
                }
            }
            if (invoiceType == "2") //Token发票无需航信盘
            {
                isAiSw = true;
            }
            // Example: type "2" with the second program absent gives isAiSw true, isPwySw false,
            // one message, and false.
            if (sResult != "" && string.Compare(sResult, "V1.0.03069") >= 0)
            {
                isPwySw = true;
            }
            else
            {
                sMsg += MultiLanguage.LoadKDString("票无忧未安装或票无忧版本号低于V1.0.03069，请到应收款管理-税务开票处理-税务开票启用中下载安装包。", "EBO");
            }
            if (sMsg != "")
            {
                CCommonHelper.ShowMessage(sMsg);
            }

            return isAiSw && isPwySw;
        }

        /// <summary>
        /// 检查单据是否已开过票
        /// </summary>
        /// <param name="FInterID">分组开票时内码列表用','号分隔每行</param>
        public static bool checkInvoiceMake(string FInterID)
        {
            DataTable dt = null;
            try
            {
                // Only whether a row with FOperType 0 or 2 exists matters; TOP 1 and the sort do
                // not change the result. A query error is logged and reported as false, the same
                // as no row.
                dt = DataOperator.getDataTable("SELECT TOP 1 *"
                    + " FROM t_BilllogEntry " + " WHERE "
                    + DataOperator.getSQLPart(FInterID) + " AND FOperType in (0,2)"
                    + " ORDER BY FMakeInvTime DESC");
                if ((dt == null) || (dt.Rows.Count <= 0))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness->checkInvoiceMake", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when some non-type-1 log row has an FBillID that lists every selected
        /// ID as a whole comma-delimited entry (AND); a single ID returns false.
        /// </summary>
        public static bool isCombine(string FInterID)
        {
            try
            {
                string sFilter = string.Empty;
                // A single ID never counts as combined and skips the query.
                if (!FInterID.Contains(","))
                {
                    return false;
                }
                string[] sBillIDS = FInterID.Split(',');
                for (int i = 0; i < sBillIDS.Length; i++)
                {
                    if (i == 0)
                    {
                        // For "12,34" the filter is (',' + FBillID + ',') LIKE '%,12,%' AND ...
                        // LIKE '%,34,%'; padding FBillID with commas keeps 12 from matching inside
                        // 112, and doubled quotes keep an apostrophe inside the SQL literal.
                        sFilter = " (',' + FBillID + ',') LIKE '%," + sBillIDS[i].Replace("'", "''") + ",%' ";
                    }
                    else
                    {
                        sFilter += " AND (',' + FBillID + ',') LIKE '%," + sBillIDS[i].Replace("'", "''") + ",%' ";
                    }
                }
                // FOperType 1 rows are ignored; a count of 0, or a null or empty table, gives
                // false.
                DataTable dt = DataOperator.getDataTable("SELECT COUNT(1) AS FCOUNT FROM t_BilllogEntry WHERE " + sFilter + " AND FOperType <> 1 ");
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                    if (dt.Rows[0]["FCOUNT"].ToString() == "0")
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness->isCombine", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The opposite sense to isCombine, using OR: true only when none of the selected IDs
        /// appears in any log row other than FOperType 1. A single ID, a null or empty table, or an
        /// error gives false.
        /// </summary>
        public static bool isCombineRelase(string FInterID)
        {
            try
            {
                string sFilter = string.Empty;
                if (!FInterID.Contains(","))
                {
                    return false;
                }
                string[] sBillIDS = FInterID.Split(',');
                for (int i = 0; i < sBillIDS.Length; i++)
                {
                    if (i == 0)
                    {
                        sFilter = " (',' + FBillID + ',') LIKE '%," + sBillIDS[i].Replace("'", "''") + ",%' ";
                    }
                    else
                    {
                        sFilter += " OR (',' + FBillID + ',') LIKE '%," + sBillIDS[i].Replace("'", "''") + ",%' ";
                    }
                }
                // The parentheses matter: AND binds tighter than OR, so without them the FOperType
                // filter would apply only to the last ID's clause.
                DataTable dt = DataOperator.getDataTable("SELECT COUNT(1) AS FCOUNT FROM t_BilllogEntry WHERE ("
                    + sFilter + ") AND FOperType <> 1 ");
                if ((dt != null) && (dt.Rows.Count > 0))
                {
                    if (dt.Rows[0]["FCOUNT"].ToString() == "0")
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness->isCombine", ex);
                return false;
            }
        }

        /// <summary>
        /// 检查单据类型是否为电子发票或者纸质发票
        /// </summary>
        /// <param name="FInterID">选中记录ID</param>
        public static string checkEleOrPaper(string FInterID)
        {
            string invoiceType = "";
            try
            {
                // Takes the type from the row with the highest FEntryID; no rows, an empty value
                // or an error leaves the empty string.
                DataTable dt = DataOperator.getDataTable("SELECT FInvoiceType FROM t_BilllogEntry WHERE " + DataOperator.getSQLPart(FInterID) + " ORDER BY FEntryID DESC");
                if ((dt != null) && (dt.Rows.Count > 0) && (!string.IsNullOrEmpty(dt.Rows[0]["FInvoiceType"].ToString())))
                {
                    invoiceType = dt.Rows[0]["FInvoiceType"].ToString();
                }
            }
            catch (Exception ee)
            {
                LogHelper.Error("RightChecker->checkEleOrPaper:", ee);
            }

            return invoiceType;
        }

        /// <summary>
        /// 检查证书权限，获取版本
        /// </summary>
        public static bool checkRight(string invoiceType)
        {
            string err_msg = "";
            string ca = "";
            string serialno = "";
            bool hasRight = false;

            // Each type has its own cached flag in ConstInfo, and only a cached true skips the
            // license lookup, so a false result is checked again on every call. Types "1" and "2"
            // query with different access codes; any other type keeps hasRight false with empty ca
            // and serialno.
            switch (invoiceType)
            {
                case "1":
                    hasRight = ConstInfo.hasPaperRight;
                    if (hasRight == false)
                    {
                        LicenseHelper.getLicenseInfo(out ca, out serialno);
                        hasRight = CInvoiceCheck.CheckInvoiceAccess(ca, serialno, 2, ref err_msg);
                        ConstInfo.hasPaperRight = hasRight;  // 保存结果信息
                    }
                    break;
                case "2":
                    hasRight = ConstInfo.hasEleRight;
                    if (hasRight == false)
                    {
                        LicenseHelper.getLicenseInfo(out ca, out serialno);
                        hasRight = CInvoiceCheck.CheckInvoiceAccess(ca, serialno, 1, ref err_msg);
                        ConstInfo.hasEleRight = hasRight;  // 保存结果信息
                    }
                    break;
                default:
                    break;
            }
            
            // 防止后台误报，证书信息无效时检验不需要弹出错误
            if (((err_msg.Trim()).Length > 0 && hasRight == false) || err_msg.Contains("剩余试用天数"))
            {
                if (err_msg.Contains("剩余试用天数"))
                {
                    err_msg += "。请尽快购买云盾。";
                }
                CCommonHelper.ShowMessage(err_msg);
            }
            // 首次检查记录上传
            if (!ConstInfo.hasUploadRecord)
            {
                // The record file in the startup folder is deleted only after a successful upload,
                // and hasUploadRecord takes the upload result, so a failed upload or a missing
                // file means the next call looks again.
                string sTxtPath = System.Windows.Forms.Application.StartupPath + "\\" + ConstInfo.InvRecordFile;
                if (System.IO.File.Exists(sTxtPath))
                {
                    string sLast = System.IO.File.ReadAllText(sTxtPath);
                    // 有上次记录，需要上传
                    bool ret;
                    ret = CInvoiceCheck.UploadInvoiceRecord(ca, serialno, sLast);
                    if (ret == true)
                    {
                        System.IO.File.Delete(sTxtPath);
                    }
                    ConstInfo.hasUploadRecord = ret;
                }
            }
            // 没有权限则显示购买税务开票处理服务窗体
            if (!hasRight)
            {
                // 查询购买的情况
                OperBusiness operBusiness = new OperBusiness();
                operBusiness.showBuySrvForm(ca, serialno);
            }
            return hasRight;
        }

        /// <summary>
        /// 检查单据是否已经开票，如果已开，给出提示
        /// </summary>
        /// <param name="FInterID"></param>
        /// <returns></returns>
        public static bool checkInvoice(string FInterID)
        {
            // Collects the FBillNo of every row whose FJSBillNo is non-empty, e.g. "SO1,SO3",
            // shows them and returns false; a null table or no such rows returns true.
            DataTable dt = DataOperator.getInvoiceInFo(FInterID);
            if (dt != null)
            {
                string sMsg = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["FJSBillNo"].ToString().Length > 0)
                    {
                        if (sMsg == "")
                        {
                            sMsg = dt.Rows[i]["FBillNo"].ToString();
                        }
                        else
                        {
                            sMsg = sMsg + "," + dt.Rows[i]["FBillNo"].ToString();
                        }
                    }
                }
                if (sMsg.Length > 0)
                {
                    CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("单据已开具发票！", "EBO") + "\r\n" + sMsg);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 核对蓝字发票电子纸质是否匹配
        /// </summary>
        /// <param name="InvoiceType"></param>
        /// <param name="FInterID"></param>
        /// <returns></returns>
        public static bool checkRedInvoiceType(string InvoiceType, string FInterID)
        {
            try
            {
                // A multi-select passes only when isCombineRelase finds none of the IDs in the
                // log; a single ID skips this test.
                if (FInterID.Contains(",") && !isCombineRelase(FInterID))
                {
                    CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("不允许多选已经开过票的项！"));
                    return false;
                }
                // Looks up log rows for one FSourceBillNo (TOP 1, no sort) of the selected sales
                // lines; the IDs go through toSqlIdList so only integers reach the IN list.
                DataTable dt = DataOperator.getDataTable("SELECT FInvoiceType FROM t_BilllogEntry WHERE FBillNo IN (SELECT TOP 1 FSourceBillNo FROM ICSaleEntry WHERE FInterID in (" + toSqlIdList(FInterID) + "))");
                if ((dt != null) && (dt.Rows.Count > 0) && (!string.IsNullOrEmpty(dt.Rows[0]["FInvoiceType"].ToString())))
                {
                    // Type "1" must match a paper original and "2" an electronic one; no matching
                    // row or an empty type lets the check pass.
                    if (InvoiceType == "1" && dt.Rows[0]["FInvoiceType"].ToString() != "纸质发票")
                    {
                        CCommonHelper.ShowMessage("查询到原蓝字发票为电子发票，不能使用纸质发票开具对应红字发票！");
                        return false;
                    }
                    else if (InvoiceType == "2" && dt.Rows[0]["FInvoiceType"].ToString() != "电子发票")
                    {
                        CCommonHelper.ShowMessage("查询到原蓝字发票为纸质发票，不能使用电子发票开具对应红字发票！");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("RightChecker->checkRedInvoiceType", ex);
                // Any query error blocks the action by returning false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 将逗号分隔的内码列表整理为只含整数的列表
        /// </summary>
        private static string toSqlIdList(string FInterID)
        {
            List<string> ids = new List<string>();
            // Trims each part and keeps only those int.TryParse accepts, rewritten from the parsed
            // value: " 12, x,007" becomes "12,7".
            foreach (string sId in FInterID.Split(','))
            {
                int id;
                if (int.TryParse(sId.Trim(), out id))
                {
                    ids.Add(id.ToString());
                }
            }
            return string.Join(",", ids.ToArray());
        }
    }
}
