/*
 * Keeps one native window docked inside another by handle. The caller sets ControlHandle,
 * ContainerHandle and Dock, then calls UpdateLayout to apply them, and can call it again to
 * re-apply. UpdateLayout wraps both handles in WindowInformation, moves the control under the
 * container when needed, and sizes it to one edge or to the whole client area. Nothing is cached
 * between calls, so each call reads both windows afresh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Kingdee.K3.FIN.ARAP.Capital.DotNetCom
{
    /// <summary>
    /// 跨平台控件管理类
    /// </summary>
    public class CrossPlatControlManage
    {
        private IntPtr _ControlHandle = IntPtr.Zero;
        /// <summary>
        /// 在容器中显示的控件窗体的句柄
        /// </summary>
        public IntPtr ControlHandle
        {
            get
            {
                return _ControlHandle;
            }
            set
            {
                _ControlHandle = value;
            }
        }

        private IntPtr _ContainerHandle = IntPtr.Zero;
        /// <summary>
        /// 在容器中显示的容器窗体的句柄
        /// </summary>
        public IntPtr ContainerHandle
        {
            get
            {
                return _ContainerHandle;
            }
            set
            {
                _ContainerHandle = value;
            }
        }

        private DockStyle _Dock = DockStyle.Fill;
        /// <summary>
        /// 控件在容器中的停靠方式，默认为完全填充
        /// </summary>
        public DockStyle Dock
        {
            get
            {
                return _Dock;
            }
            set
            {
                _Dock = value;
            }
        }

        /// <summary>
        /// 更新控件在容器中的布局
        /// </summary>
        /// <returns></returns>
        public bool UpdateLayout()
        {
            // If either CheckHandle fails, false is returned and neither window is touched.
            WindowInformation controlWin = new WindowInformation(ControlHandle);
            WindowInformation containerWin = new WindowInformation(ContainerHandle);
            if (!controlWin.CheckHandle() || !containerWin.CheckHandle())
            {
                return false;
            }
            // The control is reparented only when it is not already a child of the container. A
            // failed SetParent ends the call with false before any resize.
            if (controlWin.ParentHandle != containerWin.Handle)
            {
                if (!controlWin.SetParent(containerWin.Handle))
                {
                    return false;
                }
            }
            Rectangle containerBounds = containerWin.ClientBounds;
            Rectangle controlBounds = controlWin.Bounds;
            Rectangle newControlBounds = controlBounds;
            // Bottom, Left, Right and Top keep the control's current height or width and take the
            // rest from the container's client size. Values such as None leave newControlBounds
            // equal to the current bounds. Example: a client area of 800x600 and a control of
            // 200x50 give Bottom (0,550,800,50) and Right (600,0,200,600).
            switch (Dock)
            {
                case DockStyle.Fill:
                    newControlBounds = containerBounds;
                    break;
                case DockStyle.Bottom:
                    newControlBounds = new Rectangle(0, containerBounds.Height - controlBounds.Height, containerBounds.Width, controlBounds.Height);
                    break;
                case DockStyle.Left:
                    newControlBounds = new Rectangle(0, 0, controlBounds.Width, containerBounds.Height);
                    break;
                case DockStyle.Right:
                    newControlBounds = new Rectangle(containerBounds.Width - controlBounds.Width, 0, controlBounds.Width, containerBounds.Height);
                    break;
                case DockStyle.Top:
                    newControlBounds = new Rectangle(0, 0, containerBounds.Width, controlBounds.Height);
                    break;
            }
            // Bounds are written only when they differ, so repeated calls with an unchanged
            // container neither move nor resize the window.
            if (newControlBounds != controlBounds)
            {
                controlWin.Bounds = newControlBounds;
            }
            return true;
        }
    }
}
