using Kingdee.K3.FinARAP.Invoice.Models;
using Kingdee.K3.FinARAP.Invoice.Operation;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;


namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    public partial class frmRecvFilter : Form
    {
        private formReminder _frm;


        public frmRecvFilter()
        {
            InitializeComponent();
            InitComboBox();
            InitDefault();
        }

        /// <summary>
        /// 初始化默认条件
        /// </summary>
        private void InitDefault()
        {

            // Index 1 is "正常"; index 0 would select "全部" (-1).
            cb_fpzt.SelectedIndex = 1;
            cb_fplx.SelectedIndex = 0;
            cb_rzzt.SelectedIndex = 0;
            var firstDayOfMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The range defaults from the first of the current month to today. The dates are set
            // through Text in yyyy-MM-dd form and read back with Convert.ToDateTime, so the time
            // of day is dropped.
            dtp_startdate.Text = firstDayOfMonth.ToString("yyyy-MM-dd");
            dtp_enddate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            tb_jsph.Text = RecvOperBusiness.GetNsrsbh();

        }
        /// <summary>
        /// 下拉框初始化
        /// </summary>
        private void InitComboBox()
        {
            IList<ComBoInfo> itemlist1 = new List<ComBoInfo>();
            itemlist1.Add(new ComBoInfo("增值税专用发票", "01"));
            BindComboBox(ref cb_fplx, itemlist1);

            IList<ComBoInfo> itemlist2 = new List<ComBoInfo>();
            itemlist2.Add(new ComBoInfo("未认证", "0"));
            itemlist2.Add(new ComBoInfo("已认证", "1"));
          
            BindComboBox(ref cb_rzzt, itemlist2);

            IList<ComBoInfo> itemlist3 = new List<ComBoInfo>();
            itemlist3.Add(new ComBoInfo("全部", "-1"));
            itemlist3.Add(new ComBoInfo("正常", "0"));
            itemlist3.Add(new ComBoInfo("失控", "1"));
            itemlist3.Add(new ComBoInfo("作废", "2"));
            itemlist3.Add(new ComBoInfo("红冲", "3"));
            itemlist3.Add(new ComBoInfo("异常", "4"));
            BindComboBox(ref cb_fpzt, itemlist3);


        }

        /// <summary>
        /// 给下拉框绑定数据
        /// </summary>
        /// <param name="box">控件</param>
        /// <param name="items">下拉框列表</param>
        private void BindComboBox(ref ComboBox box, IList<ComBoInfo> items)
        {
            // These names must match the ComBoInfo property names. SelectedValue then returns the
            // code string, such as "01", rather than the label.
            box.DisplayMember = "Name";
            box.ValueMember = "Value";
            box.DataSource = items;
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 点击查询收票方案数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                Thread threadWX;
                // The request is built here on the UI thread, from the text boxes, combo boxes
                // and date pickers; the worker only sends it.
                ModRecvInvRequestData _ModRecvInvRequestData = new ModRecvInvRequestData();
                _ModRecvInvRequestData.fpdm = tb_fpdm.Text;
                _ModRecvInvRequestData.fphm = tb_fphm.Text;
                _ModRecvInvRequestData.fplx = cb_fplx.SelectedValue.ToString();
                _ModRecvInvRequestData.fpzt = cb_fpzt.SelectedValue.ToString();
                _ModRecvInvRequestData.xfsbh = tb_xfsbh.Text;
                _ModRecvInvRequestData.rzzt = cb_rzzt.SelectedValue.ToString();
                _ModRecvInvRequestData.rq_q = Convert.ToDateTime(dtp_startdate.Text).ToString("yyyy-MM-dd");
                _ModRecvInvRequestData.rq_z = Convert.ToDateTime(dtp_enddate.Text).ToString("yyyy-MM-dd");
                threadWX = new Thread(() =>
                {
                    RecvOperBusiness.ReceiveInvoiceHead(_ModRecvInvRequestData);


                    // The thread starts once _frm is shown, so this closes the shown dialog, on
                    // the UI thread that owns it.
                    if (_frm != null)
                    {
                        _frm.BeginInvoke((MethodInvoker)_frm.Close);
                    }
                    
                });

                _frm = new formReminder("正在获取收票数据中，请稍后......");
                _frm.Shown += delegate { threadWX.Start(); };
                // Blocks the form until the wait dialog closes. The worker thread has it closed
                // when the fetch ends, and the finally block closes it again and then closes
                // this form.
                _frm.ShowDialog();

            }
            catch (Exception ex)
            {
                LogHelper.LogAndMsg(ex);
            }
            finally
            {
                if (_frm != null)
                {
                    _frm.Close();
                }
                this.Close();
            }
        }

        /// <summary>
        /// Each item pairs a display label with the code that is sent in the request.
        /// </summary>
        private class ComBoInfo
        {
            public ComBoInfo(string name, string value)
            {
                Name = name;
                Value = value;
            }
            public string Name { get; set; }
            public string Value { get; set; }
        }
    }
}
