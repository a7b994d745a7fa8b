/*
 * Sends invoice device and electronic invoice operations to an external invoicing component as
 * JSON, and turns its JSON replies into typed result models. The main entry is taxDskOper, which
 * picks a private builder by operation type, times the call and logs the elapsed milliseconds.
 * Each builder attaches a freshly signed Model_SFRZ from getSFRZ and sets czlx to the numeric
 * operation code. It then serializes the request and passes it to
 * InstanceManager.getPwyInstance().requestData. For electronic operations, initEnterInfo first
 * loads login credentials into this instance, and initAuthData uses them to fill the static
 * ConstInfo access token, auth code and UserTid that those requests carry.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Kingdee.K3.FinARAP.Invoice.Models;
using Kingdee.K3.FinARAP.Invoice.Helpers;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 税盘操作
    /// </summary>
    class TaxDiskOperator
    {
        /// <summary>
        /// Sent as the ca field of the setCA request body.
        /// </summary>
        string ca = "";
        /// <summary>
        /// Login name used by the token request in initAuthData. initEnterInfo fills it and it
        /// lives as long as this instance, so once it is non-empty, later initEnterInfo calls skip
        /// the shared PUserName row and only a per-user row can replace it.
        /// </summary>
        string username = "";
        /// <summary>
        /// Password paired with username. It follows the same rules: the shared PPwd row is used
        /// only while this is empty, and a per-user PPwd row always overwrites it.
        /// </summary>
        string password = "";

        /// <summary>
        /// Cache behind SCurUserId; an empty string means the id has not been fetched yet.
        /// </summary>
        string _sCurUserId = "";
        /// <summary> 当前K3系统用户ID
        /// </summary>
        public string SCurUserId
        {
            get
            {

                // The id is fetched on first read and reused afterwards. If
                // K3DataHelper.GetK3UserId yields null or empty, the lookup simply repeats on the
                // next read.
                if (string.IsNullOrEmpty(this._sCurUserId))
                {
                    this._sCurUserId = K3DataHelper.GetK3UserId();
                }
                return this._sCurUserId;
            }
        }

        /// <summary>
        /// Loads the cloud login name and password from the key/value rows returned by
        /// DataOperator.getEnterpriseInfo. Rows keyed with the current user id win over shared
        /// rows. Example with user id 7 and rows PUserName=a and PUserName_7=b: username ends as b
        /// in either row order. If the shared row comes first, the per-user row overwrites it; if
        /// the per-user row comes first, the shared row is skipped because username is already set.
        /// </summary>
        public void initEnterInfo()
        {
            try
            {

                //是否是测试账套：true测试账套 false正式账套
                if (ConstInfo.m_isZdyt)
                {
                    // Test account sets do not log in to the cloud, so the credential fields are
                    // left as they are.
                    return;
                }
                DataTable dtPUserName = DataOperator.getEnterpriseInfo();
                if (null == dtPUserName || dtPUserName.Rows.Count == 0)
                {
                    // With no rows, the fields keep any earlier values, possibly empty, and
                    // initAuthData then requests a token with exactly those values.
                    return;
                }
                foreach (DataRow dr in dtPUserName.Rows)
                {

                    if (dr["FKey"].ToString().Equals("PUserName"))
                    {
                        if (!string.IsNullOrEmpty(this.username))
                        {
                            continue;
                        }
                        this.username = dr["FValue"].ToString();
                    }
                    else if (dr["FKey"].ToString().Equals("PPwd"))
                    {
                        if (!string.IsNullOrEmpty(this.password))
                        {
                            continue;
                        }
                        this.password = dr["FValue"].ToString();
                    }
                    else if (dr["FKey"].ToString().Equals("PUserName_" + this.SCurUserId))
                    {
                        this.username = dr["FValue"].ToString();
                    }
                    else if (dr["FKey"].ToString().Equals("PPwd_" + this.SCurUserId))
                    {
                        this.password = dr["FValue"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing FKey or FValue column, is shown to the user and
                // swallowed. The caller then continues with whatever credentials were loaded
                // before the failure.
                CCommonHelper.ShowMessage("TaxDiskOperator.initEnterInfo()" + ex.Message);
            }
        }

        /// <summary>
        /// Routes one operation to its builder and returns that builder's result model as object,
        /// so the caller must cast it to the type that matches czlx. data must be the type its case
        /// casts to, for example String for init and uninit or Model_SJD for issuing. Any other
        /// type throws InvalidCastException, which is not caught here. An operation type with no
        /// case returns null.
        /// </summary>
        public object taxDskOper(ConstInfo.OperType czlx, object data)
        {
            Stopwatch Sw = new Stopwatch();//计时器
            Sw.Start();
            object obj = null;
            switch (czlx)
            {
                // Paper operations do not run initEnterInfo or initAuthData; they send whatever
                // ConstInfo.UserTid holds from earlier calls.
                case ConstInfo.OperType.OPR_INV_PAPER_INIT://纸质开票初始化
                    obj = openCloseTaxDisk(czlx, (String)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_UNINIT://开票结束
                    obj = openCloseTaxDisk(czlx, (String)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_MAKE://开票
                    obj = makeOutInvoice(czlx, (Model_SJD)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_CANCEL://发票作废
                    obj = invalidInvoice(czlx, (Model_InvalidSJD)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_QUERY://发票查询
                    obj = getPaperQuery(czlx, (Model_PaperQuerySJD)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_RED_BILLINFO://红字信息
                    obj = getRedBillInfo(czlx, (Model_RedBillInfoSJD)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_REDBILL_SEARCH://红字信息查询
                    obj = getRedBillSearch(czlx, (Model_RedBillSearchSJD)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_RED_BILLINFO2://红字信息-发票填开方触发
                    obj = getRedBillInfo2(czlx, (Model_RedBillInfoSJD2)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_ROLL_QUERY://获取发票用量查询
                    obj = GetPaperRollQuery(czlx, (String)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_ROLL_SET://设置发票用量
                    obj = SetPaperRoll(czlx, (Model_PaperRollSetSJD)data);
                    break;
                /* 电子发票----------------开始 */
                case ConstInfo.OperType.OPR_INV_RELECT_MAKE://开票 电子发票
                    // Electronic issuing sends ConstInfo.auth_code and UserTid, so credentials and
                    // authorization are ensured first. Once those static values are set,
                    // initAuthData returns without any network call.
                    initEnterInfo();
                    initAuthData();
                    obj = makeOutInvoice(czlx, (Model_SJD)data);
                    break;

                case ConstInfo.OperType.OPR_INV_RELECT_MAKE_NEW://开票 电子发票(江苏数电)
                    initEnterInfo();
                    initAuthData();
                    // The new-format issuing path uses its own request and data model but goes
                    // through the same authorization step.
                    obj = makeOutEleInvoice(czlx, (Model_SJD_NEW)data);
                    break;

                // The three device info queries take no input, so data is ignored for them.
                case ConstInfo.OperType.OPR_INV_PAPER_TAXCARD_BASE://税盘基础信息
                    obj = getTaxDiskInfo(czlx);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_TAXCARD_SPE:
                    obj = getSpecInfo(czlx);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_TAXCARD_NOR:
                    obj = getNorInfo(czlx);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_PRINT_INV://发票打印
                    obj = printPaperInvoice(czlx, (Model_PrintSJD)data);
                    break;
                case ConstInfo.OperType.OPR_INV_PAPER_PRINT_LIST://打印清单
                    obj = printPaperList(czlx, (Model_PrintSJD)data);
                    break;
                case ConstInfo.OperType.OPR_FUN_GOOD_TAXCODE:
                    obj = getItemCode(czlx);
                    break;
                case ConstInfo.OperType.OPR_INV_RELECT_QUERY://发票查询
                    initEnterInfo();
                    initAuthData();
                    obj = getEleInvoiceInfo(czlx, (Model_EleSJD)data);
                    break;
                case ConstInfo.OperType.OPR_INV_RELECT_QUERY_NEW://发票查询(江苏数电)
                    initEnterInfo();
                    initAuthData();
                    obj = getEleInvoiceInfoNew(czlx, (Model_EleSJD)data);
                    break;
                case ConstInfo.OperType.OPR_INV_RELECT_CANCEL_NEW://发票作废(江苏数电)
                    initEnterInfo();
                    initAuthData();
                    obj = makeEleCancel(czlx, (Model_EleCancelSJD)data);
                    break;
                /* 电子发票----------------结束 */
                case ConstInfo.OperType.OPR_GET_SHORT_TAX_CODE:
                    // The short tax code lookup is not authorized first, and its request carries
                    // no tid.
                    obj = GetShortTaxCode(czlx, (Model_SJD_ShortTaxCode)data);
                    break;
                default:
                    break;
            }
            // The stopwatch spans authorization as well as the request, and the log line is
            // written even when no case matched.
            Sw.Stop();
            TimeSpan ts2 = Sw.Elapsed;
            LogHelper.WriteTextLog("票无忧接口调用测试————" + czlx.ToString(), "耗时：" + ts2.TotalMilliseconds + "ms", DateTime.Now);
            return obj;
        }

        /// <summary>
        /// 查询电子发票
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_EleInfoResult getEleInvoiceInfo(ConstInfo.OperType czlx, Model_EleSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Electronic invoice query. Its request carries the auth code obtained by
            // initAuthData, which taxDskOper runs before dispatching here.
            Model_EleInfoRequest modelRequest = new Model_EleInfoRequest();

            Model_SFRZ modelSFRZ = getSFRZ();
            // czlx goes out as the enum's underlying integer in text. A member whose value is 12
            // is sent as "12", so renumbering OperType changes what the component receives.
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            modelRequest.authcode = ConstInfo.auth_code;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            // requestData fills outString with the JSON reply. Its integer return is not consulted
            // here, so success or failure is read only from the deserialized model's fields.
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_EleInfoResult>(outString);

        }
        /// <summary>
        /// 查询电子发票(江苏数电)
        /// </summary>
        /// <param name="czlx"></param>
        /// <param name="sjd"></param>
        /// <returns></returns>
        Model_EleInfoResultNew getEleInvoiceInfoNew(ConstInfo.OperType czlx, Model_EleSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Same request as getEleInvoiceInfo; only the reply is parsed into
            // Model_EleInfoResultNew, which carries the new-format result fields.
            Model_EleInfoRequest modelRequest = new Model_EleInfoRequest();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            modelRequest.authcode = ConstInfo.auth_code;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_EleInfoResultNew>(outString);

        }

        /// <summary>
        /// 获取商品税收编码
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_ErrCode getItemCode(ConstInfo.OperType czlx)
        {
            //json请求信息
            string jsonString = "";
            // The tax code list needs no payload, so the request holds only czlx, tid and the
            // signature, with no sjd.
            Model_GetCode modelRequest = new Model_GetCode();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;

            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_ErrCode>(outString);

        }

        /// <summary>
        /// 纸质发票打印
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_Error printPaperInvoice(ConstInfo.OperType czlx, Model_PrintSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Passes the caller's Model_PrintSJD as the payload. printPaperList sends the same
            // shape through Model_PrintList, and czlx is what distinguishes the two print
            // operations.
            Model_PrintInvoice modelRequest = new Model_PrintInvoice();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_Error>(outString);

        }

        /// <summary>
        /// 打印清单
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_Error printPaperList(ConstInfo.OperType czlx, Model_PrintSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // List printing uses the same print data model as invoice printing; the reply is the
            // same plain error model.
            Model_PrintList modelRequest = new Model_PrintList();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_Error>(outString);

        }

        /// <summary>
        /// 发票作废
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_Error invalidInvoice(ConstInfo.OperType czlx, Model_InvalidSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // The void request carries the invoice data chosen by the caller. Its reply is the
            // plain Model_Error, so callers look at its error code.
            Model_InvalidInvoice modelRequest = new Model_InvalidInvoice();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_Error>(outString);

        }


        /// <summary>
        /// 发票查询
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_PaperQueryError getPaperQuery(ConstInfo.OperType czlx, Model_PaperQuerySJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Paper invoice query; the reply model Model_PaperQueryError carries both the error
            // code and the query result.
            Model_PaperQuery modelRequest = new Model_PaperQuery();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_PaperQueryError>(outString);

        }

        /// <summary>
        /// 红字信息
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_RedBillInfoError getRedBillInfo(ConstInfo.OperType czlx, Model_RedBillInfoSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Red-letter information request issued from this side, using the caller's data
            // unchanged.
            Model_RedBillInfo modelRequest = new Model_RedBillInfo();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_RedBillInfoError>(outString);

        }

        /// <summary>
        /// 红字发票查询
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        public Model_RedBillSearchError getRedBillSearch(ConstInfo.OperType czlx, Model_RedBillSearchSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Unlike most builders here, this request sets no tid; it sends only the signature,
            // czlx and the search data.
            Model_RedBillSearch modelRequest = new Model_RedBillSearch();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            //返回结果集
            return JsonHelper.JsonToObject<Model_RedBillSearchError>(outString);

        }
        /// <summary>
        /// 发票用量查询
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        public Model_PaperRollQueryError GetPaperRollQuery(ConstInfo.OperType czlx, string sjd)
        {
            //json请求信息
            string jsonString = "";
            // The usage query also sends no tid, and the caller's string goes out as sjd exactly
            // as given.
            Model_PaperRollQuery modelRequest = new Model_PaperRollQuery();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);

            return JsonHelper.JsonToObject<Model_PaperRollQueryError>(outString);

        }

        /// <summary>
        /// 设置发票用量
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        public Model_PaperRollSetError SetPaperRoll(ConstInfo.OperType czlx, Model_PaperRollSetSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Same request shape as the private SetPaperRollInfo; neither sets tid.
            Model_PaperRollSet modelRequest = new Model_PaperRollSet();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);

            return JsonHelper.JsonToObject<Model_PaperRollSetError>(outString);

        }

        /// <summary>
        /// 红字信息-发票填开方触发
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_RedBillInfoError2 getRedBillInfo2(ConstInfo.OperType czlx, Model_RedBillInfoSJD2 sjd)
        {
            //json请求信息
            string jsonString = "";
            // Red-letter request triggered from the issuing side. It uses its own request and
            // reply models, separate from getRedBillInfo.
            Model_RedBillInfo2 modelRequest = new Model_RedBillInfo2();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            //返回结果集
            return JsonHelper.JsonToObject<Model_RedBillInfoError2>(outString);

        }

        /// <summary>
        /// 电子发票作废
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_EleCancelError makeEleCancel(ConstInfo.OperType czlx, Model_EleCancelSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Cancelling an electronic invoice sends the auth code, so taxDskOper runs the
            // authorization steps before calling this.
            Model_EleCancel modelRequest = new Model_EleCancel();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            modelRequest.authcode = ConstInfo.auth_code;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            //返回结果集
            return JsonHelper.JsonToObject<Model_EleCancelError>(outString);
        }

        /// <summary>
        /// 获取税盘信息
        /// </summary>
        /// <returns></returns>
        Model_TaxDiskInfo getTaxDiskInfo(ConstInfo.OperType czlx)
        {
            //json请求信息
            string jsonString = "";
            // The base, special and normal info queries all reuse Model_OpenTaxDisk as a bare
            // request, since they need only czlx, tid and the signature. The operation code alone
            // selects what the component returns.
            Model_OpenTaxDisk modelRequest = new Model_OpenTaxDisk();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;

            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_TaxDiskInfo>(outString);

        }

        /// <summary>
        /// 特殊发票信息
        /// </summary>
        /// <returns></returns>
        Model_SpecInfoError getSpecInfo(ConstInfo.OperType czlx)
        {
            //json请求信息
            string jsonString = "";
            // Same request as getTaxDiskInfo with a different operation code; the reply is read as
            // special invoice info.
            Model_OpenTaxDisk modelRequest = new Model_OpenTaxDisk();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;

            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_SpecInfoError>(outString);
        }

        /// <summary>
        /// 普通发票信息
        /// </summary>
        /// <returns></returns>
        Model_CommonInfoError getNorInfo(ConstInfo.OperType czlx)
        {
            //json请求信息
            string jsonString = "";
            // Same request again; the reply is read as normal invoice info.
            Model_OpenTaxDisk modelRequest = new Model_OpenTaxDisk();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;

            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_CommonInfoError>(outString);
        }

        /// <summary>
        /// 获取税收简称
        /// </summary>
        /// <returns></returns>
        Model_ShortTaxCodeError GetShortTaxCode(ConstInfo.OperType czlx, Model_SJD_ShortTaxCode sjd)
        {
            //json请求信息
            string jsonString = "";
            // Sends the caller's lookup data without a tid.
            Model_getShortTaxCode modelRequest = new Model_getShortTaxCode();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);


            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_ShortTaxCodeError>(outString);
        }

        /// <summary>
        /// 设置CA
        /// </summary>
        /// <param name="czlx"></param>
        /// <returns></returns>
        Model_Error setCA(ConstInfo.OperType czlx)
        {
            //json请求信息
            string jsonString = "";
            // Wraps the ca field in Model_CA as the payload.
            Model_SetCA modelRequest = new Model_SetCA();
            Model_CA modelCa = new Model_CA();
            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();
            modelCa.ca = ca;
            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = modelCa;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;
            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            Model_Error error = JsonHelper.JsonToObject<Model_Error>(outString);
            // Only errcode "0" records success in the static ConstInfo.HasSetCA. A failed call
            // leaves the flag as it was, so an earlier success is never reset here.
            if (error.errcode == "0")
            {
                ConstInfo.HasSetCA = true;
            }
            return error;

        }

        //生成SFRZ认证对象
        private Model_SFRZ getSFRZ()
        {
            // A new signature is built for each request, so each one carries the current
            // Encrypt.TS timestamp. The signature is Encrypt.MD5Encrypt over client_pid, that
            // timestamp and client_psecrect, joined in that order with no separators. Changing the
            // order or adding separators changes the signature.
            Model_SFRZ modelSFRZ = new Model_SFRZ();
            modelSFRZ.client_id = ConstInfo.client_pid;
            modelSFRZ.timestamp = Encrypt.TS;
            modelSFRZ.signature = Encrypt.MD5Encrypt(ConstInfo.client_pid + modelSFRZ.timestamp + ConstInfo.client_psecrect);
            return modelSFRZ;
        }

        //打开或关闭税控设备
        Model_Error openCloseTaxDisk(ConstInfo.OperType czlx, String data)
        {
            //json请求信息
            string jsonString = "";
            // Init and uninit share this request and differ only in czlx. The data string from
            // taxDskOper is not placed in the request, and wndtitle always goes out empty.
            Model_OpenTaxDisk modelRequest = new Model_OpenTaxDisk();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.wndtitle = "";

            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;

            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_Error>(outString);

        }

        /// <summary>
        /// 开票
        /// </summary>
        /// <param name="czlx">操作类型</param>
        /// <param name="sjd">开票数据</param>
        /// <returns></returns>
        object makeOutInvoice(ConstInfo.OperType czlx, Model_SJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Serves both paper and electronic issuing. The auth code and tid come from the
            // statics set by initAuthData, which taxDskOper runs only for the electronic case, so
            // for paper issuing they hold whatever earlier calls left, possibly empty.
            Model_makeOutInvoice modelRequest = new Model_makeOutInvoice();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.authcode = ConstInfo.auth_code;
            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;

            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;

            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            // The reply type depends on czlx: paper issuing yields Model_InvoiceError and every
            // other code yields Model_EleError. Callers must cast the returned object to match.
            if (czlx == ConstInfo.OperType.OPR_INV_PAPER_MAKE)
            {
                //返回结果集
                return JsonHelper.JsonToObject<Model_InvoiceError>(outString);
            }
            else
            {
                return JsonHelper.JsonToObject<Model_EleError>(outString);
            }

        }

        /// <summary>
        /// 江苏数电开票
        /// </summary>
        /// <param name="czlx">操作类型</param>
        /// <param name="sjd">开票数据</param>
        /// <returns></returns>
        object makeOutEleInvoice(ConstInfo.OperType czlx, Model_SJD_NEW sjd)
        {
            //json请求信息
            string jsonString = "";
            // taxDskOper reaches this only with OPR_INV_RELECT_MAKE_NEW, so from there the
            // Model_EleError branch below is the one taken.
            Model_makeOutEleInvoice modelRequest = new Model_makeOutEleInvoice();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.authcode = ConstInfo.auth_code;
            modelRequest.tid = ConstInfo.UserTid;
            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;

            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            if (czlx == ConstInfo.OperType.OPR_INV_PAPER_MAKE)
            {
                //返回结果集
                return JsonHelper.JsonToObject<Model_InvoiceError>(outString);
            }
            else
            {
                return JsonHelper.JsonToObject<Model_EleError>(outString);
            }

        }


        /// <summary>
        /// 设置发票用量
        /// </summary>
        /// <param name="czlx">操作类型</param>
        /// <param name="sjd">用量数据</param>
        /// <returns></returns>
        private Model_PaperRollSetError SetPaperRollInfo(ConstInfo.OperType czlx, Model_PaperRollSetSJD sjd)
        {
            //json请求信息
            string jsonString = "";
            // Same request as SetPaperRoll: czlx, signature and usage data, with no tid.
            Model_PaperRollSet modelRequest = new Model_PaperRollSet();

            Model_SFRZ modelSFRZ = getSFRZ();
            modelRequest.czlx = Convert.ToInt32(czlx).ToString();

            modelRequest.sfrz = modelSFRZ;
            modelRequest.sjd = sjd;
            jsonString = JsonHelper.ObjectToJson(modelRequest);

            string outString = "";
            int retValue = 0;

            retValue = InstanceManager.getPwyInstance().requestData(jsonString, out outString);
            return JsonHelper.JsonToObject<Model_PaperRollSetError>(outString);

        }

        /// <summary>
        /// Gets cloud authorization in three GET requests. First it requests an access token using
        /// the client id, client secret and the login from initEnterInfo. Then it requests an auth
        /// code for that token, then the user's organization list; the entry whose tid equals
        /// ConstInfo.Tid becomes ConstInfo.UserTid. Results live in static ConstInfo fields, so
        /// once all three are non-empty, later calls in the process skip the network.
        /// </summary>
        private void initAuthData()
        {
            //是否是测试账套：true测试账套 false正式账套
            if (ConstInfo.m_isZdyt)
            {
                return;
            }
            // Any one empty value restarts the whole chain, token included. If no organization
            // matches ConstInfo.Tid, UserTid stays empty and the next call repeats all three
            // requests.
            if (ConstInfo.access_token == "" || ConstInfo.auth_code == "" || ConstInfo.UserTid == "")
            {
                StringBuilder responseStr = new StringBuilder();

                // Each value is percent-encoded so that characters such as & or spaces in the
                // login or secret cannot split or corrupt the query string.
                responseStr.AppendFormat(
                    ConstInfo.kingdeeCloudURl + "auth/user/access_token?client_id={0}&client_secret={1}&username={2}&password={3}",
                    EncodeQueryValue(ConstInfo.client_id), EncodeQueryValue(ConstInfo.client_secrect),
                    EncodeQueryValue(this.username), EncodeQueryValue(this.password));
                string retStr = HttpHelper.httpGet(responseStr.ToString());
                Model_AuthInfo modelAuthInfo = JsonHelper.JsonToObject<Model_AuthInfo>(retStr);
                // Only errcode "0" counts as success. Any other code shows the service's
                // description and leaves all three static values unchanged.
                if (modelAuthInfo.errcode == "0")
                {
                    responseStr = new StringBuilder();
                    // The token is stored before the auth code request. If that request fails, the
                    // token stays set, and the empty auth code keeps the outer check true for the
                    // next call.
                    ConstInfo.access_token = modelAuthInfo.data.access_token;
                    responseStr.AppendFormat(
                        ConstInfo.kingdeeCloudURl + "/auth/user/auth_code?access_token={0}",
                        EncodeQueryValue(modelAuthInfo.data.access_token));
                    string retStr1 = HttpHelper.httpGet(responseStr.ToString());
                    Model_AuthInfo_Code authInfo = new Model_AuthInfo_Code();
                    authInfo = JsonHelper.JsonToObject<Model_AuthInfo_Code>(retStr1);
                    if (authInfo.errcode == "0")
                    {
                        ConstInfo.auth_code = authInfo.data.auth_code;
                    }
                    else
                    {
                        // A failed auth code request is reported, but the organization lookup
                        // still runs, so UserTid can end up set while auth_code stays empty.
                        CCommonHelper.ShowMessage(authInfo.description);
                    }

                    responseStr = new StringBuilder();
                    responseStr.AppendFormat(
                        ConstInfo.kingdeeCloudURl + "/passport/user/orgs?access_token={0}",
                        EncodeQueryValue(modelAuthInfo.data.access_token));
                    string retStr2 = HttpHelper.httpGet(responseStr.ToString());
                    Model_Tid modelTid = JsonHelper.JsonToObject<Model_Tid>(retStr2);
                    // A non-zero errcode on the organization list is not shown to the user;
                    // UserTid simply stays unset.
                    if (modelTid.errcode == "0")
                    {
                        foreach (Model_Data_Tid item in modelTid.data)
                        {
                            if (item.tid == ConstInfo.Tid)
                            {
                                ConstInfo.UserTid = item.tid;
                                // Stops at the first match. The stored value equals ConstInfo.Tid
                                // in any case, so duplicates later in the list make no difference.
                                return;
                            }
                        }


                    }
                }
                else
                {
                    CCommonHelper.ShowMessage(modelAuthInfo.description);
                }
            }

        }

        //查询参数值编码
        private static string EncodeQueryValue(string value)
        {
            // Null becomes an empty string, and Uri.EscapeDataString then percent-encodes reserved
            // characters: "a&b c" becomes "a%26b%20c".
            return Uri.EscapeDataString(value ?? "");
        }



    }
}
