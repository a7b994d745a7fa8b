/*
 * Modal message box whose button text and message both pass through MultiLanguage.LoadKDString.
 * Alert sets the label and blocks in ShowDialog until the OK button closes the form.
 */
using System;
using System.Windows.Forms;

namespace Kingdee.K3.COMMON.Utils
{
    public partial class K3AlertForm : Form
    {
        public K3AlertForm()
        {
            InitializeComponent();
            this.bntOk.Text = MultiLanguage.LoadKDString("确定");
        }

        private void bntOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        ///  提示
        /// </summary>
        /// <param name="mes"></param>
        public void Alert(String mes)
        {
            this.labInfo.Text = MultiLanguage.LoadKDString(mes);
            this.ShowDialog();
        }
    }
}
