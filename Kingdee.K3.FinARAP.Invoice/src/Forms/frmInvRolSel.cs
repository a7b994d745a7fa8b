/*
 * Dialog that lists the paper invoice rolls from OperBusiness.GetPaperRollList in a grid, one row
 * per roll in list order. On OK the selected roll goes to OperBusiness.SetPaperRoll. The roll is
 * then saved as JSON under a profile key for the current user, and RefreshInvRollEvent is raised
 * for subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    /// <summary>
    /// 切换发票卷：列出税盘中的纸质普通发票卷，选中的设为当前发票卷并按用户保存（EI：PaperRoll_用户内码）
    /// </summary>
    public partial class frmInvRolSel : Form
    {
        public delegate void RefreshInvRoll();

        /// <summary>
        /// 发票卷已切换，开票界面据此刷新发票代码号码
        /// </summary>
        public event RefreshInvRoll RefreshInvRollEvent;

        /// <summary>
        /// Filled in the same order as the grid rows, because btn_ok_Click maps the grid row index
        /// straight to a list element; any change to row order must keep the two in step.
        /// </summary>
        private List<Model_PaperRollQueryInfo> m_lstRoll;

        public frmInvRolSel()
        {
            InitializeComponent();
            m_lstRoll = OperBusiness.GetPaperRollList();
            foreach (Model_PaperRollQueryInfo roll in m_lstRoll)
            {
                dgv_roll.Rows.Add(OperBusiness.GetRollInvType(roll.fpzl), roll.fpdm, roll.fphm, roll.syfs, roll.lgrq);
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            if (dgv_roll.CurrentRow == null)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请选择发票卷！", "EBO"), true, MessageBoxIcon.Warning);
                return;
            }
            Model_PaperRollQueryInfo roll = m_lstRoll[dgv_roll.CurrentRow.Index];
            // When SetPaperRoll returns false, nothing is saved to the profile and the event is
            // not raised.
            if (!OperBusiness.SetPaperRoll(roll))
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("设置发票卷失败！", "EBO"), true, MessageBoxIcon.Warning);
                return;
            }
            DataOperator.SetProfileValue("PaperRoll_" + ConstInfo.CurUserId, JsonHelper.ObjectToJson(roll));
            RefreshInvRollEvent?.Invoke();
            DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
