/*
 * Lets the user edit two ordered lists of day thresholds, each with a color, one for not-expired
 * and one for expired items, and stores them under the value of strRP. On load, loadData reads the
 * stored settings and splits them by FExpire into the two grids. Each edit of a days cell runs
 * lngGridCellControl, which checks the value and rebuilds the group labels from that row down.
 * Saving checks each labeled row again, turns it into a CSCAlarmSettingModel and passes the whole
 * list to lngSaveAlarmSetting. strRP must be set before the form loads, because loading and saving
 * both read it.
 */
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    public partial class FrmSCAlarmSetting : Form
    {
        public FrmSCAlarmSetting()
        {
            InitializeComponent();
            // RowsDefaultCellStyle takes precedence over the designer's DefaultCellStyle, so a
            // selected row shows the light blue in colorDefaultSelected with black text instead of
            // AliceBlue.
            dgvWei.RowsDefaultCellStyle.SelectionBackColor = colorDefaultSelected;
            dgvWei.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
            dgvYi.RowsDefaultCellStyle.SelectionBackColor = colorDefaultSelected;
            dgvYi.RowsDefaultCellStyle.SelectionForeColor = Color.Black;

        }

        #region

        private void btnSave_Click(object sender, EventArgs e)
        {
            // lngRes holds the result of lngGridCellControl; a value below zero ends the save
            // before anything is written.
            long lngRes = -1;
            List<CSCAlarmSettingModel> ListAlarmSettingModel = new List<CSCAlarmSettingModel>();
            // Rows with no group label in column 0, such as a blank trailing row, are skipped and
            // never saved.
            for (int i = 0; i < dgvWei.Rows.Count; i++)
            {
                if (dgvWei.Rows[i].Cells[0].Value == null || dgvWei.Rows[i].Cells[0].Value.ToString() == "")
                {
                    continue;
                }
                // This check also relabels the grid. A failure returns at once, so rows already
                // collected are dropped and nothing is saved.
                lngRes = lngGridCellControl(dgvWei, i);
                if (lngRes < 0)
                {
                    return;
                }
                CSCAlarmSettingModel model = new CSCAlarmSettingModel();
                model.strGroup = dgvWei.Rows[i].Cells[0].Value.ToString();
                // A blank days cell, as used by the open-ended last group, is stored as 999999.
                // loadData turns that value back into a blank cell.
                model.intDays = dgvWei.Rows[i].Cells[1].Value != null && dgvWei.Rows[i].Cells[1].Value.ToString() != "" ?
                    int.Parse(dgvWei.Rows[i].Cells[1].Value.ToString()) : 999999;
                // A color cell that was never picked keeps Color.Empty, whose ARGB is 0, so it is
                // stored as -1. On load, Color.FromArgb(-1) gives opaque white.
                model.intColor = dgvWei.Rows[i].Cells[2].Style.BackColor.ToArgb() == 0 ? -1 : dgvWei.Rows[i].Cells[2].Style.BackColor.ToArgb();
                model.strRP = strRP;
                // intExpire 0 marks rows from the not-expired grid and 1 marks rows from the
                // expired grid; loadData splits them again by FExpire.
                model.intExpire = 0;
                ListAlarmSettingModel.Add(model);
            }
            for (int i = 0; i < dgvYi.Rows.Count; i++)
            {
                if (dgvYi.Rows[i].Cells[0].Value == null || dgvYi.Rows[i].Cells[0].Value.ToString() == "")
                {
                    continue;
                }
                lngRes = lngGridCellControl(dgvYi, i);
                if (lngRes < 0)
                {
                    return;
                }
                CSCAlarmSettingModel model = new CSCAlarmSettingModel();
                model.strGroup = dgvYi.Rows[i].Cells[0].Value.ToString();
                model.intDays = dgvYi.Rows[i].Cells[1].Value != null && dgvYi.Rows[i].Cells[1].Value.ToString() != "" ?
                    int.Parse(dgvYi.Rows[i].Cells[1].Value.ToString()) : 999999;
                model.intColor = dgvYi.Rows[i].Cells[2].Style.BackColor.ToArgb() == 0 ? -1 : dgvYi.Rows[i].Cells[2].Style.BackColor.ToArgb();
                model.strRP = strRP;
                model.intExpire = 1;
                ListAlarmSettingModel.Add(model);
            }
            CSCAlarmSettingModel m = new CSCAlarmSettingModel();
            // The full list is passed together with strRP; only a positive result counts as
            // success.
            lngRes = m.lngSaveAlarmSetting(strRP, ListAlarmSettingModel);
            if (lngRes > 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("保存设置成功！"), true, MessageBoxIcon.Exclamation);
                // Setting DialogResult closes a form shown with ShowDialog and tells the caller
                // the save succeeded.
                DialogResult = DialogResult.OK;
            }
            else
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("保存设置失败！"), true, MessageBoxIcon.Exclamation);
            }

        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dgvWei_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 3 is the button column and row -1 is the header, so header clicks are
            // ignored. The chosen color goes into the narrow color cell in column 2, which btnSave
            // reads.
            if (e.ColumnIndex == 3 && e.RowIndex >= 0)//当点击颜色设置列，弹出颜色选择框。
            {
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    dgvWei.Rows[e.RowIndex].Cells[2].Style.BackColor = colorDialog.Color;
                    // This field is written here but never read.
                    intColorWei1 = colorDialog.Color.ToArgb();
                }
            }
        }

        /// <summary>
        /// Works the same as dgvWei_CellClick, but for the expired grid.
        /// </summary>
        private void dgvYi_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3 && e.RowIndex >= 0)//当点击颜色设置列，弹出颜色选择框。
            {
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    dgvYi.Rows[e.RowIndex].Cells[2].Style.BackColor = colorDialog.Color;
                    intColorWei1 = colorDialog.Color.ToArgb();
                }
            }
        }

        /// <summary>
        /// Checks the days cell (column 1) of one row and rewrites the group labels (column 0) from
        /// that row to the end. It returns -1 when the value is rejected, so callers must stop.
        /// Otherwise it returns 1, also when the days cell is blank.
        /// </summary>
        public long lngGridCellControl(DataGridView dgv, int intRowIndex)
        {
            if (intRowIndex < 0) return -1;
            if (dgv.Rows[intRowIndex].Cells[1].Value == null || string.IsNullOrEmpty(dgv.Rows[intRowIndex].Cells[1].Value.ToString())) return 1;
            // Only plain digits pass, so signs, spaces, decimals and negative numbers are all
            // rejected.
            Regex regex = new Regex("^[0-9]+$");
            if (!regex.Match(dgv.Rows[intRowIndex].Cells[1].Value.ToString()).Success)
            {
                // Clearing the cell raises CellValueChanged again; that second call sees a blank
                // value and returns 1.
                dgv.Rows[intRowIndex].Cells[1].Value = "";
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("只能输入数字，请修改！"), true, MessageBoxIcon.Exclamation);
                return -1;
            }
            // After the first row, a non-zero value needs a filled, strictly smaller value in the
            // row above. For example, 30 below 30 or below a blank is rejected, while 31 below 30
            // is accepted.
            if (intRowIndex > 0 && dgv.Rows[intRowIndex].Cells[1].Value != null && int.Parse(dgv.Rows[intRowIndex].Cells[1].Value.ToString()) != 0 && (dgv.Rows[intRowIndex - 1].Cells[1].Value == null || dgv.Rows[intRowIndex - 1].Cells[1].Value.ToString() == "" || !(int.Parse(dgv.Rows[intRowIndex].Cells[1].Value.ToString()) > int.Parse(dgv.Rows[intRowIndex - 1].Cells[1].Value.ToString()))))
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("输入的账龄必须大于上一个账龄，请修改！"), true, MessageBoxIcon.Exclamation);
                return -1;
            }

            try
            {
                // A days value of 0 removes the row; the branches below choose how the remaining
                // labels are repaired.
                if (int.Parse(dgv.Rows[intRowIndex].Cells[1].Value.ToString()) == 0)
                {
                    // A row past the first with no label is simply removed, and no other label
                    // changes.
                    if (intRowIndex != 0 && dgv.Rows[intRowIndex].Cells[0].Value == null)
                    {
                        dgv.Rows.RemoveAt(intRowIndex);
                        return 1;
                    }
                    //删除行之前和行之后的数据有一个’以上‘标识时，直接删除。
                    if ((dgv.Rows[intRowIndex].Cells[0].Value != null && dgv.Rows[intRowIndex].Cells[0].Value.ToString().Contains(MultiLanguage.LoadKDString("以上")))
                        || (dgv.Rows[intRowIndex + 1].Cells[0].Value != null && dgv.Rows[intRowIndex + 1].Cells[0].Value.ToString().Contains(MultiLanguage.LoadKDString("以上"))))
                    {
                        // When the removed row or the row below it is an "and above" row, only the
                        // row that moves up into this index is relabeled. At index 0 it gets an
                        // empty label; otherwise it gets the previous days plus one, followed by
                        // "天以上".
                        dgv.Rows.RemoveAt(intRowIndex);
                        dgv.Rows[intRowIndex].Cells[0].Value = intRowIndex == 0 ? "" : (int.Parse(dgv.Rows[intRowIndex - 1].Cells[1].Value.ToString()) + 1).ToString() + MultiLanguage.LoadKDString("天以上");
                    }
                    else
                    {
                        //删除行之后的所有数据进行重新计算。
                        dgv.Rows.RemoveAt(intRowIndex);
                        // In every other case, all rows from the removed index down are relabeled
                        // by the same rules the edit branch uses.
                        for (int i = intRowIndex; i < dgv.Rows.Count; i++)
                        {
                            if (i == dgv.Rows.Count - 1)
                            {
                                if (dgv.Rows.Count == 1 || dgv.Rows[i - 1].Cells[1].Value == null || dgv.Rows[i - 1].Cells[1].Value.ToString() == "")
                                {
                                    continue;
                                }
                                dgv.Rows[i].Cells[0].Value = (int.Parse(dgv.Rows[i - 1].Cells[1].Value.ToString()) + 1).ToString() + MultiLanguage.LoadKDString("天以上");
                            }
                            else
                            {
                                if (dgv.Rows[i].Cells[1].Value == null || dgv.Rows[i].Cells[1].Value.ToString() == "")
                                {
                                    dgv.Rows[i].Cells[0].Value = (int.Parse(dgv.Rows[i - 1].Cells[1].Value.ToString()) + 1).ToString() + MultiLanguage.LoadKDString("天以上");
                                }
                                else
                                {
                                    dgv.Rows[i].Cells[0].Value = (i == 0 ? "1" : (int.Parse(dgv.Rows[i - 1].Cells[1].Value.ToString()) + 1).ToString()) + "-" + dgv.Rows[i].Cells[1].Value.ToString() + MultiLanguage.LoadKDString("天");
                                }
                            }
                        }
                    }
                }
                else
                {
                    //修改某一行数据后对其之后的数据重新计算。
                    for (int i = intRowIndex; i < dgv.Rows.Count; i++)
                    {

                        // Worked example with days 30, 60 and a blank last row: row 0 becomes
                        // "1-30天", row 1 becomes "31-60天" and the last row becomes "61天以上".
                        if (i == dgv.Rows.Count - 1)//最后一行默认显示为：**以上的形式。
                        {
                            // The last row keeps its current label when it is also the first row
                            // or when the row above has no days.
                            if (i == 0 || dgv.Rows[i - 1].Cells[1].Value == null || dgv.Rows[i - 1].Cells[1].Value.ToString() == "")
                            {
                                continue;
                            }
                            dgv.Rows[i].Cells[0].Value = (int.Parse(dgv.Rows[i - 1].Cells[1].Value.ToString()) + 1).ToString() + MultiLanguage.LoadKDString("天以上");
                        }
                        else//不是最后一行则账龄则需要进行区间计算。
                        {
                            // A middle row with blank days gets the "and above" label from the row
                            // above, in the same way as a last row.
                            if (dgv.Rows[i].Cells[1].Value == null || dgv.Rows[i].Cells[1].Value.ToString() == "")
                            {
                                dgv.Rows[i].Cells[0].Value = (int.Parse(dgv.Rows[i - 1].Cells[1].Value.ToString()) + 1).ToString() + MultiLanguage.LoadKDString("天以上");
                            }
                            else
                            {
                                // A range starts at 1 for the first row; for later rows it starts
                                // at the previous row's days plus one.
                                dgv.Rows[i].Cells[0].Value = (i == 0 ? "1" : (int.Parse(dgv.Rows[i - 1].Cells[1].Value.ToString()) + 1).ToString()) + "-" + dgv.Rows[i].Cells[1].Value.ToString() + MultiLanguage.LoadKDString("天");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse errors, such as a value too large for int, go to the caller here.
                throw ex;
            }
            return 1;
        }

        #endregion

        //初始化窗体标题和按钮中文
        private void FrmSCAlarmSetting_Load(object sender, EventArgs e)
        {

            //对中文语言支持模块
            this.Text = MultiLanguage.LoadKDString("预警设置");
            // Every caption passes through MultiLanguage.LoadKDString and replaces the designer
            // text.
            gpbWei.Text = MultiLanguage.LoadKDString("未过期账龄预警设置");
            gpbYi.Text = MultiLanguage.LoadKDString("过期账龄预警设置");
            lblDes1.Text = MultiLanguage.LoadKDString("说明：录入过期天数、未过期天数时，自动定义账龄分组。");
            lblDesc2.Text = MultiLanguage.LoadKDString("保存时自动删除天数为0的行。");
            btnExit.Text = MultiLanguage.LoadKDString("取消");
            btnSave.Text = MultiLanguage.LoadKDString("保存");

            //数据显示
            loadData();
            // The current cell is set to the days column of the first row in each grid, so typing
            // starts on a value that gets checked.
            dgvYi.Focus();
            if (dgvYi.Rows.Count > 0)
            {
                dgvYi.CurrentCell = dgvYi.Rows[0].Cells[1];
            }
            if (dgvWei.Rows.Count > 0)
            {
                dgvWei.CurrentCell = dgvWei.Rows[0].Cells[1];
            }
        }

        //获取数据，显示在datagridview
        public void loadData()
        {
            // When lngGetAlarmSettingData does not return a positive result or returns no rows,
            // the grids keep whatever they held before.
            DataTable dtSetting = null;
            CSCAlarmSettingModel m = null;
            long lngRes = -1;
            try
            {
                m = new CSCAlarmSettingModel();
                lngRes = m.lngGetAlarmSettingData(this.strRP, ref dtSetting);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                m = null;
            }
            if (lngRes > 0)
            {
                if (dtSetting != null && dtSetting.Rows.Count > 0)
                {
                    // New-row entry is turned off while filling so that no blank placeholder row
                    // exists and Rows[i] lines up with dt.Rows[i]; it is turned back on after both
                    // grids are filled.
                    dgvWei.AllowUserToAddRows = false;
                    dgvYi.AllowUserToAddRows = false;
                    dgvWei.Rows.Clear();
                    dgvYi.Rows.Clear();
                    int count = dtSetting.Rows.Count;
                    DataRow row = null;
                    DataTable dt = null;
                    DataView dv = dtSetting.DefaultView;
                    // The DataView is reused: FExpire=0 rows fill the not-expired grid, then
                    // FExpire=1 rows fill the expired grid, each in table order.
                    dv.RowFilter = "FExpire=0";
                    dt = dv.ToTable();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        row = dt.Rows[i];
                        dgvWei.Rows.Add();
                        // A stored 999999 row after another row gets its label rebuilt from the
                        // previous row's days, for example 60 becomes "61天以上"; any other row shows
                        // the stored FGroupName.
                        dgvWei.Rows[i].Cells[0].Value = row["FDays"].ToString() == "999999" && i > 0 ? (int.Parse(dt.Rows[i - 1]["FDays"].ToString()) + 1).ToString() + MultiLanguage.LoadKDString("天以上") : row["FGroupName"].ToString();
                        dgvWei.Rows[i].Cells[1].Value = row["FDays"].ToString() == "999999" ? "" : row["FDays"].ToString();//最后一行显示为空
                        dgvWei.Rows[i].Cells[2].Style.BackColor = Color.FromArgb(int.Parse(row["FColor"].ToString()));
                    }
                    dv = dtSetting.DefaultView;
                    dv.RowFilter = "FExpire=1";
                    dt = dv.ToTable();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        row = dt.Rows[i];
                        dgvYi.Rows.Add();
                        dgvYi.Rows[i].Cells[0].Value = row["FDays"].ToString() == "999999" && i > 0 ? (int.Parse(dt.Rows[i - 1]["FDays"].ToString()) + 1).ToString() + MultiLanguage.LoadKDString("天以上") : row["FGroupName"].ToString();
                        dgvYi.Rows[i].Cells[1].Value = row["FDays"].ToString() == "999999" ? "" : row["FDays"].ToString();
                        dgvYi.Rows[i].Cells[2].Style.BackColor = Color.FromArgb(int.Parse(row["FColor"].ToString()));
                    }
                    dgvWei.AllowUserToAddRows = true;
                    dgvYi.AllowUserToAddRows = true;
                }
            }
        }

        private void dgvWei_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits to the days column are checked. The result is ignored here, so a rejected
            // edit just shows the message.
            if (e.ColumnIndex == 1)
            {
                lngGridCellControl(dgvWei, e.RowIndex);
            }
        }

        private void dgvYi_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                lngGridCellControl(dgvYi, e.RowIndex);
            }
        }
    }
}
