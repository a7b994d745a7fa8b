/*
 * Bundles what one call needs to reach an endpoint: whether the path is local or server-side, the
 * path itself, and any query suffix.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice.Models
{
    // 收票接口接口类型调用参数
    public class RecvApiRequestInfo
    {
        public RecvConstInfo.RecvApiType Type;
        public string Uri;
        public string Param;

        public RecvApiRequestInfo(RecvConstInfo.RecvApiType type, string uri, string param)
        {
            this.Type = type;
            this.Uri = uri;
            this.Param = param;
        }
    }
}
