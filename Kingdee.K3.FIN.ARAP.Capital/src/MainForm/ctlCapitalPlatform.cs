/*
 * Provides empty virtual hooks that a platform page overrides for its menus, its first data load,
 * menu clicks and work before closing. It also has a static SendMessage that routes a message
 * either to a WinForms control of this process or to user32.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Kingdee.K3.FIN.ARAP.Capital.MenuSetting;
using Kingdee.K3.FIN.ARAP.Capital.UserInfo;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    /// <summary>
    /// 资金平台的基类：宿主（ctlCapitalMain 或 frmCapitalPlatform）用它的菜单、首次加载、菜单点击和关闭前处理
    /// </summary>
    public class ctlCapitalPlatform : UserControl
    {
        /// <summary>
        /// COM 宿主；由 frmCapitalPlatform 打开时为 null
        /// </summary>
        public ctlCapitalMain m_ctlCapitalMain;

        /// <summary>
        /// 菜单和工具栏
        /// </summary>
        public virtual CMenuCollection MenuLists
        {
            // A new, empty collection is built on each read, so a subclass that does not override
            // this gives its host no menus.
            get { return new CMenuCollection(); }
        }

        /// <summary>
        /// 菜单或工具栏点击
        /// </summary>
        public virtual void MenuClick(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        /// <summary>
        /// 首次加载数据
        /// </summary>
        public virtual void FisrtLoadData()
        {
        }

        /// <summary>
        /// 关闭前处理
        /// </summary>
        public virtual void BeforeCloseing()
        {
        }

        /// <summary>
        /// 向窗口发消息。本进程的窗口经 Control.FromHandle 处理（WM_CLOSE 关闭它所在的窗体），其他窗口交给 user32。
        /// </summary>
        public static int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam)
        {
            Control window = Control.FromHandle(hWnd);
            if (window == null)
            {
                return NativeSendMessage(hWnd, msg, wParam, lParam);
            }
            // For a local control, only WM_CLOSE has any effect, and it closes the containing
            // form; every other message is dropped and 0 is returned.
            if (msg == Win32.WM_CLOSE)
            {
                window.FindForm().Close();
            }
            return 0;
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int NativeSendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
    }
}
