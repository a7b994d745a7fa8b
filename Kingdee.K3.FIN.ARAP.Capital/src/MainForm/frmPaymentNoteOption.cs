/*
 * Modal dialog for choosing between the payable-note option and the receivable-endorsement option.
 * OK stores "1" or "2" in strOption and sets DialogResult to OK. Cancel just closes the form.
 * Callers read strOption after ShowDialog returns OK.
 */
using System;



using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    public partial class frmPaymentNoteOption : System.Windows.Forms.Form
    {
        public String strOption = "1";
        public frmPaymentNoteOption()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized texts from MultiLanguage replace the
            // designer's literal captions.
            this.Text = MultiLanguage.LoadKDString("请选择");
            this.btnExit.Text = MultiLanguage.LoadKDString("取消");
            this.btnOk.Text = MultiLanguage.LoadKDString("确定");
            this.rdoPayNote.Text = MultiLanguage.LoadKDString("应付票据新增");
            this.rdoRecieveNote.Text = MultiLanguage.LoadKDString("应收票据背书");

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (rdoPayNote.Checked == true)
            {
                // rdoPayNote starts checked, so strOption stays "1" unless the other radio button
                // was chosen.
                strOption = "1";
            }else if(rdoRecieveNote.Checked == true)
            {
                strOption = "2";
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
