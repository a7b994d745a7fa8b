/*
 * Wraps a window handle and answers questions about its parent, client area and bounds, and can
 * reparent it, along two paths. When Control.FromHandle finds a WinForms control of this process,
 * the code uses that control's properties and Controls collection. Otherwise the same request goes
 * to the user32 functions declared at the bottom. Window is looked up again on each access, so the
 * path can change between calls if the handle gains or loses a control. The only state kept is the
 * handle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Kingdee.K3.FIN.ARAP.Capital.DotNetCom
{
    /// <summary>
    /// 窗口信息：句柄、父窗口、位置。本进程的窗口经 Control.FromHandle 处理，其他窗口交给 user32。
    /// </summary>
    public class WindowInformation
    {
        private readonly IntPtr _Handle;

        public WindowInformation(IntPtr hwnd)
        {
            _Handle = hwnd;
        }

        public IntPtr Handle
        {
            get { return _Handle; }
        }

        private Control Window
        {
            get { return Control.FromHandle(_Handle); }
        }

        /// <summary>
        /// 句柄是否是一个窗口
        /// </summary>
        public bool CheckHandle()
        {
            // A control of this process returns true through the short-circuit, without calling
            // IsWindow; for a foreign handle, IsWindow alone decides.
            return Window != null || IsWindow(_Handle);
        }

        public IntPtr ParentHandle
        {
            get
            {
                if (Window == null) return GetParent(_Handle);
                // A local control with no WinForms parent reports IntPtr.Zero, even if it has a
                // native parent.
                return Window.Parent == null ? IntPtr.Zero : Window.Parent.Handle;
            }
        }

        /// <summary>
        /// 把窗口放进父窗口
        /// </summary>
        public bool SetParent(IntPtr parentHandle)
        {
            Control parent = Control.FromHandle(parentHandle);
            // The managed path is taken only when both the child and the parent are controls of
            // this process. Any mix falls back to native SetParent, whose result is the previous
            // parent handle, so a zero return counts as false.
            if (Window == null || parent == null)
            {
                return SetParent(_Handle, parentHandle) != IntPtr.Zero;
            }
            // Adding the control to parent.Controls also removes it from any earlier parent's
            // collection.
            parent.Controls.Add(Window);
            return true;
        }

        /// <summary>
        /// 客户区
        /// </summary>
        public Rectangle ClientBounds
        {
            get
            {
                if (Window != null) return Window.ClientRectangle;
                RECT rect;
                // The native client rectangle is in client coordinates, so Left and Top are zero
                // and only the size carries information.
                GetClientRect(_Handle, out rect);
                return rect.ToRectangle();
            }
        }

        /// <summary>
        /// 在父窗口客户区中的位置
        /// </summary>
        public Rectangle Bounds
        {
            get
            {
                if (Window != null) return Window.Bounds;
                RECT rect;
                GetWindowRect(_Handle, out rect);
                // GetWindowRect gives screen coordinates. Mapping both corners (points = 2) from
                // the desktop into the parent's client area makes the result match Control.Bounds.
                // For example, a window at screen (300,200) inside a parent whose client origin is
                // at screen (100,50) gives (200,150).
                MapWindowPoints(IntPtr.Zero, GetParent(_Handle), ref rect, 2);
                return rect.ToRectangle();
            }
            set
            {
                // MoveWindow also takes coordinates relative to the parent's client area, so a
                // rectangle read from Bounds can be written back unchanged.
                if (Window != null)
                    Window.Bounds = value;
                else
                    MoveWindow(_Handle, value.X, value.Y, value.Width, value.Height, true);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            /// <summary>
            /// The field order matches the Win32 RECT layout that user32 fills.
            /// </summary>
            public int Left, Top, Right, Bottom;

            public Rectangle ToRectangle()
            {
                return Rectangle.FromLTRB(Left, Top, Right, Bottom);
            }
        }

        [DllImport("user32.dll")]
        private static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        private static extern int MapWindowPoints(IntPtr hWndFrom, IntPtr hWndTo, ref RECT rect, int points);

        [DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);
    }
}
