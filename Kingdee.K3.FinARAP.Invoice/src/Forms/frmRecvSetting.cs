/*
 * Edits the receiving-service settings held in static RecvConstInfo fields. The constructor copies
 * the current values into the text boxes. OK writes each edited value both into RecvConstInfo, so
 * later receive calls in this session use it, and into the stored profile through
 * DataOperator.SetProfileValue, then closes with DialogResult.OK. Cancel closes without touching
 * either.
 */
using System;
using System.Windows.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    /// <summary>
    /// 收票设置：收票服务的应用ID与密钥、证书与平台密码、服务地址，存于t_SystemProfile（EI），即RecvDataOperator.InitRecvZdytInfo所读的值
    /// </summary>
    public partial class frmRecvSetting : Form
    {
        public frmRecvSetting()
        {
            InitializeComponent();
            tb_clientId.Text = RecvConstInfo.RecvClientId;
            tb_clientSecrect.Text = RecvConstInfo.RecvClientSecrect;
            tb_caPass.Text = RecvConstInfo.CaPass;
            tb_ptPass.Text = RecvConstInfo.PtPass;
            tb_recvDomain.Text = RecvConstInfo.RecvDomain;
            tb_piaoZoneDomain.Text = RecvConstInfo.PiaoZoneDomain;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // 各值存入系统参数，也即时用于本次的收票
            DataOperator.SetProfileValue("RecvClientId", RecvConstInfo.RecvClientId = tb_clientId.Text.Trim());
            DataOperator.SetProfileValue("RecvClientSecrect", RecvConstInfo.RecvClientSecrect = tb_clientSecrect.Text.Trim());
            // The two passwords are saved exactly as typed, keeping any spaces, while the ID,
            // secret and both addresses are trimmed. Each assignment updates RecvConstInfo first
            // and passes the same value on to SetProfileValue.
            DataOperator.SetProfileValue("CaPass", RecvConstInfo.CaPass = tb_caPass.Text);
            DataOperator.SetProfileValue("PtPass", RecvConstInfo.PtPass = tb_ptPass.Text);
            DataOperator.SetProfileValue("RecvDomain", RecvConstInfo.RecvDomain = tb_recvDomain.Text.Trim());
            DataOperator.SetProfileValue("PiaoZoneDomain", RecvConstInfo.PiaoZoneDomain = tb_piaoZoneDomain.Text.Trim());
            // If a save call above throws, values already saved stay saved and this line is not
            // reached, so the dialog stays open.
            DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Close on a modal form returns DialogResult.Cancel to the caller, and RecvConstInfo
            // keeps its earlier values.
            Close();
        }
    }
}
