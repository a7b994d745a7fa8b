/*
 * Dialog for the alive-mode switch and its wss domain. It calls RecvDataOperator.InitRecvZdytInfo
 * and then shows the RecvConstInfo values. On OK it writes both values to RecvConstInfo and to the
 * profile.
 */
using System;
using System.Windows.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    /// <summary>
    /// 长连接（托管模式）设置：是否启用（EI：EnableAlive，DataOperator.IsAliveMode所读）与长连接地址（EI：WssDomain）
    /// </summary>
    public partial class frmAliveConn : Form
    {
        public frmAliveConn()
        {
            InitializeComponent();
            RecvDataOperator.InitRecvZdytInfo();
            // Only the exact string "1" ticks the checkbox; any other stored value shows it
            // unticked.
            cb_enableAlive.Checked = RecvConstInfo.EnableAlive == "1";
            tb_wssDomain.Text = RecvConstInfo.WssDomain;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Each assignment updates RecvConstInfo and passes that same value to SetProfileValue,
            // so the in-memory and saved values match after OK.
            DataOperator.SetProfileValue("EnableAlive", RecvConstInfo.EnableAlive = cb_enableAlive.Checked ? "1" : "0");
            DataOperator.SetProfileValue("WssDomain", RecvConstInfo.WssDomain = tb_wssDomain.Text.Trim());
            DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
