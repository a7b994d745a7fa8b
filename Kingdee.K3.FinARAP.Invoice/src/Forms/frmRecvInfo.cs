/*
 * Shows the outcome of one receive, tick or untick run as a grid of invoices with a result word on
 * each row. The caller passes two lists, those that succeeded and the rest, plus a display type.
 * InitSetting uses the type to pick the window title and the two result words, adds a row per
 * invoice through AddRows, and writes a count line. Call InitSetting after construction and before
 * showing the form, because the grid and count label are filled only there.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    /// <summary>
    /// 收票结果：列出一次收票、查验或勾选所涉及的发票，按显示类型标明每张的结果
    /// </summary>
    public partial class frmRecvInfo : Form
    {
        public frmRecvInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 第一组为成功（新增、勾选成功等）的发票，第二组为其余的发票，结果文字按显示类型
        /// </summary>
        public void InitSetting(List<ModInvoice> lstFirst, List<ModInvoice> lstSecond, RecvConstInfo.RecvDisplayType type)
        {
            string sFirst, sSecond;
            // Any type other than the three named cases falls to the default title and the generic
            // success and failure words.
            switch (type)
            {
                case RecvConstInfo.RecvDisplayType.RecvBillHeader:
                    Text = MultiLanguage.LoadKDString("收票结果", "EBO");
                    sFirst = "新增";
                    sSecond = "已有，已更新";
                    break;
                case RecvConstInfo.RecvDisplayType.TickResult:
                    Text = MultiLanguage.LoadKDString("勾选结果", "EBO");
                    sFirst = "勾选成功";
                    sSecond = "勾选失败";
                    break;
                case RecvConstInfo.RecvDisplayType.UnTickResult:
                    Text = MultiLanguage.LoadKDString("取消勾选结果", "EBO");
                    sFirst = "取消勾选成功";
                    sSecond = "取消勾选失败";
                    break;
                default:
                    Text = MultiLanguage.LoadKDString("发票明细结果", "EBO");
                    sFirst = "成功";
                    sSecond = "未成功";
                    break;
            }
            // The first group is added before the second, so successful invoices are listed at the
            // top of the grid.
            AddRows(lstFirst, MultiLanguage.LoadKDString(sFirst, "EBO"));
            AddRows(lstSecond, MultiLanguage.LoadKDString(sSecond, "EBO"));
            // Example: RecvBillHeader with 3 new and 2 updated invoices reads "新增：3张，已有，已更新：2张".
            // Empty lists give a count of 0, but a null list throws here and in AddRows.
            lb_count.Text = string.Format(MultiLanguage.LoadKDString("{0}：{1}张，{2}：{3}张", "EBO"),
                MultiLanguage.LoadKDString(sFirst, "EBO"), lstFirst.Count, MultiLanguage.LoadKDString(sSecond, "EBO"), lstSecond.Count);
        }

        private void AddRows(List<ModInvoice> lstInvoice, string sResult)
        {
            foreach (ModInvoice invoice in lstInvoice)
            {
                // The three values fill the grid's columns in order: invoice code, invoice number,
                // then the same result text for every row of the group.
                dgv_invoice.Rows.Add(invoice.fpdm, invoice.fphm, sResult);
            }
        }

        private void btn_close_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
