/*
 * Gives column style kinds for the ARAP and UP screens integer codes. CostReportItem and
 * CostCollect both map to 10, so parsing or printing 10 may yield either name.
 */
using System;

namespace Kingdee.K3.COMMON.Const
{
    [Flags]
    public enum ColStyleType
    {
        Enum_ARAP_SalesCollection = 1,
        Enum_ARAP_SalesReconciliation = 2,
        Enum_ARAP_CapitalMonitor = 3,
        Enum_ARAP_PurchaseReconciliation = 4,
        Enum_ARAP_PurchasePayment = 5,
        Enum_UP_DutyCenterSettings = 6,
        Enum_UP_InsiderTradingPrice = 7,
        Enum_UP_ReportItem = 8,
        Enum_UP_ProfitReportItem = 9,
        Enum_UP_CostReportItem = 10,
        Enum_UP_CostCollect = 10
    }
}
