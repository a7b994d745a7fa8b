/*
 * Enumerations for grid columns: which screen a column layout belongs to, each column's data type,
 * and its visibility state.
 */
using System;

namespace Kingdee.K3.FIN.ARAP.Capital.UserInfo
{
    /// <summary>
    /// 表格列样式类型
    /// </summary>
    [Flags]
    public enum ColStyleType
    {
        Enum_ARAP_SalesCollection = 1,
        Enum_ARAP_SalesReconciliation = 2,
        Enum_ARAP_CapitalMonitor = 3,
        Enum_ARAP_PurchaseReconciliation = 4,
        Enum_ARAP_PurchasePayment = 5,
        Enum_ARAP_SubcInStocktReconciliation = 6,
        Enum_ARAP_SubcOperInReconciliation = 7
    }

    /// <summary>
    /// 列数据类型
    /// </summary>
    [Flags]
    public enum Enum_ColType
    {
        ColInt = 0,
        ColDecimal = 1,
        ColDate = 2,
        ColString = 4,
        ColDpt = 5,
        ColChkBox = 6
    }

    /// <summary>
    /// 列可见状态
    /// </summary>
    [Flags]
    public enum Enum_ColVisble
    {
        /// <summary>
        /// ResumeDefaultStyle shows a column only for True; Flase and NeverShow both leave it
        /// hidden.
        /// </summary>
        True = 1,
        Flase = 0,
        NeverShow = -1
    }
}
