/*
 * Gives three bill types fixed integer codes, which a cast to int returns unchanged.
 */
namespace Kingdee.K3.FIN.ARAP.Capital.UserStyles
{
    /// <summary>
    /// 采购对账的单据类型（对账过滤的 intRCType）
    /// </summary>
    public enum ARAPBillType
    {
        Enum_ARAP_ReconciliationPO = 1,
        Enum_ARAP_ReconciliationSCRK = 5,
        Enum_ARAP_ReconciliationWWGX = 1002523
    }
}
