/*
 * Dialog that fetches red-letter information records from the tax disk through
 * TaxDiskOperator.taxDskOper. With the checkbox ticked, it queries by the invoice code and number
 * of the red info row loaded for the given id. It then writes the returned record number and
 * status back to that id. Otherwise it searches by date range, record number and buyer tax number,
 * and passes each listed result to DataOperator.WriteDownloadedRedInfo. The checkbox is enabled
 * only when the constructor found such a row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    /// <summary>
    /// 下载红字信息表：按填开日期、信息表编号、购方税号从税盘查询红字信息表并写入系统（未有的才写）；
    /// 选中了申请表时，也可只下载该申请表的审核结果（信息表编号、状态）
    /// </summary>
    public partial class frmInfoAppFilter : Form
    {
        private string m_sCurId;

        /// <summary>
        /// Stays null when GetRedInfo returns no rows; the checkbox is then disabled and unticked,
        /// so btn_ok_Click takes the search branch.
        /// </summary>
        private DataRow m_drCurInfo;

        public frmInfoAppFilter(string sCurId)
        {
            InitializeComponent();
            m_sCurId = sCurId;
            // The default range runs from the first day of the current month to now; on the 17th
            // of a month it covers the 1st to the 17th.
            dtp_start.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            dtp_end.Value = DateTime.Now;
            DataTable dt = DataOperator.GetRedInfo(sCurId);
            if (dt.Rows.Count > 0)
            {
                m_drCurInfo = dt.Rows[0];
                // The checkbox label gets this row's invoice code and number appended, so the user
                // sees which application will be queried.
                cb_current.Text += m_drCurInfo["FInvoiceCode"] + " " + m_drCurInfo["FInvoiceNo"];
                cb_current.Checked = true;
            }
            cb_current.Enabled = m_drCurInfo != null;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            TaxDiskOperator td = InstanceManager.getOperInstance();
            if (cb_current.Checked)
            {
                Model_RedBillInfoError ret = (Model_RedBillInfoError)td.taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_RED_BILLINFO, new Model_RedBillInfoSJD
                {
                    fpdm = m_drCurInfo["FInvoiceCode"].ToString(),
                    fphm = m_drCurInfo["FInvoiceNo"].ToString(),
                    kpzl = "0",
                    reqmemo = ""
                });
                // Errcode "0000" is the success test for both operations. On failure only the
                // description is shown and nothing is written back, but the dialog still closes
                // with OK.
                if (ret.errcode == "0000")
                {
                    DataOperator.WriteBackAppInfo(m_sCurId, ret.sjd.hzxxbm, ret.sjd.sqdh, ret.sjd.ztm, ret.sjd.ztms);
                }
                PublicFunction.ShowMessage(ret.errcode == "0000" ? ret.sjd.ztms : ret.description, true, MessageBoxIcon.Information);
            }
            else
            {
                // Only page 1 with a page size of 100 is requested; later pages are not fetched.
                Model_RedBillSearchError ret = (Model_RedBillSearchError)td.taxDskOper(ConstInfo.OperType.OPR_INV_PAPER_REDBILL_SEARCH, new Model_RedBillSearchSJD
                {
                    qstkrq = dtp_start.Value.ToString("yyyy-MM-dd"),
                    jstkrq = dtp_end.Value.ToString("yyyy-MM-dd"),
                    xxbbh = tb_xxbbh.Text.Trim(),
                    ghf_nsrsbh = tb_ghfsh.Text.Trim(),
                    pageno = "1",
                    pagesize = "100"
                });
                if (ret.errcode != "0000")
                {
                    PublicFunction.ShowMessage(ret.description, true, MessageBoxIcon.Warning);
                    return;
                }
                foreach (Model_RedBillSearchErrorLists info in ret.lists)
                {
                    DataOperator.WriteDownloadedRedInfo(info);
                }
                // The count shown is the number of entries in ret.lists that were passed to
                // WriteDownloadedRedInfo.
                PublicFunction.ShowMessage(string.Format(MultiLanguage.LoadKDString("下载完成，共{0}张红字信息表。", "EBO"), ret.lists.Count), true, MessageBoxIcon.Information);
            }
            DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
