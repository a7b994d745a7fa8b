/*
 * Defines the default layout of the capital monitor grid. It ties the base grid settings to
 * Enum_ARAP_CapitalMonitor, so this grid's rows are stored and loaded under that type. It also
 * supplies ten default columns, which a user's saved rows can then adjust.
 */
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;

namespace Kingdee.K3.FIN.ARAP.Capital.UserStyles
{
    public class CCapitalMonitorStyle : CGridStyle
    {
        public CCapitalMonitorStyle(int userID) : base(userID)
        {
        }

        protected override ColStyleType GridHeadType
        {
            get
            {
                return ColStyleType.Enum_ARAP_CapitalMonitor;
            }
        }

        /// <summary>
        /// Called from the base constructor before saved settings are applied. Each column gets its
        /// order from ++index, so FIndexOne is 1, FBalance is 8 and FDateEnd is 10. Captions are
        /// passed through MultiLanguage.LoadKDString.
        /// </summary>
        protected override void GetDefaultColSet()
        {
            int index = 0;
            // Both width arguments are equal for each column, for example 210 here and 90 for
            // FCurCapAmounts.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("日期"), "FIndexOne",
                 Enum_ColType.ColString, 210, 210, Enum_ColVisble.True, ++index, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("资金余额"), "FCurCapAmounts",
                 Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++index, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("未登帐收付款单"), "FUnPost",
                 Enum_ColType.ColString, 210, 210, Enum_ColVisble.True, ++index, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("预计流入"), "FFlowIn",
                 Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++index, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("调整流入"), "FAdjustFlowIn",
                 Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++index, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("预计流出"), "FFlowOut",
                 Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++index, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("调整流出"), "FAdjustFlowOut",
                 Enum_ColType.ColString, 90, 90, Enum_ColVisble.True, ++index, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("预测余额"), "FBalance",
                 Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++index, false, true, "left"));
            // FDateStart and FDateEnd are NeverShow, so saved visibility cannot reveal them, but
            // their width and order are still loaded and saved.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("开始日期"), "FDateStart",
                 Enum_ColType.ColString, 110, 110, Enum_ColVisble.NeverShow, ++index, false, true, "left"));
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("结束日期"), "FDateEnd",
                 Enum_ColType.ColString, 110, 110, Enum_ColVisble.NeverShow, ++index, false, true, "left"));

        }
    }
}
