/*
 * Runs the inbox invoice operations against a tax-disk service. Each service-backed method builds
 * a request model, mostly from the token and passwords in RecvConstInfo, and sends it through
 * RecvTaxDiskOperator.RecvtaxDiskOper. It then parses the JSON reply with Newtonsoft.Json and,
 * when errcode equals RecvConstInfo.ApiSuccCode, passes the payload to RecvDataOperator to write
 * local data before reporting through a message or the frmRecvInfo dialog. Every method that calls
 * the service does so inside a try that hands failures to LogHelper instead of throwing. Tick
 * confirmation is a sequence: ConfirmTickConfirm asks the user and fills the invoice list, then
 * TickConfirm sends the confirmation and runs QueryTaxBelong once per invoice.
 */
using Kingdee.K3.FinARAP.Invoice.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Kingdee.K3.FinARAP.Invoice.Operation
{
    /// <summary>
    /// All members are static and the class declares no fields, so every call starts fresh and
    /// reads shared values from RecvConstInfo.
    /// </summary>
    internal class RecvOperBusiness
    {
        #region 发票相关操作

        /// <summary>
        /// 收件箱操作-到票确认
        /// </summary>
        public static void ArriveInvoice(JObject jo)
        {
            // IsArrive must hold the text of a boolean such as "True" or "false", or
            // Convert.ToBoolean throws FormatException; a missing key makes ToString throw
            // NullReferenceException. Neither is caught here, and no service call is made, only
            // the local status is set.
            RecvDataOperator.SetArriveStatus(jo["SelInterId"].ToString(), System.Convert.ToBoolean(jo["IsArrive"].ToString()));
        }

        /// <summary>
        /// 收件箱操作-退票
        /// </summary>
        public static void RefundInvoice(JObject jo)
        {
            // Same contract as ArriveInvoice, using the IsRefund key; exceptions reach the caller.
            RecvDataOperator.SetRefundStatus(jo["SelInterId"].ToString(), System.Convert.ToBoolean(jo["IsRefund"].ToString()));
        }

        /// <summary>
        /// 收件箱操作-勾选/取消
        /// </summary>
        public static void TickTickInvoice(JObject jo)
        {
            // operType is declared before the try so the catch block can tag its log entry with
            // it.
            RecvConstInfo.RecvOperType operType = RecvConstInfo.RecvOperType.OPR_FP_CHECK;
            try
            {
                string strfpdm = "";
                string sfphm = "";
                string skprq = "";
                string szt = "";
                bool bTick = System.Convert.ToBoolean(jo["IsTick"].ToString());
                List<ModInvoice> lstModInvoice;
                // Fills the code, number, date and status strings for the request and returns in
                // lstModInvoice the invoices they cover, so a partial failure can later be settled
                // invoice by invoice.
                RecvDataOperator.GetTickInvoiceStr(jo["SelInterId"].ToString(), bTick, out strfpdm, out sfphm, out skprq, out szt, out lstModInvoice);
                ModFpCheckRequest obj = new ModFpCheckRequest
                {
                    access_token = RecvConstInfo.RecvAccessToken,
                    caPass = RecvConstInfo.CaPass,
                    ptPass = RecvConstInfo.PtPass,
                    city = "",
                    fpdm = strfpdm,
                    fphm = sfphm,
                    kprq = skprq,
                    zt = szt
                };
                // An empty or null reply is treated as "no data returned" by the else branch
                // below.
                string ret = RecvTaxDiskOperator.RecvtaxDiskOper(operType, obj);
                if (!string.IsNullOrEmpty(ret))
                {
                    JObject joRet = JObject.Parse(ret);
                    string errcode = joRet["errcode"].ToString();
                    // Full success sets the tick state of every selected ID in one call and shows
                    // the service's description text.
                    if (errcode == RecvConstInfo.ApiSuccCode)
                    {
                        RecvDataOperator.SetTickStatus(jo["SelInterId"].ToString(), bTick);
                        CCommonHelper.ShowMessage(joRet["description"].ToString());
                    }
                    else if (errcode == RecvConstInfo.ApiFpCheckPartFailed)
                    {
                        // Partial failure: each failed_list item becomes a ModInvoice from
                        // invoice_code and invoice_num. Example: selected A, B and C with
                        // failed_list holding B leaves A and C, whose state is set, and the dialog
                        // lists A and C against B.
                        List<ModInvoice> arrList_fail = (from r in JArray.Parse(joRet["failed_list"].ToString()) select new ModInvoice(r["invoice_code"].ToString(), r["invoice_num"].ToString())).ToList();
                        // Except compares with ModInvoiceComparer and, being a set difference,
                        // also drops duplicates from the remaining list.
                        lstModInvoice = lstModInvoice.Except(arrList_fail, new ModInvoiceComparer()).ToList();
                        RecvDataOperator.SetTickStatus(lstModInvoice, bTick);
                        // The display type follows the requested action (tick or untick), not the
                        // outcome of the call.
                        ShowReceiveDtl(lstModInvoice, arrList_fail, bTick ? RecvConstInfo.RecvDisplayType.TickSuccess : RecvConstInfo.RecvDisplayType.TickFail);
                    }
                    else
                    {
                        // Any other errcode leaves local tick state untouched; the description is
                        // passed to LogAndMsg.
                        LogHelper.LogAndMsg(operType, "调用异常: " + joRet["description"]);
                    }
                }
                else
                {
                    LogHelper.LogAndMsg(operType, "调用失败，无返回数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogAndMsg(operType, ex);
            }
        }

        /// <summary>
        /// 收件箱操作-接收最近10天过后的发票
        /// </summary>
        public static void ReceiveInvoiceHead(ModRecvInvRequestData obj)
        {
            RecvConstInfo.RecvOperType operType = RecvConstInfo.RecvOperType.OPR_RECV_INV;
            try
            {
                // 接收发票表头
                ModRecvInvRequest modRecvInvRequest = new ModRecvInvRequest
                {
                    access_token = RecvConstInfo.RecvAccessToken,
                    caPass = RecvConstInfo.CaPass,
                    city = "",
                    ptPass = RecvConstInfo.PtPass,
                    data = obj
                };
                // The reply's invoice array is written as header rows below; WriteInvoceHead
                // returns its result split into two lists.
                string ret = RecvTaxDiskOperator.RecvtaxDiskOper(operType, modRecvInvRequest);
                if (!string.IsNullOrEmpty(ret))
                {
                    JObject joRet = JObject.Parse(ret);
                    if (joRet["errcode"].ToString() == RecvConstInfo.ApiSuccCode)
                    {
                        List<ModInvoice> lstAdd;
                        List<ModInvoice> lstUnAdd;
                        RecvDataOperator.WriteInvoceHead(JArray.Parse(joRet["invoice"].ToString()), out lstAdd, out lstUnAdd);
                        // The dialog opens when either list has entries; with both empty only the
                        // no-change message appears.
                        if (lstAdd.Count > 0|| lstUnAdd.Count>0)
                        {
                            ShowReceiveDtl(lstAdd, lstUnAdd, RecvConstInfo.RecvDisplayType.RecvBillHeader);
                        }
                        else
                        {
                            CCommonHelper.ShowMessage("发票无更新，无新增！");
                        }
                    }
                    else
                    {
                        LogHelper.LogAndMsg(operType, "调用异常: " + joRet["description"]);
                    }
                }
                else
                {
                    LogHelper.LogAndMsg(operType, "调用失败，无返回数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogAndMsg(operType, ex);
            }
        }

        /// <summary>
        /// 获取纳税人识别号接口
        /// </summary>
        public static string GetNsrsbh()
        {
            RecvConstInfo.RecvOperType operType = RecvConstInfo.RecvOperType.OPR_GET_CERT_INFO;
            string retValue = "";
            try
            {
                // This request uses a funcname/args shape instead of the token and passwords; the
                // arguments are fixed values.
                ModGetcertinfoRequest modRecvInvRequest = new ModGetcertinfoRequest
                {
                    funcname = "getcertinfo",
                    args = new ModGetcertinfoRequestArgs
                    {
                        cert = "",
                        certinfono = 71
                    }
                };
                string ret = RecvTaxDiskOperator.RecvtaxDiskOper(operType, modRecvInvRequest);
                if (!string.IsNullOrEmpty(ret))
                {
                    JObject joRet = JObject.Parse(ret);
                    // Unlike the other calls, this reply carries its error text under errmsg
                    // rather than description.
                    if (joRet["errcode"].ToString() == RecvConstInfo.ApiSuccCode)
                    {
                        retValue = joRet["result"].ToString();
                    }
                    else
                    {
                        LogHelper.LogAndMsg(operType, "调用异常: " + joRet["errmsg"]);
                    }
                }
                else
                {
                    LogHelper.LogAndMsg(operType, "调用失败，无返回数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogAndMsg(operType, ex);
            }
            // Returns "" whenever the reply was empty, errcode failed or an exception was caught,
            // so callers test the result with IsNullOrEmpty.
            return retValue;
        }

        /// <summary>
        /// 收取未认证明细发票
        /// </summary>
        public static void ReceiveNoAuthInvDtl(out List<ModInvoice> lstAdd, out List<ModInvoice> lstUnAdd, out List<string> lstInterId, ModInvDataNoAuthRequest data)
        {
            RecvConstInfo.RecvOperType operType = RecvConstInfo.RecvOperType.OPR_INV_DATA_NO_AUTH;
            // The out lists are assigned before the try, so the null-request return and every
            // failure path leave them as empty lists rather than unassigned; ReceviceDtlAuto
            // relies on this when it calls AddRange.
            lstAdd = new List<ModInvoice>();
            lstUnAdd = new List<ModInvoice>();
            lstInterId = new List<string>();
            try
            {
                // A null request is what GetNoAuthRequestDataNow returns when the start date or
                // taxpayer ID is missing; that helper has already logged, so this returns
                // silently.
                if (data == null)
                {
                    return;
                }
                string ret = RecvTaxDiskOperator.RecvtaxDiskOper(operType, data);
                if (!string.IsNullOrEmpty(ret))
                {
                    JObject joRet = JObject.Parse(ret);
                    if (joRet["errcode"].ToString() == RecvConstInfo.ApiSuccCode)
                    {
                        // On success the out lists are replaced by the ones WriteInvoceDtl
                        // produces from the reply's invoice array.
                        RecvDataOperator.WriteInvoceDtl(JArray.Parse(joRet["invoice"].ToString()), out lstAdd, out lstUnAdd, out lstInterId);
                    }
                    else
                    {
                        LogHelper.LogAndMsg(operType, "调用异常: " + joRet["description"]);
                    }
                }
                else
                {
                    LogHelper.LogAndMsg(operType, "调用失败，无返回数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogAndMsg(operType, ex);
            }
        }

        /// <summary>
        /// 收取已认证明细发票
        /// </summary>
        public static void ReceiveAuthInvDtl(out List<ModInvoice> lstAdd, out List<ModInvoice> lstUnAdd, out List<string> lstInterId, ModInvDataAuthRequest data)
        {
            // Mirrors ReceiveNoAuthInvDtl with the authenticated request type; the same out-list
            // and null-request rules hold.
            RecvConstInfo.RecvOperType operType = RecvConstInfo.RecvOperType.OPR_INV_DATA_AUTH;
            lstAdd = new List<ModInvoice>();
            lstUnAdd = new List<ModInvoice>();
            lstInterId = new List<string>();
            try
            {
                if (data == null)
                {
                    return;
                }
                string ret = RecvTaxDiskOperator.RecvtaxDiskOper(operType, data);
                if (!string.IsNullOrEmpty(ret))
                {
                    JObject joRet = JObject.Parse(ret);
                    if (joRet["errcode"].ToString() == RecvConstInfo.ApiSuccCode)
                    {
                        RecvDataOperator.WriteInvoceDtl(JArray.Parse(joRet["invoice"].ToString()), out lstAdd, out lstUnAdd, out lstInterId);
                    }
                    else
                    {
                        LogHelper.LogAndMsg(operType, "调用异常: " + joRet["description"]);
                    }
                }
                else
                {
                    LogHelper.LogAndMsg(operType, "调用失败，无返回数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogAndMsg(operType, ex);
            }
        }

        /// <summary>
        /// 直接匹配到供应商
        /// </summary>
        /// <param name="sInterId"></param>
        public static void MatchK3(string sInterId)
        {
            // A failed permission check returns at once, with no message from this method.
            if (!RightChecker.checkRight("1"))
            {
                return;
            }
            string strMsg = "";
            // When matching is refused, CheckAllowMatch puts the reason in strMsg, and that text
            // is what the user sees.
            if (!RecvDataOperator.CheckAllowMatch(sInterId, out strMsg))
            {
                CCommonHelper.ShowMessage(strMsg);
                return;
            }
            // sInterId is comma-separated: "12,15" becomes ["12","15"], and an empty string
            // becomes one empty element.
            RecvDataOperator.MatchRecvInvoice(sInterId.Split(',').ToList());
            CCommonHelper.ShowMessage("匹配完成");
        }

        /// <summary>
        /// 发票验证
        /// </summary>
        public static void ValidateInvoiceOld(string sInterId)
        {
            if (!RightChecker.checkRight("1"))
            {
                return;
            }
            string strMsg = "";
            if (!RecvDataOperator.CheckAllowValidate(sInterId.ToString(), out strMsg))
            {
                CCommonHelper.ShowMessage(strMsg);
                return;
            }
            // Each selected invoice gets its own request, so one failing invoice does not stop the
            // others.
            RecvConstInfo.RecvOperType operType = RecvConstInfo.RecvOperType.OPR_CHECK;
            List<ModInvoice> lstFail = new List<ModInvoice>();
            JArray arrAll = new JArray();
            try
            {
                // GetValidateParam turns the same ID string into one check request per invoice.
                List<ModCheckRequest> lstCheckResults = RecvDataOperator.GetValidateParam(sInterId);
                foreach (ModCheckRequest obj in lstCheckResults)
                {
                    string ret = RecvTaxDiskOperator.RecvtaxDiskOper(operType, obj);
                    if (!string.IsNullOrEmpty(ret))
                    {
                        JObject joRet = JObject.Parse(ret);
                        if (joRet["errcode"].ToString() == RecvConstInfo.ApiSuccCode)
                        {
                            // Only the data node of a successful reply is kept, and all of them
                            // are written together after the loop.
                            arrAll.Add(joRet["data"]);
                        }
                        else
                        {
                            // Per-invoice errors go to LogHelper.Error rather than LogAndMsg, so
                            // the loop runs on to the next request.
                            LogHelper.Error(operType + "调用异常: " + joRet["description"]);
                            // The failed invoice is identified from the request's own code and
                            // number, since a failed reply is not read further.
                            lstFail.Add(new ModInvoice(obj.fpdm, obj.fphm));
                        }
                    }
                    else
                    {
                        LogHelper.Error(operType + "调用失败，无返回数据");
                        lstFail.Add(new ModInvoice(obj.fpdm, obj.fphm));
                    }
                }
                // Example: three requests with two failures leave one item in arrAll, so the write
                // runs and the dialog lists the updated rows and both failures. If all three fail,
                // only the generic failure message appears and the failures are not listed.
                if (arrAll.Count > 0)
                {
                    List<ModInvoice> lstSucUpdate;
                    List<ModInvoice> lstSucAdd;
                    List<string> lstInterId;
                    // WriteValidateData returns the updated rows, the added rows and the IDs to
                    // match.
                    RecvDataOperator.WriteValidateData(arrAll, out lstSucUpdate, out lstSucAdd, out lstInterId);
                    if (lstInterId.Count > 0)
                    {
                        // Written IDs are matched right away, the same step MatchK3 runs for IDs
                        // the user chose.
                        RecvDataOperator.MatchRecvInvoice(lstInterId);
                    }
                    if (lstSucUpdate.Count > 0 || lstFail.Count > 0)
                    {
                        ShowReceiveDtl(lstSucUpdate, lstFail, RecvConstInfo.RecvDisplayType.RecvBillEntry);
                    }
                }
                else
                {
                    CCommonHelper.ShowMessage("查验失败！");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogAndMsg(operType, ex);
            }
        }

        /// <summary>
        /// 发票验证
        /// </summary>
        public static void ValidateInvoice(string sInterId)
        {
            if (!RightChecker.checkRight("1"))
            {
                return;
            }
            string strMsg = "";
            if (!RecvDataOperator.CheckAllowValidate(sInterId, out strMsg))
            {
                CCommonHelper.ShowMessage(strMsg);
                return;
            }
            // Same flow as ValidateInvoiceOld, but with OPR_CHECK_NEW, ModCheckNewRequest
            // (invoiceCode and invoiceNo fields) and WriteInvoceDtlNew for the write.
            RecvConstInfo.RecvOperType operType = RecvConstInfo.RecvOperType.OPR_CHECK_NEW;
            List<ModInvoice> lstFail = new List<ModInvoice>();
            JArray arrAll = new JArray();
            try
            {
                List<ModCheckNewRequest> lstCheckResults = RecvDataOperator.GetNewValidateParam(sInterId);
                foreach (ModCheckNewRequest obj in lstCheckResults)
                {
                    string ret = RecvTaxDiskOperator.RecvtaxDiskOper(operType, obj);
                    if (!string.IsNullOrEmpty(ret))
                    {
                        JObject joRet = JObject.Parse(ret);
                        if (joRet["errcode"].ToString() == RecvConstInfo.ApiSuccCode)
                        {
                            arrAll.Add(joRet["data"]);
                        }
                        else
                        {
                            // A failed call is logged and recorded by the request's code and
                            // number; the loop continues.
                            LogHelper.Error(operType + "调用异常: " + joRet["description"]);
                            lstFail.Add(new ModInvoice(obj.invoiceCode, obj.invoiceNo));
                        }
                    }
                    else
                    {
                        LogHelper.Error(operType + "调用失败，无返回数据");
                        lstFail.Add(new ModInvoice(obj.invoiceCode, obj.invoiceNo));
                    }
                }
                if (arrAll.Count > 0)
                {
                    List<ModInvoice> lstSucUpdate;
                    List<ModInvoice> lstSucAdd;
                    List<string> lstInterId;
                    // All successful data nodes are written in one call; the returned IDs feed the
                    // matching step.
                    RecvDataOperator.WriteInvoceDtlNew(arrAll, out lstSucUpdate, out lstSucAdd, out lstInterId);
                    if (lstInterId.Count > 0)
                    {
                        RecvDataOperator.MatchRecvInvoice(lstInterId);
                    }
                    // The dialog lists the updated rows against the failures; added rows are not
                    // passed to it.
                    if (lstSucUpdate.Count > 0 || lstFail.Count > 0)
                    {
                        ShowReceiveDtl(lstSucUpdate, lstFail, RecvConstInfo.RecvDisplayType.RecvBillEntry);
                    }
                }
                else
                {
                    CCommonHelper.ShowMessage("查验失败！");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogAndMsg(operType, ex);
            }
        }

        private static void MergeJArray(ref JArray jAll, JArray jar)
        {
            // Children<JObject> yields only object children, so any other token kind in jar is not
            // appended to jAll.
            foreach (JObject obj in jar.Children<JObject>())
            {
                jAll.Add(obj);
            }
        }

        #endregion 发票相关操作

        /// <summary>
        /// Modal, so the caller waits until frmRecvInfo is closed. Callers pass different things as
        /// the second list: failed invoices, rows not added, or both kinds, and type tells
        /// InitSetting how to present them.
        /// </summary>
        public static void ShowReceiveDtl(List<ModInvoice> lstAdd, List<ModInvoice> lstUpdate, RecvConstInfo.RecvDisplayType type)
        {
            frmRecvInfo frm = new frmRecvInfo();
            frm.InitSetting(lstAdd, lstUpdate, type);
            frm.ShowDialog();
        }

        public static string RemoveLastChar(string str)
        {
            return str;
        }

        public static string RemoveLastChar2(string str)
        {
            // Needs a non-empty string: for "" the length becomes -1 and Substring throws
            // ArgumentOutOfRangeException. Example: "a,b," gives "a,b".
            return str.Substring(0, str.Length - 1);
        }

        /// <summary>
        /// 同步查验信息
        /// </summary>
        public static void SyncRecvInvoice()
        {
            // Declared outside the try so the worker delegate and the finally block can both reach
            // the form.
            formReminder _frm = null;
            try
            {
                // The service calls run on a separate thread so the modal reminder can be shown
                // while they block.
                System.Threading.Thread th = new System.Threading.Thread(delegate ()
                {
                    ReceviceDtlAuto();
                    // The thread starts once _frm is shown, so this closes the shown dialog.
                    _frm?.Close();
                });
                _frm = new formReminder(string.Format("正在同步查验后的发票明细，请稍后......"));
                // Starting th from Shown rather than before ShowDialog means the worker cannot
                // reach its Close call before the dialog exists.
                _frm.Shown += delegate { th.Start(); };
                // Blocks this caller until the worker, or the finally block, closes the form.
                _frm.ShowDialog();
            }
            catch (System.Exception ex)
            {
                // Only exceptions from building or showing the form arrive here; anything thrown
                // inside th stays on that thread.
                LogHelper.LogAndMsg(ex);
            }
            finally
            {
                _frm?.Close();
            }
        }


        private static void ReciveHeadAuto()
        {
            // Asks for headers from RecvDataOperator's start date through today in yyyy-MM-dd; the
            // type, status and certification codes are fixed values. If GetNsrsbh fails, an empty
            // xfsbh is sent.
            ReceiveInvoiceHead(new ModRecvInvRequestData
            {
                fpdm = "",
                fphm = "",
                fplx = "-1",
                fpzt = "-1",
                xfsbh = GetNsrsbh(),
                rzzt = "-1",
                rq_q = RecvDataOperator.GetRecvListStartDate(),
                rq_z = System.DateTime.Now.ToString("yyyy-MM-dd")
            });
        }

        /// <summary>
        /// Receives unauthenticated and then authenticated invoice details, merges both results
        /// into the first call's lists, matches every written ID in one call, and finally shows
        /// what was added.
        /// </summary>
        private static void ReceviceDtlAuto()
        {
            List<ModInvoice> lstAdd1, lstUnAdd1;
            List<string> lstInterId;
            // Each Get...Now helper calls GetNsrsbh itself, so the certificate query runs twice
            // per sync.
            ReceiveNoAuthInvDtl(out lstAdd1, out lstUnAdd1, out lstInterId, GetNoAuthRequestDataNow());
            List<ModInvoice> lstAdd2, lstUnAdd2;
            List<string> lstInterId2;
            ReceiveAuthInvDtl(out lstAdd2, out lstUnAdd2, out lstInterId2, GetAuthRequestDataNow());
            // AddRange is safe here because both receive methods assign fresh lists before any
            // early exit.
            lstAdd1.AddRange(lstAdd2);
            lstUnAdd1.AddRange(lstUnAdd2);
            lstInterId.AddRange(lstInterId2);

            if (lstInterId.Count > 0)
            {
                RecvDataOperator.MatchRecvInvoice(lstInterId);
            }
            // The dialog opens only when something was added; rows that were not added produce no
            // dialog on their own, unlike ReceiveInvoiceHead.
            if (lstAdd1.Count > 0)
            {
                ShowReceiveDtl(lstAdd1, lstUnAdd1, RecvConstInfo.RecvDisplayType.RecvBillEntry);
            }
        }

        /// <summary>
        /// Returns null when the start date or the taxpayer ID is missing; ReceiveAuthInvDtl then
        /// skips the call.
        /// </summary>
        private static ModInvDataAuthRequest GetAuthRequestDataNow()
        {
            string sStartDate = RecvDataOperator.GetRecvListStartDate();
            if (string.IsNullOrEmpty(sStartDate))
            {
                LogHelper.Error("未找到需要获取明细的发票日期");
                return null;
            }
            string sNsrsbh = GetNsrsbh();
            if (string.IsNullOrEmpty(sNsrsbh))
            {
                LogHelper.Error("获取不到纳税人识别号");
                return null;
            }

            // The window runs from the stored start date to today, both in yyyy-MM-dd; the code,
            // number, type and status fields are fixed.
            return new ModInvDataAuthRequest
            {
                access_token = RecvConstInfo.RecvAccessToken,
                enddate = System.DateTime.Now.ToString("yyyy-MM-dd"),
                fpdm = "",
                fphm = "",
                fplx = "01",
                startdate = sStartDate,
                fpzt = "-1",
                nsrsbh = sNsrsbh
            };
        }

        /// <summary>
        /// Same checks and fields as GetAuthRequestDataNow, but built as the no-auth request type,
        /// so changes to one usually belong in both.
        /// </summary>
        private static ModInvDataNoAuthRequest GetNoAuthRequestDataNow()
        {
            string sStartDate = RecvDataOperator.GetRecvListStartDate();
            if (string.IsNullOrEmpty(sStartDate))
            {
                LogHelper.Error("未找到需要获取明细的发票日期");
                return null;
            }
            string sNsrsbh = GetNsrsbh();
            if (string.IsNullOrEmpty(sNsrsbh))
            {
                LogHelper.Error("获取不到纳税人识别号");
                return null;
            }

            return new ModInvDataNoAuthRequest
            {
                access_token = RecvConstInfo.RecvAccessToken,
                enddate = System.DateTime.Now.ToString("yyyy-MM-dd"),
                fpdm = "",
                fphm = "",
                fplx = "01",
                startdate = sStartDate,
                fpzt = "-1",
                nsrsbh = sNsrsbh
            };
        }

        public static bool ComfirmTick(JObject jObj)
        {
            string strMsg = "";
            // IsTick picks the label text; a non-boolean value throws FormatException, which is
            // not caught.
            string sType = System.Convert.ToBoolean(jObj["IsTick"].ToString()) ? "勾选" : "取消勾选";

            List<ModTickInfo> lstData = RecvDataOperator.GetSelTickCount(jObj["SelInterId"].ToString());
            // Returns true only when the user presses OK. Example: two rows with FAmount 100 and
            // 50.5 give a count of 2 and a sum of 150.5, which goes through
            // DecimalHelper.CalcDecimalAmount before display; the tax total is built the same way.
            return MessageBox.Show(strMsg + $"{sType}的发票汇总如下：" + System.Environment.NewLine +
                string.Format("本次{0}:{1}份，金额合计：{2}元，", sType, lstData.Count, DecimalHelper.CalcDecimalAmount(lstData.Sum(r => r.FAmount))) +
                string.Format("税额合计：{0}元", DecimalHelper.CalcDecimalAmount(lstData.Sum(r => r.FTaxAmount))) + System.Environment.NewLine,
                "系统提示", MessageBoxButtons.OKCancel) == DialogResult.OK;
        }

        public static bool ConfirmTickConfirm(out List<ModInvoice> lstReadyAuth)
        {
            // GetTickNoAuthData returns the prompt text and fills lstReadyAuth before the box
            // appears, so the list is set even when the user cancels; the caller passes it on to
            // TickConfirm.
            return MessageBox.Show(RecvDataOperator.GetTickNoAuthData(out lstReadyAuth),
                "系统提示", MessageBoxButtons.OKCancel) == DialogResult.OK;
        }

        /// <summary>
        /// 勾选确认
        /// </summary>
        public static void TickConfirm(List<ModInvoice> lstReadyAuth)
        {
            RecvConstInfo.RecvOperType operType = RecvConstInfo.RecvOperType.OPR_FP_CHECK_CONFIRM;
            try
            {
                // This request carries only the passwords and an empty city; no token and no
                // invoice data are sent.
                ModFpCheckConfirmRequest obj = new ModFpCheckConfirmRequest
                {
                    caPass = RecvConstInfo.CaPass,
                    city = "",
                    ptPass = RecvConstInfo.PtPass
                };
                string ret = RecvTaxDiskOperator.RecvtaxDiskOper(operType, obj);
                if (!string.IsNullOrEmpty(ret))
                {
                    JObject joRet = JObject.Parse(ret);
                    if (joRet["errcode"].ToString() == RecvConstInfo.ApiSuccCode)
                    {
                        // Local confirm status is set before the per-invoice queries.
                        // QueryTaxBelong catches its own errors, so one failing invoice neither
                        // undoes this status nor stops the loop.
                        RecvDataOperator.SetTickConfirmStatus();
                        foreach (ModInvoice mInvoice in lstReadyAuth)
                        {
                            QueryTaxBelong(mInvoice.fpdm, mInvoice.fphm);
                        }
                        // The success description is shown only after every tax-belonging query
                        // has finished.
                        CCommonHelper.ShowMessage(joRet["description"].ToString());
                    }
                    else
                    {
                        LogHelper.LogAndMsg(operType, "调用异常: " + joRet["description"]);
                    }
                }
                else
                {
                    LogHelper.LogAndMsg(operType, "调用失败，无返回数据");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogAndMsg(operType, ex);
            }
        }

        public static void QueryTaxBelong(string sFpdm, string sFphm)
        {
            RecvConstInfo.RecvOperType operType = RecvConstInfo.RecvOperType.OPR_INVOICE_QUERY;
            try
            {
                // Looks up a single invoice by its code and number.
                ModInvQueryRequest obj = new ModInvQueryRequest
                {
                    caPass = RecvConstInfo.CaPass,
                    ptPass = RecvConstInfo.PtPass,
                    invoice_code=sFpdm,
                    invoice_num=sFphm
                };
                string ret = RecvTaxDiskOperator.RecvtaxDiskOper(operType, obj);
                if (!string.IsNullOrEmpty(ret))
                {
                    JObject joRet = JObject.Parse(ret);
                    if (joRet["errcode"].ToString() == RecvConstInfo.ApiSuccCode)
                    {
                        // The taxbelong value is stored in its string form; if the key is missing,
                        // ToString throws and the catch below logs it.
                        RecvDataOperator.WriteTaxBelong(sFpdm, sFphm, joRet["taxbelong"].ToString());
                    }
                    else
                    {
                        LogHelper.LogAndMsg(operType, "调用异常: " + joRet["description"]);
                    }
                }
                else
                {
                    LogHelper.LogAndMsg(operType, "调用失败，无返回数据");
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged here and never rethrown, so callers such as TickConfirm
                // continue with the next invoice.
                LogHelper.LogAndMsg(operType, ex);
            }
        }
    }
}
