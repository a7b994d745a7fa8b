/*
 * Enumerations for reconciliation operations, reconciliation types and capital monitoring detail
 * kinds. EnumReconType uses explicit codes rather than a running sequence.
 */
namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// 对账操作类型
    /// </summary>
    public enum EnumReconOperationType
    {
        Edit = 0,
        Confirm = 1,
        CancelConfirm = 2,
        Billing = 3,
        AdjustStock = 4,
        Update = 5,
        CallK3Bill = 6
    }

    /// <summary>
    /// 对账类型
    /// </summary>
    public enum EnumReconType
    {
        Sales = 1,
        Purchase = 2,
        WW = 5,
        /// <summary>
        /// CPublicModel.CheckStock skips its warehouse query for this type.
        /// </summary>
        WWJG = 1002523,
        WB = 3,
        WBJG = 4
    }

    /// <summary>
    /// 资金监控明细类型
    /// </summary>
    public enum enumCapMonDetailType
    {
        CurrentAmounts = 0,
        UnPostXJ = 1,
        UnPostZZ = 2,
        FlowIn = 3,
        FlowOut = 4
    }
}
