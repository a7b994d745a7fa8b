/*
 * Pairs a title with a window handle stored as an IntPtr. Both can be replaced after construction.
 */
using System;
using System.Windows.Forms;

namespace Kingdee.K3.COMMON.Utils
{
    public class FromInfo
    {
        private string title;
        private IntPtr handle;

        /// <summary>
        /// Stores both values as given. Neither the title nor the handle is checked.
        /// </summary>
        public FromInfo(string title, IntPtr handle)
        {
            this.title = title;
            this.handle = handle;
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public IntPtr Handle
        {
            get { return handle; }
            set { handle = value; }
        }
    }
}
