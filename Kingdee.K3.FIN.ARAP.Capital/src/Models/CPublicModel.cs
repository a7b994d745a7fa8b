/*
 * Central data-access helper for the capital module. Each database call opens a new AccessFromCom
 * and runs a SQL string. Most methods catch exceptions and show them through
 * PublicFunction.ShowMessage instead of rethrowing, so callers learn of a failure only from a null
 * table, an empty string or a -1 result. The two query overloads underlie the lookup methods.
 * Static members validate rows before invoicing and hand bills to K3 through FINProxy. The
 * settings methods read and write per-user rows in ICClassUserProfile, passing text through
 * SqlEscape before quoting it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.COMMON.DataAccess;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    public class CPublicModel
    {
        #region 公用查询方法
        /// <summary>
        /// 方法作用:使用SQL查询数据库数据
        /// </summary>
        /// <param name="strSQL">查询的SQL</param>
        /// <param name="dtResult">返回结果集</param>
        public void query(string strSQL, ref DataTable dtResult)
        {
            // Clearing the table first means a failed query leaves the caller's table null rather
            // than holding a stale result.
            dtResult = null;
            AccessFromCom clsCOM = null;
            try
            {
                clsCOM = new AccessFromCom();
                dtResult = clsCOM.GetDataTable(strSQL);
                clsCOM = null;
            }
            catch (System.Exception ex)
            {
                // The error is shown as a warning and swallowed, so a null dtResult is the
                // caller's only sign of failure.
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsCOM = null;
            }
        }

        /// <summary>
        /// 方法作用:调用数据库语句,执行insert,update等操作。执行DML操作（insert、update、delete）
        /// </summary>
        /// <param name="strSQL">数据库执行语句</param>
        public void UpdateExecute(string strSQL)
        {
            AccessFromCom clsCOM = null;
            try
            {
                clsCOM = new AccessFromCom();
                // Errors are shown and swallowed here too, and nothing is returned, so a caller
                // cannot tell whether the statement ran.
                clsCOM.UpdateExecute(strSQL);
                clsCOM = null;
            }
            catch (System.Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsCOM = null;
            }
        }

        /// <summary>
        /// 第一行第一列
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public string query(string strSQL)
        {
            String strResult = String.Empty;
            DataTable dtTemp = null;
            AccessFromCom clsCOM = null;
            try
            {
                clsCOM = new AccessFromCom();
                dtTemp = clsCOM.GetDataTable(strSQL);
                // Only the first column of the first row is read, then trimmed. No rows, a failed
                // query or a DBNull cell all give an empty string.
                if (dtTemp != null && dtTemp.Rows.Count > 0)
                {
                    strResult = dtTemp.Rows[0][0].ToString().Trim();
                }
                clsCOM = null;
            }
            catch (System.Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsCOM = null;
            }
            return strResult;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        internal static string SqlEscape(string strValue)
        {
            // Each single quote is doubled so the value can sit inside a '...' literal; for
            // example, it's becomes it''s. Null stays null, and string formatting or concatenation
            // then inserts nothing for it.
            return strValue == null ? null : strValue.Replace("'", "''");
        }

        #endregion
        
        #region 公共基础数据查询
        /// <summary>
        /// 获取核算项目类型
        /// </summary>
        /// <param name="dtResult"></param>
        public void GetItemClassType(ref DataTable dtResult)
        {
            dtResult = null;
            // The first part lists classes 1, 2, 3 and 8 where they exist. The second adds any
            // class whose ID appears in a t_RP_SystemProfile key made of FItemClassAR or
            // FItemClassAP plus the ID, such as FItemClassAR3001 for class 3001. UNION ALL keeps
            // duplicates, so a class matched by both parts is listed twice.
            string strSQL = @"SELECT FItemClassID,FName     
                            FROM t_ItemClass WHERE FItemClassID IN(1,2,3,8)       
                            UNION All    
                            SELECT FItemClassID,FName     
                            FROM t_ItemClass  a where exists (select 1 from t_RP_SystemProfile where FKey = 'FItemClassAR' + cast( a.FItemClassID  as varchar(20))   
                                or FKey = 'FItemClassAP' + cast( a.FItemClassID  as varchar(20)))";

            CPublicModel clsM = null;
            try
            {
                clsM = new CPublicModel();
                // query reports its own errors, so dtResult is null here when the lookup fails.
                clsM.query(strSQL, ref dtResult);
            }
            catch (System.Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsM = null;
            }
        }

        /// <summary>
        /// 获取本位币
        /// </summary>
        /// <returns>本位币</returns>
        public string GetFBWB()
        {
            string strResult = string.Empty;
            CPublicModel clsM = null;

            string strSQL = "select FValue from t_SystemProfile where FCategory='GL' and FKey='FBWB'";
            try
            {
                clsM = new CPublicModel();
                // Returns the FValue of the GL/FBWB profile row as text, or an empty string when
                // the row is missing or the query fails.
                strResult = clsM.query(strSQL);

            }
            catch (System.Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsM = null;
            }

            return strResult;
        }

        /// <summary>
        /// 获取本位币
        /// </summary>
        /// <returns>本位币</returns>
        public string GetFBWB(ref String strScale)
        {
            //本位币
            string strResult = string.Empty;
            //返回金额精度,冗余
            strScale = "";

            //查询本位币
            CPublicModel clsM = null;
            DataTable dtResult = null;
            // The join to t_Currency on FCurrencyID brings back the currency's FScale. When no
            // currency row matches, both the result and strScale stay empty.
            string strSQL = @"select FValue,FScale from t_SystemProfile ,t_Currency  where 
                            FValue=FCurrencyID and
                            FCategory='GL' and FKey='FBWB'";
            try
            {
                clsM = new CPublicModel();
                clsM.query(strSQL, ref dtResult);
                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    strResult = dtResult.Rows[0]["FValue"].ToString();
                    strScale = dtResult.Rows[0]["FScale"].ToString();
                }
            }
            catch (System.Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsM = null;
            }
            return strResult;
        }
        
        /// <summary>
        /// 获取组织
        /// </summary>
        /// <param name="dtResult">组织信息集</param>
        public void GetOrganization(ref DataTable dtResult)
        {
            dtResult = null;
            // Like the supplier, department and employee lookups below, this returns FItemID,
            // FNumber and FName for every row and leaves dtResult null on failure.
            string strSQL = "select FItemID, FNumber, FName from t_Organization";

            CPublicModel clsM = null;
            try
            {
                clsM = new CPublicModel();
                clsM.query(strSQL, ref dtResult);
            }
            catch (System.Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsM = null;
            }
        }
        /// <summary>
        /// 获取供应商
        /// </summary>
        /// <param name="dtResult">供应商信息集</param>
        public void GetSupplier(ref DataTable dtResult)
        {
            dtResult = null;
            string strSQL = "select FItemID, FNumber, FName from t_Supplier";

            CPublicModel clsM = null;
            try
            {
                clsM = new CPublicModel();
                clsM.query(strSQL, ref dtResult);
            }
            catch (System.Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsM = null;
            }
        }
        /// <summary>
        /// 获取部门
        /// </summary>
        /// <param name="dtResult">部门信息集</param>
        public void GetDepartment(ref DataTable dtResult)
        {
            dtResult = null;
            string strSQL = @"select FItemID,FNumber,FName from t_Department";

            CPublicModel clsM = null;
            try
            {
                clsM = new CPublicModel();
                clsM.query(strSQL, ref dtResult);
            }
            catch (System.Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsM = null;
            }
        }

        /// <summary>
        /// 获取雇员
        /// </summary>
        /// <param name="dtResult">雇员信息集</param>
        public void GetEmployee(ref DataTable dtResult)
        {
            dtResult = null;
            string strSQL = @"select FItemID,FNumber,FName from t_Emp";

            CPublicModel clsM = null;
            try
            {
                clsM = new CPublicModel();
                clsM.query(strSQL, ref dtResult);
            }
            catch (System.Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsM = null;
            }
        }
        
        #endregion
        
        #region 公共检查方法
        /// <summary>
        /// 所选分录中没有核算仓库的,不能下推
        /// </summary>
        /// <param name="lstRows"></param>
        /// <param name="strErr"></param>
        /// <returns></returns>
        public static bool CheckStock(List<string[]> lstRows,ref string strErr, EnumReconType enumRecType=EnumReconType.Purchase)
        {
            // flag stays true unless the warehouse query returns an empty table, so a query that
            // fails (dtTmpM null) lets the rows pass.
            bool flag = true;
            string strSupplierID = string.Empty;
            string[] str;
            // Every row must hold exactly four fields: str[0] is the FInterID and str[1] the
            // FEntryID, both parsed later, and str[3] is an ID compared across rows. strErr is set
            // only when a check fails.
            for (int i = 0;i<lstRows.Count; i++)
            {
                str = lstRows[i];
                if (str.Length != 4)
                {
                    strErr = MultiLanguage.LoadKDString("验证数据格式错误！") ;
                    return false;
                }
                //记录供应商id，校验id是否相同
                if (String.IsNullOrEmpty(strSupplierID))
                {
                    // An empty str[3] is never kept as the reference, so comparison starts from
                    // the first non-empty ID. For example, IDs "", "7", "9" fail at "9", while
                    // "7", "" fails at the empty one.
                    strSupplierID = str[3];
                }
                else
                {
                    if (!strSupplierID.Equals(str[3]))
                    {
                        strErr = MultiLanguage.LoadKDString("不同供应商/购货单位单据不能一起开票！");
                        return false;
                    }
                }
            }

            // For EnumReconType.WWJG the warehouse query is skipped, and the rows pass once the
            // field checks succeed.
            if (enumRecType != EnumReconType.WWJG)
            {
                StringBuilder sbSQL = new StringBuilder();
                // The batch loads the row keys into a temp table and joins them to the stock bill
                // entries. SET NOCOUNT ON stops the inserts from emitting row counts ahead of the
                // final SELECT's result set.
                sbSQL.Append("SET NOCOUNT ON;");
                sbSQL.Append("Create Table #Tmp(FInterID Int,FEntryID Int);");
                //生成临时数据
                foreach (string[] strRow in lstRows)
                {
                    str = strRow;
                    int intInterID;
                    int intEntryID;
                    // Both keys are parsed as integers before they go into the SQL. A non-numeric
                    // value ends the check with a format error instead of reaching the statement.
                    if (!int.TryParse(str[0], out intInterID) || !int.TryParse(str[1], out intEntryID))
                    {
                        strErr = MultiLanguage.LoadKDString("验证数据格式错误！");
                        return false;
                    }
                    sbSQL.Append("INSERT INTO #Tmp(FInterID,FEntryID)");
                    sbSQL.Append("VALUES(" + intInterID + "," + intEntryID + ");");
                }

                // One row comes back for each selected entry whose bill has FTranType 21, 1 or 5
                // and whose warehouse (FDCStockID) has FIncludeAccounting = 1. A single such entry
                // is enough to pass.
                sbSQL.Append(" SELECT 1 ");
                sbSQL.Append(" FROM ICStockBill t1 ");
                sbSQL.Append(" INNER JOIN ICStockBillEntry t2 ON t1.FInterID=t2.FInterID ");
                sbSQL.Append(" INNER JOIN #Tmp t3 ON t2.FInterID=t3.FInterID AND t2.FEntryID=t3.FEntryID ");
                sbSQL.Append(" INNER JOIN t_stock t4 ON t2.FDCStockID = t4.FItemID ");
                sbSQL.Append(" WHERE (t1.FTranType=21 or t1.FTranType=1 or t1.FTranType=5)  AND t4.FIncludeAccounting = 1 ;");
                sbSQL.Append(" DROP TABLE #Tmp; ");

                DataTable dtTmpM = null;

                CPublicModel clsM = null;
                try
                {
                    clsM = new CPublicModel();
                    clsM.query(sbSQL.ToString(), ref dtTmpM);
                }
                catch (System.Exception ex)
                {
                    PublicFunction.ShowMessage(ex.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                finally
                {
                    clsM = null;
                }

                //仓库验证
                if (dtTmpM != null)
                {
                    // Zero matches means no selected entry uses such a warehouse. An empty lstRows
                    // also ends here, since the batch then has no inserts and the SELECT finds
                    // nothing.
                    if (dtTmpM.Rows.Count == 0)
                    {
                        flag = false;
                        strErr = MultiLanguage.LoadKDString("所选单据的分录仓库均为非核算仓库，不允许下推！");
                    }
                }
            }
            return flag;
        }

        #endregion

        #region 公共调用方法


        #endregion

        /// <summary>
        /// 调用K3确认发票
        /// </summary>
        /// <param name="strInvoiceType"></param>
        /// <param name="lstDict"></param>
        public static void CallK3Invoice(string strInvoiceType, List<KFO.Dictionary> lstDict)
        {
            //需要传入的参数
            KFO.Vector arguList = new KFO.VectorClass();//临时表内容
            KFO.Vector invoiceList = new KFO.VectorClass();//发票编号内容

            //返回信息
            object[] prams = null;

            string strSrcClassTypeID = string.Empty;
            string strTmpTable = string.Empty;//临时表名
            string strBillEntryKey = string.Empty;//源单内码字段
            string strVoucherType = string.Empty;//凭证类型
            int intProductID = 0;//系统ID
            // The invoice type code picks the source class, K3 temp table, source key field,
            // voucher type and product ID. For example, "2" gives SaleIn, I05, FOutStockInterID,
            // "86" and 302. Any other code leaves the strings empty and the product ID at 0.
            switch (strInvoiceType)
            {
                case "0":
                    strSrcClassTypeID = "Purchase";//采购发票
                    strTmpTable = "I03";
                    strBillEntryKey = "FInStockInterID";
                    strVoucherType = "76";
                    intProductID = 103;//采购系统ID
                    break;
                case "1":
                    strSrcClassTypeID = "Purchase";//采购发票
                    strTmpTable = "I02";
                    strBillEntryKey = "FInStockInterID";
                    strVoucherType = "75";
                    intProductID = 103;//采购系统ID
                    break;
                case "2":
                    strSrcClassTypeID = "SaleIn";//销售发票
                    strTmpTable = "I05";
                    strBillEntryKey = "FOutStockInterID";
                    strVoucherType = "86";//应收
                    intProductID = 302;//销售系统ID
                    break;
                case "3":
                    strSrcClassTypeID = "SaleIn";//销售发票
                    strTmpTable = "I04";
                    strBillEntryKey = "FOutStockInterID";
                    strVoucherType = "80";//应收
                    intProductID = 302;//销售系统ID
                    break;
            }

            // Only the first row's FTranType is read. "5" switches the key field to
            // FWWInStockInterID, and "1002523" puts that code itself in the key slot, overriding
            // the switch for every row.
            if (lstDict.Count > 0)
            {
                if (lstDict[0].GetValue("FTranType", System.Reflection.Missing.Value).ToString() == "5")
                {
                    strBillEntryKey = "FWWInStockInterID";
                }
                else if (lstDict[0].GetValue("FTranType", System.Reflection.Missing.Value).ToString() == "1002523")
                {
                    strBillEntryKey = "1002523";
                }
            }

            /***************参数1*************/ 
            //插入本地临时表开票数据
            arguList.Add(strTmpTable);
            // arguList is built in a fixed order: temp table, key field, the vector of row
            // dictionaries, then the "Capital" tag. It becomes the first element of prams.
            arguList.Add(strBillEntryKey);
            foreach (KFO.Dictionary dictRow in lstDict)
            {
                invoiceList.Add(dictRow);
            }
            arguList.Add(invoiceList);
            arguList.Add("Capital");

            // prams is positional: argument vector, source class, current user ID and name,
            // voucher type, product ID and a trailing 0, all passed to FINProxy.ShowK3Bill.
            prams = new object[] { arguList, strSrcClassTypeID, CurrLoginInfo.UserID, CurrLoginInfo.UserName, strVoucherType, intProductID, 0 };
            Kingdee.K3.COMMON.BusinessProxy.FINProxy.ShowK3Bill(prams);

        }

        /// <summary>
        /// 出入库单转换关联
        /// </summary>
        /// <param name="strSrcClassTypeID"></param>
        /// <param name="strInvoiceType"></param>
        /// <param name="lstDict"></param>
        public static void DoPushOldBill(String strSrcClassTypeID, string strInvoiceType, List<KFO.Dictionary> lstDict)
        {
            string strVoucherType = "";
            // Only types "0" and "1" map to a voucher type, the negated codes -76 and -75; any
            // other type passes an empty string.
            if (strInvoiceType == "0")
            {
                strVoucherType = "-76";//应付
            }
            else if (strInvoiceType == "1")
            {
                strVoucherType = "-75";//应付
            }

            // With no rows, FINProxy.DoPushOldBill is not called at all.
            if (lstDict.Count > 0)
            {
                KFO.Vector invoiceList = new KFO.VectorClass();
                //需要传入的参数
                foreach (KFO.Dictionary dictRow in lstDict)
                {
                    invoiceList.Add(dictRow);
                }
                object[] prams = new object[] { strSrcClassTypeID, strVoucherType, invoiceList };
                Kingdee.K3.COMMON.BusinessProxy.FINProxy.DoPushOldBill(prams);
            }
        }

        /// <summary>
        /// 获取类型对应存货核算的自动获取的汇率精度，不配置则返回空
        /// </summary>
        /// <param name="strClassTypeID">3,5,7,10005,1002523,28</param>
        /// <returns></returns>
        public void GetExchangeRateScale(string strClassTypeID, ref List<Dictionary<string, string>> lstScale)
        {
            Dictionary<string, string> dicScale = null;
            DataTable dtTmp = null;
            List<string> lstClassTypeID = new List<string>();
            // Only tokens that parse as integers are kept, rewritten in canonical form, so "3,
            // 5,x,007" becomes 3,5,7 and the IN list stays numeric before it is concatenated into
            // the SQL. A null input counts as empty.
            foreach (string strID in (strClassTypeID ?? string.Empty).Split(','))
            {
                int intID;
                if (int.TryParse(strID, out intID))
                    lstClassTypeID.Add(intID.ToString());
            }
            // distinct applies to the FScale and FClassTypeID pair, so a class type with two
            // different scales yields two rows.
            string strsql = "select distinct FScale,FClassTypeID "
                                        + "from ICClassTableInfo where FKey ='FExchangeRate' "
                                        + "and FClassTypeID in (" + string.Join(",", lstClassTypeID.ToArray()) + ")";
            AccessFromCom clsCOM = null;
            try
            {
                clsCOM = new AccessFromCom();
                dtTmp = clsCOM.GetDataTable(strsql);
                if (dtTmp != null)
                {
                    // lstScale is replaced only when rows come back; with no rows or an error, the
                    // caller's list is left as it was.
                    if (dtTmp.Rows.Count > 0)
                    {
                        lstScale = new List<Dictionary<string, string>>();
                        for (int intRow = 0; intRow < dtTmp.Rows.Count; intRow++)
                        {
                            //模块类型，以后可以自行扩展
                            dicScale = new Dictionary<string, string>();
                            // Each dictionary holds a single pair, class type ID to scale, such as
                            // "7" to "4", and one dictionary is added per row.
                            dicScale.Add(dtTmp.Rows[intRow]["FClassTypeID"].ToString(), dtTmp.Rows[intRow]["FScale"].ToString());
                            lstScale.Add(dicScale);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                PublicFunction.ShowMessage(exc.Message, true, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                clsCOM = null;
            }
        }

        public long lngSaveSettingData(Dictionary<String, String> dicSettingData)
        {
            // Returns -1 for an empty dictionary, 1 after a successful write, and -1 on any
            // exception, without showing a message. The dictionary needs FUserID, FSection, FKey
            // and FValue; a missing key throws inside the try and so also gives -1.
            if (dicSettingData.Count <= 0)
                return -1;
            long result = -1;
            String errInfo = "";
            AccessFromCom clsCom = null;
            try
            {
                clsCom = new AccessFromCom();
                //存在则更新，否则插入
                StringBuilder sbsql = new StringBuilder();
                // One batch does the upsert: it updates the existing row for the user, section and
                // key, or inserts a new one. Every value is escaped with SqlEscape before being
                // quoted.
                sbsql.AppendFormat(" IF EXISTS(SELECT 1 FROM ICClassUserProfile WHERE FUserID='{0}' AND FSection='{1}' AND FKey = '{2}')",
                    SqlEscape(dicSettingData["FUserID"]), SqlEscape(dicSettingData["FSection"]), SqlEscape(dicSettingData["FKey"]));
                sbsql.AppendFormat(" UPDATE ICClassUserProfile SET FValue='{0}' WHERE FUserID='{1}' AND FSection='{2}' AND FKey = '{3}'"
                    , SqlEscape(dicSettingData["FValue"]), SqlEscape(dicSettingData["FUserID"]), SqlEscape(dicSettingData["FSection"]), SqlEscape(dicSettingData["FKey"]));
                sbsql.AppendFormat(" ELSE");
                sbsql.AppendFormat(" INSERT INTO ICClassUserProfile(FUserID,FSection,FKey,FValue) VALUES('{0}','{1}','{2}','{3}')",
                    SqlEscape(dicSettingData["FUserID"]), SqlEscape(dicSettingData["FSection"]), SqlEscape(dicSettingData["FKey"]), SqlEscape(dicSettingData["FValue"]));

                clsCom.UpdateExecute(sbsql.ToString());

                result = 1;

            }
            catch (Exception)
            {
                result = -1;
            }
            finally
            {
                clsCom = null;
            }
            return result;
        }
        public string strGetSettingData(String strUserID, String strSection)
        {
            String sResult = "";
            DataTable dtTmp = null;
            AccessFromCom clsCom = null;
            string strResult = "";
            try
            {
                clsCom = new AccessFromCom();
                // Only the first returned row's FValue for the user and section is read. The query
                // has no ORDER BY, so when a section holds several keys, which value comes back is
                // not fixed. No rows or any error gives an empty string, and errors are not
                // reported.
                sResult = "select FKey,FValue from ICClassUserProfile where FUserID='" + SqlEscape(strUserID) + "' and FSection='" + SqlEscape(strSection) + "';\r\n";
                dtTmp = clsCom.GetDataTable(sResult);
                if ((dtTmp != null) && dtTmp.Rows.Count > 0)
                {
                    strResult = dtTmp.Rows[0]["FValue"].ToString();
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                clsCom = null;
            }
            return strResult;
        }

        public DataTable strGetSalesSettingData(string strUserID, string strSection)
        {
            String sResult = "";
            DataTable dtTmp = null;
            AccessFromCom clsCom = null;
            try
            {
                clsCom = new AccessFromCom();
                // Returns every FKey/FValue row for the user and section, or null when the query
                // throws; errors are swallowed without a message.
                sResult = "select FKey,FValue from ICClassUserProfile where FUserID='" + SqlEscape(strUserID) + "' and FSection='" + SqlEscape(strSection) + "';\r\n";
                dtTmp = clsCom.GetDataTable(sResult);
            }
            catch (Exception)
            {

            }
            finally
            {
                clsCom = null;
            }
            return dtTmp;
        }
    }
}
