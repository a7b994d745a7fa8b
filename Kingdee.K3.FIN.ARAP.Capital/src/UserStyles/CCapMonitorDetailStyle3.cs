using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.UserStyles
{
    /// <summary>
    /// 资金监控中单据详情的用户个性化类
    /// </summary>
    public class CCapMonitorDetailStyle3 : CGridStyle
    {
        #region Construct
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="userID">用户ID</param>
        public CCapMonitorDetailStyle3(int userID)
            : base(userID) { }
        #endregion
        #region Properties　

        /// <summary>
        /// 表头类型
        /// </summary>
        protected override ColStyleType GridHeadType
        {
            get
            {
                // Both monitor detail styles return this same header type.
                return ColStyleType.Enum_ARAP_CapitalMonitor;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// 获取用户默认列设置
        /// </summary>
        protected override void GetDefaultColSet()
        {
            // Pre-incremented per column, so FlowDirection runs 1, 2, 3 in Add order; reordering
            // the calls reorders it.
            int flowID = 0;
            // int ID, string Name, string ColName, Enum_ColType Typ
            //int Width, int MinWdith, Enum_ColVisble ShowFlag, int FlowDirection

            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("单据类型"), "FBillType", Enum_ColType.ColString, 210, 210, Enum_ColVisble.True, ++flowID, false, true, "left"));

            // Every column passes ID 1, so ColName and FlowDirection are what set columns apart.
            // Amount is a ColString like the rest, not a decimal column.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("币别"), "FCurrency", Enum_ColType.ColString, 210, 210, Enum_ColVisble.True, ++flowID, false, true, "left"));

            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("金额"), "FAmount", Enum_ColType.ColString, 210, 210, Enum_ColVisble.True, ++flowID, false, true, "left"));
                      
        }
        #endregion
    }

    /// <summary>
    /// 资金监控中单据详情的用户个性化类
    /// </summary>
    public class CCapMonitorDetailStyle2 : CGridStyle
    {
        #region Construct
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="userID">用户ID</param>
        public CCapMonitorDetailStyle2(int userID)
            : base(userID) { }
        #endregion
        #region Properties　

        /// <summary>
        /// 表头类型
        /// </summary>
        protected override ColStyleType GridHeadType
        {
            get
            {
                return ColStyleType.Enum_ARAP_CapitalMonitor;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// 获取用户默认列设置
        /// </summary>
        protected override void GetDefaultColSet()
        {
            // Same layout as CCapMonitorDetailStyle3 except the first column, which is a
            // space-titled FIndexOne instead of FBillType.
            int flowID = 0;
            // int ID, string Name, string ColName, Enum_ColType Typ
            //int Width, int MinWdith, Enum_ColVisble ShowFlag, int FlowDirection

            mGridHead.Add(new CColHead(1, "   ", "FIndexOne", Enum_ColType.ColString, 210, 210, Enum_ColVisble.True, ++flowID, false, true, "left"));

            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("币别"), "FCurrency", Enum_ColType.ColString, 210, 210, Enum_ColVisble.True, ++flowID, false, true, "left"));

            // The trailing false, true, "left" give read-only, importable, left-aligned columns,
            // following the argument list noted in CSalesCollectionStyle.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("金额"), "FAmount", Enum_ColType.ColString, 210, 210, Enum_ColVisble.True, ++flowID, false, true, "left"));

        }
        #endregion
    }
}
