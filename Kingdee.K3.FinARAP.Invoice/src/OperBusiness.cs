/*
 * Drives tax invoicing from sales bills on the client side. It checks the selected bills, builds
 * header, seller, buyer and entry tables through DataOperator, and opens frmInvoice with them in
 * one DataSet. Entry rows can be split against a per-sheet amount limit (GetInvEntryInfo with
 * rolling or average split). They are then merged for preview with optional discount rows
 * (GetInvEntryToPreview), which reads the _Edit columns that GetInvEntryInfo adds. Red reversal,
 * red info requests, voiding, reprinting, list printing and roll selection all go through
 * InstanceManager.getOperInstance().taxDskOper. Most of those paths first initialise the device,
 * and the static flag ConstInfo.FTaxDisk remembers that until closeTaxDisk clears it. Optional
 * plug-in DLLs in the startup folder can replace the split, the merge and the remark text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

using System.Data;
using Kingdee.K3.FinARAP.Invoice;
using Kingdee.K3.FinARAP.Invoice.Models;
using Kingdee.K3.FinARAP.Invoice.Helpers;
using Kingdee.K3.FinARAP.Interface;
using Newtonsoft.Json;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// Holds no fields, so instances carry no state; the instance methods open modal forms and the
    /// static ones are helpers that other code and the old entry points call directly. The only
    /// state shared across calls is static data in ConstInfo, chiefly FTaxDisk.
    /// </summary>
    public class OperBusiness
    {
        /// <summary>
        /// 检测选择的发票单据是否允许初始化、反初始化
        /// </summary>
        /// <param name="sFInterIDStr"></param>
        /// <param name="bIsInit"></param>
        /// <returns></returns>
        public static string CheckIsDoInitInvData(string sFInterIDStr, bool bIsInit)
        {
            // ret collects the unapproved bill numbers. An empty string returned from this method
            // means the selection may proceed, and any other text is a message for the user, so
            // callers test the result for emptiness rather than a flag.
            string ret = "";
            // sFInterIDStr is handed to the query unchanged, and bIsInit selects which bills come
            // back: those eligible for initialisation, or those created by initialisation when
            // undoing it.
            DataTable dtCkRet = DataOperator.GetInitOrDeinitInvData(sFInterIDStr, bIsInit);
            if (dtCkRet == null || dtCkRet.Rows.Count == 0)
            {
                // An empty result means no selected bill qualifies for the requested direction.
                return MultiLanguage.LoadKDString(bIsInit ? "只能选择已审核且开票状态为未开票或部分开票的发票进行初始化，请重新选择！" :
                    "非初始化生成的发票不允许反初始化！", "EBO");
            }
            else
            {
                // Deinitialisation needs no check beyond the rows coming back at all; only
                // initialisation inspects each row's approver.
                if (bIsInit)
                {
                    // i counts the unapproved bills listed so far, which caps the message list.
                    int i = 0;
                    for (int j = 0; j < dtCkRet.Rows.Count; j++)
                    {
                        // Only the first five unapproved bill numbers are listed. The leading
                        // comma added per entry is then removed.
                        if (dtCkRet.Rows[j]["FCheckerID"].ToString().Trim() == "0")
                        {
                            // Example: unapproved bills B1 and B2 build ",B1,B2", which becomes
                            // "B1,B2" once the leading comma is removed below.
                            ret = ret + "," + dtCkRet.Rows[j]["FBillNo"].ToString().Trim();
                            ++i;
                        }
                        // The cap is checked after each row, so the loop stops right after the
                        // fifth unapproved bill and the remaining rows are never scanned.
                        if (i >= 5)
                        { break; }
                    }

                    // Non-empty only when at least one returned row has FCheckerID "0".
                    if (ret.Trim().Length > 0)
                    {
                        // Drops the leading comma of the list.
                        ret = ret.Substring(1);
                        return "存在未审核的单据（编号：" + ret + "），不可进行初始化操作！";
                    }
                }

                // Reached when every returned row is approved, and always for deinitialisation
                // once rows exist.
                return "";
            }
        }

        /// <summary>
        /// Returns null when rollInfo is null, when no roll shares its code with copies left, or
        /// when an exception is caught. A null rollList makes Where throw, which is caught and also
        /// gives null.
        /// </summary>
        public static Model_PaperRollQueryInfo GetCloserRoll(Model_PaperRollQueryInfo rollInfo,
                                                            List<Model_PaperRollQueryInfo> rollList)
        {
            Model_PaperRollQueryInfo result = null;
            try
            {
                // Example: a saved number of 100 against rolls of the same code at 95 and 103
                // picks 103, distance 3 against 5. OrderBy is stable, so on a tie the earlier roll
                // in the list wins.
                if (rollInfo != null)
                {
                    // Picks the roll with the same invoice code and remaining copies whose current
                    // number is closest to the saved one. Numbers must parse as int, otherwise it
                    // logs and returns null.
                    result = rollList.Where(r => Convert.ToInt32(r.syfs) > 0 && r.fpdm == rollInfo.fpdm)
                          .OrderBy(r => Math.Abs(Convert.ToInt32(rollInfo.fphm) - Convert.ToInt32(r.fphm))).FirstOrDefault();
                }

            }
            catch (Exception ex)
            {
                // Only logged; the caller gets the null it started with.
                LogHelper.Error(ex);
            }

            return result;
        }
        /// <summary>
        /// 获取当前选择的发票卷
        /// </summary>
        /// <returns></returns>
        public static Model_PaperRollQueryInfo GetSelectedRoll()
        {
            // Joins the per-user saved selection from the database with the live roll list from
            // the device, and returns null when either step yields nothing.
            Model_PaperRollQueryInfo result = null;
            Model_PaperRollQueryInfo currRoll = null;
            try
            {
                // The saved roll is looked up by ConstInfo.CurUserId, so the result depends on who
                // is logged in.
                currRoll = Models.DataOperator.GetPaperRollSel(ConstInfo.CurUserId);

                if (currRoll != null)
                {
                    // The device is queried for its rolls only when a saved selection exists,
                    // which avoids a device call otherwise.
                    List<Model_PaperRollQueryInfo> rollList = GetPaperRollList();

                    // The saved entry is not returned as is. It is replaced by the closest live
                    // roll, so the caller gets current numbers and remaining copies.
                    result = GetCloserRoll(currRoll, rollList);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Any code other than the four listed, or a non-numeric one, falls back to ordinary VAT
        /// invoice.
        /// </summary>
        public static string GetRollInvType(string sType)
        {
            // Also the name returned for code 2, so that case only restates the default.
            string sTypeName = "增值税普通发票";
            try
            {
                // Convert.ToInt32 returns 0 for a null string, so a null code maps to case 0
                // rather than the default.
                int itype = Convert.ToInt32(sType);
                switch (itype)
                {
                    case 0: sTypeName = "增值税专用发票"; break;
                    case 2: sTypeName = "增值税普通发票"; break;
                    case 41: sTypeName = "卷票"; break;
                    case 51: sTypeName = "电子发票"; break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return sTypeName;
        }

        /// <summary>
        /// 处理初始化销售发票单据数据包
        /// </summary>
        public void DoInitSaleInvoiceData(string sFInterIDStr, string sFCurUserID)
        {
            try
            {
                // Stays false for an empty id list, so a blank selection reports failure without
                // touching the database.
                bool bRet = false;
                // sFInterIDStr must not be null. Trim on null throws, and the catch below then
                // shows the exception text.
                if (sFInterIDStr.Trim().Length > 0)
                {
                    // The final true selects initialisation; DoDeinitSaleInvoiceData makes the
                    // same call with false.
                    bRet = Models.DataOperator.UpdateInitSalesInvData(sFInterIDStr, sFCurUserID, true);
                }

                // The outcome is only shown to the user; nothing is returned to the caller.
                if (bRet)
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("初始化成功！", "EBO"));
                else
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("初始化失败！", "EBO"));
            }
            catch (Exception ex)
            {
                // The full exception goes to the log and to the message box.
                LogHelper.Error("OperBusiness->DoInitSaleInvoiceData() 异常：" + ex);
                CCommonHelper.ShowMessage("初始化异常，详情：" + ex.ToString());
            }
        }

        /// <summary>
        /// 处理反初始化销售发票单据数据包
        /// </summary>
        public void DoDeinitSaleInvoiceData(string sFInterIDStr, string sFCurUserID)
        {
            try
            {
                // As in initialisation, an empty id list leaves this false and shows the failure
                // message.
                bool bRet = false;
                if (sFInterIDStr.Trim().Length > 0)
                {
                    // Same update as initialisation with the flag false.
                    bRet = Models.DataOperator.UpdateInitSalesInvData(sFInterIDStr, sFCurUserID, false);
                }

                if (bRet)
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("反初始化成功！", "EBO"));
                else
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("反初始化失败！", "EBO"));
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness->DoDeinitSaleInvoiceData() 异常：" + ex);
                CCommonHelper.ShowMessage("反初始化异常，详情：" + ex.ToString());
            }
        }

        /**
         * 展示蓝字发票开票窗体
         * @param cInvParams
         */
        public void showInvoiceForm(Kingdee.K3.FinARAP.Invoice.Models.cInvDataParams cInvParams)
        {
            try
            {
                // The form is assembled in a fixed order: device initialisation for paper,
                // customer check, entry check, red and blue merge check, discount settings, then
                // the four tables.
                LogHelper.Info("OperBusiness->showInvoiceForm() 展示蓝字发票开票窗体_开始。");
                CLoadingHelper loader = new CLoadingHelper();
                // The loading indicator runs on its own thread and must be closed on every early
                // return below, otherwise it stays on screen.
                Thread th = new Thread(new System.Threading.ParameterizedThreadStart(loader.ShowLoading));
                // The text shown by the indicator is passed as the thread's start parameter.
                th.Start("正在努力加载，请稍候......");

                //纸质发票先进行初始化
                if (cInvParams.InvoiceType == "1")
                {
                    // The device is needed only for paper invoices here; electronic invoices skip
                    // initialisation entirely.
                    TaxDiskOperator td1 = InstanceManager.getOperInstance();
                    //errcode 0为初始化成功，1011为已初始化 其他情况为初始化失败
                    if (!ConstInfo.FTaxDisk)
                    {
                        // The application title derived from cInvParams.FApplication is passed as
                        // the argument of the initialisation call.
                        Model_Error ret1 = (Model_Error)td1.taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_INIT,
                         Kingdee.K3.FinARAP.Invoice.Models.MatchMsg.getParentTitleName(cInvParams.FApplication));

                        // 1011 means already initialised and counts as success. FTaxDisk caches
                        // this so later calls skip initialisation.
                        if (ret1.errcode == "0" || ret1.errcode == "1011")
                        {
                            ConstInfo.FTaxDisk = true;
                        }
                        else
                        {
                            // The device's own description is shown, and the form is not opened.
                            CCommonHelper.ShowMessage(ret1.description);
                            loader.CloseLoading();
                            return;
                        }
                    }
                }

                //获取企业信息
                DataOperator.getEnterpriseInfo();

                //获取单据的FCustID，判断客户信息是否一致
                string strCustID = "";
                // GetInvSelFInterIDStr removes repeated ids and joins the rest with commas before
                // the head rows are loaded.
                DataTable dtInvHead = DataOperator.getSaleHeadInfoByFInterID(GetInvSelFInterIDStr(cInvParams));
                // Also yields the last row's customer ID through strCustID, and that value is
                // later set on cInvParams.
                if (!CheckIsHaveSameCustName(dtInvHead, ref strCustID))
                {
                    loader.CloseLoading();
                    return;
                }

                //加载蓝字发票开票数据：分录信息
                DataTable dtInvEntry = DataOperator.GetSaleEntryInfoByParams(cInvParams);
                // Stops on a null table or on zero rows, each with its own message.
                if (!CheckIsAllowOpenInvoice(dtInvEntry))
                {
                    loader.CloseLoading();
                    return;
                }

                //蓝红合并开票判断
                if (!CheckBlueRedMergerRule(dtInvEntry, cInvParams))
                {
                    loader.CloseLoading();
                    return;
                }

                // Both discount flags start false here, but GetDisCountParams overwrites them with
                // its own defaults and any stored settings.
                bool bIsShowDisCountRow_Param = false;
                bool bAmtDiscountIsIncludeTax_Param = false;
                GetDisCountParams(ref bIsShowDisCountRow_Param, ref bAmtDiscountIsIncludeTax_Param);

                //生成蓝字发票界面数据加载对象：分录信息、客户发票税票、购买方、销售方信息
                cInvParams.CustomerID = strCustID;
                //显示折扣行标识
                cInvParams.IsShowDisCountRow = bIsShowDisCountRow_Param;
                //总折扣金额是否含税
                cInvParams.IsAmtDiscountInTax = bAmtDiscountIsIncludeTax_Param;
               
                // Starts at 1 and is updated by reference in GetInvEntryInfo; the form receives it
                // as the number of sheets.
                int iTotalInvSheets = 1;
               
                DataSet ds = new DataSet();
                // These four builders must run after CustomerID and the discount flags are set on
                // cInvParams, because GetInvEntryInfo reads them for each row.
                DataTable dtInvHead2 = GetInvHeaderInfo(cInvParams, dtInvHead);
                DataTable dtSalesPartyInfo = GetSalesPartyInfo();
                // Uses the same head rows that passed the customer check, so buyer data matches
                // the customer that was checked.
                DataTable dtBuyerPartyInfo = GetBuyerPartyInfo(dtInvHead);
                DataTable dtInvEntry2 = GetInvEntryInfo(cInvParams, dtInvEntry, ref iTotalInvSheets);
                // A null table means GetInvEntryInfo or its split routine has already shown an
                // error; an empty table ends here without a message.
                if (dtInvEntry2 == null || dtInvEntry2.Rows.Count == 0)
                {
                    loader.CloseLoading();
                    return;
                }

                // Each table is named before it is added, and the DataSet is handed to
                // frmInvoice.setData under these names.
                dtInvHead2.TableName = "InvHeaderInfo";
                ds.Tables.Add(dtInvHead2);
                dtSalesPartyInfo.TableName = "SalesPartyInfo";
                ds.Tables.Add(dtSalesPartyInfo);
                dtBuyerPartyInfo.TableName = "BuyerPartyInfo";
                ds.Tables.Add(dtBuyerPartyInfo);
                dtInvEntry2.TableName = "InvEntryInfo";
                ds.Tables.Add(dtInvEntry2);

                // Must be closed here, because ShowDialog below blocks until the invoice form is
                // closed.
                loader.CloseLoading();

                //赋值数据到开票窗体
                frmInvoice frmInvice = new frmInvoice();
                // The sheet count from the split goes to the form together with the parameters and
                // the tables.
                frmInvice.setData(cInvParams, ds, iTotalInvSheets);
                frmInvice.LoadInvEntryInfo();
                // LoadInvEntryInfo can ask for the form to close, for example when the rows cannot
                // be prepared.
                if (frmInvice.isNeedClose)
                {
                    // The form was never shown, so closing it only releases it.
                    frmInvice.Close();
                    return;
                }
                frmInvice.BringToFront();
                // Modal; this method returns only after the user closes the invoice form.
                frmInvice.ShowDialog();

            }
            catch (Exception ex)
            {
                // Any exception here leaves the loading thread as it was, since CloseLoading is
                // called only on the paths above.
                CCommonHelper.ShowMessage(ex.ToString());
                LogHelper.Error("OperBusiness->showInvoiceForm() 异常：" + ex);
            }
        }

        /// <summary>
        /// Returns true when at least one IRemark type ran. sRet is cleared first, so a false
        /// return always leaves it empty.
        /// </summary>
        public static bool GetRemarkPlugInStr(DataSet dsInvData, ref string sRet)
        {
            bool b = false;
            sRet = "";
            try
            {
                // Fixed file name in Application.StartupPath; no other location is searched.
                string sFileName = System.Windows.Forms.Application.StartupPath + "\\Kingdee.K3.FinARAP.Invoice.Plugin.Remark.dll";
                LogHelper.Debug(sFileName);
                if (File.Exists(sFileName))
                {
                    LogHelper.Debug("插件存在！" + sFileName);
                    // Every matching IRemark type runs, and the last one's remark is returned.
                    // Assembly.LoadFile loads from the startup folder on each call.
                    Type[] types = Assembly.LoadFile(sFileName).GetExportedTypes();
                    Type typeIRemark = typeof(IRemark);
                    foreach (var plugin in
                        types.Where(type => typeIRemark.IsAssignableFrom(type) &&
                            !type.IsAbstract).Select(type => (IRemark)Activator.CreateInstance(type)))
                    {
                        // A plug-in that throws ends the loop; the catch keeps whatever earlier
                        // plug-ins already set, along with b.
                        sRet = plugin.GetCustRemark(dsInvData);
                        b = true;
                    }
                }
                else
                {
                    // A missing DLL is normal and is logged only at debug level.
                    LogHelper.Debug("插件不存在！" + sFileName);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return b;
        }

        /// <summary>
        /// 获取插件拆分后的单据信息
        /// </summary>
        /// <param name="dtInvEntry">拆分后的单据信息</param>
        /// <returns></returns>
        public static DataTable GetPlugInSplitInvEntryInfo(string  cInvParams,DataTable dtInvEntry,ref int iTotalInvSheets)
        {
            // Starts as an empty table, so a missing DLL or one with no ICustomize type gives the
            // caller zero rows and GetInvEntryInfo uses its own split.
            DataTable dt = new DataTable();
            try
            {
                // Split and merge share this plug-in file; the remark plug-in is a separate DLL.
                string sFileName = System.Windows.Forms.Application.StartupPath + "\\Kingdee.K3.FinARAP.Invoice.Plugin.dll";
                LogHelper.Debug(sFileName);
                if (File.Exists(sFileName))
                {
                    LogHelper.Debug("插件存在！" + sFileName);
                    // Every exported type is inspected, and each non-abstract ICustomize
                    // implementation is created through its parameterless constructor.
                    Type[] types = Assembly.LoadFile(sFileName).GetExportedTypes();
                    Type typeICustomize = typeof(ICustomize);
                    foreach (var plugin in
                        types.Where(type => typeICustomize.IsAssignableFrom(type) &&
                            !type.IsAbstract).Select(type => (ICustomize)Activator.CreateInstance(type)))
                    {
                        // As with merging, the last implementing type decides the split. A null
                        // return here lets GetInvEntryInfo take the built-in path.
                        dt = plugin.GetSplitInvEntryInfo(cInvParams, dtInvEntry, ref iTotalInvSheets);
                    }
                }
                else
                {
                    LogHelper.Debug("插件不存在！" + sFileName);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // Null here tells GetInvEntryInfo to continue with the built-in split, just as an
                // empty table does.
                dt = null;
            }

            return dt;
        }

        /// <summary>
        /// 获取插件所有合并铺底的单据明细信息
        /// </summary>
        /// <param name="dt">合并铺底的单据信息</param>
        /// <returns></returns>
        public static DataTable GetPlugInMergeInvEntryInfo(string cInvParams,DataTable dtInvEntry)
        {
            // Starts empty so that, without a usable plug-in, GetInvEntryToPreview falls back to
            // its own merge.
            DataTable dt = new DataTable();
            // Collects the tax code of every plug-in row into one request for short names.
            Model_SJD_ShortTaxCode param = new Model_SJD_ShortTaxCode()
            {
                ssflbms = new List<Model_ShortTaxCode_Items>()
            };
            try
            {
                string sFileName = Application.StartupPath + "\\Kingdee.K3.FinARAP.Invoice.Plugin.dll";
                LogHelper.Debug(sFileName);
                if (File.Exists(sFileName))
                {
                    LogHelper.Debug("插件存在！" + sFileName);
                    Type[] types = Assembly.LoadFile(sFileName).GetExportedTypes();
                    Type typeICustomize = typeof(ICustomize);
                    foreach (var plugin in
                        types.Where(type => typeICustomize.IsAssignableFrom(type) &&
                            !type.IsAbstract).Select(type => (ICustomize)Activator.CreateInstance(type)))
                    {
                        // Each exported ICustomize type runs in turn, and the last non-abstract
                        // one wins. A plug-in exception returns null, which makes the caller fall
                        // back to built-in merging.
                        dt = plugin.GetMergeInvEntryToPreview(cInvParams, dtInvEntry);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // One request item per row, repeated codes included. A missing
                            // FTaxCode column throws, which the outer catch turns into null.
                            foreach (var taxCodeItem in dt.Rows.Cast<DataRow>().Select(dr => new Model_ShortTaxCode_Items()
                            {
                                ssflbm = dr["FTaxCode"].ToString()
                            }))
                            {
                                param.ssflbms.Add(taxCodeItem);
                            }
                        }
                        // param.ssflbms is not cleared between plug-ins, so a later plug-in's
                        // request also carries the codes of earlier ones.
                        if (dt != null && dt.Rows.Count > 0 && param.ssflbms.Count>0)
                        {
                            LogHelper.Debug("税务编码大于0");
                            // One device call per plug-in result; the reply's list is searched for
                            // each row's code.
                            Model_ShortTaxCodeError shortCodeReply = (Model_ShortTaxCodeError)InstanceManager.getOperInstance()
                                .taxDskOper(ConstInfo.OperType.OPR_GET_SHORT_TAX_CODE, param);
                            if (shortCodeReply.errcode == "0000")
                            {
                                LogHelper.Debug("获取税收分类编码简称成功");

                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    try
                                    {
                                        string itemTaxCode = dt.Rows[i]["FTaxCode"].ToString();
                                        // Same rule as the preview path: an unknown tax code
                                        // throws and is logged, and the row keeps no short name.
                                        string ssflname = shortCodeReply.ssflbms.Find(o => o.ssflbm == itemTaxCode).abbr;
                                        if (!string.IsNullOrEmpty(ssflname))
                                        {
                                            // The plug-in table needs an FTaxShortName column.
                                            // Without it this assignment throws, and the inner
                                            // catch only logs it.
                                            dt.Rows[i]["FTaxShortName"] = ssflname;
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        LogHelper.Debug(ex.ToString());
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Reached when the plug-in returned no rows.
                            LogHelper.Debug("税务编码小于0");
                        }
                    }
                }
                else
                {
                    LogHelper.Debug("插件不存在！" + sFileName);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                dt = null;
            }

            return dt;
        }

        /// <summary>
        /// 检查蓝红是否可以合并
        /// </summary>
        /// <param name="dtInvEntry"></param>
        /// <param name="cInvParams"></param>
        /// <returns></returns>
        private bool CheckBlueRedMergerRule(DataTable dtInvEntry, Kingdee.K3.FinARAP.Invoice.Models.cInvDataParams cInvParams)
        {
            // b only changes in the catch; the explicit returns above it decide the other
            // outcomes.
            bool b = true;

            try
            {
                // FROB separates blue rows (1) from red rows (-1) in the entry table; rows with
                // any other value are in neither list.
                var drBlueLst = dtInvEntry.Select("FROB = 1").ToList();
                var drRedLst = dtInvEntry.Select("FROB = -1").ToList();
                // An all-blue selection skips every merge rule.
                if (drRedLst.Count == 0) //没有红字信息，则不需判断红蓝合开规则
                    return true;

                // Red and blue rows can only be invoiced together when flag 16 (merge across rows)
                // is on.
                if ((cInvParams.MergeType & 16) != 16)
                {
                    // Shown when red rows exist without merge flag 16, because red rows cannot
                    // offset blue ones unless rows are merged.
                    CCommonHelper.ShowMessage("只有开启合并的情况下，才能红蓝合并开票！");
                    return false;
                }

                // Each red row counts as matched once, however many blue rows it matches. Prices
                // are compared after formatting with N2, so they must agree to 2 decimals.
                var drMatchedRedLst = (from drRed in drRedLst
                                    from drBlue in drBlueLst
                                    select new
                                    {
                                        // Every red row is paired with every blue row, so the work
                                        // grows with the red count times the blue count.
                                        drRed,
                                        drBlue
                                    }).Where(t => t.drBlue["FMaterialID"].ToString() == t.drRed["FMaterialID"].ToString()
                                        && t.drBlue["FSpecModelName"].ToString() == t.drRed["FSpecModelName"].ToString()
                                        && t.drBlue["FUnitID"].ToString() == t.drRed["FUnitID"].ToString()
                                        && String.Format("{0:N2}",double.Parse(t.drBlue["FAuxPrice"].ToString())) == String.Format("{0:N2}",double.Parse(t.drRed["FAuxPrice"].ToString()))
                                        && t.drBlue["FTaxRate"].ToString() == t.drRed["FTaxRate"].ToString())
                                    .Select(t => t.drRed).Distinct().ToList();

                // Example: 3 red rows of which 2 find a blue partner gives 3 > 2, and the merge is
                // refused.
                if (drRedLst.Count() > drMatchedRedLst.Count())
                {
                    CCommonHelper.ShowMessage("红字发票拥有与蓝字发票不匹配的分录信息，无法合并开票！");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // A price that does not parse or a missing column ends here and refuses the merge
                // without a message to the user.
                b = false;
            }

            return b;
        }

        /// <summary>
        /// 检查红蓝合并开票是否存在小于0的
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool CheckBlueRedMergeredRule(DataTable dt,float fSplitMaxAmt)
        {
            bool b = true;

            try
            {
                // Copies every row into a list so Exists and Sum can be used.
                var drLst = dt.Select("1 = 1").ToList();

                // The merged rows are logged before they are judged.
                LogHelper.LogDataRowList(drLst, dt);

                // Any negative merged quantity or net amount means red exceeded blue. The amount
                // check is guarded by FQty being non-empty, not FAmount.
                if (drLst.Exists(r => !string.IsNullOrEmpty(r["FQty"].ToString()) && Convert.ToDouble(r["FQty"]) < 0))
                {
                    CCommonHelper.ShowMessage("合并后存在分录的数量小于0，不能进行红蓝合开！");
                    return false;
                }

                if (drLst.Exists(r => !string.IsNullOrEmpty(r["FQty"].ToString()) && Convert.ToDouble(r["FAmount"]) < 0))
                {
                    CCommonHelper.ShowMessage("合并后存在分录的不含税金额小于0，不能进行红蓝合开！");
                    return false;
                }

                LogHelper.Info("拆分限额:" + fSplitMaxAmt);
                // A limit of 0 means no limit. The tax-inclusive total of the merged lines must
                // fit on one invoice.
                if (fSplitMaxAmt != 0)
                {
                    // Example: merged lines of 600 and 500 against a limit of 1000 sum to 1100 and
                    // are refused, and 400 plus 500 passes.
                    if (drLst.Sum(r => double.Parse(r["FAmountIncludeTax"].ToString()))>fSplitMaxAmt)
                    {
                        CCommonHelper.ShowMessage("合并后价税合计金额大于拆分限制，不能进行红蓝合开！");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // A value that does not parse refuses the merge without a message to the user.
                b = false;
            }

            return b;
        }

        /// <summary>
        /// 检查蓝红是否需要合并操作
        /// </summary>
        /// <param name="dtInvEntry"></param>
        /// <returns></returns>
        public static bool CheckBlueRedMerger(DataTable dtInvEntry)
        {
            var drBlueLst = dtInvEntry.Select("FROB = 1").ToList();
            var drRedLst = dtInvEntry.Select("FROB = -1").ToList();
            // True only when both colours appear; all-blue or all-red tables need no merge.
            if (drBlueLst.Count > 0 && drRedLst.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 展示红字发票开票窗体
        /// </summary>
        public void showRedInvoiceForm(Kingdee.K3.FinARAP.Invoice.Models.cInvFinanceParams cInvParams)
        {
            try
            {
                // Whole-invoice reversal starts from the stored finance invoice identified by
                // cInvParams.FInterID.
                LogHelper.Info("OperBusiness->showRedInvoiceForm() 展示红字发票开票窗体_开始。");
                // Loads the head and two entry tables of the finance invoice; all three must be
                // present before any check runs.
                DataTable dtInvHead = DataOperator.GetFinInvoiceHeadData(cInvParams.FInterID);
                DataTable dtInvEntry1 = DataOperator.GetFinInvoiceEntry1Data(cInvParams.FInterID);
                DataTable dtInvEntry2 = DataOperator.GetFinInvoiceEntry2Data(cInvParams.FInterID);

                if (dtInvHead == null || dtInvEntry1 == null || dtInvEntry2 == null)
                {
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("未能获取到开票明细信息！", "EBO"));
                    return;
                }

                // Voided invoices (status 2) cannot be reversed.
                if (dtInvHead.Rows[0]["FInvoiceStatus"].ToString() == "2")
                {
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("已作废的发票，不可以红冲！", "EBO"));
                    return;
                }

                DateTime dateNow = DateTime.Now;
                // FDate of the stored head is the blue invoice date used by the month test.
                DateTime blueDate = Convert.ToDateTime(dtInvHead.Rows[0]["FDate"].ToString());
                // A paper invoice in its own month must be voided, not reversed. The check only
                // works within a calendar year: a later month in an earlier year passes because
                // the year test fails.
                if (dtInvHead.Rows[0]["FInvoiceType"].ToString() == "纸质发票")
                {
                    // Example: a paper invoice dated March, reversed in April of the same year,
                    // passes; the same month stops here.
                    if (dateNow.Year <= blueDate.Year)
                    {
                        if (blueDate.Month >= dateNow.Month)
                        {
                            CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("只能跨月红冲，该蓝字发票未跨月请进行作废！", "EBO"));
                            return;

                        }
                    }
                }

                // Stored detail in FJson is required before a reversal can be prepared here.
                if (string.IsNullOrEmpty(dtInvHead.Rows[0]["FJson"].ToString()))
                {
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("未能获取红字发票明细，请到金税系统进行红冲！", "EBO"));
                    return;
                }

                // 1000002 is the special VAT invoice class, which this path rejects.
                if (dtInvHead.Rows[0]["FBillType"].ToString() == "1000002")
                {
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("暂不支持专用发票红冲！", "EBO"));
                    return;
                }

                // FROB 1 here blocks reversal from an existing red invoice. The message names it
                // that way even though the same value marks blue in the entry tables.
                if (dtInvHead.Rows[0]["FROB"].ToString() == "1")
                {
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("不可以以红字发票开红冲，请到对应的蓝字发票开红冲！", "EBO"));
                    return;
                }

                // "1" marks a blue invoice already reversed, so each blue invoice can be reversed
                // only once through this path.
                if (dtInvHead.Rows[0]["FIsMakeRed"].ToString() == "1")
                {
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("该蓝字发票已经红冲过，无法继续红冲！", "EBO"));
                    return;
                }

                // Paper reversals need the device initialised; electronic ones go straight to the
                // form.
                if (dtInvHead.Rows[0]["FInvoiceType"].ToString() == "纸质发票")
                {
                    TaxDiskOperator td = InstanceManager.getOperInstance();
                    //errcode 0为初始化成功，1011为已初始化 其他情况为初始化失败
                    if (!ConstInfo.FTaxDisk)
                    {
                        // Unlike the blue path, an empty title string is passed to initialisation.
                        Model_Error ret = (Model_Error)td.taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_INIT, "");

                        if (ret.errcode == "0" || ret.errcode == "1011")
                        {
                            ConstInfo.FTaxDisk = true;
                        }
                        else
                        {
                            CCommonHelper.ShowMessage(ret.description);
                            return;
                        }
                    }
                }

                //赋值数据到开票窗体
                frmInvoice frmInvice = new frmInvoice();
                // The head and the first entry table are passed to the form, together with
                // cInvParams.
                frmInvice.SetWholeRedBillData(dtInvHead, dtInvEntry1, cInvParams);
                // SetEmailVis is called only when the invoice type is not paper.
                if (dtInvHead.Rows[0]["FInvoiceType"].ToString() != "纸质发票")
                {
                    frmInvice.SetEmailVis();
                }
                // The info number is empty because this path has no red info request; the
                // request-based paths pass FInfoNo.
                frmInvice.initRedBillForm(dtInvHead.Rows[0]["FBillNo"].ToString(), dtInvHead.Rows[0]["FJSBillNo"].ToString(), "");
                // Modal; the reversal itself happens inside the form.
                frmInvice.ShowDialog();

            }
            catch (Exception ex)
            {
                CCommonHelper.ShowMessage(ex.ToString());
                LogHelper.Error("OperBusiness->showRedInvoiceForm() 异常：" + ex);
            }
        }
      
        public void showAppInfoRedInvoiceForm(Kingdee.K3.FinARAP.Invoice.Models.cInvFinanceParams cInvParams)
        {
            try
            {
                // Opens the reversal form from a saved red info request, read as one ICReadInfo
                // row whose FID is cInvParams.FInterID.
                LogHelper.Info("OperBusiness->showAppInfoRedInvoiceForm() 展示红字申请表，红冲窗口。");
                // The ID is filtered to digits, commas and minus signs before being placed into
                // SQL.
                DataTable dtRedInfo = DataOperator.getDataTable("SELECT * FROM ICReadInfo WHERE FID = " + SafeSqlIdList(Convert.ToString(cInvParams.FInterID)));
                if (dtRedInfo != null && dtRedInfo.Rows.Count > 0)
                {
                    // Request-based reversal initialises the device for every invoice type, unlike
                    // the whole-invoice path, which does so only for paper.
                    TaxDiskOperator td = InstanceManager.getOperInstance();
                    //errcode 0为初始化成功，1011为已初始化 其他情况为初始化失败
                    if (!ConstInfo.FTaxDisk)
                    {
                        Model_Error ret = (Model_Error)td.taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_INIT, "");
                        if (ret.errcode == "0" || ret.errcode == "1011")
                        {
                            ConstInfo.FTaxDisk = true;
                        }
                        else
                        {
                            CCommonHelper.ShowMessage(ret.description);
                            return;
                        }
                    }
                    // FAppSource 1 means the request was built from an invoice in this system.
                    // Anything else is entered by hand and keyed by code and number only.
                    if (dtRedInfo.Rows[0]["FAppSource"].ToString() == "1")
                    {
                        // The request is tied to an invoice in this system, so the form is filled
                        // from that invoice's head and the request's lines.
                        BindSystemInfoApp(cInvParams, dtRedInfo);
                    }
                    else
                    {
                        // No invoice in this system backs the request, so the form is filled from
                        // the request alone.
                        BindExtraInfoApp(cInvParams, dtRedInfo);
                    }
                }
                else
                {
                    LogHelper.Info("未取到红字信息表数据!");
                    // An empty or null result from ICReadInfo stops here with a message.
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("未能获取到红字信息申请表数据！", "EBO"));
                }
            }
            catch (Exception ex)
            {
                CCommonHelper.ShowMessage(ex.ToString());
                LogHelper.Error("OperBusiness->showRedInvoiceForm() 异常：" + ex);
            }
        }

        /// <summary>
        /// The head comes from the finance invoice linked to the request, and the entries are the
        /// request's own lines.
        /// </summary>
        private void BindSystemInfoApp(Kingdee.K3.FinARAP.Invoice.Models.cInvFinanceParams cInvParams, DataTable dtRedInfo)
        {
            try
            {
                // GetFinIdFromRedInfo maps the request id to the finance invoice id before the
                // head is loaded.
                DataTable dtInvHead = DataOperator.GetFinInvoiceHeadData(DataOperator.GetFinIdFromRedInfo(cInvParams.FInterID));
                DataTable dtInvEntry1 = DataOperator.GetRedInfoEntryData(cInvParams.FInterID);

                if (dtInvHead == null || dtInvEntry1 == null)
                {
                    CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("未能获取到红字信息申请表数据！", "EBO"));
                    return;
                }
                frmInvoice frmInvice = new frmInvoice();
                frmInvice.SetAppInfoRedBillData(dtInvHead, dtInvEntry1, cInvParams);
                // The code and number shown come from the linked invoice head; the info number
                // comes from the request.
                frmInvice.initRedBillForm(dtInvHead.Rows[0]["FBillNo"].ToString(), dtInvHead.Rows[0]["FJSBillNo"].ToString(), dtRedInfo.Rows[0]["FInfoNo"].ToString());
                frmInvice.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors are only logged; nothing is shown to the user from this method.
                LogHelper.Error(ex);
            }
        }
        private void BindExtraInfoApp(Kingdee.K3.FinARAP.Invoice.Models.cInvFinanceParams cInvParams, DataTable dtRedInfo)
        {
            try
            {
                // The form is created and seeded with the parameters before the request's code and
                // numbers are set on it.
                frmInvoice frmInvice = new frmInvoice();
                frmInvice.SetExtraAppInfoRedBillData(cInvParams);
                string sInvCode = dtRedInfo.Rows[0]["FInvoiceCode"].ToString();
                string sInvNo = dtRedInfo.Rows[0]["FInvoiceNo"].ToString();
                string sInfoNo = dtRedInfo.Rows[0]["FInfoNo"].ToString();
                frmInvice.initRedBillForm(sInvCode, sInvNo, sInfoNo);
                // The request lines are read by the same FID as the request head.
                DataTable dtInvEntry1 = DataOperator.getDataTable("SELECT * FROM ICReadInfoEntry WHERE FID = " + SafeSqlIdList(Convert.ToString(cInvParams.FInterID)));

                // Seller data is loaded up front, though only the discount branch below passes it
                // to the form.
                DataTable dtSalesPartyInfo = GetSalesPartyInfo();
                // A request whose invoice code and number equal the configured empty placeholders,
                // but that has an info number, is treated as a discount-type request.
                if (!string.IsNullOrEmpty(sInfoNo) && sInvCode == ConstInfo.AppInfoEmptyInvCode && sInvNo == ConstInfo.AppInfoEmptyInvNo)
                {
                    frmInvice.SetAppInfoDiscountData(dtRedInfo, dtInvEntry1, dtSalesPartyInfo);
                }
                // Shown whether or not the discount branch ran.
                frmInvice.ShowDialog();
                // Runs after the modal dialog closes.
                frmInvice.AddTaxShortToList();
            }
            catch (Exception ex)
            {
                // Errors are only logged; the caller sees no message.
                LogHelper.Error(ex);
            }

        }

        /// <summary>
        /// 客户发票税票检测
        /// </summary>
        /// <param name="dtInvHead"></param>
        /// <returns></returns>
        private bool CheckIsHaveSameCustName(DataTable dtInvHead, ref string strCustID)
        {
            string sFCustID = "";
            string sFItemClassID = "";
            string strNameFirst = "";
            string strNameOther = "";
            // Invoice titles maintained in t_ItemMap override the customer name when comparing.
            // Every selected bill must resolve to the same title as the first.
            DataTable dtItemMap = DataOperator.getDataTable("select * from t_ItemMap where FTable = 'Client'");
            // Stays null for every row when t_ItemMap has no Client rows, so the plain customer
            // name is used throughout.
            DataRow[] drs = null;
            for (int i = 0; i < dtInvHead.Rows.Count; i++)
            {
                // FCustID and FItemClassID are read from each head row in turn.
                sFCustID = dtInvHead.Rows[i]["FCustID"].ToString();
                sFItemClassID = dtInvHead.Rows[i]["FItemClassID"].ToString();
                if (dtItemMap.Rows.Count > 0)
                {
                    // The IDs are concatenated into a Select filter, so a non-numeric customer or
                    // class ID makes Select throw.
                    drs = dtItemMap.Select("FItemID = " + sFCustID + " and FItemClassID = " + sFItemClassID, "FItemID");
                }
                // The first row sets the title that every later row must match.
                if (i == 0)
                {
                    //带出发票抬头（如果有维护）取发票抬头
                    if (drs != null)
                    {
                        // A map row with an empty FXMLData falls back to the customer name.
                        if (drs.Length !=0)
                            strNameFirst = String.IsNullOrEmpty(drs[0]["FXMLData"].ToString())? dtInvHead.Rows[i]["FCustName"].ToString() : drs[0]["FXMLData"].ToString();
                        else
                            strNameFirst = dtInvHead.Rows[i]["FCustName"].ToString();
                    }
                    else
                        strNameFirst = dtInvHead.Rows[i]["FCustName"].ToString();
                }
                else
                {
                    //带出发票抬头（如果有维护）取发票抬头
                    if (drs != null)
                    {
                        if (drs.Length != 0)
                            strNameOther = String.IsNullOrEmpty(drs[0]["FXMLData"].ToString()) ? dtInvHead.Rows[i]["FCustName"].ToString() : drs[0]["FXMLData"].ToString();
                        else
                            strNameOther = dtInvHead.Rows[i]["FCustName"].ToString();
                    }
                    else
                        strNameOther = dtInvHead.Rows[i]["FCustName"].ToString();

                    // The comparison is exact text, without trimming, so differences in spacing or
                    // case also stop the merge.
                    if (strNameFirst != strNameOther)
                    {
                        CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("合并开票单据的客户必须一致！", "EBO"));
                        return false;
                    }
                }

                // Two different customer IDs that resolve to the same title both pass, and only
                // the later one is kept.
                strCustID = dtInvHead.Rows[i]["FCustID"].ToString();
            }

            // An empty head table returns true and leaves strCustID unchanged.
            return true;
        }

        /// <summary>
        /// 检测可开票单据是否允许开票
        /// </summary>
        /// <param name="dtInvEntry"></param>
        /// <returns></returns>
        private bool CheckIsAllowOpenInvoice(DataTable dtInvEntry)
        {
            // Null and empty are told apart so the user sees why nothing can be invoiced.
            if (dtInvEntry == null)
            {
                CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("未能获取到开票明细信息！", "EBO"));
                return false;
            }

            if (dtInvEntry.Rows.Count == 0)
            {
                CCommonHelper.ShowMessage(Kingdee.K3.COMMON.Utils.MultiLanguage.LoadKDString("所选单据的可开票金额为0！", "EBO"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取开票单据的发票头信息
        /// </summary>
        /// <param name="dtInvHead"></param>
        /// <returns></returns>
        public static DataTable GetInvHeaderInfo(Kingdee.K3.FinARAP.Invoice.Models.cInvDataParams cInvParams, DataTable dtInvHead)
        {
            // Always a one-row table; the column names are the ones the form reads for the header.
            DataTable dtNew = new DataTable();
            dtNew.Columns.Add("InvTypeName", Type.GetType("System.String"));
            dtNew.Columns.Add("InviceDate", Type.GetType("System.String"));
            dtNew.Columns.Add("InvoiceCode", Type.GetType("System.String"));
            dtNew.Columns.Add("InvoiceNo", Type.GetType("System.String"));
            dtNew.Columns.Add("DrawerName", Type.GetType("System.String"));
            dtNew.Columns.Add("ReviewerName", Type.GetType("System.String"));
            dtNew.Columns.Add("PayeeName", Type.GetType("System.String"));
            dtNew.Columns.Add("CurrUserName", Type.GetType("System.String"));
            dtNew.Columns.Add("FBillNo", Type.GetType("System.String"));
            dtNew.Columns.Add("BillRowsCount", Type.GetType("System.Int32"));
            dtNew.Columns.Add("Remark", Type.GetType("System.String"));

            DataRow dr = dtNew.NewRow();

            string strFBillNo = "";
            string  sFInvoiceCode = "", sFInvoiceNo = "";
            string strReviewerName = "";
            // The type name comes from the class id through MatchMsg, not from the head rows.
            dr["InvTypeName"] = Models.MatchMsg.getInvoiceTypeName(cInvParams.FClassTypeID.ToString());
            // Today's date, not the date of any bill.
            dr["InviceDate"] = System.DateTime.Now.ToString("yyyy年MM月dd日");

            //电子发票没有提交申请，只能直接由发票开具方生成电子发票，因此没有发票代码，发票编码。
            //只有当纸质发票的时候才去拿取发票的发票代码，发票编码
            if (cInvParams.InvoiceType == "1")
            {
                //增加开票单据：专用发票，普通发票的发票号码获取
                if (getTaxInvoiceInfo(cInvParams.FClassTypeID.ToString(), out sFInvoiceCode, out sFInvoiceNo))
                {
                    dr["InvoiceCode"] = sFInvoiceCode;
                    dr["InvoiceNo"] = sFInvoiceNo;
                }
            }

            // Only the first bill's approver is used for the user-name lookup.
            Dictionary<string, string> userNames = Models.DataOperator.linkUserName(cInvParams.FCurUserID.ToString(), dtInvHead.Rows[0]["FCheckerID"].ToString());

            // Example: bills A and B give "A，B", joined with a full-width comma.
            foreach (DataRow dr1 in dtInvHead.Rows)
            {
                if (strFBillNo.Trim().Length == 0)
                    strFBillNo = dr1["FBillNo"].ToString();
                else
                    strFBillNo = strFBillNo + "，" + dr1["FBillNo"].ToString();

                // Only the first non-blank approver display name is kept.
                if (strReviewerName.Trim().Length == 0)
                    strReviewerName = strReviewerName == "" ? dr1["FCheckerID_DSPName"].ToString() : strReviewerName;
            }

            // Always overwrites the values set in the paper branch. Electronic invoices, and paper
            // invoices whose lookup fails, get empty strings here.
            dr["InvoiceCode"] = sFInvoiceCode;
            dr["InvoiceNo"] = sFInvoiceNo;
            // Indexing the dictionary throws if linkUserName omits one of these keys; the null
            // checks do not prevent that.
            dr["DrawerName"] = (userNames["DrawerName"] != null && userNames["DrawerName"].ToString() != "" ? userNames["DrawerName"].ToString() : userNames["FUserName"].ToString());
            // Falls back to the first non-blank approver display name from the head rows when the
            // lookup gives none.
            dr["ReviewerName"] = userNames["ReviewerName"] != null && userNames["ReviewerName"].ToString() != "" ? userNames["ReviewerName"].ToString() : strReviewerName;
            dr["PayeeName"] = userNames["PayeeName"] != null ? userNames["PayeeName"].ToString() : "";
            // CurrUserName is also the fallback for DrawerName on the line above.
            dr["CurrUserName"] = userNames["FUserName"] != null ? userNames["FUserName"].ToString() : "";

            dr["FBillNo"] = strFBillNo;
            dr["BillRowsCount"] = dtInvHead != null && dtInvHead.Rows.Count > 0 ? dtInvHead.Rows.Count : 0;
            // Only the first bill's FCompactNo becomes the remark.
            dr["Remark"] = dtInvHead != null && dtInvHead.Rows.Count > 0 ? dtInvHead.Rows[0]["FCompactNo"].ToString() : "";//发票备注信息，合同号

            dtNew.Rows.Add(dr);
            return dtNew;
        }

        /// <summary>
        /// 获取开票方信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSalesPartyInfo()
        {
            // One-row seller table built from the company key-value rows.
            DataTable dtNew = new DataTable();
            dtNew.Columns.Add("EnterName", Type.GetType("System.String"));
            dtNew.Columns.Add("EnterAddr", Type.GetType("System.String"));
            dtNew.Columns.Add("EnterBank", Type.GetType("System.String"));
            dtNew.Columns.Add("EnterTel", Type.GetType("System.String"));
            dtNew.Columns.Add("TaxpayerCode", Type.GetType("System.String"));
            dtNew.Columns.Add("CloudUserName", Type.GetType("System.String"));
            dtNew.Columns.Add("CloudPassword", Type.GetType("System.String"));

            DataRow dr = dtNew.NewRow();
            // userId decides which per-user keys below apply to this session.
            string userId = K3DataHelper.GetK3UserId();
            // Each row is one key and its value; row order matters only among company-wide keys.
            DataTable dtEnterpriseInfo = DataOperator.getEnterpriseInfo();
            foreach (DataRow dr1 in dtEnterpriseInfo.Rows)
            {
                // Company-wide keys fill a field only if it is still empty. Per-user keys suffixed
                // with "_"+userId always overwrite, so the user's value wins regardless of row
                // order.
                switch (dr1["FKey"].ToString())
                {
                    case "qymc":
                        // A column not yet set holds DBNull, whose ToString is empty, so this test
                        // means not yet filled.
                        if (string.IsNullOrEmpty(dr["EnterName"].ToString()))
                            dr["EnterName"] = dr1["FValue"].ToString();
                        break;
                    case "qyszdz":
                        if (string.IsNullOrEmpty(dr["EnterAddr"].ToString()))
                            dr["EnterAddr"] = dr1["FValue"].ToString();
                        break;
                    // Pairing as fixed by this switch: yyzzh fills EnterTel.
                    case "yyzzh":
                        if (string.IsNullOrEmpty(dr["EnterTel"].ToString()))
                            dr["EnterTel"] = dr1["FValue"].ToString();
                        break;
                    // Pairing as fixed by this switch: zcdhhm fills EnterBank.
                    case "zcdhhm":
                        if (string.IsNullOrEmpty(dr["EnterBank"].ToString()))
                            dr["EnterBank"] = dr1["FValue"].ToString();
                        break;
                    case "swdjhm":
                        if (string.IsNullOrEmpty(dr["TaxpayerCode"].ToString()))
                            dr["TaxpayerCode"] = dr1["FValue"].ToString();
                        break;
                    case ("PUserName"):
                        if (string.IsNullOrEmpty(dr["CloudUserName"].ToString()))
                            dr["CloudUserName"] = dr1["FValue"].ToString();
                        break;
                    case ("PPwd"):
                        if (string.IsNullOrEmpty(dr["CloudPassword"].ToString()))
                            dr["CloudPassword"] = dr1["FValue"].ToString();
                        break;
                    // Only keys ending in the current user's id match here; other users' keys and
                    // unknown keys fall through without effect.
                    default:
                        if (dr1["FKey"].ToString() == "qymc_" + userId)
                        {
                            dr["EnterName"] = dr1["FValue"].ToString();
                        }
                        else if (dr1["FKey"].ToString() == "qyszdz_" + userId)
                        {
                            dr["EnterAddr"] = dr1["FValue"].ToString();
                        }
                        else if (dr1["FKey"].ToString() == "yyzzh_" + userId)
                        {
                            dr["EnterTel"] = dr1["FValue"].ToString();
                        }
                        else if (dr1["FKey"].ToString() == "zcdhhm_" + userId)
                        {
                            dr["EnterBank"] = dr1["FValue"].ToString();
                        }
                        else if (dr1["FKey"].ToString() == "swdjhm_" + userId)
                        {
                            dr["TaxpayerCode"] = dr1["FValue"].ToString();
                        }
                        else if (dr1["FKey"].ToString() == "PUserName_" + userId)
                        {
                            dr["CloudUserName"] = dr1["FValue"].ToString();
                        }
                        else if (dr1["FKey"].ToString() == "PPwd_" + userId)
                        {
                            dr["CloudPassword"] = dr1["FValue"].ToString();
                        }
                        break;
                }
            }

            // Always exactly one row, even when no key matched; unmatched columns stay DBNull.
            dtNew.Rows.Add(dr);
            return dtNew;
        }

        /// <summary>
        /// 获取开票买方公司信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetBuyerPartyInfo(DataTable dtInvHead)
        {
            // Buyer table that can hold several rows, one per distinct customer or map entry.
            DataTable dtNew = new DataTable();
            dtNew.Columns.Add("FCompName", Type.GetType("System.String"));
            dtNew.Columns.Add("FCompAddrTel", Type.GetType("System.String"));
            dtNew.Columns.Add("FBankAccount", Type.GetType("System.String"));
            dtNew.Columns.Add("FTaxpayerCode", Type.GetType("System.String"));
            dtNew.Columns.Add("FContentPhone", Type.GetType("System.String"));
            dtNew.Columns.Add("FContentOpenID", Type.GetType("System.String"));
            dtNew.Columns.Add("FEmailAddress", Type.GetType("System.String"));
            dtNew.Columns.Add("FCustID", Type.GetType("System.String"));

            DataRow dr = null;
            DataTable dtCust = new DataTable();
            // One MatchData instance is reused for every linkCustInfo call, which fills it in
            // place.
            MatchData cData = new MatchData();

            // E-commerce customers take buyer data from the sales order. The normal customer
            // lookup is skipped only if a row was added.
            if (GetECommerceBuyerInfo(dtInvHead, ref dtNew))
            {
                if (dtNew.Rows.Count > 0)
                    return dtNew;
            }

            // These remember the last customer and item class looked up, so that consecutive
            // repeats are skipped.
            string strCustID = "";
            string strItemClassID = "";
            foreach (DataRow drSrc in dtInvHead.Rows)
            {
                // Consecutive bills for the same customer are looked up once. Rows from the
                // customer map table take precedence over linkCustInfo.
                if (strCustID != drSrc["FCustID"].ToString().Trim())
                {
                    // A customer can have several map rows, and each named one becomes its own
                    // buyer row.
                    dtCust = DataOperator.getCustInfoMap(drSrc["FCustID"].ToString());
                    if (dtCust != null && dtCust.Rows.Count > 0)
                    {
                        foreach (DataRow dr1 in dtCust.Rows)
                        {
                            dr = dtNew.NewRow();
                            dr["FCompName"] = dr1["FInvCustName"].ToString();
                            dr["FTaxpayerCode"] = dr1["FTaxpayerCode"].ToString();
                            dr["FCompAddrTel"] = dr1["FCompAddrPhone"].ToString();
                            dr["FBankAccount"] = dr1["FBankAndAccount"].ToString();
                            dr["FContentOpenID"] = "";
                            dr["FContentPhone"] = dr1["FContactNum"].ToString();
                            dr["FEmailAddress"] = dr1["FEmail"].ToString();
                            // FCustID ties each buyer row back to its bill's customer.
                            dr["FCustID"] = drSrc["FCustID"].ToString().Trim();

                            // Buyers with no name are dropped, so the result can be empty.
                            if (dr["FCompName"].ToString().Trim().Length > 0)
                            {
                                //如果购买方原是空的 就不插入了
                                dtNew.Rows.Add(dr);
                            }
                        }
                        // Remembered only when the map returned rows, so an unmapped customer
                        // falls through to linkCustInfo below.
                        strCustID = drSrc["FCustID"].ToString().Trim();
                        strItemClassID = drSrc["FItemClassID"].ToString().Trim();
                        // Skips the linkCustInfo path for this bill.
                        continue;
                    }
                }

                // Reached when the map gave nothing, or when the customer repeats but the item
                // class changed.
                if (strCustID != drSrc["FCustID"].ToString().Trim() || strItemClassID != drSrc["FItemClassID"].ToString().Trim())
                {
                    strCustID = drSrc["FCustID"].ToString().Trim();
                    strItemClassID = drSrc["FItemClassID"].ToString().Trim();

                    // linkCustInfo fills cData with the customer's data by customer and item
                    // class.
                    DataOperator.linkCustInfo(drSrc["FCustID"].ToString(), drSrc["FItemClassID"].ToString(), cData);

                    dr = dtNew.NewRow();
                    dr["FCompName"] = cData.CustName;
                    dr["FTaxpayerCode"] = cData.TaxNum;
                    // Example: address "Road 1" and phone "123" give "Road 1 123"; an empty
                    // address gives just the phone.
                    dr["FCompAddrTel"] = cData.CustAddress + (cData.CustAddress.Trim().Length > 0 ? " " : "") + cData.Phone;
                    dr["FBankAccount"] = cData.CustBank + (cData.CustBank.Trim().Length > 0 ? " " : "") + cData.CustAccount;
                    // A selected phone wins over the mobile number when both exist.
                    dr["FContentPhone"] = string.IsNullOrEmpty(cData.SelPhone) ? cData.MobilePhone : cData.SelPhone;
                    dr["FContentOpenID"] = cData.OpenID;
                    dr["FEmailAddress"] = cData.EmailAddress;
                    dr["FCustID"] = strCustID;

                    if (dr["FCompName"].ToString().Trim().Length > 0)
                    {
                        //如果购买方原是空的 就不插入了
                        dtNew.Rows.Add(dr);
                    }
                }
            }

            // May be empty when every buyer lacked a name.
            return dtNew;
        }

        /// <summary>
        /// 获取被拦截单位的ECommerce的购买方信息
        /// </summary>
        /// <param name="dtInvHead"></param>
        /// <returns></returns>
        private static bool GetECommerceBuyerInfo(DataTable dtInvHead, ref DataTable dt)
        {
            // Returns true only when an e-commerce buyer row was added to dt.
            bool b = false;
            try
            {             
                // Only the first bill decides the e-commerce check.
                string sFCustID = dtInvHead.Rows[0]["FCustID"].ToString();
                // FSaleID selects the sales order whose buyer data is used.
                string sFSaleID = dtInvHead.Rows[0]["FSaleID"].ToString();


                if (DataOperator.GetECommerceClient().Contains(sFCustID))
                {
                    // Buyer data is read from the sales order rather than from the customer file.
                    Dictionary<string, string> dicECommerceInfo = DataOperator.GetECommerceSaleBuyerInfo(sFSaleID);
                    // An empty dictionary leaves dt unchanged and returns false; a missing key
                    // throws and is caught as false.
                    if (dicECommerceInfo.Count > 0)
                    {
                        // FCustID is not set on this row, unlike rows from the normal customer
                        // lookup.
                        DataRow dr = dt.NewRow();
                        dr["FCompName"] = dicECommerceInfo["FCompName"];
                        dr["FTaxpayerCode"] = dicECommerceInfo["FTaxpayerCode"];
                        dr["FCompAddrTel"] = "";
                        dr["FBankAccount"] = "";
                        dr["FContentPhone"] = dicECommerceInfo["FContentPhone"];
                        dr["FContentOpenID"] = "";
                        dr["FEmailAddress"] = dicECommerceInfo["FEmailAddress"];

                        dt.Rows.Add(dr);
                        b = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                b = false;
            }

            return b;
        }

        /// <summary>
        /// 获取DataTable使用插件拆分物料明细
        /// </summary>
        /// <param name="dtInvEntry"></param>
        /// <returns></returns>
        public static DataTable GetInvEntryInfo(Kingdee.K3.FinARAP.Invoice.Models.cInvDataParams cInvParams, DataTable dtInvEntry, ref int iTotalInvSheets)
        {
            // A split plug-in, if present and returning rows, replaces all built-in splitting and
            // the column preparation below. Its table must already carry every column the form
            // expects.
            DataTable dtPlugInRet = GetPlugInSplitInvEntryInfo(JsonConvert.SerializeObject(cInvParams), dtInvEntry,ref iTotalInvSheets);
            // Rows from the plug-in are returned as they are, along with whatever sheet count it
            // set.
            if (dtPlugInRet != null && dtPlugInRet.Rows.Count > 0)
            {
                return dtPlugInRet;
            }
            // Replaced by a clone or a copy on every path below.
            DataTable dtNew = new DataTable();
            // The sheet count is reset only on the built-in path. Both split routines increment it
            // from 1.
            iTotalInvSheets = 1;
            string sErrRet = "";

            try
            {
                //公式：分录开票金额>上限金额 拆成两行，超过则拆成N行
                //拆分方式：滚动拆分、平均拆分
                if (cInvParams.SplitMaxAmount > 0)//有设置拆分金额上限
                {
                    // SplitType is a bit set: 2 selects rolling split, 4 selects average split,
                    // and 1 allows whole-quantity splitting. Rolling wins if both 2 and 4 are set.
                    if ((cInvParams.SplitType & cInvDataModel.INV_SPLITTYPE_ROLLING) == cInvDataModel.INV_SPLITTYPE_ROLLING)
                    {
                        //滚动拆分   
                        LogHelper.Info("滚动拆分");
                        // Clone copies only the schema; the split routine adds the rows it keeps.
                        dtNew = dtInvEntry.Clone();
                        sErrRet = GetInvEntryByRollingSplit(cInvParams, dtInvEntry, ref dtNew, ref iTotalInvSheets);
                        if (sErrRet.Trim().Length > 0)
                        {
                            CCommonHelper.ShowMessage(sErrRet);
                            return null;
                        }
                    }
                    else if ((cInvParams.SplitType & cInvDataModel.INV_SPLITTYPE_AVERAGE) == cInvDataModel.INV_SPLITTYPE_AVERAGE)
                    {
                        //平均拆分
                        LogHelper.Info("平均拆分");
                        dtNew = dtInvEntry.Clone();
                        // The table is passed by ref because the average split can swap in a whole
                        // copy when no split is needed.
                        sErrRet = GetInvEntryByAverageSplit(cInvParams, dtInvEntry, ref dtNew, ref iTotalInvSheets);
                        if (sErrRet.Trim().Length > 0)
                        {
                            CCommonHelper.ShowMessage(sErrRet);
                            return null;
                        }
                    }
                    else
                    {
                        LogHelper.Info("拆分异常");
                        // A limit is set but no known split bit is on, so rows pass through
                        // unsplit.
                        dtNew = dtInvEntry.Copy();
                    }
                }
                else
                {
                    LogHelper.Info("不需要进行拆分");
                    // No limit set, so all rows are copied with their values.
                    dtNew = dtInvEntry.Copy();
                }

                dtNew.BeginInit();
                // FRowId is later filled with the row's index as text; merging without flag 16
                // compares it so each row matches only itself.
                dtNew.Columns.Add("FRowId", Type.GetType("System.String"));
                // The new amount columns take the type of their source column when present,
                // otherwise decimal.
                dtNew.Columns.Add("FOPInvStdAmount", dtNew.Columns["FStdAmount"] != null ? dtNew.Columns["FStdAmount"].DataType : typeof(decimal));
                dtNew.Columns.Add("FOPInvStdTaxAmount", dtNew.Columns["FStdTaxAmount"] != null ? dtNew.Columns["FStdTaxAmount"].DataType : typeof(decimal));
                dtNew.Columns.Add("FOPInvStdAmtDiscount", dtNew.Columns["FStdAmtDiscount"] != null ? dtNew.Columns["FStdAmtDiscount"].DataType : typeof(decimal));
                dtNew.Columns.Add("FTaxCodePolicy", Type.GetType("System.String"));
                // Added before the _Edit columns so that FTaxCode_Edit picks up its type.
                dtNew.Columns.Add("FTaxCode", Type.GetType("System.String")); //税收编码

                //用于编辑的__edit字段，防止修改源值
                dtNew.Columns.Add("FMaterialName_Edit", dtNew.Columns["FMaterialName"] != null ? dtNew.Columns["FMaterialName"].DataType : typeof(string));
                dtNew.Columns.Add("FSpecModelName_Edit", dtNew.Columns["FSpecModelName"] != null ? dtNew.Columns["FSpecModelName"].DataType : typeof(string));
                dtNew.Columns.Add("FTaxCode_Edit", dtNew.Columns["FTaxCode"] != null ? dtNew.Columns["FTaxCode"].DataType : typeof(string));
                dtNew.Columns.Add("FUnitName_Edit", dtNew.Columns["FUnitName"] != null ? dtNew.Columns["FUnitName"].DataType : typeof(string));
                dtNew.Columns.Add("FAuxPrice_Edit", dtNew.Columns["FAuxPrice"] != null ? dtNew.Columns["FAuxPrice"].DataType : typeof(decimal));
                dtNew.Columns.Add("FPrice_Edit", dtNew.Columns["FPrice"] != null ? dtNew.Columns["FPrice"].DataType : typeof(decimal));
                dtNew.Columns.Add("FOPInvQty_Edit", dtNew.Columns["FOPInvQty"] != null ? dtNew.Columns["FOPInvQty"].DataType : typeof(decimal));
                dtNew.Columns.Add("FOPInvStdAmount_Edit", dtNew.Columns["FOPInvStdAmount"] != null ? dtNew.Columns["FOPInvStdAmount"].DataType : typeof(decimal));
                dtNew.Columns.Add("FOPInvStdAmountInTax_Edit", dtNew.Columns["FOPInvStdAmountInTax"] != null ? dtNew.Columns["FOPInvStdAmountInTax"].DataType : typeof(decimal));
                dtNew.Columns.Add("FOPInvStdTaxAmount_Edit", dtNew.Columns["FOPInvStdTaxAmount"] != null ? dtNew.Columns["FOPInvStdTaxAmount"].DataType : typeof(decimal));
                dtNew.Columns.Add("FOPInvStdAmtDiscount_Edit", dtNew.Columns["FOPInvStdAmtDiscount"] != null ? dtNew.Columns["FOPInvStdAmtDiscount"].DataType : typeof(decimal));
                dtNew.EndInit();

                // Defaults used when a row's own precision is missing; once changed, they carry
                // over to later rows.
                int iQtyDecimal = 2; //数量小数位数取物料档案数量精度：FQtyDecimal
                int iPriceDecimal = ConstInfo.KPriceDecimal; //单价小数位数取物料档案单价精度：FPriceDecimal
                int iAmountDecimal = 2;

                // Each row is finished inside BeginEdit and EndEdit.
                for (int i = 0; i < dtNew.Rows.Count; i++)
                {
                    dtNew.Rows[i].BeginEdit();
                    // Reads precision from the row itself, which carries the columns of the source
                    // row it was split from.
                    iQtyDecimal = dtNew.Rows[i]["FQtyDecimal"] != null ? int.Parse(dtNew.Rows[i]["FQtyDecimal"].ToString().Trim()) : iQtyDecimal;
                    // A precision of "0" is treated as unset, so the previous row's value or the
                    // system default is kept.
                    iPriceDecimal = dtNew.Rows[i]["FPriceDecimal"].ToString() != "0" ? int.Parse(dtNew.Rows[i]["FPriceDecimal"].ToString().Trim()) : iPriceDecimal;

                    //税控盘使用截取值的方法，因此先截取数量、含税金额的小数位数，再进行其它计算。
                    decimal QtyDecimal = DecimalHelper.CutDecimalWithNZero((decimal)dtNew.Rows[i]["FOPInvQty"], iQtyDecimal);
                    // Both tax-inclusive amounts are cut to 2 places, so the comparison below is
                    // made at the same precision.
                    decimal StdAmountInTaxDecimal = DecimalHelper.CutDecimalWithNZero((decimal)dtNew.Rows[i]["FOPInvStdAmountInTax"], iAmountDecimal);
                    decimal StdAmountIncludeTaxDecimal = DecimalHelper.CutDecimalWithNZero((decimal)dtNew.Rows[i]["FStdAmountIncludeTax"], iAmountDecimal);

                    // The truncated quantity is written back, so later price calculations divide
                    // by the stored value.
                    dtNew.Rows[i]["FOPInvQty"] = QtyDecimal;

                    dtNew.Rows[i]["FOPInvStdAmountInTax"] = StdAmountInTaxDecimal;
                    dtNew.Rows[i]["FStdAmountIncludeTax"] = StdAmountIncludeTaxDecimal;

                    if (StdAmountInTaxDecimal != StdAmountIncludeTaxDecimal)
                    {//某些插件的单据有设置成不使用折扣率计算
                        // When the cut tax-inclusive amount differs from FStdAmountIncludeTax, the
                        // net amount is derived from the tax-inclusive amount rather than read
                        // from FStdAmount. It is first truncated to 3 places, then to
                        // iAmountDecimal. Example: 113.00 at 13% gives 100.000, then 100.00.
                        dtNew.Rows[i]["FOPInvStdAmount"] = DecimalHelper.CutDecimalWithNZero(DecimalHelper.CutDecimalWithN(StdAmountInTaxDecimal / (1.0M + (decimal)dtNew.Rows[i]["FTaxRate"] / 100.0M), 3), iAmountDecimal);
                        // Tax is taken as the remainder, so net plus tax always equals the
                        // truncated tax-inclusive amount and no truncation gap is left.
                        dtNew.Rows[i]["FOPInvStdTaxAmount"] = StdAmountInTaxDecimal - (decimal)dtNew.Rows[i]["FOPInvStdAmount"];
                        // Example: FDiscountRate 10 gives 0.10.
                        decimal DiscountRate = decimal.Parse(dtNew.Rows[i]["FDiscountRate"].ToString()) / 100;
                        if (cInvParams.IsAmtDiscountInTax)
                        {
                            // This grosses the discounted amount back up to the undiscounted one
                            // and takes the rate share of it. Example: 90.00 at a 10% discount
                            // gives 90 / 0.9 * 0.10 = 10.00. A discount rate of 100 would divide
                            // by zero here, and that exception is caught below.
                            dtNew.Rows[i]["FOPInvStdAmtDiscount"] = DecimalHelper.CutDecimalWithNZero(DecimalHelper.CutDecimalWithN(StdAmountInTaxDecimal / (1.0M - DiscountRate) * (decimal)dtNew.Rows[i]["FDiscountRate"] / 100.0M, 3), iAmountDecimal);
                        }
                        else
                        {
                            // The tax-exclusive variant uses the net amount just computed instead
                            // of the tax-inclusive one.
                            dtNew.Rows[i]["FOPInvStdAmtDiscount"] = DecimalHelper.CutDecimalWithNZero(DecimalHelper.CutDecimalWithN(((decimal)dtNew.Rows[i]["FOPInvStdAmount"]) / (1.0M - DiscountRate) * (decimal)dtNew.Rows[i]["FDiscountRate"] / 100.0M, 3), iAmountDecimal);
                        }
                    }
                    else
                    {//使用折扣率计算
                        // When the amounts agree, the stored net, tax and discount are kept, each
                        // cut to 3 and then 2 places.
                        dtNew.Rows[i]["FOPInvStdAmount"] = DecimalHelper.CutDecimalWithNZero(DecimalHelper.CutDecimalWithN(((decimal)dtNew.Rows[i]["FStdAmount"]), 3), iAmountDecimal);
                        dtNew.Rows[i]["FOPInvStdTaxAmount"] = DecimalHelper.CutDecimalWithNZero(DecimalHelper.CutDecimalWithN(((decimal)dtNew.Rows[i]["FStdTaxAmount"]), 3), iAmountDecimal);
                        dtNew.Rows[i]["FOPInvStdAmtDiscount"] = DecimalHelper.CutDecimalWithNZero(DecimalHelper.CutDecimalWithN(((decimal)dtNew.Rows[i]["FStdAmtDiscount"]), 3), iAmountDecimal);
                    }


                    // With a discount row shown, unit prices are recomputed from the amounts so
                    // that quantity times price matches the net line before the discount row is
                    // subtracted.
                    if (cInvParams.IsShowDisCountRow && double.Parse(dtNew.Rows[i]["FOPInvStdAmtDiscount"].ToString()) > 0)
                    {
                        // Divides by the truncated quantity; a zero quantity would throw here and
                        // the whole preparation would return null.
                        dtNew.Rows[i]["FAuxPrice"] = DecimalHelper.CutDecimalWithNZero(((decimal)dtNew.Rows[i]["FOPInvStdAmount"]) / QtyDecimal, iPriceDecimal);
                        // Example: tax-inclusive 113.00 over quantity 10 gives a price of 11.3 at
                        // iPriceDecimal places.
                        dtNew.Rows[i]["FPrice"] = DecimalHelper.CutDecimalWithNZero(StdAmountInTaxDecimal / QtyDecimal, iPriceDecimal);
                    }
                    else
                    {
                        // Without a discount row, the stored prices are only cut to iPriceDecimal.
                        dtNew.Rows[i]["FAuxPrice"] = DecimalHelper.CutDecimalWithNZero(((decimal)dtNew.Rows[i]["FAuxPrice"]), iPriceDecimal);
                        dtNew.Rows[i]["FPrice"] = DecimalHelper.CutDecimalWithNZero(((decimal)dtNew.Rows[i]["FPrice"]), iPriceDecimal);
                    }

                    // Index within dtNew, so every row of this table has a distinct FRowId.
                    dtNew.Rows[i]["FRowId"] = i.ToString();

                    // Single quotes are kept as entered; merging escapes them when splicing these
                    // values into DataTable.Select filter strings.
                    dtNew.Rows[i]["FMaterialName"] = dtNew.Rows[i]["FMaterialName"].ToString();
                    dtNew.Rows[i]["FSpecModelName"] = dtNew.Rows[i]["FSpecModelName"].ToString();
                    dtNew.Rows[i]["FUnitName"] = dtNew.Rows[i]["FUnitName"].ToString();

                    string strFUnitName = "";
                    string strFInvCustName = "";
                    string strFSpecModelName = "";
                    string strFTaxCode = "";
                    string sFTaxCodePolicy = "";
                    // When linkItemName returns true, its invoice name and spec replace the
                    // bill's; the tax code and policy are written either way.
                    bool bItemLinked = DataOperator.linkItemName(dtNew.Rows[i]["FMaterialID"].ToString(), cInvParams.CustomerID, ref strFInvCustName, ref strFTaxCode, ref strFSpecModelName, ref sFTaxCodePolicy);
                    // The unit name is swapped only when linkUnitName returns true.
                    bool bUnitLinked = DataOperator.linkUnitName(dtNew.Rows[i]["FUnitID"].ToString(), ref strFUnitName);

                    // Empty when the lookup found no code, which makes FTaxCode_Edit empty too.
                    dtNew.Rows[i]["FTaxCode"] = strFTaxCode;
                    dtNew.Rows[i]["FTaxCodePolicy"] = sFTaxCodePolicy;

                    dtNew.Rows[i]["FMaterialName"] = (bItemLinked ? strFInvCustName : dtNew.Rows[i]["FMaterialName"].ToString());

                    // Merge flag 32 appends the batch number to the spec text, using
                    // BatchSplitChar as the separator.
                    bool bMerge = (cInvParams.MergeType & 32) == 32;
                    string strBatchSplitChar = cInvParams.BatchSplitChar;//批次分割符
                    // The batch is added only to the linked spec. When linkItemName fails, the
                    // bill's own spec is kept and the batch is not shown.
                    if (bMerge)
                    {
                        if (string.IsNullOrEmpty(strFSpecModelName))
                            strFSpecModelName = dtNew.Rows[i]["FBatchNo"].ToString();
                        else
                        {
                            // Example: spec "A" with separator "/" and batch "B1" gives "A/B1".
                            strFSpecModelName = strFSpecModelName + strBatchSplitChar + dtNew.Rows[i]["FBatchNo"];
                        }
                    }
                    //规格型号为替代后的值
                    dtNew.Rows[i]["FSpecModelName"] = (bItemLinked ? strFSpecModelName : dtNew.Rows[i]["FSpecModelName"].ToString());
                    dtNew.Rows[i]["FUnitName"] = (bUnitLinked ? strFUnitName : dtNew.Rows[i]["FUnitName"].ToString());

                    // The _Edit columns are working copies for the form to change. Merging in
                    // GetInvEntryToPreview filters and sums on these copies, not on the source
                    // columns.
                    dtNew.Rows[i]["FMaterialName_Edit"] = dtNew.Rows[i]["FMaterialName"];
                    dtNew.Rows[i]["FSpecModelName_Edit"] = dtNew.Rows[i]["FSpecModelName"];
                    dtNew.Rows[i]["FTaxCode_Edit"] = dtNew.Rows[i]["FTaxCode"];
                    dtNew.Rows[i]["FUnitName_Edit"] = dtNew.Rows[i]["FUnitName"];
                    dtNew.Rows[i]["FAuxPrice_Edit"] = dtNew.Rows[i]["FAuxPrice"];
                    dtNew.Rows[i]["FPrice_Edit"] = dtNew.Rows[i]["FPrice"];
                    dtNew.Rows[i]["FOPInvQty_Edit"] = dtNew.Rows[i]["FOPInvQty"];
                    dtNew.Rows[i]["FOPInvStdAmount_Edit"] = dtNew.Rows[i]["FOPInvStdAmount"];
                    dtNew.Rows[i]["FOPInvStdAmountInTax_Edit"] = dtNew.Rows[i]["FOPInvStdAmountInTax"];
                    dtNew.Rows[i]["FOPInvStdTaxAmount_Edit"] = dtNew.Rows[i]["FOPInvStdTaxAmount"];
                    dtNew.Rows[i]["FOPInvStdAmtDiscount_Edit"] = dtNew.Rows[i]["FOPInvStdAmtDiscount"];
                    // Ends the row's edit so the new values are committed before the next row.
                    dtNew.Rows[i].EndEdit();
                }
            }
            catch (Exception ex)
            {
                CCommonHelper.ShowMessage(ex.ToString());
                LogHelper.Error(ex);
                // Any failure in preparation, including parse errors in the precision columns,
                // ends with a message and null.
                return null;
            }


            return dtNew;
        }

        /// <summary>
        /// 滚动拆分
        /// </summary>
        /// <param name="dtInvEntry"></param>
        /// <param name="dtSplitInvEntry"></param>
        /// <returns></returns>
        private static string GetInvEntryByRollingSplit(Kingdee.K3.FinARAP.Invoice.Models.cInvDataParams cInvParams, DataTable dtInvEntry, ref DataTable dtSplitInvEntry, ref int iTotalInvSheets)
        {
            bool bHaveIntegerSplit = false;
            int iQtyDecimal = 0;
            // dMatchOpenMaxAmount is the running total of the current sheet across rows, and
            // iTotalInvSheets counts the sheets, starting from the caller's 1.
            decimal dStdAmountIncludeTax = 0, dMatchOpenMaxAmount = 0, dBSubMatchOpenMax = 0, dWholeIntPrice = 0,
                    dIntStdAmountIncludeTax = 0, dSingleKPMaxAmt = 0, dOpenMaxAmt = (decimal)cInvParams.SplitMaxAmount, dMERQty = 0,
                    dPrice = 0, dRemainAmt = 0;
            
            try
            {
                LogHelper.Info("进入滚动拆分处理逻辑_开始");

                // Bit 1 of SplitType allows whole-unit splitting for materials with zero quantity
                // decimals.
                if ((cInvParams.SplitType & cInvDataModel.INV_SPLITTYPE_INTEGER) == cInvDataModel.INV_SPLITTYPE_INTEGER)//允许按物料精度整拆
                    bHaveIntegerSplit = true;

                for (int i = 0; i < dtInvEntry.Rows.Count; i++)
                {
                    // The tax-inclusive open amount is what is measured against the limit, and
                    // FPrice is the tax-inclusive unit price used to turn room into quantity.
                    dStdAmountIncludeTax = decimal.Parse(dtInvEntry.Rows[i]["FOPInvStdAmountInTax"].ToString());
                    dPrice = decimal.Parse(dtInvEntry.Rows[i]["FPrice"].ToString());
                    // FQtyDecimal must parse as int; a blank value throws, and the catch returns
                    // the exception text as the error.
                    iQtyDecimal = int.Parse(dtInvEntry.Rows[i]["FQtyDecimal"].ToString().Trim());

                    // A zero price would make the per-unit divisions fail, so splitting is
                    // refused.
                    if (dPrice == 0.00M)
                    {
                        return "检测到所选单据存在分录单价为0单据";
                    }

                    // Rolling split keeps a running total per sheet. A row that would push the
                    // current sheet over the limit is split: the part that fits closes the current
                    // sheet and the rest rolls onto new sheets.
                    if (dMatchOpenMaxAmount + dStdAmountIncludeTax > dOpenMaxAmt)//超过上限额度需要划分处理
                    {
                        // The integer path applies only when the material has zero quantity
                        // decimals and flag 1 is on. `&` evaluates both sides, but with bools the
                        // result is the same as `&&`.
                        if (iQtyDecimal == 0 & bHaveIntegerSplit)//确定为整数拆分
                        {
                            LogHelper.Info("进入滚动拆分处理逻辑_整拆");

                            //物料单价大于上限总额则不适合整拆
                            if (dPrice > dOpenMaxAmt)
                            {
                                return "检测到所选单据存在分录单价大于拆分开票上限额，不能进行整数拆分！";
                            }

                            // The largest whole-quantity amount one sheet can hold. Example: limit
                            // 1000 and price 300 give 3 * 300 = 900 per full sheet.
                            dIntStdAmountIncludeTax = Math.Floor(dOpenMaxAmt / dPrice) * dPrice;

                            if (dIntStdAmountIncludeTax == 0.00M)
                            {
                                return "检测到所选单据不符合整数拆分规则！";
                            }

                            // The current sheet is already full, so the row starts on new sheets.
                            // Each full chunk adds one sheet, and the leftover becomes the running
                            // total of the last one.
                            if (dMatchOpenMaxAmount >= dOpenMaxAmt)
                            {
                                // Example: 2000 to place with a chunk of 900 gives 2000, 1100,
                                // 200, adding two sheets in the loop and one more below for the
                                // leftover 200, which becomes the new running total.
                                while (dStdAmountIncludeTax > dIntStdAmountIncludeTax)
                                {
                                    dStdAmountIncludeTax = dStdAmountIncludeTax - dIntStdAmountIncludeTax;
                                    ++iTotalInvSheets;
                                }

                                // The new sheet's running total is just the leftover of this row.
                                dMatchOpenMaxAmount = 0;
                                dMatchOpenMaxAmount = dMatchOpenMaxAmount + dStdAmountIncludeTax;
                                ++iTotalInvSheets;
                            }
                            else
                            {
                                //当前发票剩余可开票额度
                                dSingleKPMaxAmt = dOpenMaxAmt - dMatchOpenMaxAmount;

                                // The remaining room cannot hold even one unit, so the row goes
                                // entirely onto new sheets.
                                if (dPrice > dSingleKPMaxAmt)
                                {
                                    // Same chunk loop as the full-sheet case, because the current
                                    // sheet's room is abandoned.
                                    while (dStdAmountIncludeTax > dIntStdAmountIncludeTax)
                                    {
                                        dStdAmountIncludeTax = dStdAmountIncludeTax - dIntStdAmountIncludeTax;
                                        ++iTotalInvSheets;
                                    }

                                    dMatchOpenMaxAmount = 0;
                                    dMatchOpenMaxAmount = dMatchOpenMaxAmount + dStdAmountIncludeTax;
                                    ++iTotalInvSheets;
                                }
                                else
                                {
                                    //先按剩余额度整数划分入当前发票
                                    dMERQty = Math.Floor(dSingleKPMaxAmt / dPrice);
                                    // Example: 400 of room and a price of 300 give 1 unit, so 300
                                    // goes on this sheet and the rest rolls on.
                                    dBSubMatchOpenMax = dMERQty * dPrice;

                                    // Rows are written to the output table only while still on the
                                    // first sheet, so dtSplitInvEntry ends up holding just the
                                    // first sheet's lines, and later sheets are only counted.
                                    // Setting the quantity and amount on dr also overwrites the
                                    // source row in dtInvEntry.
                                    if (iTotalInvSheets == 1)
                                    {
                                        DataRow dr = dtInvEntry.Rows[i];
                                        dr["FOPInvQty"] = dMERQty;
                                        dr["FOPInvStdAmountInTax"] = dBSubMatchOpenMax;
                                        // ItemArray copies the values into a new row of
                                        // dtSplitInvEntry, which shares the schema from Clone.
                                        dtSplitInvEntry.Rows.Add(dr.ItemArray);
                                    }

                                    // The part of the row that did not fit the current sheet.
                                    dRemainAmt = dStdAmountIncludeTax - dBSubMatchOpenMax;
                                    // Strict greater-than means a remainder equal to a full chunk
                                    // stays as the last sheet instead of adding an empty one.
                                    while (dRemainAmt > dIntStdAmountIncludeTax)
                                    {
                                        ++iTotalInvSheets;
                                        dRemainAmt = dRemainAmt - dIntStdAmountIncludeTax;
                                    }

                                    dMatchOpenMaxAmount = 0;
                                    dMatchOpenMaxAmount = dMatchOpenMaxAmount + dRemainAmt;
                                    // Counts the sheet that holds the leftover.
                                    ++iTotalInvSheets;
                                }
                            }
                        }
                        else//非整拆模式
                        {
                            LogHelper.Info("进入滚动拆分处理逻辑_非整拆");

                            // The current sheet is exactly full or over, so nothing more fits.
                            if (dMatchOpenMaxAmount >= dOpenMaxAmt)
                            {
                                // An amount up to one limit fits a single new sheet, so only
                                // larger amounts need the chunk loop.
                                if (dStdAmountIncludeTax > dOpenMaxAmt)
                                {
                                    // GetMathTruncate keeps quantity within the material's
                                    // precision. The chunk is zero when the limit is below one
                                    // smallest quantity step, for example limit 0.5, price 100 and
                                    // 2 decimals give 0.00.
                                    dWholeIntPrice = GetMathTruncate(dOpenMaxAmt / dPrice, iQtyDecimal) * dPrice;

                                    if (dWholeIntPrice == decimal.Zero)
                                    {
                                        return "检测到所选单据数量精度不符合拆分规则！";
                                    }

                                    while (dStdAmountIncludeTax > dWholeIntPrice)
                                    {
                                        ++iTotalInvSheets;
                                        dStdAmountIncludeTax = dStdAmountIncludeTax - dWholeIntPrice;
                                    }
                                }
                                dMatchOpenMaxAmount = 0;
                                dMatchOpenMaxAmount = dMatchOpenMaxAmount + dStdAmountIncludeTax;
                                // Counts the new sheet that takes the rest of the row.
                                ++iTotalInvSheets;
                            }
                            else
                            {
                                // Example: limit 1000, running total 600 and a 700 row at price 10
                                // with 2 decimals give room 400, quantity 40, 400 on sheet 1, and
                                // 300 rolled onto sheet 2.
                                dSingleKPMaxAmt = dOpenMaxAmt - dMatchOpenMaxAmount;

                                // The quantity that fits the remaining room, truncated to
                                // precision. It can be 0, in which case nothing is placed on the
                                // current sheet.
                                dMERQty = GetMathTruncate(dSingleKPMaxAmt / dPrice, iQtyDecimal);

                                if (dMERQty > 0)
                                {
                                    dBSubMatchOpenMax = dMERQty * dPrice;

                                    if (iTotalInvSheets == 1)
                                    {
                                        DataRow dr = dtInvEntry.Rows[i];
                                        dr["FOPInvQty"] = dMERQty;
                                        dr["FOPInvStdAmountInTax"] = dBSubMatchOpenMax;
                                        dtSplitInvEntry.Rows.Add(dr.ItemArray);
                                    }
                                }
                                else
                                {
                                    // Nothing is placed on the current sheet; the whole row amount
                                    // rolls over.
                                    dBSubMatchOpenMax = 0;
                                }
                             
                                dRemainAmt = dStdAmountIncludeTax - dBSubMatchOpenMax;

                                // A remainder up to one limit fits a single new sheet, so no chunk
                                // loop is needed.
                                if (dRemainAmt > dOpenMaxAmt)
                                {
                                    dWholeIntPrice = GetMathTruncate(dOpenMaxAmt / dPrice, iQtyDecimal) * dPrice;

                                    if (dWholeIntPrice == decimal.Zero)
                                    {
                                        return "检测到所选单据数量精度不符合拆分规则！";
                                    }

                                    while (dRemainAmt > dWholeIntPrice)
                                    {
                                        ++iTotalInvSheets;
                                        dRemainAmt = dRemainAmt - dWholeIntPrice;
                                    }
                                }
                             
                                dMatchOpenMaxAmount = 0;
                                dMatchOpenMaxAmount = dMatchOpenMaxAmount + dRemainAmt;
                                // The sheet holding dRemainAmt becomes the current one.
                                ++iTotalInvSheets;
                            }
                        }
                    }
                    else
                    {
                        // Rows that fit whole are copied only while on sheet one, which matches
                        // the rule the split branches follow.
                        if (iTotalInvSheets == 1)
                        {
                            DataRow dr = dtInvEntry.Rows[i];
                            dtSplitInvEntry.Rows.Add(dr.ItemArray);
                        }
                        // The row fits whole, so only the running total grows and no new sheet
                        // starts.
                        dMatchOpenMaxAmount = dMatchOpenMaxAmount + dStdAmountIncludeTax;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // The exception text becomes the error, which GetInvEntryInfo shows before
                // returning null.
                return ex.ToString();
            }
            return "";
        }

        /// <summary>
        /// 平均拆分
        /// </summary>
        /// <param name="dtInvEntry"></param>
        /// <param name="dtSplitInvEntry"></param>
        /// <returns></returns>
        private static string GetInvEntryByAverageSplit(Kingdee.K3.FinARAP.Invoice.Models.cInvDataParams cInvParams, DataTable dtInvEntry, ref DataTable dtSplitInvEntry, ref int iTotalInvSheets)
        {
            bool bHaveIntegerSplit = false;
            int iQtyDecimal = 0;
            decimal dStdAmountIncludeTax_Begin = 0, dOpenTaxAmount = 0, dStdAmountIncludeTax = 0, dMatchOpenMaxAmount = 0, dBSubMatchOpenMax = 0, dWholeIntPrice = 0;
            int iSplitSheets = 0;
            // dOpenTaxAmount totals what has been placed on the first sheet so far; rows beyond
            // the limit are left out.
            decimal iStdAmountOpenInTax = 0, dIntOpenQty = 0, dOpenQty = 0, dOpenMaxAmt = (decimal)cInvParams.SplitMaxAmount;
            try
            {
                LogHelper.Info("进入平均拆分处理逻辑_开始");

                if ((cInvParams.SplitType & cInvDataModel.INV_SPLITTYPE_INTEGER) == cInvDataModel.INV_SPLITTYPE_INTEGER)//允许按物料精度整拆
                    bHaveIntegerSplit = true;

                for (int i = 0; i < dtInvEntry.Rows.Count; i++)
                {
                    dStdAmountIncludeTax_Begin = decimal.Parse(dtInvEntry.Rows[i]["FOPInvStdAmountInTax"].ToString());
                    // Two totals are kept: one from the open amount FOPInvStdAmountInTax, one from
                    // FStdAmountIncludeTax.
                    dStdAmountIncludeTax = decimal.Parse(dtInvEntry.Rows[i]["FStdAmountIncludeTax"].ToString());
                    dWholeIntPrice = decimal.Parse(dtInvEntry.Rows[i]["FPrice"].ToString());
                    iQtyDecimal = int.Parse(dtInvEntry.Rows[i]["FQtyDecimal"].ToString().Trim());

                    if (dWholeIntPrice == 0.00M)
                    {
                        return "检测到所选单据存在分录单价为0单据";
                    }

                    // Unlike the rolling split, the high-price check runs for every row before any
                    // total is compared.
                    if (iQtyDecimal == 0 & bHaveIntegerSplit && dWholeIntPrice > dOpenMaxAmt)
                    {
                        return "检测到所选单据存在分录单价大于拆分开票上限额，不能进行整数拆分！";
                    }

                    // The first pass only totals the amounts. The split happens only if the open
                    // tax-inclusive total exceeds the limit.
                    dMatchOpenMaxAmount = dMatchOpenMaxAmount + dStdAmountIncludeTax_Begin;
                    dBSubMatchOpenMax = dBSubMatchOpenMax + dStdAmountIncludeTax;
                }

                if (dMatchOpenMaxAmount > dOpenMaxAmt)
                {
                    // Sheets are ceil(total / limit). Example: 2500 against a 1000 limit gives 3.
                    // The per-row share uses iSplitSheets, which is based on FStdAmountIncludeTax
                    // and can differ from this count.
                    iTotalInvSheets = (int)Math.Ceiling(dMatchOpenMaxAmount / dOpenMaxAmt);
                    // Example: an FStdAmountIncludeTax total of 2100 against 1000 gives 3 sheets,
                    // and each row is divided by that.
                    iSplitSheets = (int)Math.Ceiling(dBSubMatchOpenMax / dOpenMaxAmt);

                    for (int i = 0; i < dtInvEntry.Rows.Count; i++)
                    {
                        dStdAmountIncludeTax = decimal.Parse(dtInvEntry.Rows[i]["FOPInvStdAmountInTax"].ToString());
                        dWholeIntPrice = decimal.Parse(dtInvEntry.Rows[i]["FPrice"].ToString());
                        // The open quantity is what gets divided across the sheets.
                        dOpenQty = decimal.Parse(dtInvEntry.Rows[i]["FOPInvQty"].ToString());

                        iQtyDecimal = int.Parse(dtInvEntry.Rows[i]["FQtyDecimal"].ToString().Trim());

                        if (iQtyDecimal == 0 & bHaveIntegerSplit)
                        {
                            LogHelper.Info("进入平均拆分处理逻辑_整拆");
                            // Whole units per sheet, rounded down. Example: 10 units over 3 sheets
                            // gives 3.
                            dIntOpenQty = Math.Floor(dOpenQty / iSplitSheets);

                            // When the open quantity is no larger than the sheet count, each sheet
                            // gets one unit instead of zero.
                            if (dOpenQty <= iSplitSheets)
                                dIntOpenQty = 1;

                            // Example: 3 units at 200 give 600 as this row's share on each sheet.
                            iStdAmountOpenInTax = dIntOpenQty * dWholeIntPrice;

                            // Only rows whose share still fits under the limit, counted
                            // cumulatively, go onto the first sheet. A row that does not fit is
                            // left off the output table entirely.
                            if (dOpenTaxAmount + iStdAmountOpenInTax <= dOpenMaxAmt)
                            {
                                // As in the rolling split, writing to dr also changes the source
                                // row before its values are copied.
                                DataRow dr = dtInvEntry.Rows[i];
                                dr["FOPInvQty"] = dIntOpenQty;
                                dr["FOPInvStdAmountInTax"] = iStdAmountOpenInTax;
                                dtSplitInvEntry.Rows.Add(dr.ItemArray);
                                dOpenTaxAmount = dOpenTaxAmount + iStdAmountOpenInTax;
                            }
                        }
                        else
                        {
                            LogHelper.Info("进入平均拆分处理逻辑_非整拆");
                            // The quantity is divided by the sheet count and cut to the material's
                            // decimals. Example: 10 over 3 at 2 decimals gives 3.33.
                            dIntOpenQty = GetMathTruncate((dOpenQty / iSplitSheets), iQtyDecimal);
                            iStdAmountOpenInTax = dIntOpenQty * dWholeIntPrice;

                            // The first-sheet total must stay within the limit, counted
                            // cumulatively.
                            if (dOpenTaxAmount + iStdAmountOpenInTax <= dOpenMaxAmt)
                            {
                                DataRow dr = dtInvEntry.Rows[i];
                                dr["FOPInvQty"] = dIntOpenQty;
                                dr["FOPInvStdAmountInTax"] = iStdAmountOpenInTax;
                                dtSplitInvEntry.Rows.Add(dr.ItemArray);
                                dOpenTaxAmount = dOpenTaxAmount + iStdAmountOpenInTax;
                            }
                        }
                    }
                }
                else
                {
                    // Reset to one sheet in case the caller passed another value.
                    iTotalInvSheets = 1;
                    // Under the limit, the table is replaced by a full copy. The caller's clone is
                    // discarded, which is why it is passed by ref.
                    dtSplitInvEntry = dtInvEntry.Copy(); 
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);

                // Returned as the error text for GetInvEntryInfo to show.
                return ex.ToString();
            }

            return "";
        }

        /// <summary>
        /// 数量截取
        /// </summary>
        /// <param name="dValue"></param>
        /// <param name="iPrecise"></param>
        /// <returns></returns>
        public static decimal GetMathTruncate(decimal dValue, int iPrecise)
        {
            // 10 raised to iPrecise, as an int. A precision of 10 or more would overflow it.
            int iWeight = 1;
            // A zero or negative iPrecise skips the loop and leaves the weight at 1, giving a
            // whole-number floor.
            for (int i = 1; i <= iPrecise; i++)
            {
                iWeight = iWeight * 10;
            }

            // Truncates toward negative infinity at iPrecise decimals. Example: 2.789 at 2 gives
            // 2.78, and -2.781 gives -2.79.
            return (Math.Floor(dValue * iWeight)) / iWeight;
        }

        /// <summary>
        /// 开票单据体（非插件）
        /// </summary>
        /// <param name="dtInvEntry"></param>
        /// <returns></returns>
        public static DataTable GetInvEntryToPreview(Kingdee.K3.FinARAP.Invoice.Models.cInvDataParams cInvParams, DataTable dtInvEntry)
        {
            // cInvParams is serialised with JsonConvert, so the plug-in receives the parameters as
            // text.
            DataTable dtPlugRet = GetPlugInMergeInvEntryInfo(JsonConvert.SerializeObject(cInvParams), dtInvEntry);
            if (dtPlugRet != null && dtPlugRet.Rows.Count > 0)
            {
                return dtPlugRet;
            }

            // String-typed preview table; every number is written with ToString.
            DataTable dtNew = new DataTable();
            string sStrExp = "";
            DataRow[] drs;
            // Number of rows consumed by the current merge, used to move the loop index.
            int iMergedRows = 1;
            // Set once flag 2 is seen, and stays set for the rest of the loop, since MergeType
            // does not change.
            bool bMerge = false; //启用合并规格型号的情况使用

            // Tax codes of all output lines are collected here for one short-name request after
            // the loop.
            Model_SJD_ShortTaxCode param = new Model_SJD_ShortTaxCode()
            {
                ssflbms = new List<Model_ShortTaxCode_Items>()
            };

            try
            {
                // Column set of the preview rows the form reads.
                dtNew.BeginInit();
                dtNew.Columns.Add("FTaxCodePolicy", Type.GetType("System.String"));
                dtNew.Columns.Add("FMaterialID", Type.GetType("System.String"));
                dtNew.Columns.Add("FInvRowType", Type.GetType("System.String"));
                dtNew.Columns.Add("FTaxCode", Type.GetType("System.String"));
                dtNew.Columns.Add("FTaxShortName", Type.GetType("System.String"));
                dtNew.Columns.Add("FPriceDecimal", Type.GetType("System.String"));

                dtNew.Columns.Add("FItemName", Type.GetType("System.String"));
                dtNew.Columns.Add("FItemSpec", Type.GetType("System.String"));// 规格型号
                dtNew.Columns.Add("FUnitName", Type.GetType("System.String"));

                dtNew.Columns.Add("FQty", Type.GetType("System.String"));
                dtNew.Columns.Add("FAuxPrice", Type.GetType("System.String"));
                dtNew.Columns.Add("FPrice", Type.GetType("System.String"));
                dtNew.Columns.Add("FAmount", Type.GetType("System.String"));//不含税金额
                dtNew.Columns.Add("FAmountIncludeTax", Type.GetType("System.String"));//含税金额
                dtNew.Columns.Add("FTaxRate", Type.GetType("System.String"));
                dtNew.Columns.Add("FTaxAmount", Type.GetType("System.String"));//税额

                dtNew.Columns.Add("FDisQuantity", Type.GetType("System.String"));//数量消息
                dtNew.Columns.Add("FDisAuxPrice", Type.GetType("System.String"));//单价消息

                dtNew.Columns.Add("FNote", Type.GetType("System.String"));

                dtNew.Columns.Add("FItemIDs", Type.GetType("System.String"));
                dtNew.Columns.Add("FDetailIDs", Type.GetType("System.String"));
                dtNew.Columns.Add("FUnitIDs", Type.GetType("System.String"));
                dtNew.EndInit();

                //从最后一行开始循环合并
                for (int j = dtInvEntry.Rows.Count - 1; j >= 0; j--)
                {
                    // Ids of all merged rows, stored on the output row as comma lists.
                    string sFMaterialID = "";
                    string sFUnitID = "";
                    string sFDetailID = "";

                    // The row that anchors this merge; its own values build the filter.
                    DataRow dr = dtInvEntry.Rows[j];
                    // Merge flag 8 matches by name, tax code, unit and rate, so different material
                    // IDs with the same invoice name can merge. Without it, the material ID must
                    // match too.
                    if ((cInvParams.MergeType & 8) == 8)
                    {
                        // Names and units are quote-escaped because they may contain apostrophes;
                        // the tax code and rate are inserted as they are.
                        sStrExp = "FMaterialName_Edit = '" + SafeSqlValue(dr["FMaterialName_Edit"].ToString()) +
                                   "' and FTaxCode_Edit = '" + dr["FTaxCode_Edit"].ToString() +
                                   "' and FUnitName_Edit = '" + SafeSqlValue(dr["FUnitName_Edit"].ToString()) +
                                   "' and FTaxRate = '" + dr["FTaxRate"].ToString() + "'"
                            ;
                    }
                    else
                    {
                        // FMaterialID goes in unquoted and is compared as a number.
                        sStrExp = "FMaterialID = " + dr["FMaterialID"].ToString() + " and FMaterialName_Edit = '" + SafeSqlValue(dr["FMaterialName_Edit"].ToString()) +
                                   "' and FUnitName_Edit = '" + SafeSqlValue(dr["FUnitName_Edit"].ToString()) +
                                   "' and FTaxRate = '" + dr["FTaxRate"].ToString() + "'"
                            ;
                    }
                    // Unless flag 1 is set, rows must also agree on unit price within 0.01 of this
                    // row's edited price.
                    if ((cInvParams.MergeType & 1) != 1)
                        sStrExp = sStrExp + " and (" +
                                            "(FAuxPrice - " + dr["FAuxPrice_Edit"] + " >= 0 AND FAuxPrice_Edit - " + dr["FAuxPrice_Edit"] + " < 0.01) or " +
                                            "(FAuxPrice_Edit - " + dr["FAuxPrice_Edit"] + " > -0.01  AND FAuxPrice -" + dr["FAuxPrice_Edit"] + " <= 0)" +
                                            ") ";


                    // Flag 2 drops the spec from the match and turns on the spec check further
                    // down. Flag 4 drops batch, and flag 16 drops the row-id restriction. Without
                    // 16 each row matches only itself.
                    if ((cInvParams.MergeType & 2) != 2)
                    {
                        sStrExp = sStrExp + " and FSpecModelName_Edit = '" + SafeSqlValue(dr["FSpecModelName_Edit"].ToString()) + "'";
                    }
                    else
                    {
                        bMerge = true;
                    }
                    if ((cInvParams.MergeType & 4) != 4)
                    {
                        // The batch number is quoted but not escaped.
                        sStrExp = sStrExp + " and FBatchNo = '" + dr["FBatchNo"].ToString() + "'";
                    }
                    if ((cInvParams.MergeType & 16) != 16)
                    {
                        // FRowId is compared as text, as it was stored with ToString.
                        sStrExp = sStrExp + " and FRowId = '" + dr["FRowId"].ToString() + "'";
                    }

                    // The full filter is logged before matching.
                    LogHelper.Info("合并条件" + sStrExp);
                    // drs always includes dr itself because every condition is built from dr's own
                    // values. The floor of 1 on iMergedRows only guards the jump arithmetic.
                    drs = dtInvEntry.Select(sStrExp, "FMaterialName_Edit");

                    // Matched rows are about to be summed and then removed from dtInvEntry.
                    iMergedRows = drs.Length;//用于计算合并行数的
                    if (iMergedRows == 0)
                        iMergedRows = 1;

                    //计算数量、不含税金额、含税金额、折扣金额
                    bool blnDiscount = false;
                    double iFMerQty = 0;//没有小数限制
                    decimal dSplitPerRowTaxAmt = 0.00M;//折扣税额
                    decimal dFMerAmtInTax = 0.00M;//含税金额
                    decimal dFMerPrice4Std = 0.0000M;//不含税单价
                    decimal dFMerPriceInTax = 0.0000M;//含税单价
                    decimal dFMerAmt = 0.00M;//不含税金额
                    decimal dFMerTaxAmt = 0.00M;//税额
                    decimal dFMerStdAmtDiscount = 0.00M;//折扣额

                    // Stays at the system default for all output rows; the row's own FPriceDecimal
                    // is only logged.
                    int iPriceDecimal = ConstInfo.KPriceDecimal;
                    int iAmountDecimal = 2;

                    LogHelper.Debug("物料单价精度：" + dr["FPriceDecimal"].ToString());
                    // All merged rows share this rate, because FTaxRate is part of every filter.
                    decimal dFTaxRate = decimal.Parse(dr["FTaxRate"].ToString());

                    // Example: rows of 5 and 3 units with net amounts 100 and 60 give quantity 8
                    // and net 160.
                    for (int k = 0; k < drs.Length; k++)
                    {
                        iFMerQty = iFMerQty + double.Parse(drs[k]["FOPInvQty_Edit"].ToString());
                        dFMerTaxAmt = dFMerTaxAmt + decimal.Parse(drs[k]["FOPInvStdTaxAmount_Edit"].ToString());
                        dFMerStdAmtDiscount = dFMerStdAmtDiscount + decimal.Parse(drs[k]["FOPInvStdAmtDiscount_Edit"].ToString());
                        dFMerAmt = dFMerAmt + decimal.Parse(drs[k]["FOPInvStdAmount_Edit"].ToString());
                        dFMerAmtInTax = dFMerAmtInTax + decimal.Parse(drs[k]["FOPInvStdAmountInTax_Edit"].ToString());//不含折扣的含税金额

                        // The ids are appended in the order Select sorted the rows.
                        sFMaterialID = sFMaterialID + drs[k]["FMaterialID"].ToString() + ",";
                        sFUnitID = sFUnitID + drs[k]["FUnitID"].ToString() + ",";
                        sFDetailID = sFDetailID + drs[k]["FDetailID"].ToString() + ",";
                    }
                    // drs is never empty, so each id list has a trailing comma to strip.
                    sFMaterialID = sFMaterialID.Substring(0, sFMaterialID.Length - 1);
                    sFUnitID = sFUnitID.Substring(0, sFUnitID.Length - 1);
                    sFDetailID = sFDetailID.Substring(0, sFDetailID.Length - 1);

                    // Red invoices never get a separate discount row.
                    if (!cInvParams.IsRedInvBill && cInvParams.IsShowDisCountRow && dFMerStdAmtDiscount > 0)
                    {
                        // A discount row appears only for blue lines, when the setting is on and
                        // the merged discount is positive.
                        blnDiscount = true;
                    }

                    #region 核心折扣逻辑
                    LogHelper.Debug(string.Format("是否为红票：{0} 参数是否显示折扣行：{1}  折扣额： {2}", cInvParams.IsRedInvBill, cInvParams.IsShowDisCountRow, dFMerStdAmtDiscount));
                    if (blnDiscount)
                    {
                        if (cInvParams.IsAmtDiscountInTax)
                        {
                            // A tax-inclusive discount is split into net and tax. Example:
                            // discount 113 at 13% gives tax -13.00 and net -100.00. Both are
                            // stored as negatives.
                            dSplitPerRowTaxAmt = DecimalHelper.CutDecimalWithNZero(
                                         (decimal)-1 * (dFMerStdAmtDiscount / (1 + dFTaxRate / 100) * (dFTaxRate / 100)), iAmountDecimal);
                            dFMerStdAmtDiscount = (decimal)-1 * DecimalHelper.CutDecimalWithNZero(dFMerStdAmtDiscount / (1 + dFTaxRate / 100), iAmountDecimal);
                        }
                        else
                        {
                            dSplitPerRowTaxAmt = DecimalHelper.CutDecimalWithNZero(
                                         (decimal)-1 * dFMerStdAmtDiscount * (dFTaxRate / 100), iAmountDecimal);
                            // Tax-exclusive case: the discount's tax is the rate times the
                            // discount. Example: a discount of 100 at 13% gives tax -13.00 and net
                            // -100.00.
                            dFMerStdAmtDiscount = (decimal)-1 * DecimalHelper.CutDecimalWithNZero(dFMerStdAmtDiscount, iAmountDecimal);
                        }

                        // Subtracting the negative discount adds it back, so the goods line shows
                        // the pre-discount net amount and the discount row carries the reduction.
                        dFMerAmt = DecimalHelper.CutDecimalWithNZero(dFMerAmt, iAmountDecimal) - dFMerStdAmtDiscount;
                        // Example: net 900 with a discount of -100 becomes 1000 on the goods line.
                        dFMerTaxAmt = DecimalHelper.CutDecimalWithNZero(dFMerTaxAmt, iAmountDecimal) - dSplitPerRowTaxAmt;

                        // Both parts of the discount are added back to the tax-inclusive amount.
                        // Example: 1017 plus 100 plus 13 gives 1130.
                        dFMerAmtInTax = DecimalHelper.CutDecimalWithNZero(dFMerAmtInTax + (decimal)-1 * dFMerStdAmtDiscount +
                                                        (decimal)-1 * dSplitPerRowTaxAmt, iAmountDecimal);
                    }
                    else
                    {
                        // Without a discount row, the merged amounts are only cut, and the
                        // discount fields are zeroed.
                        dFMerAmt = DecimalHelper.CutDecimalWithNZero(dFMerAmt, iAmountDecimal);
                        dFMerTaxAmt = DecimalHelper.CutDecimalWithNZero(dFMerTaxAmt, iAmountDecimal);
                        dFMerStdAmtDiscount = 0.00M;
                        dSplitPerRowTaxAmt = 0.00M;
                    }

                    //合并或有折扣时反算单价
                    if (drs.Length > 1 | blnDiscount)
                    {
                        LogHelper.Info(string.Format("反算FMerAmount: {0}  FMerQty:{1}", dFMerAmt, iFMerQty));
                        // Prices are back-calculated only for a non-zero quantity; otherwise they
                        // stay at zero.
                        if (iFMerQty != 0)
                        {
                            LogHelper.Info(string.Format("反算单价精度：{0}", ConstInfo.KPriceDecimal));
                            // Example: net 1000 over a quantity of 8 gives 125 at
                            // ConstInfo.KPriceDecimal places.
                            dFMerPrice4Std = DecimalHelper.CutDecimalWithNZero((decimal)((double)dFMerAmt / iFMerQty), ConstInfo.KPriceDecimal);
                            dFMerPriceInTax = DecimalHelper.CutDecimalWithNZero((decimal)((double)dFMerAmtInTax / iFMerQty), ConstInfo.KPriceDecimal);
                        }

                    }
                    else if (iFMerQty != 0)
                    {
                        // A single row keeps its edited prices, cut to iPriceDecimal.
                        dFMerPrice4Std = DecimalHelper.CutDecimalWithNZero((decimal)dr["FAuxPrice_Edit"], iPriceDecimal);
                        dFMerPriceInTax = DecimalHelper.CutDecimalWithNZero((decimal)dr["FPrice_Edit"], iPriceDecimal);

                        LogHelper.Debug("试算（数量*不含税单价）如果与不含税金额相差0.01以上则反算单价");
                        // Example: quantity 3 at 33.33 gives 99.99 against a net of 100.00, within
                        // 0.01, so the row's price is kept.
                        decimal dDIFMerAmt = DecimalHelper.CutDecimalWithNZero((decimal.Parse(iFMerQty.ToString()) * dFMerPrice4Std), iAmountDecimal);
                        LogHelper.Debug(string.Format("{0} - {1}", dDIFMerAmt, dFMerAmt));
                        // A single unmerged row keeps its own price unless quantity times price
                        // drifts more than 0.01 from the amount.
                        if (Math.Abs(dDIFMerAmt - dFMerAmt) > 0.01M)
                        {
                            dFMerPrice4Std = DecimalHelper.CutDecimalWithNZero((decimal)((double)dFMerAmt / iFMerQty), ConstInfo.KPriceDecimal);
                            dFMerPriceInTax = DecimalHelper.CutDecimalWithNZero((decimal)((double)dFMerAmtInTax / iFMerQty), ConstInfo.KPriceDecimal);
                        }

                    }
                    #endregion

                    //新增记录
                    string sFTaxCode = "";
                    string sFItemSpec = "";
                    double dFRate = 0;
                    int iInvRowType = 0; //0,正常订单行  1,折扣  2,被折扣行

                    dFRate = double.Parse(dFTaxRate.ToString());
                    iInvRowType = (blnDiscount ? 2 : 0);
                    // The tax code is taken from the anchor row; all merged rows share it when
                    // flag 8 is set.
                    sFTaxCode = dtInvEntry.Rows[j]["FTaxCode_Edit"].ToString();

                    //合并规格型号时，规格型号不一致则置空
                    for (int x = 0; x < drs.Length; x++)
                    {
                        if (x == 0)
                        {
                            // The first matched row's spec is the candidate; rows arrive sorted by
                            // FMaterialName_Edit.
                            sFItemSpec = drs[x]["FSpecModelName_Edit"].ToString();
                        }
                        else
                        {
                            // Without flag 2 the spec is part of the filter, so every matched row
                            // already shares it.
                            if (!bMerge)
                                break;
                            if (sFItemSpec.Trim() != drs[x]["FSpecModelName_Edit"].ToString().Trim())
                            {
                                sFItemSpec = "";
                                break;
                            }
                        }
                    }

                    DataRow dr1 = dtNew.NewRow();
                    dr1["FTaxCodePolicy"] = dr["FTaxCodePolicy"].ToString();
                    dr1["FMaterialID"] = dr["FMaterialID"].ToString();
                    dr1["FInvRowType"] = iInvRowType.ToString();
                    dr1["FTaxCode"] = sFTaxCode;
                    // Written as the system default precision that was used for the prices.
                    dr1["FPriceDecimal"] = iPriceDecimal.ToString();

                    dr1["FItemName"] = dtInvEntry.Rows[j]["FMaterialName_Edit"].ToString();

                    dr1["FItemSpec"] = sFItemSpec;
                    dr1["FUnitName"] = dtInvEntry.Rows[j]["FUnitName_Edit"].ToString();

                    // Goods lines carry the same merged quantity in FQty and FDisQuantity; only
                    // discount rows differ.
                    dr1["FQty"] = iFMerQty.ToString();
                    dr1["FAuxPrice"] = dFMerPrice4Std.ToString();
                    dr1["FPrice"] = dFMerPriceInTax.ToString();
                    LogHelper.Debug("不含税单价：" + dFMerPrice4Std.ToString());
                    LogHelper.Debug("含税单价：" + dFMerPriceInTax.ToString());

                    dr1["FAmount"] = dFMerAmt.ToString();
                    dr1["FAmountIncludeTax"] = dFMerAmtInTax.ToString();
                    dr1["FTaxRate"] = dFRate.ToString();
                    dr1["FTaxAmount"] = dFMerTaxAmt.ToString();

                    dr1["FDisQuantity"] = iFMerQty.ToString();
                    dr1["FDisAuxPrice"] = dFMerPrice4Std.ToString();

                    dr1["FNote"] = dr["FNote"].ToString();

                    dr1["FItemIDs"] = sFMaterialID;
                    dr1["FDetailIDs"] = sFDetailID;
                    dr1["FUnitIDs"] = sFUnitID;

                    // Zero-quantity lines are not added, but their tax code is still queued for
                    // the short-name lookup.
                    if (iFMerQty != 0)
                    {
                        // Inserted at the top because the loop runs from the last row, which keeps
                        // output rows in roughly source order.
                        dtNew.Rows.InsertAt(dr1, 0);
                    }

                    Model_ShortTaxCode_Items model = new Model_ShortTaxCode_Items { ssflbm = sFTaxCode };
                    param.ssflbms.Add(model);


                    if (blnDiscount && iFMerQty != 0)
                    {
                        // Example: a merged quantity of 8 gives -8 on the discount row.
                        double dDisQty = -1 * iFMerQty;
                        // Discount unit price is the discount amount divided by the negated
                        // quantity, so both the amount and the quantity show as negative on the
                        // discount row.
                        decimal dDisAuxPrice = DecimalHelper.CutDecimalWithNZero((decimal)((double)dFMerStdAmtDiscount / dDisQty), iPriceDecimal);

                        DataRow dr2 = dtNew.NewRow();
                        dr2["FMaterialID"] = dr["FMaterialID"].ToString();

                        dr2["FTaxCodePolicy"] = dr["FTaxCodePolicy"].ToString();
                        dr2["FInvRowType"] = "1";

                        dr2["FTaxCode"] = sFTaxCode;
                        dr2["FPriceDecimal"] = iPriceDecimal.ToString();
                        dr2["FItemName"] = dtInvEntry.Rows[j]["FMaterialName_Edit"].ToString();

                        // The discount row leaves spec, unit, quantity and prices blank; its
                        // figures are in the amount columns and the FDis columns.
                        dr2["FItemSpec"] = "";
                        dr2["FUnitName"] = "";

                        dr2["FQty"] = "";
                        dr2["FAuxPrice"] = "";
                        dr2["FPrice"] = "";

                        dr2["FAmount"] = dFMerStdAmtDiscount.ToString();
                        // Both parts are negative, so the tax-inclusive discount is their sum.
                        // Example: -100 plus -13 gives -113.
                        dr2["FAmountIncludeTax"] = (dFMerStdAmtDiscount + dSplitPerRowTaxAmt).ToString();
                        dr2["FTaxRate"] = dFRate.ToString();

                        dr2["FTaxAmount"] = dSplitPerRowTaxAmt.ToString();

                        dr2["FDisQuantity"] = dDisQty.ToString();
                        dr2["FDisAuxPrice"] = dDisAuxPrice.ToString();

                        dr2["FNote"] = dr["FNote"].ToString();

                        dr2["FItemIDs"] = sFMaterialID;
                        dr2["FDetailIDs"] = sFDetailID;
                        dr2["FUnitIDs"] = sFUnitID;

                        // The discount row is inserted at index 1, directly under its goods
                        // line at index 0.
                        dtNew.Rows.InsertAt(dr2, 1);
                    }

                    // Removing consumed rows keeps an earlier row from matching them again.
                    for (int x = 0; x < drs.Length; x++)
                    {
                        dtInvEntry.Rows.Remove(drs[x]);
                    }

                    // The loop's j-- then moves past the consumed rows. Because rows can sit at
                    // any index, this jump is approximate, but Remove keeps the table consistent.
                    j = j - iMergedRows + 1;//跳转到合并后的位置
                }

                // Short names are looked up in one device call. A code missing from the reply
                // makes Find return null, and that exception is logged per row.
                if (dtNew.Rows.Count > 0 && param.ssflbms.Count > 0)
                {
                    LogHelper.Debug("税务编码大于0");
                    Model_ShortTaxCodeError shortCodeReply = (Model_ShortTaxCodeError)InstanceManager.getOperInstance()
                        .taxDskOper(ConstInfo.OperType.OPR_GET_SHORT_TAX_CODE, param);
                    // Short names are applied only on this success code; otherwise the rows keep
                    // an empty FTaxShortName.
                    if (shortCodeReply.errcode == "0000")
                    {
                        LogHelper.Debug("获取税收分类编码简称成功");
                        for (int i1 = 0; i1 < dtNew.Rows.Count; i1++)
                        {
                            try
                            {
                                string itemTaxCode = dtNew.Rows[i1]["FTaxCode"].ToString();
                                // Find returns null for an unknown code, so `.abbr` throws and the
                                // inner catch skips that row.
                                string ssflname = shortCodeReply.ssflbms.Find(o => o.ssflbm == itemTaxCode).abbr;
                                if (!string.IsNullOrEmpty(ssflname))
                                {
                                    dtNew.Rows[i1]["FTaxShortName"] = ssflname;
                                }

                            }
                            catch (Exception ex)
                            {
                                LogHelper.Debug(ex.ToString());
                            }
                        }
                    }
                }
                else
                {
                    LogHelper.Debug("税务编码小于0");
                }
            }
            catch (Exception ex)
            {
                // After an exception, the rows built so far are still returned, following the
                // message.
                CCommonHelper.ShowMessage(ex.ToString());
                LogHelper.Error(ex);
            }

            return dtNew;
        }

        /// <summary>
        /// 展示蓝字发票开票窗体 ---旧
        /// </summary>
        public void showInvoiceForm(string FInterID, string FClassTypeID, string FApplication,
                                             string curUserID, string invoiceType, string merType)
        {
            // Converts the old comma-separated parameters through NewInvParams and runs the same
            // flow.
            showInvoiceForm(NewInvParams(FInterID, FClassTypeID, FApplication, curUserID, invoiceType, merType));
        }
        /// <summary>
        /// 展示红字发票开票窗体 ---旧：红冲代码、号码为yfpdm、yfphm的蓝字发票
        /// </summary>
        public static void showRedInvoiceForm(string FInterID, string FClassTypeID, string FApplication,
                                         string curUserID, string invoiceType, string merType, string yfphm, string yfpdm)
        {
            // Locates the finance invoice id by code and number, then runs the whole-invoice
            // reversal on a new instance.
            new OperBusiness().showRedInvoiceForm(new cInvFinanceParams
            {
                FInterID = DataOperator.GetFinIdByInvoice(yfpdm, yfphm),
                FClassTypeID = FClassTypeID,
                FCurUserID = curUserID
            });
        }

        /// <summary>
        /// 以逗号分隔的单据内码等开票参数（旧接口的参数）组成开票参数对象：选中整张单据，merType为合并方式
        /// </summary>
        internal static cInvDataParams NewInvParams(string FInterID, string FClassTypeID, string FApplication,
                                             string curUserID, string invoiceType, string merType)
        {
            // Example: FInterID "101,102" gives two selections. Every id and the class, user and
            // merge codes must be numeric, or Convert.ToInt32 throws.
            return new cInvDataParams
            {
                SelBillInfo = FInterID.Split(',').Select(id => new cInvSelBill(Convert.ToInt32(id), 0)).ToArray(),
                FClassTypeID = Convert.ToInt32(FClassTypeID),
                FApplication = FApplication,
                FCurUserID = Convert.ToInt32(curUserID),
                InvoiceType = invoiceType,
                MergeType = Convert.ToInt32(merType)
            };
        }
        /// <summary>
        /// 展示电子发票代收领票功能
        /// </summary>
        public void showBuySrvForm(string productNo, string customerName)
        {
            Kingdee.K3.InvoiceCheck.frmBuy f1 = new Kingdee.K3.InvoiceCheck.frmBuy();
            f1.ProductNo = productNo;
            f1.CustomerName = customerName;
            // Modal; returns once the dialog closes.
            f1.ShowDialog();
        }
        /// <summary>
        /// 获取企业资料，写入到系统参数
        /// </summary>
        public static void getEnterInfo()
        {
            #region 获取企业基本信息
            TaxDiskOperator td = InstanceManager.getOperInstance();
            //errcode 0为初始化成功，1011为已初始化 其他情况为初始化失败
            if (!ConstInfo.FTaxDisk)
            {
                // Initialisation is required before the device can report company data. The result
                // is cached in FTaxDisk.
                Model_Error ret = (Model_Error)td.taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_INIT, null);
                if (ret.errcode == "0" || ret.errcode == "1011")
                {
                    ConstInfo.FTaxDisk = true;
                }
                else
                {
                    CCommonHelper.ShowMessage(ret.description);
                    return;
                }
            }
            // True here either from before or from the initialisation just done.
            if (ConstInfo.FTaxDisk)
            {
                // The company data is read from the device.
                Model_TaxDiskInfo ret = (Model_TaxDiskInfo)td.taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_TAXCARD_BASE, null);
                if (ret.errcode != "0")
                {
                    CCommonHelper.ShowMessage(ret.description);
                    return;
                }
                // The success message is shown before the database write below.
                CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("成功获取企业信息!", "EBO"));
                System.Text.StringBuilder strBulid = new System.Text.StringBuilder();
                // Upsert of the company-wide name and tax ID. Values are quote-escaped because the
                // SQL is built as text.
                strBulid.AppendLine("if NOT Exists(select 1 from t_systemprofile where FCategory ='EI' and FKey='qymc')");
                strBulid.AppendLine("BEGIN");
                strBulid.AppendLine(" insert into t_systemprofile(FCategory,FKey,FValue,FDescription,FDescription_cht)");
                // Existence is tested on the qymc key only, so the swdjhm row is inserted or
                // updated on the same branch.
                strBulid.AppendFormat(" values('EI','qymc','{0}',N'企业名称',N'企業名稱')", SafeSqlValue(ret.sjd.qymc));
                strBulid.AppendLine(" insert into t_systemprofile(FCategory,FKey,FValue,FDescription,FDescription_cht)");
                strBulid.AppendFormat(" values('EI','swdjhm','{0}',N'税务登记号码',N'稅務登記號碼')", SafeSqlValue(ret.sjd.qynsrsbh));
                strBulid.AppendLine(" END");
                strBulid.AppendLine(" else");
                strBulid.AppendLine(" BEGIN");
                strBulid.AppendFormat(" update t_systemprofile set FValue='{0}' where FKey='qymc' and FCategory='EI'", SafeSqlValue(ret.sjd.qymc));
                strBulid.AppendFormat(" update t_systemprofile set FValue='{0}' where FKey='swdjhm' and FCategory='EI'", SafeSqlValue(ret.sjd.qynsrsbh));
                strBulid.AppendLine(" END");

                //当前登录人不同 分别写入系统参数保存
                string userId = K3DataHelper.GetK3UserId();
                // A per-user copy is also stored so GetSalesPartyInfo can prefer it for this user.
                if (userId != "")
                {
                    // Same upsert pattern under keys suffixed with the user id, tested on the
                    // user's qymc key only.
                    strBulid.AppendLine(string.Format("if NOT Exists(select 1 from t_systemprofile where FCategory ='EI' and FKey='qymc_{0}')", SafeSqlValue(userId)));
                    strBulid.AppendLine("BEGIN");
                    strBulid.AppendLine(" insert into t_systemprofile(FCategory,FKey,FValue,FDescription,FDescription_cht)");
                    strBulid.AppendFormat(" values('EI','qymc_{1}','{0}',N'企业名称',N'企業名稱')", SafeSqlValue(ret.sjd.qymc), SafeSqlValue(userId));
                    strBulid.AppendLine(" insert into t_systemprofile(FCategory,FKey,FValue,FDescription,FDescription_cht)");
                    strBulid.AppendFormat(" values('EI','swdjhm_{1}','{0}',N'税务登记号码',N'稅務登記號碼')", SafeSqlValue(ret.sjd.qynsrsbh), SafeSqlValue(userId));
                    strBulid.AppendLine(" END");
                    strBulid.AppendLine(" else");
                    strBulid.AppendLine(" BEGIN");
                    strBulid.AppendFormat(" update t_systemprofile set FValue='{0}' where FKey='qymc_{1}' and FCategory='EI'", SafeSqlValue(ret.sjd.qymc), SafeSqlValue(userId));
                    strBulid.AppendFormat(" update t_systemprofile set FValue='{0}' where FKey='swdjhm_{1}' and FCategory='EI'", SafeSqlValue(ret.sjd.qynsrsbh), SafeSqlValue(userId));
                    strBulid.AppendLine(" END");
                }
                // The whole batch goes to the database in one updateData call.
                DataOperator.updateData(strBulid.ToString());
            }
            #endregion
        }
        /// <summary>
        /// 税务分类编码
        /// </summary>
        /// <returns></returns>
        public static string getTaxCodingInfo()
        {
            // Stays empty when the device call fails or throws.
            string sTaxCodeJson = "";
            try
            {
                Model_ErrCode taxCodeInfo = (Model_ErrCode)InstanceManager.getOperInstance().taxDskOper(ConstInfo.OperType.OPR_FUN_GOOD_TAXCODE, null);
                if (taxCodeInfo.errcode == "0000")
                {
                    // The device's nodes are serialised first, and the text is then reshaped
                    // below.
                    sTaxCodeJson = JsonHelper.ObjectToJson(taxCodeInfo.nodes);
                    // Strips brackets and rewrites backslashes to quotes to flatten the JSON array
                    // into the form the caller expects.
                    sTaxCodeJson = sTaxCodeJson.Replace("\\", "\"");
                    sTaxCodeJson = sTaxCodeJson.Replace("[", "");
                    sTaxCodeJson = sTaxCodeJson.Replace("]", "");
                }
            }
            catch (Exception err)
            {
                // Only the exception message is shown; nothing is logged.
                CCommonHelper.ShowMessage("OperBusiness.getTaxCodingInfo()" + err.Message);
            }
            return sTaxCodeJson;
        }
        /// <summary>
        /// 提交红票信息申请
        /// </summary>
        /// <param name="sInterId"></param>
        /// <returns></returns>
        public static bool ApplyRedInfo(string sInterId)
        {
            bool flag = false;
            try
            {
                TaxDiskOperator td = InstanceManager.getOperInstance();
                // Built up from the request head and lines, then sent in one device call.
                Model_RedBillInfoSJD2 info = new Model_RedBillInfoSJD2();
                DataTable dt = DataOperator.
                    getDataTable("SELECT * FROM ICReadInfo WHERE FID = " + SafeSqlIdList(sInterId));
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only the first request row is read.
                    DataRow dr = dt.Rows[0];
                    info.fpdm = dr["FInvoiceCode"].ToString();
                    info.fphm = dr["FInvoiceNo"].ToString();
                    info.ghf_mc = dr["FBuyerName"].ToString();
                    info.ghf_nsrsbh = dr["FBuyerTaxpayerCode"].ToString();
                    info.hjbhsje = dr["FAmount"].ToString();
                    info.hjse = dr["FTaxAmount"].ToString();
                    // The request leaves code and number empty when no ICReadInfo row exists, and
                    // it is still sent to the device.
                    info.hsbz = "1";
                    info.sqsm = "2";
                    info.szlb = "1";
                    info.xhf_mc = dr["FSellerName"].ToString();
                    info.xhf_nsrsbh = dr["FSellerTaxpayerCode"].ToString();
                    // The code fields are set as fixed values.
                    info.xxblx = "0";//信息表类型
                }


                // Always created, so an empty list is sent when the request has no lines.
                info.items = new System.Collections.Generic.List<Model_RedBillInfoSJD2_Item>();
                dt = DataOperator.
                    getDataTable("SELECT * FROM ICReadInfoEntry WHERE FID = " + SafeSqlIdList(sInterId));
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The source invoice of the first line supplies the date and the customer for
                    // all items.
                    Dictionary<string, string> map = DataOperator.GetFinInfo(dt.Rows[0]["FID_SRC"].ToString());
                    // The return date comes from the source finance invoice of the first entry
                    // row.
                    info.tkrq = Convert.ToDateTime(map["FDate"]).ToString("yyyy-MM-dd");// 红字发票退回日期
                    foreach (DataRow dr in dt.Rows)
                    {
                        Model_RedBillInfoSJD2_Item item = new Model_RedBillInfoSJD2_Item();
                        // Each line's FJson holds the tax code, policy and material id used below.
                        Model_ItemsTag ent = JsonHelper.JsonToObject<Model_ItemsTag>(dr["FJson"].ToString());
                        item.ggxh = dr["FOpInvModel"].ToString();// 规格型号
                        item.se = dr["FOpInvTaxAmount"].ToString();//税额
                        // A zero rate is sent as its policy text when the policy is exempt,
                        // non-taxable or export refund; otherwise it is sent as "0". Non-zero
                        // rates are sent as a fraction in invariant culture, for example 13
                        // becomes 0.13.
                        item.sl = double.Parse(dr["FOpInvTaxRate"].ToString()) == 0 ?
                            (ent.FTaxCodePolicy == "免税" ||
                            ent.FTaxCodePolicy == "不征税" || ent.FTaxCodePolicy == "出口退税" ?
                            ent.FTaxCodePolicy : "0") : (double.Parse(dr["FOpInvTaxRate"].ToString()) / 100).
                            ToString(CultureInfo.InvariantCulture);//税率
                        // Tax coding is looked up per line for the line's material and the source
                        // invoice's customer.
                        item.taxcode = taxCode(dr["FOpInvTaxRate"].ToString(),
                            ent.FTaxCode, ent.FMaterialID, map["FCustID"]);
                        item.xmdj = dr["FOpInvPrice"].ToString();// 单价
                        item.xmdw = dr["FOpInvUnit"].ToString();//单位
                        item.xmje = dr["FOpInvAmount"].ToString();// 金额
                        item.xmmc = dr["FTaxServicesName"].ToString();// 项目名称
                        item.xmsl = dr["FOpInvQty"].ToString();// 数量
                        info.items.Add(item);
                    }
                }
                Model_RedBillInfoError2 ret = (Model_RedBillInfoError2)td.taxDskOper(
                    ConstInfo.OperType.OPR_INV_PAPER_RED_BILLINFO2, info);
                // The device's description is shown whatever the outcome.
                System.Windows.Forms.MessageBox.Show(ret.description, "金蝶提示");
                if (ret.errcode == "0000")
                {
                    // On success, the returned sjd fields are written back onto the request
                    // identified by sInterId.
                    DataOperator.WriteBackAppInfo(sInterId, ret.sjd.hzxxbm, ret.sjd.sqdh, ret.sjd.ztm,ret.sjd.ztms);
                    flag = true;
                }
            }
            catch (Exception err)
            {
                // Only the exception message is shown; the method returns false.
                CCommonHelper.ShowMessage("OperBusiness.ApplyRedInfo()" + err.Message);
            }
            return flag;
        }
        /// <summary>
        /// 含客户物料配置表的税务分类编码
        /// </summary>
        /// <param name="sl"></param>
        /// <param name="taxcode"></param>
        /// <param name="itemId"></param>
        /// <param name="custId"></param>
        /// <returns></returns>
        private static Model_TaxCode taxCode(string sl, string taxcode, string itemId, string custId)
        {
            // Keeps its default values when no customer item map row exists.
            Model_TaxCode tc = new Model_TaxCode();
            try
            {
                System.Data.DataTable dt = DataOperator.GetCustItemMapInfo(itemId, custId);
                if (dt != null && dt.Rows.Count > 0)
                {
                    Model_Nodes bmbb = new Model_Nodes();
                    try
                    {
                        // A bad or empty FJson falls back to the fixed version in the catch.
                        bmbb = JsonHelper.JsonToObject<Model_Nodes>(dt.Rows[0]["FJson"].ToString());
                        tc.bmbb = bmbb.version;
                    }
                    catch
                    {
                        tc.bmbb = "29.0";
                    }
                    //税务分类编码
                    string strPolicy = dt.Rows[0]["FPolicy"].ToString();
                    double checkNum = 0;
                    // A rate that does not parse is treated as zero-rated.
                    if (!double.TryParse(sl, out checkNum))
                    {
                        sl = "0";
                    }
                    tc.kce = "";
                    // lslbs is set only for zero-rate lines: export refund 0, exempt 1,
                    // non-taxable 2, otherwise 3.
                    tc.lslbs = sl != "0" ? "" : strPolicy == "出口退税" ? "0" : strPolicy == "免税" ? "1" : strPolicy == "不征税" ? "2" : "3";
                    tc.qyzbm = "";
                    tc.ssflbm = taxcode;
                    tc.ssyhzc = dt.Rows[0]["FEnjoyPolicy"].ToString();
                    // The policy text "无" is sent as empty content.
                    tc.ssyhzcnr = strPolicy == "无" ? "" : strPolicy;
                }
            }
            catch (Exception ex)
            {
                // On any failure, a fixed fallback coding is returned with the given tax code.
                tc.bmbb = "1.0";
                tc.ssflbm = taxcode;
                tc.kce = "";
                tc.ssyhzcnr = "";
                tc.ssyhzc = "0";
                tc.lslbs = "";
                tc.qyzbm = "12345678";

                LogHelper.Error(ex);
            }

            return tc;
        }
        /// <summary>
        /// 获取电子发票信息
        /// </summary>
        /// <returns></returns>
        public static string getEleInvoiceInfo()
        {
            try
            {
                TaxDiskOperator td = InstanceManager.getOperInstance();
                // One request object is reused for every row; only fpqqlsh changes.
                Model_EleSJD data = new Model_EleSJD();
                DataTable t = DataOperator.
                    getDataTable("select FBillID,FSerNumber from t_billLogEntry " +
                                "where FInvoiceNo = '' and FSerNumber<> ''");
                // Polls every log row that has a serial number but no invoice number yet, and
                // writes back those the device reports as issued.
                if (t != null && t.Rows.Count > 0)
                {
                    foreach (DataRow dr in t.Rows)
                    {
                        data.fpqqlsh = dr["FSerNumber"].ToString();
                        Model_EleInfoResultNew ret = (Model_EleInfoResultNew)td.taxDskOper(
                            ConstInfo.OperType.OPR_INV_RELECT_QUERY_NEW, data);
                        // Rows the device does not confirm stay pending for the next call.
                        if (ret.errcode == "0000")
                        {
                            Dictionary<string, string> entry = new Dictionary<string, string>();
                            entry.Add("FBillID", dr["FBillID"].ToString());
                            entry.Add("FInvoiceNo", ret.invoice.fphm);
                            entry.Add("FInvoiceTime", ret.invoice.kprq);
                            entry.Add("FInvoiceCode", ret.invoice.fpdm);
                            entry.Add("FTax", ret.invoice.kphjse);
                            entry.Add("FSum", ret.invoice.hjbhsje);
                            entry.Add("FSumTax", ret.invoice.jshjje);
                            entry.Add("FEleURL", ret.invoice.pdf_url);
                            // The issued number is written back to the bill before the log row is
                            // updated.
                            DataOperator.writeBack(ret.invoice.fphm, "", dr["FBillID"].ToString());
                            DataOperator.UpdateLog(entry);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                CCommonHelper.ShowMessage("OperBusiness.getEleInvoiceInfo()" + err.Message);
            }
            // Always returns an empty string; all results go to the database.
            return "";
        }
        /// <summary>
        /// 获取电子发票流水号
        /// </summary>
        /// <param name="yfpdm">发票代码</param>
        /// <param name="yfphm">发票号码</param>
        /// <returns></returns>
        public static string getSerNumber(string yfpdm, string yfphm)
        {
            string strSerNumber = "";
            try
            {
                // FBillNo is matched against the code and FJSBillNo against the number; the result
                // is empty when no row matches.
                DataTable t = DataOperator.
                    getDataTable(" SELECT TOP 1 FInvElecSerNumber FROM ICSaleReal " +
                             " WHERE FBillNo = '" + SafeSqlValue(yfpdm) + "' AND FJSBillNo = '" + SafeSqlValue(yfphm) + "'  ");
                if (t != null && t.Rows.Count > 0)
                {
                    strSerNumber = t.Rows[0]["FInvElecSerNumber"].ToString();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness->getSerNumber: ", ex);
            }

            return strSerNumber;
        }
        /// <summary>
        /// 检验是否是红票
        /// </summary>
        /// <returns></returns>
        public static bool isRedBill(string FBillID)
        {
            bool flag = false;
            try
            {
                LogHelper.Debug("判断是否为红票？");

                // Example: "1,2" with both bills red gives a count of 2 against 2 parts, so the
                // result is true.
                DataTable t = DataOperator.getDataTable("SELECT COUNT(1) AS FCOUNT FROM ICSale WHERE FInterID in (" + SafeSqlIdList(FBillID) + ") AND FROB = -1 ");
                // True only when every listed ID is red. Duplicate IDs in the string would make
                // the count mismatch.
                if (t != null && t.Rows.Count > 0 &&
                    Convert.ToInt32(t.Rows[0]["FCOUNT"].ToString()) == FBillID.Split(',').Length)
                {
                    flag = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness_isRedBill:", ex);
            }

            return flag;
        }

        /// <summary>
        /// 检验单据是否全为蓝票或全为红票
        /// </summary>
        /// <param name="FInterID"></param>
        /// <returns></returns>
        public static bool checkROB(string FInterID)
        {
            bool flag = false;
            // Counts the red bills among the listed ids.
            DataTable t = DataOperator.getDataTable("SELECT COUNT(1) AS FCOUNT FROM ICSale WHERE FInterID in (" + SafeSqlIdList(FInterID) + ") AND FROB = -1 ");
            if (t != null && t.Rows.Count > 0)
            {
                // A mix of blue and red fails. An empty ID list splits to length 1, so a count of
                // 0 then reads as all blue.
                if (t.Rows[0]["FCOUNT"].ToString() == "0")
                {//都为蓝票
                    flag = true;
                }
                else if (Convert.ToInt32(t.Rows[0]["FCOUNT"].ToString()) == FInterID.Split(',').Length)
                {
                    flag = true;//都为红票
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// 获取当前票据发票号码代码 ps税控盘api
        /// </summary>
        /// <param name="FClassTypeID"></param>
        /// <param name="sFpdm"></param>
        /// <param name="sFphm"></param>
        /// <returns></returns>
        public static bool getTaxInvoiceInfo(string FClassTypeID, out string sFpdm, out string sFphm)
        {
            // The out values start empty, so callers get empty strings on failure.
            bool flag = false; sFpdm = ""; sFphm = "";
            try
            {
                // Class 1000002 uses the special-invoice query; every other class uses the normal
                // one.
                if (FClassTypeID == "1000002")
                {//专用发票
                    Model_SpecInfoError ret = (Model_SpecInfoError)InstanceManager.getOperInstance().
                        taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_TAXCARD_SPE, "");
                    if (ret.errcode == "0")
                    {
                        // Logged before the out values are assigned, so the code and number print
                        // empty.
                        LogHelper.Debug("getInvoiceInfo 获取金税盘专用发票信息成功 " + sFpdm + " " + sFphm);
                        Model_SpecInfoSJD sjd = ret.sjd;
                        // The code and number to use next come from the device reply.
                        sFpdm = sjd.zyfpdm;
                        sFphm = sjd.zyfphm;
                        flag = true;
                    }
                    else
                    {
                        LogHelper.Error("getInvoiceInfo 获取金税盘专用发票信息失败： " + ret.description);
                        flag = false;
                    }
                }
                else
                {//普通发票
                    Model_CommonInfoError ret = (Model_CommonInfoError)InstanceManager.getOperInstance().
                        taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_TAXCARD_NOR, "");
                    if (ret.errcode == "0")
                    {
                        LogHelper.Debug("getInvoiceInfo 获取金税盘普通发票信息失败 " + sFpdm + " " + sFphm);
                        Model_CommonInfoSJD sjd = ret.sjd;
                        sFpdm = sjd.ptfpdm;
                        sFphm = sjd.ptfphm;
                        flag = true;
                    }
                    else
                    {
                        LogHelper.Error("getInvoiceInfo 获取金税盘普通发票信息失败： " + ret.description);
                        flag = false;
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Error("getInvoiceInfo: ", e);
                // On an exception, the out values keep the empty strings set at the top.
                flag = false;

            }
            return flag;
        }
        /// <summary>
        /// 金税盘发票卷信息
        /// </summary>
        /// <returns></returns>
        public static List<Model_PaperRollQueryInfo> GetPaperRollList()
        {
            // An empty list is returned on device failure.
            List<Model_PaperRollQueryInfo> result = new List<Model_PaperRollQueryInfo>();

            Model_PaperRollQueryError ret = (Model_PaperRollQueryError)InstanceManager.getOperInstance().
                taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_ROLL_QUERY, "");
            if (ret.errcode == "0000")
            {
                result = ret.lists;
                // Only rolls of kind 2 are offered.
                result = result.Where(r => r.fpzl == "2").ToList();
            }
            else
            {
                LogHelper.Error("获取金税盘发票卷信息失败： " + ret.description);
            }

            return result;
        }

        /// <summary>
        /// 金税盘设置发票卷
        /// </summary>
        /// <returns></returns>
        public static bool SetPaperRoll(Model_PaperRollQueryInfo rollInfo)
        {
            bool result;

            try
            {
                // fpzl is sent as kpzl.
                Model_PaperRollSetSJD param = new Model_PaperRollSetSJD()
                {
                    fpdm = rollInfo.fpdm,
                    fphm = rollInfo.fphm,
                    kpzl = rollInfo.fpzl
                };
                Model_PaperRollSetError ret = (Model_PaperRollSetError)InstanceManager.getOperInstance().
                    taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_ROLL_SET, param);
                if (ret.errcode == "0")
                {
                    result = true;
                }
                else
                {
                    result = false;
                    LogHelper.Error("设置发票卷失败： " + ret.description);
                }
            }
            catch (Exception e)
            {
                result = false;
                LogHelper.Error("设置发票卷信息失效！" + e);
            }

            return result;
        }
        /// <summary>
        /// 获取红字原蓝字发票代码号码
        /// </summary>
        /// <param name="fInterID"></param>
        /// <param name="yfphm"></param>
        /// <param name="yfpdm"></param>
        public static void getReleteInvoice(string fInterID, out string yfphm, out string yfpdm)
        {
            // Both out values stay empty unless both lookups succeed.
            yfphm = "";
            yfpdm = "";
            try
            {
                // Only the first entry row's FSourceBillNo is used.
                DataTable t = DataOperator.
                    getDataTable("SELECT FSourceBillNo FROM ICSaleEntry WHERE FInterID in (" + SafeSqlIdList(fInterID) + ")");
                if (t != null && t.Rows.Count > 0 && !string.IsNullOrEmpty(t.Rows[0]["FSourceBillNo"].ToString()))
                {
                    // LIKE with wildcards on both sides matches any log bill number that contains
                    // the source number; the newest such row with FOperType 0 wins.
                    t = DataOperator.
                        getDataTable("SELECT TOP 1 FInvoiceCode, FInvoiceNo FROM t_BilllogEntry WHERE FBillNo LIKE '%" +
                                     SafeSqlValue(t.Rows[0]["FSourceBillNo"].ToString()) + "%' AND FOperType = 0 ORDER BY FEntryID DESC");
                    if (t != null && t.Rows.Count > 0)
                    {
                        yfphm = t.Rows[0]["FInvoiceNo"].ToString();
                        yfpdm = t.Rows[0]["FInvoiceCode"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness->getReleteInvoice: ", ex);
            }
        }
        /// <summary>
        /// 红票检测
        /// </summary>
        /// <param name="FClassTypeID"></param>
        /// <param name="invoiceType"></param>
        /// <param name="FInterID"></param>
        /// <returns></returns>
        public static bool checkRedRight(string FClassTypeID, string invoiceType, string FInterID, string yfpdm, string yfphm, out string sErrMsg)
        {
            sErrMsg = "";
            try
            {
                // Invoice number must be exactly 8 digits, and code must be 10 or 12.
                if (!isNumberic(yfphm, 8))
                {
                    sErrMsg = "发票号码只能是8位整数";
                    return false;
                }

                // Example: "1234567890" has 10 digits and passes; an 11-digit code fails both
                // tests.
                if (!isNumberic(yfpdm, 10) && !isNumberic(yfpdm, 12))
                {
                    sErrMsg = "发票代码只能是10位或12位整数";
                    return false;
                }

                // invoiceType "2" is the electronic path, as in queryInvoice.
                if (invoiceType == "2")
                {
                    // A comma in FInterID means several bills were selected.
                    if (FInterID.IndexOf(",") != -1)
                    {
                        sErrMsg = "电票只能整张红冲，不允许合并！";
                        return false;
                    }
                    else
                    {
                        // Refreshes pending electronic invoices first so the log row for this code
                        // and number exists.
                        getEleInvoiceInfo();//更新发票
                        DataTable t = DataOperator.getDataTable("SELECT Top 1 FSerNumber,FOperType FROM t_BilllogEntry WHERE FInvoiceCode = '" + SafeSqlValue(yfpdm) + "' AND FInvoiceNo = '" + SafeSqlValue(yfphm) + "'  ORDER BY FEntryID DESC ");
                        if (t != null && t.Rows.Count > 0)
                        {
                            // The newest log entry must be an issue operation (0). Otherwise the
                            // invoice was already reversed or voided.
                            if (t.Rows[0]["FOperType"].ToString() != "0")
                            {
                                sErrMsg = "无法根据此发票代码和发票代码来关联系统电票流水号！";
                                return false;
                            }
                        }
                        else
                        {
                            sErrMsg = "无法根据此发票代码和发票代码来关联系统电票流水号！";
                            return false;
                        }
                    }
                }
                // Final check against the device for paper, or against the stored serial and then
                // the device for electronic.
                if (!isInvoiceExist(FClassTypeID, invoiceType, yfpdm, yfphm))
                {
                    sErrMsg = "无法查询到原蓝票信息！！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness->checkRight: ", ex);
                // The exception text is returned as the message.
                sErrMsg = ex.ToString();
                return false;
            }
            return true;
        }

        private static bool isInvoiceExist(string FClassTypeID, string invoiceType, string yfpdm, string yfphm)
        {
            // Any non-null query result counts; failures and unknown invoice types return false.
            if (queryInvoice(FClassTypeID, invoiceType, yfpdm, yfphm) != null) return true;
            else return false;
        }


        /// <summary>
        /// Returns the device's sjd for paper, the invoice for electronic, or null; any other
        /// invoiceType returns null.
        /// </summary>
        public static object queryInvoice(string FClassTypeID, string invoiceType, string yfpdm, string yfphm)
        {
            LogHelper.Debug("FClassTypeID: " + FClassTypeID + " invoiceType: " + invoiceType);
            object result = null;
            try
            {
                if (invoiceType == "1")
                {
                    Model_PaperQuerySJD param = new Model_PaperQuerySJD();
                    // Code and number are set once; kpzl is chosen per class below.
                    param.fpdm = yfpdm; param.fphm = yfphm;
                    if (FClassTypeID == "1000002")
                    {
                        //纸质专票
                        param.kpzl = "0";
                        Model_PaperQueryError ret = (Model_PaperQueryError)InstanceManager.getOperInstance().
                            taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_QUERY, param);
                        // 7011 is the device's success code for queries, unlike 0 or 0000
                        // elsewhere.
                        if (ret.errcode == "7011")
                        {
                            LogHelper.Debug("OperBusiness-queryInvoice 纸质专用发票查询成功 " + yfpdm + " " + yfphm);
                            result = ret.sjd;
                        }
                        else
                        {
                            LogHelper.Error("OperBusiness-queryInvoice 纸质专用发票查询失败： " + ret.description);

                        }
                    }
                    else
                    {
                        //纸质普票
                        param.kpzl = "2";
                        Model_PaperQueryError ret = (Model_PaperQueryError)InstanceManager.
                            getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_QUERY, param);
                        LogHelper.Debug("纸质发票返回状态码：" + ret.errcode);
                        if (ret.errcode == "7011")
                        {
                            LogHelper.Debug("OperBusiness-queryInvoice 纸质普通发票查询成功 " + yfpdm + " " + yfphm);
                            result = ret.sjd;

                        }
                        else
                        {
                            LogHelper.Error("OperBusiness-getInvoiceInfo 纸质普通发票查询失败： " + ret.description);

                        }
                    }
                }
                else if (invoiceType == "2")
                {
                    //电子普票
                    string sql = "SELECT TOP 1 FInvElecSerNumber FROM ICSaleReal WHERE FBillNo = '" + SafeSqlValue(yfpdm) + "' AND FJSBillNo = '" + SafeSqlValue(yfphm) + "' AND FInvoiceType = '电子发票' AND FInvElecSerNumber IS NOT NULL";
                    // The SQL text is logged before it runs.
                    LogHelper.Debug("电票SQL: " + sql);
                    DataTable t = DataOperator.getDataTable(sql);
                    if (t != null && t.Rows.Count > 0)
                    {
                        Model_EleSJD param = new Model_EleSJD();
                        // The stored serial number is what the device query uses.
                        param.fpqqlsh = t.Rows[0]["FInvElecSerNumber"].ToString();
                        Model_EleInfoResultNew ret = (Model_EleInfoResultNew)InstanceManager.
                            getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_RELECT_QUERY_NEW, param);
                        if (ret.errcode == "0000")
                        {
                            LogHelper.Debug("OperBusiness-queryInvoice 电子普通发票查询成功 " + yfpdm + " " + yfphm);
                            
                            result = ret.invoice;
                        }
                        else
                        {
                            LogHelper.Debug("OperBusiness-queryInvoice 电子普通发票查询失败 " + yfpdm + " " + yfphm);
                        }

                    }

                }
            }
            catch (Exception e)
            {
                LogHelper.Error("OperBusiness-queryInvoice: ", e);
            }


            return result;
        }

        /// <summary>
        /// Takes the serial number directly and has no catch, so device errors reach the caller.
        /// </summary>
        public static Model_Invoice_New QueryInvoice(string FInvElecSerNumber)
        {
            Model_Invoice_New retinvoice = null;
            Model_EleSJD param = new Model_EleSJD();
            param.fpqqlsh = FInvElecSerNumber;
            Model_EleInfoResultNew ret = (Model_EleInfoResultNew)InstanceManager.
                getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_RELECT_QUERY_NEW, param);
            if (ret.errcode == "0000")
            {
                LogHelper.Debug("OperBusiness-queryInvoice 电子普通发票查询成功 " + FInvElecSerNumber);
                retinvoice = ret.invoice;
            }
            else
            {
                LogHelper.Debug("OperBusiness-queryInvoice 电子普通发票查询失败 " + FInvElecSerNumber);
            }
            return retinvoice;
        }
        /// <summary>
        /// 重新打印发票
        /// </summary>
        public void DoInvoiceAgainPrint(Kingdee.K3.FinARAP.Invoice.Models.cInvFinanceParams cInvParam)
        {
            try
            {
                // distinInterID reduces the selection; a comma left means more than one invoice.
                string sFinterIDFirst = Models.DataOperator.distinInterID(cInvParam.FInterID);
                if (sFinterIDFirst.Contains(","))
                {
                    CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("发票补打只支持单笔打印！"));
                    return;
                }
                DataTable dt = Models.DataOperator.GetFinanceInvData(cInvParam.FClassTypeID, sFinterIDFirst);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Reprinting is offered for paper invoices only.
                    if (dt.Rows[0]["FInvoiceType"].ToString().Trim() != "纸质发票")
                    {
                        CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("发票补打不支持电子发票！"));
                        return;
                    }

                    Model_PrintSJD param = new Model_PrintSJD();
                    // The code and number stored on the finance invoice identify what the device
                    // reprints.
                    param.fpdm = dt.Rows[0]["FInvoiceCode"].ToString();
                    param.fphm = dt.Rows[0]["FInvoiceNo"].ToString();
                    param.kpzl = Models.MatchMsg.getInvoiceType(cInvParam.FClassTypeID);
                    param.ylbz = "1";
                    LogHelper.Debug("发票重打： fpdm: " + param.fpdm + " fphm: " + param.fphm + " kpzl: " + param.kpzl + " ylbz: " + param.ylbz);
                    Model_Error ret = (Model_Error)InstanceManager.
                        getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_PRINT_INV, param);
                    // 5012 means the user cancelled, and print status is left as it was. 5011
                    // means printed.
                    if (ret.errcode == "5012")
                    {
                        LogHelper.Warn("纸质发票取消打印！");
                        return;
                    }
                    else if (ret.errcode == "5011")
                    {
                        LogHelper.Warn("纸质发票打印成功！");
                        // The status comes from ConstInfo.const_print_status_New: index 1 after
                        // printing, index 0 after failure.
                        Models.DataOperator.UpdatePrintStatus(dt.Rows[0]["FID"].ToString(), ConstInfo.const_print_status_New[1]);
                        CCommonHelper.ShowMessage("打印成功！");

                    }
                    else
                    {
                        LogHelper.Warn("纸质打印发票失败！");
                        Models.DataOperator.UpdatePrintStatus(dt.Rows[0]["FID"].ToString(), ConstInfo.const_print_status_New[0]);
                        CCommonHelper.ShowMessage(ret.description);
                    }

                }
            }
            catch (Exception err)
            {
                // Only the message is shown, under the printList label.
                CCommonHelper.ShowMessage("OperBusiness.printList()" + err.Message);
            }
        }
        /// <summary>
        /// 发票作废
        /// </summary>
        public void DoInvalidInvoice(Kingdee.K3.FinARAP.Invoice.Models.cInvFinanceParams cInvParam)
        {
            try
            {
                // Only one invoice may be voided at a time.
                string sFinterIDFirst = Models.DataOperator.distinInterID(cInvParam.FInterID);
                if (sFinterIDFirst.Contains(","))
                {
                    CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("不允许同时作废多笔发票！"));
                    return;
                }
                DataTable dt = Models.DataOperator.GetFinanceInvData(cInvParam.FClassTypeID, sFinterIDFirst);
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["FInvoiceType"].ToString().Trim() != "纸质发票")
                    {
                        CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("只支持纸票作废！"));
                        return;
                    }
                    // Status "2" marks an invoice already voided.
                    if (dt.Rows[0]["FInvoiceStatus"].ToString().Trim() == "2")
                    {
                        CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("此发票已作废不允许重复操作！"));
                        return;
                    }
                    DateTime dDate = Convert.ToDateTime(dt.Rows[0]["FInvoiceDate"].ToString());
                    DateTime cDate = DateTime.Now;
                    // Only invoices from the current calendar month can be voided.
                    if (dDate.Year != cDate.Year || dDate.Month != cDate.Month)
                    {
                        CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("不可以作废跨期间发票！"));
                        return;
                    }
                    // Any answer other than Yes ends here without a device call.
                    if (MessageBox.Show(MultiLanguage.LoadKDString("现有发票作废功能暂不支持检测抵扣的情况，" +
                        "请确认该票无抵扣再进行作废，是否进行作废？"), MultiLanguage.LoadKDString("金蝶提示"),
                        MessageBoxButtons.YesNo) != DialogResult.Yes) return;
                    Model_InvalidSJD param = new Model_InvalidSJD();
                    param.fpdm = dt.Rows[0]["FInvoiceCode"].ToString();
                    param.fphm = dt.Rows[0]["FInvoiceNo"].ToString();
                    // kpzl is derived from the class id through MatchMsg.
                    param.kpzl = Models.MatchMsg.getInvoiceType(cInvParam.FClassTypeID);
                    Model_Error ret = (Model_Error)InstanceManager.
                        getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_CANCEL, param);
                    // 6011 means the void succeeded.
                    if (ret.errcode == "6011")
                    {
                        //写入日志表
                        Models.DataOperator.WriteInvalidLog(cInvParam.FInterID, cInvParam.FCurUserID);
                        //清空该条记录的开票信息保留 开票日期
                        Models.DataOperator.ClearOpenedInvoiceInfo(dt.Rows[0]["FID"].ToString());
                        // Success is shown after the log and the clearing are written.
                        CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("发票作废成功！"));
                        //取消审核蓝票，为了销售发票开票界面能看到蓝票
                        if (!Models.DataOperator.IsBlue(cInvParam.FInterID))
                        {
                            LogHelper.Debug("进入反写蓝票状态");
                            // Runs only when IsBlue returns false for this id.
                            Models.DataOperator.WriteBackBlueStatus(cInvParam.FInterID);
                        }
                    }
                    else
                    {
                        CCommonHelper.ShowMessage(ret.description);
                    }
                }
            }
            catch (Exception err)
            {
                // Only the message is shown.
                CCommonHelper.ShowMessage("OperBusiness.invalidInvoice() 异常：" + err.Message);
            }
        }

        /// <summary>
        /// 打印清单
        /// </summary>
        public void DoPrintInvList(Kingdee.K3.FinARAP.Invoice.Models.cInvFinanceParams cInvParam)
        {
            try
            {
                string sFinterIDFirst = Models.DataOperator.distinInterID(cInvParam.FInterID);
                if (sFinterIDFirst.Contains(","))
                {
                    CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("只能选择一张发票进行的清单打印！"));
                    return;
                }
                DataTable dt = Models.DataOperator.GetFinanceInvData(cInvParam.FClassTypeID, sFinterIDFirst);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Any type text other than paper counts as electronic.
                    string sInvoiceType = dt.Rows[0]["FInvoiceType"].ToString() == "纸质发票" ? "1" : "2";//发票类型：1,纸质发票  2,电子发票
                    string sInvioceCode = dt.Rows[0]["FInvoiceCode"].ToString();
                    string sInvoiceNo = dt.Rows[0]["FInvoiceNo"].ToString();

                    if (sInvoiceType != "1")
                    {
                        CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("电子发票不支持打印清单！"));
                        return;
                    }
                    if (dt.Rows[0]["FInvoiceStatus"].ToString().Trim() == "2")
                    {
                        CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("此发票已作废不允许打印清单！"));
                        return;
                    }
                    // Red invoices are refused; the message points to the matching blue invoice.
                    if (dt.Rows[0]["FIsRedInvoice"].ToString().Trim() == "1")
                    {
                        CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("红字发票不能打印物料清单，请回到对应正数发票打印！"));
                        return;
                    }
                    // The detail list needs more than 8 lines. The device line count is tried
                    // first, and the local entries are a second chance when the device reports 8
                    // or fewer.
                    if (GetItemCount(cInvParam.FClassTypeID, sInvoiceType, sInvioceCode, sInvoiceNo) <= 8)
                    {
                        // Local entries are read by the full FInterID from cInvParam.
                        DataTable dt1 = Models.DataOperator.GetFinanceInvEntry1Data(cInvParam.FInterID);
                        if (dt1 == null || dt1.Rows.Count <= 8)
                        {
                            CCommonHelper.ShowMessage(MultiLanguage.LoadKDString("只支打印持物料超过8条的发票清单！"));
                            return;
                        }
                    }
                    Model_PrintSJD param = new Model_PrintSJD();
                    param.fpdm = sInvioceCode;
                    param.fphm = sInvoiceNo;
                    param.kpzl = Models.MatchMsg.getInvoiceType(cInvParam.FClassTypeID);
                    param.ylbz = "1";
                    Model_Error ret = (Model_Error)InstanceManager.
                        getOperInstance().taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_PRINT_LIST, param);
                    // Print outcomes use the same codes as the reprint path, but no status is
                    // stored.
                    if (ret.errcode == "5012")
                    {
                        LogHelper.Warn("取消清单打印！");
                        return;
                    }
                    else if (ret.errcode == "5011")
                    {
                        LogHelper.Warn("清单打印成功！");
                        CCommonHelper.ShowMessage("打印成功！");

                    }
                    else
                    {
                        LogHelper.Warn("清单打印失败！");
                        CCommonHelper.ShowMessage(ret.description);
                    }
                }
            }
            catch (Exception err)
            {
                CCommonHelper.ShowMessage("OperBusiness.printList()" + err.Message);
            }
        }
        public int GetItemCount(string sFClassTypeID, string sFInvoiceType, string sInvioceCode, string sInvoiceNo)
        {
            // Returns 0 for electronic invoices, a blank code or number, a query failure, or an
            // exception.
            int iRet = 0;
            try
            {
                if (sFInvoiceType == "1" && sInvioceCode.Length > 0 && sInvoiceNo.Length > 0)
                {
                    // The cast throws if queryInvoice returns another type; the catch keeps 0.
                    Model_PaperQueryError_SJD ret = (Model_PaperQueryError_SJD)queryInvoice(
                        sFClassTypeID, sFInvoiceType, sInvioceCode, sInvoiceNo);
                    if (ret != null)
                    {
                        LogHelper.Info("物料清单返回json:"+JsonHelper.ObjectToJson(ret));
                        // The item count of the device's record is what the caller compares with
                        // 8.
                        iRet = ret.items.Count;
                        // A single summary line points to an attached list, so it is counted as 9
                        // to pass the limit.
                        if (iRet == 1)
                        {
                            if (ret.items[0].xmmc == "(详见销货清单)" ||
                                ret.items[0].xmmc == "详见对应正数发票及清单")
                            {
                                iRet = 9;//超出范围
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            LogHelper.Debug("分录条数： " + iRet);
            return iRet;
        }
        /// <summary>
        /// 验证数据长度
        /// </summary>
        /// <param name="sNum"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        private static bool isNumberic(string sNum, int pos)
        {
            try
            {
                // Example: pos 8 gives ^\d{8}$, so "12345678" matches and "1234567" does not.
                string p1 = @"^\d{" + pos.ToString() + "}$";
                if (sNum != "" && System.Text.RegularExpressions.Regex.IsMatch(sNum, p1))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // A null sNum passes the empty test, makes IsMatch throw, and ends here as false.
                return false;
            }
        }

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        private static string SafeSqlValue(string sValue)
        {
            // Example: it's becomes it''s, and null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// SQL内码列表过滤，只保留数字、逗号和负号
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        private static string SafeSqlIdList(string sValue)
        {
            // Keeps only digits, commas and minus signs, so any text becomes a harmless ID list.
            // An empty result yields invalid SQL such as "FID = ".
            return Regex.Replace(sValue ?? "", @"[^0-9,\-]", "");
        }

        /// <summary>
        /// 获取折扣参数
        /// </summary>
        public static void GetDisCountParams(ref bool bIsShowDisCountRow, ref bool bAmtDiscountIsIncludeTax)
        {
            //初始化
            bIsShowDisCountRow = true;
            // When no setting is stored, discount rows are shown and discounts are treated as
            // excluding tax.
            bAmtDiscountIsIncludeTax = false;

            // Any failure keeps the defaults set above.
            try
            {
                DataTable dt = Kingdee.K3.FinARAP.Invoice.Models.DataOperator.
                    getDataTable("SELECT FKey,FValue FROM t_SystemProfile " +
                                  "WHERE FCategory='IC' AND (FKey='FARAllowInvShowDiscountRow' OR FKey='DisCountIncludeTax')");
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Any value other than "1" means false.
                        if (dt.Rows[i]["FKey"].ToString().Trim() == "FARAllowInvShowDiscountRow")
                            bIsShowDisCountRow = dt.Rows[i]["FValue"].ToString().Trim() == "1" ? true : false;
                        if (dt.Rows[i]["FKey"].ToString().Trim() == "DisCountIncludeTax")
                            bAmtDiscountIsIncludeTax = dt.Rows[i]["FValue"].ToString().Trim() == "1" ? true : false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness->GetDisCountParams", ex);
            }
        }

        /// <summary>
        /// 获取当前选择的单据内码
        /// </summary>
        /// <param name="cInvParams"></param>
        /// <returns></returns>
        public static string GetInvSelFInterIDStr(Kingdee.K3.FinARAP.Invoice.Models.cInvDataParams cInvParams)
        {
            string sFInterIDStr = "";
            try
            {
                Kingdee.K3.FinARAP.Invoice.Models.cInvSelBill[] sarr = cInvParams.SelBillInfo;
                for (int i = 0; i < sarr.Length; i++)
                {
                    // A leading comma is added before the Contains check, so an ID only counts as
                    // present when it matches a whole entry and not part of a longer ID.
                    if (!("," + sFInterIDStr).Contains("," + sarr[i].FInterID.ToString() + ","))
                    {
                        // Example: ids 5, 15 and 5 give "5,15".
                        sFInterIDStr = sFInterIDStr + sarr[i].FInterID.ToString() + ",";
                    }
                }
                if (sFInterIDStr.Length > 0)
                {
                    sFInterIDStr = sFInterIDStr.Substring(0, sFInterIDStr.Length - 1);
                }
            }
            catch (Exception ex)
            {
                // A null SelBillInfo throws and is logged; the ids collected so far are returned.
                LogHelper.Error("OperBusiness->GetInvSelFInterIDStr: ", ex);
            }
            return sFInterIDStr;
        }

        /// <summary>
        /// 获取当前选择的单据内码和单据编号
        /// </summary>
        /// <param name="dtInvEntry"></param>
        /// <returns></returns>
        public static void GetCurrInvFBillInfoStr(DataTable dtInvEntry, ref string sFInterIDStr, ref string sFBillNoStr)
        {
            try
            {
                // Both outputs are reset, so earlier values passed in by ref are discarded.
                sFInterIDStr = "";
                sFBillNoStr = "";

                foreach (DataRow dr in dtInvEntry.Rows)
                {
                    // The check has no leading-comma guard, so an ID that ends another, like 12
                    // inside 112, is treated as a duplicate and skipped.
                    if (dr["FInterID"] != null && dr["FInterID"].ToString().Trim().Length > 0 && !sFInterIDStr.Contains(dr["FInterID"].ToString().Trim() + ","))
                    {
                        sFInterIDStr = sFInterIDStr + dr["FInterID"].ToString().Trim() + ",";
                    }
                    // Bill numbers use the same check without a leading-comma guard, so a number
                    // that ends another can be skipped.
                    if (dr["FBillNo"] != null && dr["FBillNo"].ToString().Trim().Length > 0 && !sFBillNoStr.Contains(dr["FBillNo"].ToString().Trim() + ","))
                    {
                        sFBillNoStr = sFBillNoStr + dr["FBillNo"].ToString().Trim() + ",";
                    }
                }

                // The trailing commas are removed from both lists.
                if (sFInterIDStr.Length > 0)
                {
                    sFInterIDStr = sFInterIDStr.Substring(0, sFInterIDStr.Length - 1);
                }
                if (sFBillNoStr.Length > 0)
                {
                    sFBillNoStr = sFBillNoStr.Substring(0, sFBillNoStr.Length - 1);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("OperBusiness->GetCurrInvFBillInfoStr: ", ex);
            }
        }

        /// <summary>
        /// 关闭金税盘
        /// </summary>
        public static void closeTaxDisk()
        {
            // Does nothing while the cached flag is false.
            if (ConstInfo.FTaxDisk)
            {
                Model_Error ret = (Model_Error)InstanceManager.getOperInstance().taxDskOper(
                    ConstInfo.OperType.OPR_INV_PAPER_UNINIT, "");
                // The cached flag is cleared only when the device confirms uninitialisation.
                if (ret.errcode == "0")
                {
                    ConstInfo.FTaxDisk = false;
                }
                else
                {
                    // Only the error code is shown on failure, and the flag stays true.
                    CCommonHelper.ShowMessage(ret.errcode);
                }
            }
        }
    }
}
