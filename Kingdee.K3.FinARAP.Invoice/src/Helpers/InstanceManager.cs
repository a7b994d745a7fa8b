/*
 * Keeps one lazily created instance each of four service types. Each getter builds its object on
 * the first call and returns the same object afterwards, so all callers share it and any state it
 * holds. The getters are independent of one another, and nothing here resets a field, so an
 * instance lasts for the life of the process.
 */
using TaxClient;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 单例管理：开票界面的联动、税盘操作、税控客户端、收票服务的HTTP通讯各用一个实例
    /// </summary>
    internal static class InstanceManager
    {
        private static EventChange _eventChange;
        private static TaxDiskOperator _taxDiskOperator;
        private static PwyClient _pwyClient;
        private static PwyRevHttpHelper _pwyRevHttpHelper;

        /// <summary>
        /// 开票界面明细与合计的联动
        /// </summary>
        public static EventChange getInstance()
        {
            // The assignment inside ?? runs only while the field is null; it both stores the new
            // object and yields it as the return value.
            return _eventChange ?? (_eventChange = new EventChange());
        }

        /// <summary>
        /// 税盘操作
        /// </summary>
        public static TaxDiskOperator getOperInstance()
        {
            return _taxDiskOperator ?? (_taxDiskOperator = new TaxDiskOperator());
        }

        /// <summary>
        /// 税控客户端（票无忧）
        /// </summary>
        public static PwyClient getPwyInstance()
        {
            return _pwyClient ?? (_pwyClient = new PwyClient());
        }

        /// <summary>
        /// 收票服务的HTTP通讯
        /// </summary>
        public static PwyRevHttpHelper GetPwyRevInstance()
        {
            return _pwyRevHttpHelper ?? (_pwyRevHttpHelper = new PwyRevHttpHelper());
        }
    }
}
