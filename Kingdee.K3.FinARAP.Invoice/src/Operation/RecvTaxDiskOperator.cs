/*
 * Sends receiving-service operations through one post delegate and handles token expiry. A caller
 * passes an operation and a payload to RecvtaxDiskOper, which initialises shared settings,
 * serializes the payload with Json.NET and posts it to the endpoint GetApiParam maps for that
 * operation. If the reply's errcode equals the expiry code, GetAccessToken posts the client
 * credentials and stores the new token in RecvConstInfo.RecvAccessToken, and the call is sent one
 * more time. Errors are logged and reach the caller as an empty string.
 */
using System;
using System.Web.Script.Serialization;
using Kingdee.K3.FinARAP.Invoice.Models;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Kingdee.K3.FinARAP.Invoice.Operation
{
    /// <summary>
    /// 税务盘发票操作接口
    /// </summary>
    public static class RecvTaxDiskOperator
    {
        // 通讯调用接口
        private static readonly Func<RecvApiRequestInfo, string, string> PostFunc = InstanceManager.GetPwyRevInstance().RequestData;

        /// <summary>
        /// 税务盘发票操作接口
        /// </summary>
        /// <param name="operType">操作类型</param>
        /// <param name="data">关键参数</param>
        /// <returns>执行结果，成功为JSON格式字符串，失败为空字符串</returns>
        public static string RecvtaxDiskOper<T>(RecvConstInfo.RecvOperType operType, T data)
        {
            // Stays empty if any step throws, including an unparsable auth reply inside
            // GetAccessToken, so callers must treat "" as failure.
            string reStr = "";
            try
            {
                LogHelper.Debug("进入RecvtaxDiskOper");
                RecvDataOperator.InitRecvZdytInfo();
                reStr = CallApiHandler(data, operType);
            }
            catch(Exception ex)
            {
                LogHelper.Error(ex);
            }
            return reStr;
        }

        /// <summary>
        /// api调用处理，调用后自动检测token是否过期，如果过期自动重试一次
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="operType"></param>
        /// <returns></returns>
        private static string CallApiHandler<T>(T obj, RecvConstInfo.RecvOperType operType)
        {
            // The payload is serialized on each post; when T is string the body is a quoted JSON
            // string, not the raw text.
            string reStr = PostFunc(GetApiParam(operType), JsonConvert.SerializeObject(obj));
            // 如果托管表token过期，获取认证后重试
            if (IsTokenExpire(reStr) == true)
            {
                // Starting the counter at 1 allows up to three auth attempts.
                GetAccessToken(1);
                // GetApiParam is called again instead of reusing the first object because the
                // server check endpoints embed the token in their query suffix; the old object
                // would resend the expired token. Only this one retry is made, even if its reply
                // is expired too.
                reStr = RetryPost(GetApiParam(operType), JsonConvert.SerializeObject(obj));
            }
            return reStr;
        }

        /// <summary>
        /// 检测是否托管表token过期
        /// </summary>
        /// <param name="sJson">返回json字符串</param>
        /// <returns>true代表过期, false代表未过期</returns>
        private static bool IsTokenExpire(string sJson)
        {
            bool ret = false;
            try
            {
                // A reply that is not a JSON object, or one without errcode, ends in the catch, is
                // logged and counts as not expired, so it goes back to the caller without a retry.
                if (((JValue)JObject.Parse(sJson)["errcode"]).ToString() == RecvConstInfo.TokenExpireErrCode)
                {
                    ret = true;
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// 重试一次调用发票托管接口
        /// </summary>
        /// <param name="ri">接口参数</param>
        /// <param name="bstrJson">接口参数json串</param>
        /// <returns></returns>
        private static string RetryPost(RecvApiRequestInfo ri, string bstrJson)
        {
            return PostFunc(ri, bstrJson);
        }

        #region 认证
        /// <summary>
        /// 调用本地接口认证
        /// </summary>
        /// <param name="retryCount">重试次数</param>
        public static void GetAccessToken(int retryCount)
        {
            // Trace from CallApiHandler: the call with 1 fails and calls again with 2, then with
            // 3; the call with 4 returns here, so at most three posts are made and the old token
            // stays in place if all fail.
            if (retryCount > 3)
            {
                return;
            }

            ModAuthTokenRequest ri = new ModAuthTokenRequest()
            {
                clientid = RecvConstInfo.RecvClientId,
                clientsec = RecvConstInfo.RecvClientSecrect
            };

            // JObject.Parse throws on a non-JSON reply; nothing here catches it, so it ends the
            // retries and leaves through the caller.
            JObject js = JObject.Parse(PostFunc(GetApiParam(RecvConstInfo.RecvOperType.OPR_AUTH_TOKEN), JsonConvert.SerializeObject(ri)));
            if (((JValue)js["errcode"]).ToString() != RecvConstInfo.ApiSuccCode)
            {
                // 失败重试
                retryCount++;
                GetAccessToken(retryCount);
                return;
            }

            // 保存认证后的access_token
            RecvConstInfo.RecvAccessToken = ((JValue)js["access_token"]).ToString();
        }
        #endregion

        #region 内部静态方法支持
        /// <summary>
        /// 获取关键数据
        /// </summary>
        /// <param name="operType">操作类型，决定URI等参数</param>
        /// <returns>接口参数对象</returns>
        private static RecvApiRequestInfo GetApiParam(RecvConstInfo.RecvOperType operType)
        {
            // LocalPath operations send an empty suffix. OPR_CHECK and OPR_CHECK_NEW append the
            // token read at call time, so an empty token yields "?access_token=". OPR_DK_QUERY and
            // any unlisted value map to null.
            switch (operType)
            {
                case RecvConstInfo.RecvOperType.OPR_OPEN_DEVICE:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/cryptctl", "");
                case RecvConstInfo.RecvOperType.OPR_GET_CERT_INFO:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/cryptctl", "");
                case RecvConstInfo.RecvOperType.OPR_RECV_INV:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/recvinv", "");
                case RecvConstInfo.RecvOperType.OPR_DK_QUERY:
                    return null;
                case RecvConstInfo.RecvOperType.OPR_FP_CHECK:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/fpcheck", "");
                case RecvConstInfo.RecvOperType.OPR_FP_CHECK_CONFIRM:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/fpcheckconfirm", "");
                case RecvConstInfo.RecvOperType.OPR_TAX_QR_GY_CX:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/taxqrgycx", "");
                case RecvConstInfo.RecvOperType.OPR_ROLL_BACK:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/rollback", "");
                case RecvConstInfo.RecvOperType.OPR_INVOICE_QUERY:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/invoicequery", "");
                case RecvConstInfo.RecvOperType.OPR_AUTH_TOKEN:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/authtoken", "");
                case RecvConstInfo.RecvOperType.OPR_TOKEN:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.ServerPath, "/base/oauth/token", "");
                case RecvConstInfo.RecvOperType.OPR_INV_DATA_NO_AUTH:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/invdatanoauth", "");
                case RecvConstInfo.RecvOperType.OPR_INV_DATA_AUTH:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.LocalPath, "/invdataauth", "");
                case RecvConstInfo.RecvOperType.OPR_CHECK:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.ServerPath, "/bill/invoice/sys/check", "?access_token=" + RecvConstInfo.RecvAccessToken);
                case RecvConstInfo.RecvOperType.OPR_CHECK_NEW:
                    return new RecvApiRequestInfo(RecvConstInfo.RecvApiType.ServerPath, "/m13/bill/invoice/sys/check", "?access_token=" + RecvConstInfo.RecvAccessToken);
                default:
                    return null;
            }
        }
        #endregion
    }
}
