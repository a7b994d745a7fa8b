/*
 * Defines string-only invoice, line-item and operation-record models, and an entry class whose
 * public methods drive receiving, checking, matching, ticking, confirming and refunding invoices.
 * Most action methods take a JSON string, read the selected ids from "SelInterId" and hand them to
 * RecvOperBusiness. Ticking, arrival and refund first ask RecvDataOperator whether the action is
 * allowed and show its reason as a warning otherwise. Checking, matching and batch confirmation
 * show a loading indicator on a separate thread while the work runs on the calling thread, then
 * abort that thread in finally. Exceptions from the action methods that catch them are logged and
 * reported through LogHelper.LogAndMsg.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using Kingdee.K3.FinARAP.Invoice.Forms;
using Kingdee.K3.FinARAP.Invoice.Operation;
using Newtonsoft.Json.Linq;
using Kingdee.K3.FinARAP.Invoice.Models;
using System.Threading;
namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// Each backing field starts as an empty string, so every string property reads "" rather than
    /// null until something assigns it; only items has no initializer.
    /// </summary>
    public class Model_Invoice_New
    {
        private string Kplx="";
        private string Kphjse="";
        private string Pdf_url="";
        private string Xhf_dzdh="";
        private string Fpqqlsh="";
        private string Yfphm="";
        private string Xhf_mc="";
        private string Xhf_nsrsbh="";
        private string Yfpdm="";
        private string Kprq="";
        private string Bz="";
        private string Hjbhsje="";
        private string Ghf_mc="";
        private string Ghf_sj="";
        private string Sky="";
        private string Jshjje="";
        private string Fpdm="";
        private string Fphm="";
        private string Ghf_nsrsbh="";
        private string Ddh="";
        private string Ghf_dzdh="";
        private string Xhf_yhzh="";
        private string Fhr="";
        private string Kabao_url="";
        private string Kpy="";
        private string Ghf_yhzh="";
        private string Fwm="";
        private string Checkcode="";
        private string Zfbz="";
        public string kplx{get{return Kplx; }set{ Kplx=value;} }
        public string kphjse{get{return Kphjse; }set{ Kphjse=value;} }
        public string pdf_url{get{return Pdf_url; }set{ Pdf_url=value;} }
        public string xhf_dzdh{get{return Xhf_dzdh; }set{ Xhf_dzdh=value;} }
        public string fpqqlsh{get{return Fpqqlsh; }set{ Fpqqlsh=value;} }
        public string yfphm{get{return Yfphm; }set{ Yfphm=value;} }
        public string xhf_mc{get{return Xhf_mc; }set{ Xhf_mc=value;} }
        public string xhf_nsrsbh{get{return Xhf_nsrsbh; }set{ Xhf_nsrsbh=value;} }
        public string yfpdm{get{return Yfpdm; }set{ Yfpdm=value;} }
        public string kprq{get{return Kprq; }set{ Kprq=value;} }
        public string bz{get{return Bz; }set{ Bz=value;} }
        public string hjbhsje{get{return Hjbhsje; }set{ Hjbhsje=value;} }
        public string ghf_mc{get{return Ghf_mc; }set{ Ghf_mc=value;} }
        public string ghf_sj{get{return Ghf_sj; }set{ Ghf_sj=value;} }
        public string sky{get{return Sky; }set{ Sky=value;} }
        public string jshjje{get{return Jshjje; }set{ Jshjje=value;} }
        public string fpdm{get{return Fpdm; }set{ Fpdm=value;} }
        public string fphm{get{return Fphm; }set{ Fphm=value;} }
        public string ghf_nsrsbh{get{return Ghf_nsrsbh; }set{ Ghf_nsrsbh=value;} }
        public string ddh{get{return Ddh; }set{ Ddh=value;} }
        public string ghf_dzdh{get{return Ghf_dzdh; }set{ Ghf_dzdh=value;} }
        public string xhf_yhzh{get{return Xhf_yhzh; }set{ Xhf_yhzh=value;} }
        public string fhr{get{return Fhr; }set{ Fhr=value;} }
        public string kabao_url{get{return Kabao_url; }set{ Kabao_url=value;} }
        public string kpy{get{return Kpy; }set{ Kpy=value;} }
        public string ghf_yhzh{get{return Ghf_yhzh; }set{ Ghf_yhzh=value;} }
        public string fwm{get{return Fwm; }set{ Fwm=value;} }
        public string checkcode{get{return Checkcode; }set{ Checkcode=value;} }
        public string zfbz{get{return Zfbz; }set{ Zfbz=value;} }
        /// <summary>
        /// Auto-property with no initializer, so it is null on a new instance; code that iterates
        /// it must assign a list first or check for null.
        /// </summary>
        public List<Model_eleItem_New> items { get; set; }
        public Model_Invoice_New() { }

    }
    /// <summary>
    /// Internal item model with the same eleven string fields as Model_eleItem_New but without
    /// hsbz; Model_Invoice_New.items uses the _New type, not this one.
    /// </summary>
    class Model_eleItem
    {
        private string Xmdw="";
        private string Ggxh="";
        private string Se="";
        private string Xmmc="";
        private string Xmdj="";
        private string Xmsl="";
        private string Xmje="";
        private string Sl="";
        private string Byzd2="";
        private string Byzd1="";
        private string Byzd3="";
        public string xmdw{get{return Xmdw; }set{ Xmdw=value;} }
        public string ggxh{get{return Ggxh; }set{ Ggxh=value;} }
        public string se{get{return Se; }set{ Se=value;} }
        public string xmmc{get{return Xmmc; }set{ Xmmc=value;} }
        public string xmdj{get{return Xmdj; }set{ Xmdj=value;} }
        public string xmsl{get{return Xmsl; }set{ Xmsl=value;} }
        public string xmje{get{return Xmje; }set{ Xmje=value;} }
        public string sl{get{return Sl; }set{ Sl=value;} }
        public string byzd2{get{return Byzd2; }set{ Byzd2=value;} }
        public string byzd1{get{return Byzd1; }set{ Byzd1=value;} }
        public string byzd3{get{return Byzd3; }set{ Byzd3=value;} }
    }
    public class Model_eleItem_New
    {
        private string Xmdw="";
        private string Ggxh="";
        private string Se="";
        private string Xmmc="";
        private string Xmdj="";
        private string Xmsl="";
        private string Xmje="";
        private string Sl="";
        private string Byzd2="";
        private string Byzd1="";
        private string Byzd3="";
        /// <summary>
        /// The only field that Model_eleItem_New has beyond Model_eleItem.
        /// </summary>
        private string Hsbz="";
        public string xmdw{get{return Xmdw; }set{ Xmdw=value;} }
        public string ggxh{get{return Ggxh; }set{ Ggxh=value;} }
        public string se{get{return Se; }set{ Se=value;} }
        public string xmmc{get{return Xmmc; }set{ Xmmc=value;} }
        public string xmdj{get{return Xmdj; }set{ Xmdj=value;} }
        public string xmsl{get{return Xmsl; }set{ Xmsl=value;} }
        public string xmje{get{return Xmje; }set{ Xmje=value;} }
        public string sl{get{return Sl; }set{ Sl=value;} }
        public string byzd2{get{return Byzd2; }set{ Byzd2=value;} }
        public string byzd1{get{return Byzd1; }set{ Byzd1=value;} }
        public string byzd3{get{return Byzd3; }set{ Byzd3=value;} }
        public string hsbz{get{return Hsbz; }set{ Hsbz=value;} }
    }
    class Model_invoice_record_item
    {
        public string FType { get; set; }		//操作类型
        public string FMakeTime { get; set; }	//流水日期
    }
    /// <summary>
    /// Wraps the item list so a record reaches its entries through FInvoiceRecordList.FInvoiceItem;
    /// both levels are auto-properties and stay null until assigned.
    /// </summary>
    class Model_invoide_record_list
    {
        public List<Model_invoice_record_item> FInvoiceItem { get; set; }
    }
    /// <summary>
    /// 操作流水
    /// </summary>
    class Model_invoice_record
    {
        public string FProductNo { get; set; }
        public string FCustomerName { get; set; }
        public Model_invoide_record_list FInvoiceRecordList { get; set; }
    }

    /// <summary>
    /// Each public method is one operation, and most of them gate on RightChecker.checkRight("1")
    /// before doing anything.
    /// </summary>
    public class RecvInvInterface
    {
        /// <summary>
        /// 构造接口
        /// </summary>
        public RecvInvInterface()
        {
            // Runs on every construction, so each new instance repeats this initialization before
            // any of its methods can be called.
            RecvDataOperator.InitRecvZdytInfo();
        }

        /// <summary>
        /// 动态程序集加载
        /// </summary>
        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // A relative folder, so Path.Combine and File.Exists resolve it against the process's
            // current directory, not the folder of this assembly.
            string dllPath = "FinARAPInvoiceLib";
            System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(args.Name);
            string text = System.IO.Path.Combine(dllPath, assemblyName.Name);
            // Names that already end in ".dll" are left alone, so the extension is not doubled.
            if (!text.EndsWith(".dll"))
            {
                text += ".dll";
            }
            if (System.IO.File.Exists(text))
            {
                return System.Reflection.Assembly.LoadFile(text);
            }
            // Returning null tells the runtime this handler could not supply the assembly, so the
            // load fails as it would without the handler.
            return null;
        }

        /// <summary>
        /// 收票
        /// </summary>
        public void ReceiveInvoice()
        {
            // When the right check fails, the method returns without opening the dialog.
            if (!RightChecker.checkRight("1"))
            {
                return;
            }
            // Modal, so this call blocks until the filter form is closed.
            new frmRecvFilter().ShowDialog();
        }

        /// <summary>
        /// 同步
        /// </summary> 
        public void SyncReciveInvoice()
        {
            if (!RightChecker.checkRight("1"))
            {
                return;
            }
            RecvOperBusiness.SyncRecvInvoice();
        }

        /// <summary>
        /// 发票批量查验
        /// </summary>
        public void ValidateInvoice(string strParams)
        {
            // The indicator runs on its own thread so it can keep showing while the validation
            // below blocks the calling thread; the message reaches ShowLoading through Start's
            // argument.
            Thread loadingThread = new Thread(new ParameterizedThreadStart(new CLoadingHelper().ShowLoading));
            loadingThread.Start("正在查验发票，请稍候......");
            try
            {
                JObject jObject = JObject.Parse(strParams);
                // If the key is missing, the indexer yields null and ToString throws
                // NullReferenceException; that exception and any JSON parse error both land in the
                // catch below.
                string invIds = jObject["SelInterId"].ToString();
                RecvOperBusiness.ValidateInvoice(invIds);
            }
            catch (Exception ex)
            {
                LogHelper.LogAndMsg(ex);
            }
            finally
            {
                // The finally block stops the indicator on success and on failure alike; without
                // it the loading thread would keep running after an exception.
                loadingThread.Abort();
            }
        }

        /// <summary>
        /// 发票批量匹配
        /// </summary>
        public void MatchInvoice(string strParams)
        {
            // Same indicator pattern as ValidateInvoice, with a matching message.
            Thread loadingThread = new Thread(new ParameterizedThreadStart(new CLoadingHelper().ShowLoading));
            loadingThread.Start("正在匹配发票，请稍候......");
            try
            {
                JObject jObject = JObject.Parse(strParams);
                string invIds = jObject["SelInterId"].ToString();
                RecvOperBusiness.MatchK3(invIds);
            }
            catch (Exception ex)
            {
                LogHelper.LogAndMsg(ex);
            }
            finally
            {
                loadingThread.Abort();
            }
        }

        /// <summary>
        /// 勾选，取消
        /// </summary>
        public void TickInvoice(string strParams)
        {
            try
            {
                if (!RightChecker.checkRight("1"))
                {
                    return;
                }
                // Expected shape is a JSON object with "SelInterId" and "IsTick".
                JObject jObject = JObject.Parse(strParams);
                string str = "";
                // Convert.ToBoolean on a missing "IsTick" gets a null object and returns false, so
                // an absent flag is treated as untick. When the check fails, str carries the
                // reason shown below.
                if (RecvDataOperator.CheckAllowTick(jObject["SelInterId"].ToString(), Convert.ToBoolean(jObject["IsTick"]), out str))
                {
                    // Order matters: the user confirmation comes after the allow check and before
                    // the tick; if ComfirmTick returns false, nothing is changed.
                    if (!RecvOperBusiness.ComfirmTick(jObject))
                    {
                        return;
                    }
                    RecvOperBusiness.TickTickInvoice(jObject);
                }
                else
                {
                    // Shows the refusal reason from CheckAllowTick as a warning.
                    Kingdee.K3.COMMON.Utils.PublicFunction.ShowMessage(str, true, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogAndMsg(ex);
            }
        }

        /// <summary>
        /// 确认，取消确认
        /// </summary>
        public void ArriveInvoice(string strParams)
        {
            try
            {
                if (!RightChecker.checkRight("1"))
                {
                    return;
                }
                JObject jObject = JObject.Parse(strParams);
                string str = "";
                // Same gate as TickInvoice using "IsArrive", but there is no separate confirmation
                // step before ArriveInvoice runs.
                if (RecvDataOperator.CheckAllowArrive(jObject["SelInterId"].ToString(), Convert.ToBoolean(jObject["IsArrive"]), out str))
                {
                    RecvOperBusiness.ArriveInvoice(jObject);
                }
                else
                {
                    Kingdee.K3.COMMON.Utils.PublicFunction.ShowMessage(str, true, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogAndMsg(ex);
            }
        }

        /// <summary>
        /// 退票
        /// </summary>
        public void RefundInvoice(string strParams)
        {
            try
            {
                if (!RightChecker.checkRight("1"))
                {
                    return;
                }
                JObject jObject = JObject.Parse(strParams);
                string str = "";
                // Same gate pattern using "IsRefund"; a missing flag reads as false.
                if (RecvDataOperator.CheckAllowRefund(jObject["SelInterId"].ToString(), Convert.ToBoolean(jObject["IsRefund"]), out str))
                {
                    RecvOperBusiness.RefundInvoice(jObject);
                }
                else
                {
                    Kingdee.K3.COMMON.Utils.PublicFunction.ShowMessage(str, true, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogAndMsg(ex);
            }
        }

        /// <summary>
        /// 批量认证
        /// </summary>
        public void TickConfirmInvoice()
        {
            if (!RightChecker.checkRight("1"))
            {
                return;
            }
            // The empty list is replaced by ConfirmTickConfirm's out assignment; it is the list
            // that call fills that reaches TickConfirm.
            List<ModInvoice> invoList = new List<ModInvoice>();
            // The confirmation runs before the loading thread starts; if it returns false, the
            // method exits without starting the indicator or confirming anything.
            if (!RecvOperBusiness.ConfirmTickConfirm(out invoList))
            {
                return;
            }
            // The indicator starts only after the user has confirmed, and is aborted in finally
            // once TickConfirm returns or throws.
            Thread loadingThread = new Thread(new ParameterizedThreadStart(new CLoadingHelper().ShowLoading));
            loadingThread.Start("正在认证发票，请稍候......");
            try
            {
                RecvOperBusiness.TickConfirm(invoList);
            }
            catch (Exception ex)
            {
                LogHelper.LogAndMsg(ex);
            }finally
            {
                loadingThread.Abort();
            }
        }
        
        /// <summary>
        /// 设置
        /// </summary>
        public void OpenRecvSetting()
        {
            // Opens the settings form modally; the call returns when the user closes it.
            var frm = new frmRecvSetting();
            frm.ShowDialog();
        }
    }
}
