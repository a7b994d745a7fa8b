/*
 * Declares the kinds of menu and toolbar entries. It also declares the handler signatures for
 * clicks on the font and row-height menu items, each taking the sender and its own event
 * arguments.
 */
using System;
using System.Windows.Forms;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.MenuSetting
{
    #region 类
    [Flags]
    internal enum EnumMenuType
    {
        ToolButton = 1,
        MenuButton = 2,
        ToolSplitter = 3,
        MenuSplitter = 4,
        MenuCheckBox = 5
    }
    #endregion
    #region 事件健
    internal delegate void FontSetMenuClickedEventHandler(Object sender, FontSetMenuClickedEventArgs fe);
    internal delegate void RowHeightSetMenuClickedEventHandler(Object sender, RowHeightSetMenuClickedEventArgs se);
    #endregion
}
