/*
 * Declares a predicate delegate that tests one CMenuButton and returns true on a match.
 */
using System.Windows.Forms;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.MenuSetting
{
    internal delegate bool FindXDelegate(CMenuButton menuButton);
}
