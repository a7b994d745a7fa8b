/*
 * Shared UI colors, parsed once from #rrggbb strings by ColorTranslator.FromHtml when the class is
 * first used. The menu and submenu share one color, and the toolbar and default button share
 * another.
 */
using System.Drawing;

namespace Kingdee.K3.COMMON.Const
{
    public static class CommonStyles
    {
        public static Color MenuStripBackColor = ColorTranslator.FromHtml("#e3ebf6");
        public static Color SubMenuBackColor = ColorTranslator.FromHtml("#e3ebf6");

        public static Color ToolStripBackColor = ColorTranslator.FromHtml("#f4f5f7");

        public static Color ActiveToolButtonBackColor = ColorTranslator.FromHtml("#c6d7e7");
        public static Color DefaultToolButtonBackColor = ColorTranslator.FromHtml("#f4f5f7");
    }
}
