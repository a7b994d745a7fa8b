/*
 * Shows a small, centered "please wait" tool window that closes on its own: the Shown event starts
 * a 500 ms timer, and the timer's first tick stops it and closes the form, so a caller using
 * ShowDialog gets control back about half a second after the window appears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Kingdee.K3.COMMON.Utils
{
    /// <summary>
    /// 等待窗体：模态显示“请稍候”，显示后不久自行关闭，调用方随后继续
    /// </summary>
    public class frmWaiting : Form
    {
        private readonly Timer tmrClose = new Timer();

        public frmWaiting()
        {
            Label labInfo = new Label();
            labInfo.Dock = DockStyle.Fill;
            labInfo.TextAlign = ContentAlignment.MiddleCenter;
            labInfo.Text = MultiLanguage.LoadKDString("请稍候...", "EBO");
            this.Controls.Add(labInfo);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ClientSize = new Size(200, 60);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            tmrClose.Interval = 500;
            tmrClose.Tick += delegate { tmrClose.Stop(); this.Close(); };
            // The timer starts on Shown rather than in the constructor, so the delay is counted
            // from the moment the window is visible.
            this.Shown += delegate { tmrClose.Start(); };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                tmrClose.Dispose();
            base.Dispose(disposing);
        }
    }
}
