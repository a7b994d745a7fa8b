/*
 * Runs the sales-invoice entry points. Each one takes a JSON parameter string or plain IDs and
 * parses it into cInvDataParams or cInvFinanceParams. It then applies RightChecker gates and
 * OperBusiness checks before handing the work to OperBusiness or to a dialog. The constructor
 * loads the XML settings file and the custom settings before any entry point can run. Long
 * operations share one pattern: a formReminder is stored in the shared fr field, its Shown handler
 * starts a worker thread, and ShowDialog blocks the caller until the worker or a finally block
 * closes fr. The plain-argument showInvoiceForm overload picks the red or blue path and rebuilds
 * parameters through OperBusiness.NewInvParams.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FinARAP.Invoice.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;
using Kingdee.K3.FinARAP.Invoice.Operation;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// One instance holds a single fr reference, so every method that creates a reminder overwrites
    /// the previous one. Any finally block or worker that closes fr acts on whatever fr refers to
    /// at that moment, which can be a reminder left over from an earlier call on the same instance.
    /// </summary>
    public class ARInvInterface
    {
        /// <summary>
        /// 提示窗。
        /// </summary>
        private formReminder fr;

        /// <summary>
        /// Loads the configuration file first and then the custom settings, so later calls see
        /// both. Nothing here catches exceptions, so a failure in either step reaches whoever
        /// creates the instance.
        /// </summary>
        public ARInvInterface()
        {
            //获取k3税控配置信息
            XMLHelper xml = new XMLHelper();
            xml.getXMLData("k3FinInvoiceInfo.xml");
            //初始化自定义设置信息
            DataOperator.InitZdytInfo();
        }

        /// <summary>
        /// 销售发票初始化接口。
        /// </summary>
        /// <param name="sInvParams"></param>
        public void InitSaleInvoiceData(string sInvParams)
        {
            // Exceptions from parsing, lookups or the dialog are logged and swallowed, so the
            // caller gets no failure signal. The finally block closes whatever fr refers to,
            // including after the early returns below, which happen before this call assigns fr.
            try
            {
                LogHelper.Info("ARInvInterface->InitSaleInvoiceData() 进入销售发票初始化接口。接口参数：" + sInvParams);

                //步骤1：解析接口传入的参数。
                cInvDataParams cInvParam = JsonHelper.JsonToObject<cInvDataParams>(sInvParams);

                //步骤2：取到单据内码，校验当前单据是否存在。
                string sFInterIDStr = OperBusiness.GetInvSelFInterIDStr(cInvParam);
                // An empty or whitespace-only ID string means nothing was selected, so the method
                // warns and stops before any rule check. A null result would throw at Trim and
                // land in the catch block instead.
                if (sFInterIDStr.Trim().Length == 0)
                {
                    PublicFunction.ShowMessage("未获取到选择的单据信息，初始化失败！", true,
                        MessageBoxIcon.Warning);
                    return;
                }

                //步骤3：检查所选单据，是否满足初始化机制。
                string sMsg = OperBusiness.CheckIsDoInitInvData(sFInterIDStr, true);
                // With true as the flag, CheckIsDoInitInvData checks the initialization rules. A
                // non-empty message means a rule failed, and that message is shown as it is.
                if (sMsg.Trim().Length > 0)
                {
                    PublicFunction.ShowMessage(sMsg, true, MessageBoxIcon.Warning);
                    return;
                }

                // Only a Yes answer goes on to the work. No skips it, and the finally block still
                // runs.
                if (MessageBox.Show(MultiLanguage.LoadKDString("即将对所选发票进行初始化设置，请检查无误点击确定？"),
                        MultiLanguage.LoadKDString("系统提示"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The worker starts once the reminder is shown, so its closing always finds
                    // the shown reminder.
                    fr = new formReminder(MultiLanguage.LoadKDString("正在进行初始化，请稍候......"));
                    fr.Shown += delegate { new Thread(
                        () =>
                        {
                            OperBusiness operBusiness = new OperBusiness();
                            operBusiness.DoInitSaleInvoiceData(sFInterIDStr, cInvParam.FCurUserID.ToString());

                            // Closing fr here is what makes ShowDialog on the calling thread
                            // return.
                            if (null != fr)
                            {
                                fr.Close();
                            }
                        }).Start(); };
                    // Blocks the calling thread until the worker above closes fr.
                    fr.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // This path only logs the error and shows no message to the user.
                LogHelper.Error("ARInvInterface->InitSaleInvoiceData() 异常：" + ex);
            }
            finally
            {
                if (null != fr)
                {
                    fr.Close();
                }
            }
        }

        /// <summary>
        /// 销售发票反初始化接口。
        /// </summary>
        /// <param name="sInvParams"></param>
        public void DeinitSaleInvoiceData(string sInvParams)
        {
            // Follows the same steps as InitSaleInvoiceData, but passes false as the check flag,
            // calls DoDeinitSaleInvoiceData for the work, and asks for no confirmation before
            // starting.
            try
            {
                LogHelper.Info("ARInvInterface->InitSaleInvoiceData() 进入销售发票反初始化接口。接口参数：" + sInvParams);

                //步骤1：解析接口传入的参数。
                cInvDataParams cInvParam = JsonHelper.JsonToObject<cInvDataParams>(sInvParams);

                //步骤2：取到单据内码，校验当前单据是否存在。
                string sFInterIDStr = OperBusiness.GetInvSelFInterIDStr(cInvParam);
                if (sFInterIDStr.Trim().Length == 0)
                {
                    PublicFunction.ShowMessage("未获取到选择的单据信息，反初始化失败！", true,
                        MessageBoxIcon.Warning);
                    return;
                }

                //步骤3：检查所选单据，是否满足反初始化机制。
                string sMsg = OperBusiness.CheckIsDoInitInvData(sFInterIDStr, false);
                // With false as the flag, the check applies the de-initialization rules. Any
                // message it returns stops the flow.
                if (sMsg.Trim().Length > 0)
                {
                    PublicFunction.ShowMessage(sMsg, true, MessageBoxIcon.Warning);
                    return;
                }

                // The reminder's Shown event starts the worker, so the worker's close finds this
                // reminder already on screen.
                fr = new formReminder(MultiLanguage.LoadKDString("正在进行反初始化，请稍候......"));
                fr.Shown += delegate { new Thread(
                    () =>
                    {
                        OperBusiness operBusiness = new OperBusiness();
                        operBusiness.DoDeinitSaleInvoiceData(sFInterIDStr, cInvParam.FCurUserID.ToString());

                        // The worker closes fr once DoDeinitSaleInvoiceData returns, which
                        // releases ShowDialog below.
                        if (null != fr)
                        {
                            fr.Close();
                        }
                    }).Start(); };
                fr.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error("ARInvInterface->InitSaleInvoiceData() 异常：" + ex);
            }
            finally
            {
                if (null != fr)
                {
                    fr.Close();
                }
            }
        }

        /// <summary>
        /// 开票1.5接口。
        /// </summary>
        /// <param name="sInvParams"></param>
        public void showInvoiceFormBak(string sInvParams)
        {
            // Every gate runs on the worker thread behind the reminder, so warnings appear while
            // fr is still open. The first failing gate ends the flow.
            try
            {
                LogHelper.Info("ARInvInterface->showInvoiceForm() 进入开票接口。接口参数：" + sInvParams);
                LogHelper.Info(sInvParams);

                //步骤1：解析接口传入的参数。
                cInvDataParams cInvParam = JsonHelper.JsonToObject<cInvDataParams>(sInvParams);

                // Every early return inside the thread closes fr itself, because the caller stays
                // blocked in ShowDialog until then; the thread starts once fr is shown.
                fr = new formReminder(MultiLanguage.LoadKDString("正在努力加载，请稍候......"));
                fr.Shown += delegate { new Thread(
                    () =>
                    {
                        //步骤2：检查开票机和软件信息，优先检查电票或者纸票
                        if (!RightChecker.checkSoftWare(cInvParam.InvoiceType))
                        {
                            if (null != fr)
                            {
                                fr.Close();
                            }
                            return;
                        }

                        if (!RightChecker.checkRight(cInvParam.InvoiceType))
                        {
                            if (null != fr)
                            {
                                fr.Close();
                            }
                            return;
                        }

                        //步骤3：仅支持销售增值税发票和销售普通发票开具，不支持销售收据和表格开票及电子专票开票。
                        if (cInvParam.FClassTypeID.ToString() != "1000002"
                            && cInvParam.FClassTypeID.ToString() != "1000000")
                        {
                            // Reached when FClassTypeID is neither 1000002 nor 1000000, compared
                            // as strings. For example, 1000001 lands here and stops.
                            PublicFunction.ShowMessage(
                                MultiLanguage.LoadKDString("仅支持销售增值税发票和销售普通发票开具！", "EBO"),
                                true,
                                MessageBoxIcon.Warning);

                            if (null != fr)
                            {
                                fr.Close();
                            }
                            return;
                        }
                        // A 1000002 bill passes the gate above but is rejected here when
                        // InvoiceType is "2"; with InvoiceType "1" it continues.
                        if (cInvParam.FClassTypeID.ToString() == "1000002" && cInvParam.InvoiceType == "2")
                        {
                            PublicFunction.ShowMessage(
                                MultiLanguage.LoadKDString("税务局暂不支持开具电子专用发票！", "EBO"),
                                true,
                                MessageBoxIcon.Warning); if (null != fr)
                            {
                                fr.Close();
                            }
                            return;
                        }
                        //步骤4.2：单据未关联红字信息单，走法蓝字发票开具流程。
                        string sFInterID = OperBusiness.GetInvSelFInterIDStr(cInvParam);
                        // isRedBill decides the branch. Red bills are sent elsewhere with a
                        // warning, and only blue bills reach showForm.
                        cInvParam.IsRedInvBill = OperBusiness.isRedBill(sFInterID);
                        if (cInvParam.IsRedInvBill)
                        {
                            PublicFunction.ShowMessage(
                                MultiLanguage.LoadKDString("请到销项增值税发票序时簿去开红字发票！", "EBO"),
                                true,
                                MessageBoxIcon.Warning);
                            if (null != fr)
                            {
                                fr.Close();
                            }
                            return;
                        }
                        // showForm runs on this worker thread, and its finally block closes fr,
                        // which releases ShowDialog on the calling thread.
                        showForm(cInvParam);
                    }
                ).Start(); };
                fr.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error("ARInvInterface->showInvoiceForm() 异常：" + ex);
            }
            finally
            {
                if (null != fr)
                {
                    fr.Close();
                }
            }
        }

        /// <summary>
        /// 开票2.0.1接口。
        /// </summary>
        /// <param name="sInvParams"></param>
        public void showInvoiceForm(string sInvParams)
        {
            // Unlike showInvoiceFormBak, this runs every gate on the calling thread with no
            // reminder. It keeps evaluating after a failure, and bIsContinue collects the results,
            // so one call can show several warnings.
            try
            {
                bool bIsContinue = true;
                LogHelper.Info("ARInvInterface->showInvoiceForm() 进入开票接口。接口参数：" + sInvParams);
                LogHelper.Info(sInvParams);

                //步骤1：解析接口传入的参数。
                cInvDataParams cInvParam = JsonHelper.JsonToObject<cInvDataParams>(sInvParams);

                //步骤2：检查开票机和软件信息，优先检查电票或者纸票
                if (!RightChecker.checkSoftWare(cInvParam.InvoiceType))
                {
                    bIsContinue = false;
                }

                // checkRight still runs when checkSoftWare has already failed. Both results feed
                // bIsContinue.
                if (!RightChecker.checkRight(cInvParam.InvoiceType))
                {
                    bIsContinue = false;
                }

                //步骤3：仅支持销售增值税发票和销售普通发票开具，不支持销售收据和表格开票及电子专票开票。
                if (cInvParam.FClassTypeID.ToString() != "1000002"
                    && cInvParam.FClassTypeID.ToString() != "1000000")
                {
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("仅支持销售增值税发票和销售普通发票开具！", "EBO"),
                        true,
                        MessageBoxIcon.Warning);

                    bIsContinue = false;
                }
                if (cInvParam.FClassTypeID.ToString() == "1000002" && cInvParam.InvoiceType == "2")
                {
                    PublicFunction.ShowMessage(
                        MultiLanguage.LoadKDString("税务局暂不支持开具电子专用发票！", "EBO"),
                        true,
                        MessageBoxIcon.Warning);
                    bIsContinue = false;
                }
                // The red-bill lookup happens only when every earlier gate passed.
                if (bIsContinue)
                {
                    //步骤4.2：单据未关联红字信息单，走法蓝字发票开具流程。
                    string sFInterID = OperBusiness.GetInvSelFInterIDStr(cInvParam);
                    cInvParam.IsRedInvBill = OperBusiness.isRedBill(sFInterID);
                    if (cInvParam.IsRedInvBill)
                    {
                        PublicFunction.ShowMessage(
                            MultiLanguage.LoadKDString("请到销项增值税发票序时簿去开红字发票！", "EBO"),
                            true,
                            MessageBoxIcon.Warning);
                        bIsContinue = false;
                    }
                    else
                    {
                        // No reminder is created on this path, yet showForm's finally block still
                        // closes fr, which may refer to a reminder from an earlier call.
                        showForm(cInvParam);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("ARInvInterface->showInvoiceForm() 异常：" + ex);
            }
        }

        /// <summary>
        /// 开蓝字发票。
        /// </summary>
        /// <param name="cInvParams">cInvDataParams</param>
        private void showForm(cInvDataParams cInvParams)
        {
            // checkROB runs on the selected IDs before the form opens. An exception from either
            // call is shown to the user and logged. The finally block logs the end and closes fr,
            // which ends the reminder in showInvoiceFormBak.
            try
            {
                LogHelper.Info("ARInvInterface->showForm() 开具蓝字发票_开始。");

                OperBusiness.checkROB(OperBusiness.GetInvSelFInterIDStr(cInvParams));
                new OperBusiness().showInvoiceForm(cInvParams);
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage("ARInvInterface.showForm()" + ex.Message, true, MessageBoxIcon.Warning);
                LogHelper.Error("ARInvInterface->showForm() 异常：" + ex);
            }
            finally
            {
                LogHelper.Info("ARInvInterface->showForm() 开具蓝字发票_结束。");
                if (null != fr)
                {
                    fr.Close();
                }
            }
        }

        /// <summary>
        /// 开红字发票。
        /// </summary>
        /// <param name="cInvParams"></param>
        private void showRedForm(cInvDataParams cInvParams)
        {
            // Only FClassTypeID 1000000 is accepted here. Any other value, such as 1000002, gets
            // the warning and returns, and the finally block still closes fr.
            try
            {
                LogHelper.Info("ARInvInterface->showRedForm() 开具红字发票_开始。");
                string sFInterID = OperBusiness.GetInvSelFInterIDStr(cInvParams);
                if (cInvParams.FClassTypeID.ToString() != "1000000")
                {
                    PublicFunction.ShowMessage("只支持增值税普通发票红冲！", true, MessageBoxIcon.Warning);
                    return;
                }
                // 原蓝字发票的种类相符时，填写原蓝字发票代码号码（frmRedBill）后开红字发票
                if (RightChecker.checkRedInvoiceType(cInvParams.InvoiceType, sFInterID))
                {
                    // setData fetches invoice info and fills in the original code and number
                    // before the dialog appears. ShowDialog then blocks until frmRedBill closes.
                    frmRedBill frm = new frmRedBill();
                    frm.setData(sFInterID, cInvParams.FClassTypeID.ToString(), cInvParams.FApplication, cInvParams.FCurUserID.ToString(),
                        cInvParams.InvoiceType, cInvParams.MergeType.ToString());
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage("ARInvInterface.showRedForm()" + ex.Message, true, MessageBoxIcon.Warning);
                LogHelper.Error("ARInvInterface->showRedForm() 异常：" + ex);
            }
            finally
            {
                LogHelper.Info("ARInvInterface->showRedForm() 开具红字发票_结束。");
                if (null != fr)
                {
                    fr.Close();
                }
            }
        }

        /// <summary>
        /// 申请红字信息。选择蓝字发票进行操作。
        /// </summary>
        /// <param name="sInterId"></param>
        /// <returns></returns>
        public bool ApplyRedInfo(string sInterId)
        {
            // Starts as false, so any early return or caught exception reports failure. Only the
            // OperBusiness result can make it true.
            bool bRet = false; // 默认不通过。
            try
            {
                // Both gates use the fixed invoice type "1", whatever the selected bill is.
                if (!RightChecker.checkSoftWare("1"))
                {
                    return false;
                }

                if (!RightChecker.checkRight("1"))
                {
                    return false;
                }

                // A comma means several IDs were passed, for example "12,15". Only a single ID is
                // accepted.
                if (sInterId.Contains(","))
                {
                    PublicFunction.ShowMessage("只能提交单张红字信息申请表！", true, MessageBoxIcon.Warning);
                    return false;
                }

                // Exceptions from this call are logged and leave bRet false.
                bRet = OperBusiness.ApplyRedInfo(sInterId);
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }

            return bRet;
        }

        /// <summary>
        /// 红字确认单开红字增值税专用票。
        /// </summary>
        /// <param name="sInvParams"></param>
        public void MakeRefInfo2Invoice(string sInvParams)
        {
            // Both gates run before the JSON is parsed. Exceptions are shown to the user but not
            // logged.
            try
            {
                LogHelper.Info("ARInvInterface->MakeRefInfo2Invoice() 进入专票红冲接口。接口参数：" + sInvParams);

                if (!RightChecker.checkSoftWare("1"))
                {
                    return;
                }

                if (!RightChecker.checkRight("1"))
                {
                    return;
                }

                //步骤1：解析参数
                cInvFinanceParams cInvParam = JsonHelper.JsonToObject<cInvFinanceParams>(sInvParams);

                //步骤3：未开具发票的红字确认单据，开红字增值税专用票。
                if (cInvParam.FInterID.Contains(","))
                {
                    // Reached when FInterID holds more than one comma-separated ID. A null
                    // FInterID throws at Contains and is reported through the catch block.
                    PublicFunction.ShowMessage(MultiLanguage.LoadKDString("不允许同时将多张红字信息申请表开具发票！"),
                        true,
                        MessageBoxIcon.Warning);
                    return;
                }

                new OperBusiness().showAppInfoRedInvoiceForm(cInvParam);
            }
            catch (Exception e)
            {
                PublicFunction.ShowMessage("ARInvInterface.MakeRefInfo2Invoice()" + e.Message, true, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 下载红字信息表。
        /// </summary>
        /// <param name="sCurId"></param>
        public void DownloadInfoApplication(string sCurId)
        {
            // sCurId goes to the filter dialog only after both gates pass with invoice type "1".
            // Exceptions are logged, not shown.
            try
            {
                if (!RightChecker.checkSoftWare("1"))
                {
                    return;
                }

                if (!RightChecker.checkRight("1"))
                {
                    return;
                }
                new frmInfoAppFilter(sCurId).ShowDialog();
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
        }

        /// <summary>
        /// 《开具蓝字发票》接口。
        /// </summary>
        /// <param name="FInterID">FInterID</param>
        /// <param name="FClassTypeID">FClassTypeID</param>
        /// <param name="curUserID">curUserID</param>
        /// <param name="FApplication">FApplication</param>
        /// <param name="invoiceType">invoiceType</param>
        /// <param name="merType">merType</param>
        public void showInvoiceForm(string FInterID, string FClassTypeID, string curUserID, string FApplication,
            string invoiceType, string merType = "0")
        {
            // 红字单据经frmRedBill红冲原蓝字发票，其余开蓝字发票。
            if (OperBusiness.isRedBill(FInterID))
            {
                // The red path runs RightChecker gates with the caller's invoiceType before
                // showing frmRedBill. The blue path gets its gates inside the JSON overload.
                showRedForm(FInterID, FClassTypeID, curUserID, FApplication, invoiceType, merType);
            }
            else
            {
                showForm(FInterID, FClassTypeID, curUserID, FApplication, invoiceType, merType);
            }
        }

        /// <summary>
        /// Builds a parameter object through NewInvParams and serializes it to JSON. This sends the
        /// blue path through the JSON showInvoiceForm, so it gets that method's gates and red-bill
        /// check.
        /// </summary>
        private void showForm(string FInterID, string FClassTypeID, string curUserID, string FApplication,
            string invoiceType,
            string merType)
        {
            showInvoiceForm(JsonHelper.ObjectToJson(OperBusiness.NewInvParams(FInterID, FClassTypeID, FApplication, curUserID, invoiceType, merType)));
        }

        private void showRedForm(string FInterID, string FClassTypeID, string curUserID, string FApplication,
            string invoiceType,
            string merType)
        {
            // && stops at the first failure, so checkRight is skipped when checkSoftWare fails. A
            // failed gate returns without a message from this method.
            if (RightChecker.checkSoftWare(invoiceType) && RightChecker.checkRight(invoiceType))
            {
                showRedForm(OperBusiness.NewInvParams(FInterID, FClassTypeID, FApplication, curUserID, invoiceType, merType));
            }
        }

        /// <summary>
        /// 专票红冲。
        /// </summary>
        /// <param name="sInvParams"></param>
        public void showRedInvoiceForm(string sInvParams)
        {
            // No RightChecker gates run here. The parsed parameters go straight to
            // OperBusiness.showRedInvoiceForm, and exceptions are only logged.
            try
            {
                LogHelper.Info("ARInvInterface->showInvoiceForm() 进入红字发票开票接口。接口参数：" + sInvParams);

                //步骤1：解析参数
                cInvFinanceParams cInvParam = JsonHelper.JsonToObject<cInvFinanceParams>(sInvParams);

                new OperBusiness().showRedInvoiceForm(cInvParam);
            }
            catch (Exception e)
            {
                LogHelper.Error("ARInvInterface->showInvoiceForm() 异常：" + e);
            }
        }

        /// <summary>
        /// 北京版《发票补打》，有接口调用。
        /// </summary>
        /// <param name="sInvParams"></param>
        public void showInvoiceAgainPrint(string sInvParams)
        {
            try
            {
                LogHelper.Info("ARInvInterface->showInvoiceAgainPrint() 进入发票补丁接口。接口参数：" + sInvParams);

                if (!RightChecker.checkSoftWare("1"))
                {
                    return;
                }

                if (!RightChecker.checkRight("1"))
                {
                    return;
                }

                //步骤1：解析主键
                cInvFinanceParams cInvParam = JsonHelper.JsonToObject<cInvFinanceParams>(sInvParams);
                // The FClassTypeID from the JSON is overwritten. IsBlue picks GetFinClassType for
                // a blue invoice and GetRedFinClassType otherwise.
                cInvParam.FClassTypeID = DataOperator.IsBlue(cInvParam.FInterID) ? DataOperator.GetFinClassType(cInvParam.FInterID) : DataOperator.GetRedFinClassType(cInvParam.FInterID);

                new OperBusiness().DoInvoiceAgainPrint(cInvParam);
            }
            catch (Exception e)
            {
                // This path both logs the exception and shows its message to the user.
                LogHelper.Error("ARInvInterface.showInvoiceAgainPrint(): ", e);
                PublicFunction.ShowMessage("ARInvInterface.showInvoiceAgainPrint()" + e.Message, true, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 发票作废。
        /// </summary>
        /// <param name="sInvParams"></param>
        public void showInvalidInvoice(string sInvParams)
        {
            try
            {
                LogHelper.Info("ARInvInterface->showInvalidInvoice() 进入发票作废接口。接口参数：" + sInvParams);

                if (!RightChecker.checkSoftWare("1"))
                {
                    return;
                }

                if (!RightChecker.checkRight("1"))
                {
                    return;
                }

                //步骤1：解析主键
                cInvFinanceParams cInvParam = JsonHelper.JsonToObject<cInvFinanceParams>(sInvParams);
                // Same derivation as in showInvoiceAgainPrint: the class type comes from the
                // database by colour, not from the JSON.
                cInvParam.FClassTypeID = DataOperator.IsBlue(cInvParam.FInterID) ? DataOperator.GetFinClassType(cInvParam.FInterID) : DataOperator.GetRedFinClassType(cInvParam.FInterID);
                LogHelper.Debug("财务发票类型：" + cInvParam.FClassTypeID);

                new OperBusiness().DoInvalidInvoice(cInvParam);
            }
            catch (Exception e)
            {
                // Exceptions are shown to the user but not logged on this path.
                PublicFunction.ShowMessage("ARInvInterface.showInvalidInvoice()" + e.Message, true, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 北京版《发票清单打印》接口，有接口调用。
        /// </summary>
        /// <param name="sInvParams"></param>
        public void showPrintList(string sInvParams)
        {
            try
            {
                LogHelper.Info("ARInvInterface->showPrintList() 进入发票清单打印接口。接口参数：" + sInvParams);

                if (!RightChecker.checkSoftWare("1"))
                {
                    return;
                }

                if (!RightChecker.checkRight("1"))
                {
                    return;
                }

                //步骤1：解析参数
                cInvFinanceParams cInvParam = JsonHelper.JsonToObject<cInvFinanceParams>(sInvParams);
                // The class type is derived from the invoice colour before DoPrintInvList receives
                // the parameters.
                cInvParam.FClassTypeID = DataOperator.IsBlue(cInvParam.FInterID) ? DataOperator.GetFinClassType(cInvParam.FInterID) : DataOperator.GetRedFinClassType(cInvParam.FInterID);

                new OperBusiness().DoPrintInvList(cInvParam);
            }
            catch (Exception e)
            {
                PublicFunction.ShowMessage("ARInvInterface.showPrintList()" + e.Message, true, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 《更新电票信息》。
        /// </summary>
        /// <returns></returns>
        public string getEleInvoiceInfo()
        {
            // Same worker-then-dialog pattern. getElecInvoiceInfo closes fr in its finally block,
            // and that is the only thing that unblocks ShowDialog here; the worker starts once fr
            // is shown, so that close always finds it.
            fr = new formReminder(MultiLanguage.LoadKDString("正在更新电子发票信息，请稍候......"));
            fr.Shown += delegate { new Thread(
                () =>
                {
                    // The reminder is closed by the finally block of getElecInvoiceInfo, not by
                    // this lambda.
                    getElecInvoiceInfo();
                }).Start(); };
            fr.ShowDialog();

            // Returns an empty string once the reminder closes, whatever the outcome of the
            // update.
            return "";
        }

        /// <summary>
        /// 获取线上电子发票信息。
        /// </summary>
        private void getElecInvoiceInfo()
        {
            // Runs on the worker thread, so an error message appears from that thread while fr may
            // still be open. The finally block then closes fr.
            try
            {
                OperBusiness.getEleInvoiceInfo();
            }
            catch (Exception e)
            {
                PublicFunction.ShowMessage("ARInvInterface.getElecInvoiceInfo()" + e.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                if (null != fr)
                {
                    fr.Close();
                }
            }
        }


        /// <summary>
        /// 《加载金税盘》。
        /// </summary>
        /// <returns></returns>
        public string openTaxDisk()
        {
            return "";
        }

        /// <summary>
        /// 《关闭金税盘》
        /// </summary>
        /// <returns></returns>
        public string closeTaxDisk()
        {
            string ret = "";
            try
            {
                // Failures are reported as a message, not through the return value, which stays an
                // empty string.
                OperBusiness.closeTaxDisk();
            }
            catch (Exception e)
            {
                PublicFunction.ShowMessage("ARInvInterface.closeTaxDisk()" + e.Message, true, MessageBoxIcon.Warning);
            }

            return ret;
        }

        /// <summary>
        /// 更新开票机信息面。
        /// </summary>
        /// <returns></returns>
        public string getTaxDiskInfo(string ca)
        {
            // getInfo closes this dialog in its finally block, including after its early return;
            // it starts once the dialog is shown.
            fr = new formReminder(MultiLanguage.LoadKDString("正在努力加载，请稍候......"));
            // The worker starts only after the reminder is shown, because getInfo's close is what
            // releases ShowDialog below.
            fr.Shown += delegate { new Thread(
                () =>
                {
                    getInfo(ca);
                }).Start(); };
            fr.ShowDialog();

            // Returns an empty string once the reminder closes, whatever the update did.
            return "";
        }

        /// <summary>
        /// 获取税局编码。
        /// </summary>
        /// <returns></returns>
        public string getTaxCoding()
        {
            // Passes OperBusiness.getTaxCodingInfo straight through. Nothing here catches
            // exceptions, so they reach the caller.
            return OperBusiness.getTaxCodingInfo();
        }

        /// <summary>
        /// 更新开票机信息。
        /// </summary>
        /// <param name="ca"></param>
        private void getInfo(string ca)
        {
            try
            {
                // Only the software check gates this update, with invoice type "1"; checkRight is
                // not called.
                if (!RightChecker.checkSoftWare("1"))
                {
                    return;
                }

                OperBusiness.getEnterInfo();
            }
            catch (Exception e)
            {
                // The error message is shown from the worker thread before the finally block
                // closes fr.
                PublicFunction.ShowMessage("ARInvInterface.getInfo()" + e.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                if (null != fr)
                {
                    fr.Close();
                }
            }
        }

        /// <summary>
        /// 设置发票系统参数。
        /// </summary>
        public void OpenAliveSet()
        {
            // Opens the settings dialog modally and returns when the user closes it.
            new frmAliveConn().ShowDialog();
        }
    }
}
