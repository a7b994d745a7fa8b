/*
 * Describes the default layout of a capital monitor detail grid for one user. The head type
 * identifies this grid, and six visible, left-aligned string columns cover the account, currency,
 * bank and closing balance.
 */
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.UserStyles
{
    public class CCapMonitorDetailStyle:CGridStyle
    {
        /// <summary>
        /// The user ID is only passed to the CGridStyle base.
        /// </summary>
        public CCapMonitorDetailStyle(int userID)
            : base(userID)
        {
        }

        /// <summary>
        /// 设置GridHeadStyle类型
        /// </summary>
        protected override ColStyleType GridHeadType
        {
            get
            {
                // This enum value is the only thing that sets this grid's head type apart from the
                // other CGridStyle subclasses.
                return ColStyleType.Enum_ARAP_CapitalMonitor;
            }
        }

        /// <summary>
        /// 设置默认列
        /// </summary>
        protected override void GetDefaultColSet()
        {
            // The counter is pre-incremented, so the columns get sequence numbers 1 to 6 in the
            // order they are added. FAccountNo gets 1 and FBalance gets 6.
            int fid = 0;
            //设置默认列
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("科目代码"), "FAccountNo",
                Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++fid, false, true, "left"));


            // Every column uses the same 110 for both width arguments and is visible and
            // left-aligned.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("科目名称"), "FAccountName",
                Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++fid, false, true, "left"));

            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("币别"), "FCurrency",
                Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++fid, false, true, "left"));

            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("银行名称"), "FBankName",
                Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++fid, false, true, "left"));

            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("银行账号"), "FBankAccount",
                Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++fid, false, true, "left"));

            // The balance column is also declared as ColString and left-aligned, the same as the
            // text columns.
            mGridHead.Add(new CColHead(1, MultiLanguage.LoadKDString("期末余额"), "FBalance",
                Enum_ColType.ColString, 110, 110, Enum_ColVisble.True, ++fid, false, true, "left"));
        }
    }
}
