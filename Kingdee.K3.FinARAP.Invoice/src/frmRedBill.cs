using System;
using System.ComponentModel;
using System.Windows.Forms;
using Kingdee.K3.FinARAP.Invoice.Operation;

namespace Kingdee.K3.FinARAP.Invoice
{
    public partial class frmRedBill : Form
    {
        private formReminder fr;

        public frmRedBill()
        {
            InitializeComponent();
        }

        #region 变量

        private string FInterID = "";

        private string FClassTypeID = "";

        private string curUserID = "";

        private string FApplication = "";

        private string invoiceType = "";

        private string merType = "0";

        private string yfphm = "";
        private string yfpdm = "";

        #endregion 变量

        /// <summary>
        /// 数据初始化
        /// </summary>
        /// <param name="FInterID"></param>
        /// <param name="FClassTypeID"></param>
        /// <param name="curUserID"></param>
        public void setData(string FInterID, string FClassTypeID, string FApplication, string curUserID, string invoiceType, string merType)
        {
            this.FInterID = FInterID;
            this.FClassTypeID = FClassTypeID;
            this.FApplication = FApplication;
            this.curUserID = curUserID;
            this.invoiceType = invoiceType;
            this.merType = merType;

            //选择为原发票
            OperBusiness.getEleInvoiceInfo();
            // The code and number are prefilled but the user can still edit them.
            OperBusiness.getReleteInvoice(FInterID, out yfphm, out yfpdm);
            tb_fpdm.Text = yfpdm;
            tb_fphm.Text = yfphm;
        }

        /// <summary>
        /// 界面键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmRedBill_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms and Escape cancels. KeyPreview is on, so these work whatever
            // control has focus.
            if (e.KeyCode == Keys.Enter)
            {
                bt_ok_Click(sender, e);
            }
            if (e.KeyCode == Keys.Escape)
            {
                bt_cancel_Click(sender, e);
            }
        }

        /// <summary>
        /// 确认开具
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_ok_Click(object sender, EventArgs e)
        {
            // Validation runs on the worker while this modal reminder blocks the UI; the
            // RunWorkerCompleted handler closes it.
            yfphm = tb_fphm.Text.Trim();
            yfpdm = tb_fpdm.Text.Trim();
            backgroundWorker1.RunWorkerAsync();
            fr = new formReminder("正在校验中，请稍候......");
            fr.ShowDialog();
        }

        /// <summary>
        /// 取消开具红启
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        //后台校验执行完毕后，关闭提示窗口
        private void backgroundCompelte(object sender, RunWorkerCompletedEventArgs e)
        {
            if (null != fr)
            {
                fr.Close();
            }
            if (e.Error != null)
            {
                return;
            }
            object[] result = (object[])e.Result;
            if ((bool)result[0])
            {
                Hide();
                OperBusiness.showRedInvoiceForm(FInterID, FClassTypeID, FApplication, curUserID, invoiceType, merType, yfphm, yfpdm);
                Close();
            }
            else
            {
                LogHelper.Debug((string)result[1]);
                MessageBox.Show("验证不通过： " + result[1]);
            }
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread and only performs the check; the completed handler
        /// acts on the result on the UI thread. On success the original code and number typed by
        /// the user are passed on.
        /// </summary>
        private void backgoundValidate(object sender, DoWorkEventArgs e)
        {
            string msg = "";
            bool ok = OperBusiness.checkRedRight(FClassTypeID, invoiceType, FInterID, yfpdm, yfphm, out msg);
            e.Result = new object[] { ok, msg };
        }
    }
}
