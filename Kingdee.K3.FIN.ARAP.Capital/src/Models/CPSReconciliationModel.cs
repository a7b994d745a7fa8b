/*
 * Drives a reconciliation grid for the Sales, Purchase, WW, WWJG, WB and WBJG types. It checks the
 * ticked rows, locks and writes confirmed quantity, price and amount records, keeps per-supplier
 * subtotal rows and the yellow difference marking in step with cell edits, and starts invoicing or
 * opens bill lists filtered to the ticked bills. The grid is the only shared state: detail rows
 * carry FInterID, FOrgBillInterID, the FSel tick and the FConfirm cells, while subtotal rows are
 * told apart by an empty FInterID and a row count kept in the FSupplyIDName Tag. Confirm and
 * cancel follow one order: expand the ticked rows to related rows, call InputValidate, lock every
 * related row, then write each row through a model built by RowToRecModel. The subtotal rebuild in
 * UpdateNullData and Cell_EndEdit relies on the counts that AppendSupplierSumRow stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Utils;
using K3TreeGridView;
using Kingdee.K3.COMMON.Const;
using KFO;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// Holds no state of its own. Every method reads and writes the K3TreeGrid it is handed, so
    /// callers must pass the grid the form shows, and every cell name used here (FInterID, FSel,
    /// FConfirmQty, FSupplyID and the rest) must exist as a column in it, or the string indexer
    /// throws.
    /// </summary>
    public static class CPSReconciliationModel
    {
        #region 公用方法

        #region 输入校验
        /// <summary>
        /// 输入校验
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="enumReconOperationType">对账操作类型</param>
        /// <param name="ItemGrid">页面grid</param>
        public static bool InputValidate(EnumReconType enumReconType, EnumReconOperationType enumReconOperationType, K3TreeGrid ItemGrid)
        {
            //默认校验通过
            bool bInputValidate = true;
            // The related rows are computed once, before the switch, and shared by every branch
            // except Update. GetAllRelationRows widens the ticked bills to all rows tied to them,
            // so a check can reject a selection because of a line the user never ticked.
            List<DataGridViewRow> lstAllRelationRow = GetAllRelationRows(ItemGrid);
            // An operation with no case here, such as Edit, leaves the default true in place and
            // passes without any check or message.
            switch (enumReconOperationType)
            {
                case EnumReconOperationType.Confirm://对账确认
                    bInputValidate = InputValidateForConfrim(enumReconType, lstAllRelationRow);
                    break;
                case EnumReconOperationType.CancelConfirm://取消确认
                    bInputValidate = InputValidateForCancel(enumReconType, lstAllRelationRow);
                    break;
                case EnumReconOperationType.Billing://开票
                    break;
                case EnumReconOperationType.AdjustStock://出入库调整
                    bInputValidate = InputValidateForAdjust(enumReconType, lstAllRelationRow);
                    break;
                case EnumReconOperationType.Update://刷新数据
                    // Update checks only the ticked rows, not the rows related to them. Billing
                    // always passes here and does its own checks in GetRowForInvoice.
                    bInputValidate = InputValidateForUpdate(enumReconType, GetSelectedRows(ItemGrid));
                    break;
                case EnumReconOperationType.CallK3Bill://调起K3单据
                    bInputValidate = InputValidateForCallK3Bill(enumReconType, lstAllRelationRow);
                    break;
            }
            // Whenever a check returns false, it has already shown a warning or the user has
            // declined a prompt inside it. Callers therefore just return on false and add no
            // message of their own.
            return bInputValidate;
        }

        /// <summary>
        /// 输入校验-对账确认
        /// </summary>
        /// <param name="enumReconType">对账确认类型</param>
        /// <param name="lstAllRelationRow">所有关联数据行</param>
        /// <returns>校验是否通过</returns>
        public static bool InputValidateForConfrim(EnumReconType enumReconType, List<DataGridViewRow> lstAllRelationRow)
        {
            // An empty list covers both nothing ticked and only subtotal rows ticked, because
            // GetSelectedRowsMID drops ticked rows whose FInterID is empty.
            if (lstAllRelationRow.Count == 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请至少选择一行未对账数据！"), true, MessageBoxIcon.Warning);
                return false;
            }

            bool bInputValidate = true;
            // lstIDs and lstRIDs hold the bill keys already reported for the empty-quantity
            // problem and the already-reconciled problem. Each bill is therefore listed at most
            // once per problem, even when it has many lines in the grid.
            List<string> lstIDs = new List<string>();
            StringBuilder strFBillNoNull = new StringBuilder();
            List<string> lstRIDs = new List<string>();
            StringBuilder strFBillNoReconed = new StringBuilder();

            // Each reported bill adds the localized label, its number and a comma. For two bills
            // the text reads label+no1,label+no2, before the trailing comma is removed further
            // down.
            string strLblBillNo = MultiLanguage.LoadKDString("单据编号");

            foreach (DataGridViewRow item in lstAllRelationRow)
            {
                // All three cells are read as strings with an empty default, so the key and status
                // checks below work on text, not numbers.
                string strFInterID = Util.DbString(item.Cells["FInterID"].Value, "");
                string strFOrgBillInterID = Util.DbString(item.Cells["FOrgBillInterID"].Value, "");
                string strFBillNo = Util.DbString(item.Cells["FBillNo"].Value, "");

                string strFConfirmQty = Util.DbString(item.Cells["FConfirmQty"].Value, "");
                string strFConfirmPrice = Util.DbString(item.Cells["FConfirmPrice"].Value, "");
                string strFConfirmAmount = Util.DbString(item.Cells["FConfirmAmount"].Value, "");
                //验证确认数量是否允许为空或0
                if (strFConfirmQty == "" || strFConfirmQty == "0")
                {
                    // The test is a plain string compare: an empty cell or the exact text "0"
                    // fails, but a formatted zero such as "0.00" is different text and passes this
                    // check.
                    bInputValidate = false;
                    // A FOrgBillInterID of -1 or 0 means the row has no origin bill, so it is
                    // keyed by its own FInterID. Other rows are keyed by the origin bill, so one
                    // bill number is listed once per origin bill.
                    if (strFOrgBillInterID.Equals("-1") || strFOrgBillInterID.Equals("0"))
                    {
                        if (!lstIDs.Contains(strFInterID))
                        {
                            lstIDs.Add(strFInterID);
                            strFBillNoNull.Append(strLblBillNo);
                            strFBillNoNull.Append(strFBillNo);
                            strFBillNoNull.Append(",");
                        }
                    }
                    else
                    {
                        if (!lstIDs.Contains(strFOrgBillInterID))
                        {
                            lstIDs.Add(strFOrgBillInterID);
                            strFBillNoNull.Append(strLblBillNo);
                            strFBillNoNull.Append(strFBillNo);
                            strFBillNoNull.Append(",");
                        }
                    }

                }

                //对账界面已存在的数据不能再次对账
                if (MultiLanguage.LoadKDString("已对账").Equals(item.Cells["FReconStatus"].Value))
                {
                    // The status cell is compared with the localized display text, so the cell
                    // must hold exactly what MultiLanguage.LoadKDString returns for the current
                    // language, or the row is not seen as reconciled.
                    bInputValidate = false;
                    if (strFOrgBillInterID.Equals("-1") || strFOrgBillInterID.Equals("0"))
                    {
                        if (!lstRIDs.Contains(strFInterID))
                        {
                            lstRIDs.Add(strFInterID);
                            strFBillNoReconed.Append(strLblBillNo);
                            strFBillNoReconed.Append(strFBillNo);
                            strFBillNoReconed.Append(",");
                        }
                    }
                    else
                    {
                        if (!lstRIDs.Contains(strFOrgBillInterID))
                        {
                            lstRIDs.Add(strFOrgBillInterID);
                            strFBillNoReconed.Append(strLblBillNo);
                            strFBillNoReconed.Append(strFBillNo);
                            strFBillNoReconed.Append(",");
                        }
                    }
                }
            }

            //对账界面已存在的数据不能再次对账
            if (strFBillNoReconed.Length > 0)
            {
                // Already-reconciled rows are reported first. When both problems occur, only this
                // message is shown and the empty-quantity warning comes on a later attempt, after
                // the reconciled bills are unticked.
                strFBillNoReconed.Remove(strFBillNoReconed.Length - 1, 1);
                StringBuilder sbErrMsg = new StringBuilder();
                sbErrMsg.Append(strFBillNoReconed.ToString());
                sbErrMsg.Append(MultiLanguage.LoadKDString("已经对账，不允许再次对账。"));
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(sbErrMsg.ToString()), true, MessageBoxIcon.Warning);
                return bInputValidate;
            }
            else if (strFBillNoNull.Length > 0)
            {
                // This message names no bills. strFBillNoNull only decides whether the warning is
                // needed.
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("确认数量不能为空，请录入确认数量。"), true, MessageBoxIcon.Warning);
                return bInputValidate;
            }
            else
            {
                // Reached only when neither builder has text, which means no row cleared
                // bInputValidate, so true is returned.
                return bInputValidate;
            }
        }

        /// <summary>
        /// 输入校验-取消确认
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="lstAllRelationRow">所有关联数据行</param>
        /// <returns>校验是否通过</returns>
        public static bool InputValidateForCancel(EnumReconType enumReconType, List<DataGridViewRow> lstAllRelationRow)
        {
            string strLblBillNo = MultiLanguage.LoadKDString("单据编号");

            // Cancellation needs at least one related row. Ticking only subtotal rows also lands
            // here, because they carry no FInterID.
            if (lstAllRelationRow.Count == 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请至少选择一行已对账数据！"), true, MessageBoxIcon.Warning);
                return false;
            }

            bool bInputValidate = true;
            List<string> lstIDs = new List<string>();
            StringBuilder strFBillNoNoRecon = new StringBuilder();

            // Only a status that equals the localized unreconciled text blocks cancellation. Any
            // other status text, including an empty cell, lets the row through.
            foreach (DataGridViewRow item in lstAllRelationRow)
            {
                string strFInterID = Util.DbString(item.Cells["FInterID"].Value, "");
                string strFOrgBillInterID = Util.DbString(item.Cells["FOrgBillInterID"].Value, "");
                string strFBillNo = Util.DbString(item.Cells["FBillNo"].Value, "");
                //只允许已对账的单据执行取消确认操作
                if (MultiLanguage.LoadKDString("未对账").Equals(item.Cells["FReconStatus"].Value))
                {
                    bInputValidate = false;
                    if (strFOrgBillInterID.Equals("-1") || strFOrgBillInterID.Equals("0"))
                    {
                        if (!lstIDs.Contains(strFInterID))
                        {
                            lstIDs.Add(strFInterID);
                            strFBillNoNoRecon.Append(strLblBillNo);
                            strFBillNoNoRecon.Append(strFBillNo);
                            strFBillNoNoRecon.Append(",");
                        }
                    }
                    else
                    {
                        if (!lstIDs.Contains(strFOrgBillInterID))
                        {
                            lstIDs.Add(strFOrgBillInterID);
                            strFBillNoNoRecon.Append(strLblBillNo);
                            strFBillNoNoRecon.Append(strFBillNo);
                            strFBillNoNoRecon.Append(",");
                        }
                    }
                }
            }

            if (strFBillNoNoRecon.Length > 0)
            {
                // Returning here skips the confirmation prompt in the else branch, so the user is
                // asked to confirm only when every related row is reconciled.
                strFBillNoNoRecon.Remove(strFBillNoNoRecon.Length - 1, 1);
                StringBuilder sbErrMsg = new StringBuilder();
                sbErrMsg.Append(strFBillNoNoRecon.ToString());
                sbErrMsg.Append(MultiLanguage.LoadKDString("未对账，不能取消确认。"));
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(sbErrMsg.ToString()), true, MessageBoxIcon.Warning);
                return bInputValidate;
            }
            else
            {
                // Passing validation still asks for confirmation, and choosing Cancel makes the
                // check fail so nothing is changed.
                if (DialogResult.Cancel == MessageBox.Show(MultiLanguage.LoadKDString("是否取消确认？"),
                MultiLanguage.LoadKDString("金蝶提示"), MessageBoxButtons.OKCancel))
                {
                    bInputValidate = false;
                }
                return bInputValidate;
            }
        }

        /// <summary>
        /// 输入校验-出入库调整
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="lstAllRelationRow">所有关联数据行</param>
        /// <returns>校验是否通过</returns>
        public static bool InputValidateForAdjust(EnumReconType enumReconType, List<DataGridViewRow> lstAllRelationRow)
        {
            bool bInputValidate = true;
            return bInputValidate;
        }

        /// <summary>
        /// 输入校验-调起K3单据
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="lstAllRelationRow">所有关联数据行</param>
        /// <returns>校验是否通过</returns>
        public static bool InputValidateForCallK3Bill(EnumReconType enumReconType, List<DataGridViewRow> lstAllRelationRow)
        {
            bool bInputValidate = true;
            return bInputValidate;
        }

        /// <summary>
        /// 输入校验-刷新数据
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="lstAllRelationRow">所有关联数据行</param>
        /// <returns>校验是否通过</returns>
        public static bool InputValidateForUpdate(EnumReconType enumReconType, List<DataGridViewRow> lstAllRelationRow)
        {
            bool bInputValidate = true;
            // An empty ticked list stops the refresh with the same prompt that Confirm uses for an
            // empty selection.
            if (lstAllRelationRow.Count == 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请至少选择一行未对账数据！"), true, MessageBoxIcon.Warning);
                return false;
            }

            List<string> lstRIDs = new List<string>();
            StringBuilder strFBillNoReconed = new StringBuilder();

            // Only the reconciled status is tested. Empty confirmed values are allowed here
            // because UpdateNullData fills them in from the delivered values.
            foreach (DataGridViewRow item in lstAllRelationRow)
            {
                string strFInterID = Util.DbString(item.Cells["FInterID"].Value, "");
                string strFOrgBillInterID = Util.DbString(item.Cells["FOrgBillInterID"].Value, "");
                string strFBillNo = Util.DbString(item.Cells["FBillNo"].Value, "");

                string strFConfirmQty = Util.DbString(item.Cells["FConfirmQty"].Value, "");
                string strFConfirmPrice = Util.DbString(item.Cells["FConfirmPrice"].Value, "");
                string strFConfirmAmount = Util.DbString(item.Cells["FConfirmAmount"].Value, "");

                //对账界面已存在的数据不能再次对账
                if (MultiLanguage.LoadKDString("已对账").Equals(item.Cells["FReconStatus"].Value))
                {
                    bInputValidate = false;
                    if (strFOrgBillInterID.Equals("-1") || strFOrgBillInterID.Equals("0"))
                    {
                        if (!lstRIDs.Contains(strFInterID))
                        {
                            lstRIDs.Add(strFInterID);
                            strFBillNoReconed.Append(MultiLanguage.LoadKDString("单据编号"));
                            strFBillNoReconed.Append(strFBillNo);
                            strFBillNoReconed.Append(",");
                        }
                    }
                    else
                    {
                        if (!lstRIDs.Contains(strFOrgBillInterID))
                        {
                            lstRIDs.Add(strFOrgBillInterID);
                            strFBillNoReconed.Append(MultiLanguage.LoadKDString("单据编号"));
                            strFBillNoReconed.Append(strFBillNo);
                            strFBillNoReconed.Append(",");
                        }
                    }
                }
            }

            if (strFBillNoReconed.Length > 0)
            {
                // The collected bill numbers are not used in the message. The builder only decides
                // that a warning is needed, and the text just says the selection contains
                // reconciled bills.
                strFBillNoReconed.Remove(strFBillNoReconed.Length - 1, 1);
                StringBuilder sbErrMsg = new StringBuilder();
                sbErrMsg.Append(MultiLanguage.LoadKDString("所选单据中包含已经对账单据，不允许更新。"));
                PublicFunction.ShowMessage(sbErrMsg.ToString(), true, MessageBoxIcon.Warning);
                return bInputValidate;
            }
            else
            {
                return bInputValidate;
            }
        }
        #endregion

        #region 数据维护
        /// <summary>
        /// 确认对账信息
        /// </summary>
        /// <param name="ItemGrid">对账单列表</param>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="bNeedRefresh">是否需要刷读界面数据</param>
        public static void ConfirmRecInfo(K3TreeGrid ItemGrid, EnumReconType enumReconType, ref bool bNeedRefresh)
        {
            // The caller refreshes only when this stays true. Cancelling the prompt or failing
            // validation clears it, but an error or a lock conflict after that point leaves it
            // true.
            bNeedRefresh = true;

            //对账数据量偏大，可能会影响产品得到性能
            if (DialogResult.Cancel == MessageBox.Show(MultiLanguage.LoadKDString("将进行整单对账确认，是否继续？"),
                MultiLanguage.LoadKDString("金蝶提示"), MessageBoxButtons.OKCancel))
            {
                bNeedRefresh = false;
                return;
            }
            //校验数据
            if (!InputValidate(enumReconType, EnumReconOperationType.Confirm, ItemGrid))
            {
                // Validation runs after the prompt, so with nothing ticked the user first answers
                // the prompt and then sees the selection warning.
                bNeedRefresh = false;
                return;
            }

            //授权配置
            long objecttypid = 0;
            string postCode = string.Empty;
            string msg = string.Empty;
            string strObjectName = string.Empty;
            string strLogInfo = string.Empty;
            // Sales uses lock type 5 and the AR codes. Purchase, WW and WWJG share lock type 6 and
            // the AP codes. WB and WBJG leave the lock type at 0 with empty codes.
            switch (enumReconType)
            {
                case EnumReconType.Sales:
                    objecttypid = 5;//销售对账确认授权
                    postCode = "AR1101";
                    msg = MultiLanguage.LoadKDString("销售对账信息存在网络控制！");
                    strObjectName = "AR2001";
                    strLogInfo = MultiLanguage.LoadKDString("确认销售对账信息");
                    break;
                case EnumReconType.Purchase:
                case EnumReconType.WW:
                case EnumReconType.WWJG:
                    objecttypid = 6;//采购对账确认授权
                    postCode = "AP1101";
                    msg = MultiLanguage.LoadKDString("采购对账信息存在网络控制！");
                    strObjectName = "AP2001";
                    strLogInfo = MultiLanguage.LoadKDString("确认采购对账信息");
                    break;
                case EnumReconType.WB:
                    break;
                case EnumReconType.WBJG:
                    break;
            }

            //开始对账
            List<DataGridViewRow> lstAllRelationRow = GetAllRelationRows(ItemGrid);

            // result holds only the latest BeginMutex return and is read only inside the lock
            // loop. The handles worth keeping are copied into arytransferID.
            int result = -1;
            //取得授权的结果集
            List<long> arytransferID = new List<long>();
            //不能获到授权的结果集，即被别人网控住的接口ID
            List<string> visiteIDs = new List<string>();

            // Every related row must be locked before anything is written. The first row already
            // held by another user stops the whole confirmation with a message, and nothing is
            // saved.
            try
            {
                //锁住授权
                foreach (DataGridViewRow item in lstAllRelationRow)
                {
                    // The lock is keyed by the lock type, the operation code and the row's
                    // FInterID as text. FInterID is never empty here, because GetAllRelationRows
                    // leaves out rows without one.
                    result = PublicFunction.BeginMutex(objecttypid, postCode, item.Cells["FInterID"].Value.ToString());
                    // A positive result is a lock handle. Only handles collected here are released
                    // in finally, including when an exception or the early return cuts the loop
                    // short.
                    if (result > 0)
                    {
                        arytransferID.Add(result);
                    }
                    else
                    {
                        visiteIDs.Add(item.Cells["FInterID"].Value.ToString());
                    }
                    if (visiteIDs.Count > 0)
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString(msg), true, MessageBoxIcon.Warning);
                        return;
                    }
                }
                //确认对账信息
                foreach (DataGridViewRow item in lstAllRelationRow)
                {
                    // Rows are saved one by one with the Confirm mapping. An exception on any row
                    // stops the loop, skips the success message and the log, and lands in the
                    // catch below.
                    SetConfirmRecInfo(RowToRecModel(enumReconType, EnumReconOperationType.Confirm, item));
                }

                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("确认对账信息成功！"), true, MessageBoxIcon.Warning);

                //记录获取日志
                PublicFunction.WriteLog(strObjectName, 5L, strLogInfo);
            }
            catch (Exception e)
            {
                // The error text is shown rather than rethrown, so the caller gets no exception
                // from a failed save.
                PublicFunction.ShowMessage(e.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                //解锁授权
                foreach (long trans in arytransferID)
                {
                    PublicFunction.CommitTask(trans);
                }
            }
        }

        /// <summary>
        /// 取消确认对账信息
        /// </summary>
        /// <param name="ItemGrid">对账单列表</param>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="bShowHint">是否显示取消确认成功提示</param>
        public static void CancelConfirmRecInfo(K3TreeGrid ItemGrid, EnumReconType enumReconType, ref bool bShowHint)
        {
            //取消确认校验
            if (!InputValidate(enumReconType, EnumReconOperationType.CancelConfirm, ItemGrid))
            {
                return;
            }

            long objecttypid = 0;
            string postCode = string.Empty;
            string msg = string.Empty;
            string strObjectName = string.Empty;
            string strLogInfo = string.Empty;
            // Same type table as ConfirmRecInfo, but with the cancel operation codes AR1102 and
            // AP1102. Sales still uses lock type 5 and the purchase-side types lock type 6.
            switch (enumReconType)
            {
                case EnumReconType.Sales:
                    objecttypid = 5;//取消销售对账确认授权
                    postCode = "AR1102";
                    msg = MultiLanguage.LoadKDString("销售对账信息存在网络控制！");
                    strObjectName = "AR2001";
                    strLogInfo = MultiLanguage.LoadKDString("取消确认销售对账信息");
                    break;
                case EnumReconType.Purchase:
                case EnumReconType.WW:
                case EnumReconType.WWJG:
                    objecttypid = 6;//取消采购对账确认授权
                    postCode = "AP1102";
                    msg = MultiLanguage.LoadKDString("采购对账信息存在网络控制！");
                    strObjectName = "AP2001";
                    strLogInfo = MultiLanguage.LoadKDString("取消确认采购对账信息");
                    break;
                case EnumReconType.WB:
                    break;
                case EnumReconType.WBJG:
                    break;
            }

            //取消确认
            List<DataGridViewRow> lstAllRelationRow = GetAllRelationRows(ItemGrid);

            int result = -1;
            //取得授权的结果集
            List<long> arytransferID = new List<long>();
            //不能获到授权的结果集，即被别人网控住的接口ID
            List<string> visiteIDs = new List<string>();

            // Same all-or-nothing locking as ConfirmRecInfo: any lock conflict stops the
            // cancellation before any row is changed.
            try
            {
                //锁住授权
                foreach (DataGridViewRow item in lstAllRelationRow)
                {
                    result = PublicFunction.BeginMutex(objecttypid, postCode, item.Cells["FInterID"].Value.ToString());
                    if (result > 0)
                    {
                        arytransferID.Add(result);
                    }
                    else
                    {
                        visiteIDs.Add(item.Cells["FInterID"].Value.ToString());
                    }
                    if (visiteIDs.Count > 0)
                    {
                        PublicFunction.ShowMessage(MultiLanguage.LoadKDString(msg), true, MessageBoxIcon.Warning);
                        return;
                    }
                }
                // Each row gets a model from the CancelConfirm mapping, which fills only the type
                // codes, ids, remark and login user. That model is what
                // UnConfirmReconciliationInfo works with.
                foreach (DataGridViewRow item in lstAllRelationRow)
                {
                    //取消对账信息
                    RowToRecModel(enumReconType, EnumReconOperationType.CancelConfirm, item).UnConfirmReconciliationInfo();
                }

                //记录获取日志
                PublicFunction.WriteLog(strObjectName, 5L, strLogInfo);

                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("取消确认成功！"), true, MessageBoxIcon.Warning);
            }
            catch (Exception e)
            {
                PublicFunction.ShowMessage(e.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                //解锁授权
                foreach (long trans in arytransferID)
                {
                    PublicFunction.CommitTask(trans);
                }
            }
        }

        /// <summary>
        /// 以UI刷数据
        /// </summary>
        /// <param name="ItemGrid">对账单列表</param>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="cDefaultBackColor">默认背景色</param>
        public static void UpdateNullData(K3TreeGrid ItemGrid, EnumReconType enumReconType,
            Color cDefaultBackColor)
        {
            // Validation looks at the ticked rows only, and the loop below also works on exactly
            // those rows. Lines of the same bill that are not ticked are neither checked nor
            // filled.
            if (!InputValidate(enumReconType, EnumReconOperationType.Update, ItemGrid))
            {
                return;
            }

            //行内数据方向准备到客户端处理
            foreach (DataGridViewRow item in GetSelectedRows(ItemGrid))
            {
                //小数位数
                int iQtyDecimal = 0;
                int iPriceDecimal = 0;
                if (item.Cells["FQtyDecimal"].Value != null)
                {
                    int.TryParse(item.Cells["FQtyDecimal"].Value.ToString(), out iQtyDecimal);
                }
                if (item.Cells["FPriceDecimal"].Value != null)
                {
                    int.TryParse(item.Cells["FPriceDecimal"].Value.ToString(), out iPriceDecimal);
                }

                //确认数量	确认单价	确认金额	数量差异	单价差异	金额差异	核销数量	核销金额	开票数量	开票金额
                decimal dFConfirmQty = 0;//确认数量
                decimal dFConfirmPrice = 0;//确认单价
                decimal dFConfirmAmount = 0;//确认金额

                // WB and WBJG leave the confirmed cells as they are, but the difference check,
                // subtotal rebuild and save below still run for those rows.
                switch (enumReconType)
                {
                    case EnumReconType.Sales:
                        // Only zero or empty confirmed values are filled from the delivered
                        // values. Anything the user has already typed is kept.
                        if (Util.DbDecimal(item.Cells["FConfirmQty"].Value, 0) == 0)
                        {
                            // The quantity is copied as a bare decimal, while price and amount
                            // below are formatted to the row's price decimals.
                            item.Cells["FConfirmQty"].Value = Util.DbDecimal(item.Cells["Fauxqty"].Value, 0);
                        }
                        if (Util.DbDecimal(item.Cells["FConfirmPrice"].Value, 0) == 0)
                        {
                            // Sales takes its fallback price and amount from the consign columns.
                            // The purchase-side branch below uses FPurchasePrice and
                            // FPurchaseAmount in the same way.
                            item.Cells["FConfirmPrice"].Value = TextUtil.DecimalFormat(Util.DbDecimal(item.Cells["FConsignPrice"].Value, 0), iPriceDecimal);
                        }
                        // When the confirmed qty and price still equal the delivered ones, the
                        // delivered amount is copied over instead of recomputed. This keeps the
                        // confirmed amount identical to the source, even where qty × price would
                        // round differently.
                        if (Util.DbDecimal(item.Cells["FConfirmQty"].Value, 0) == Util.DbDecimal(item.Cells["Fauxqty"].Value, 0) && Util.DbDecimal(item.Cells["FConfirmPrice"].Value, 0) == Util.DbDecimal(item.Cells["FConsignPrice"].Value, 0))
                        {
                            item.Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat(Util.DbDecimal(item.Cells["FConsignAmount"].Value, 0), iPriceDecimal);
                        }
                        else
                        {
                            // Otherwise amount = qty × price, rounded half away from zero to the
                            // price decimals. For example, 3 × 1.235 with 2 decimals gives 3.705,
                            // which becomes 3.71.
                            item.Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat(Math.Round(Util.DbDecimal(item.Cells["FConfirmQty"].Value, 0) *
                                    Util.DbDecimal(item.Cells["FConfirmPrice"].Value, 0), Convert.ToInt32(iPriceDecimal), MidpointRounding.AwayFromZero), iPriceDecimal);
                        }
                        break;
                    case EnumReconType.Purchase:
                    case EnumReconType.WW:
                    case EnumReconType.WWJG:
                        if (Util.DbDecimal(item.Cells["FConfirmQty"].Value, 0) == 0)
                        {
                            item.Cells["FConfirmQty"].Value = Util.DbDecimal(item.Cells["Fauxqty"].Value, 0);
                        }
                        if (Util.DbDecimal(item.Cells["FConfirmPrice"].Value, 0) == 0)
                        {
                            item.Cells["FConfirmPrice"].Value = TextUtil.DecimalFormat(Util.DbDecimal(item.Cells["FPurchasePrice"].Value, 0), iPriceDecimal);
                        }
                        if (Util.DbDecimal(item.Cells["FConfirmQty"].Value, 0) == Util.DbDecimal(item.Cells["Fauxqty"].Value, 0) && Util.DbDecimal(item.Cells["FConfirmPrice"].Value, 0) == Util.DbDecimal(item.Cells["FPurchasePrice"].Value, 0))
                        {
                            item.Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat(Util.DbDecimal(item.Cells["FPurchaseAmount"].Value, 0), iPriceDecimal);
                        }
                        else
                        {
                            item.Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat(Math.Round(Util.DbDecimal(item.Cells["FConfirmQty"].Value, 0) *
                                    Util.DbDecimal(item.Cells["FConfirmPrice"].Value, 0), Convert.ToInt32(iPriceDecimal), MidpointRounding.AwayFromZero), iPriceDecimal);
                        }
                        break;
                    case EnumReconType.WB:
                        break;
                    case EnumReconType.WBJG:
                        break;
                }

                // The confirmed values are read back from the cells after filling, so the
                // comparison below sees what the user now sees, including values typed earlier.
                dFConfirmQty = Util.DbDecimal(item.Cells["FConfirmQty"].Value, 0);
                dFConfirmPrice = Util.DbDecimal(item.Cells["FConfirmPrice"].Value, 0);
                dFConfirmAmount = Util.DbDecimal(item.Cells["FConfirmAmount"].Value, 0);

                //是否存在差异：存在差异的正常行显示橙色背景，带橙色背景的表格行可以再次刷新该表格行对账的对账单。
                decimal dFQty = 0;//数量
                decimal dFPrice = 0;//单价
                decimal dFAmount = 0;//金额

                // The delivered quantity comes from the Fauxqty cell value, while price and amount
                // come from the Tag. A value that does not parse leaves 0, because
                // decimal.TryParse sets its output to 0 on failure.
                if (item.Cells["Fauxqty"].Value != null)
                {
                    decimal.TryParse(item.Cells["Fauxqty"].Value.ToString(), out dFQty);
                }
                // Only Sales reads the consign columns. Every other type, WB and WBJG included,
                // reads the purchase columns for the comparison.
                if (enumReconType == EnumReconType.Sales)
                {
                    if (item.Cells["FConsignPrice"].Tag != null)
                    {
                        decimal.TryParse(item.Cells["FConsignPrice"].Tag.ToString(), out dFPrice);
                    }
                    if (item.Cells["FConsignAmount"].Tag != null)
                    {
                        decimal.TryParse(item.Cells["FConsignAmount"].Tag.ToString(), out dFAmount);
                    }
                }
                else
                {
                    if (item.Cells["FPurchasePrice"].Tag != null)
                    {
                        decimal.TryParse(item.Cells["FPurchasePrice"].Tag.ToString(), out dFPrice);
                    }
                    if (item.Cells["FPurchaseAmount"].Tag != null)
                    {
                        decimal.TryParse(item.Cells["FPurchaseAmount"].Tag.ToString(), out dFAmount);
                    }
                }
                // The difference flag compares the confirmed values against the delivered qty and
                // the unformatted price and amount kept in the cells' Tag. Any mismatch marks the
                // row yellow with FIsDiff Tag true; otherwise the row goes back to the default
                // colour.
                if (dFConfirmQty != dFQty || dFConfirmPrice != dFPrice || dFConfirmAmount != dFAmount)
                {
                    item.Cells["FIsDiff"].Tag = true;
                    item.Cells["FIsDiff"].Value = MultiLanguage.LoadKDString("是");
                    item.DefaultCellStyle.BackColor = Color.Yellow;
                }
                else
                {
                    item.Cells["FIsDiff"].Tag = false;
                    item.Cells["FIsDiff"].Value = MultiLanguage.LoadKDString("否");
                    item.DefaultCellStyle.BackColor = cDefaultBackColor;
                }

                //小计
                foreach (DataGridViewRow SumItem in ItemGrid.Rows)
                {
                    // Each subtotal row of the refreshed row's supplier is rebuilt from scratch.
                    // Its amount is zeroed, then the FConfirmAmount of the rows directly above it
                    // are added one at a time and formatted to 6 decimals. Every grid row needs a
                    // non-null FSupplyID, since ToString is called on each one.
                    if (item.Cells["FSupplyID"].Value.ToString().Equals(SumItem.Cells["FSupplyID"].Value.ToString())
                    && string.IsNullOrEmpty(Util.DbString(SumItem.Cells["FInterID"].Value, "")))
                    {
                        SumItem.Cells["FConfirmAmount"].Value = 0;
                        // The Tag count comes from InsertSumRow. For a subtotal at index 5 with
                        // Tag 3, rows 4, 3 and 2 are summed. Convert.ToInt32 turns a null Tag into
                        // 0, which leaves the subtotal at 0.
                        for (int i = 1; i <= Convert.ToInt32(SumItem.Cells["FSupplyIDName"].Tag); i++)
                        {
                            SumItem.Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat
                                (
                                    Util.DbDecimal(SumItem.Cells["FConfirmAmount"].Value, 0)
                                    + Util.DbDecimal(ItemGrid.Rows[SumItem.Index - i].Cells["FConfirmAmount"].Value, 0), 6
                                );
                        }
                    }
                }

                // Each refreshed row is saved through the Edit mapping, which stores the confirmed
                // values without a user id.
                CReconciliationInfoModel recModel = RowToRecModel(enumReconType, EnumReconOperationType.Edit, item);
                SetConfirmRecInfo(recModel);
            }
        }
        #endregion

        #region 取值方法

        /// <summary>
        /// 取得选中的所有行
        /// </summary>
        /// <returns>选中的所有行</returns>
        public static List<DataGridViewRow> GetSelectedRows(K3TreeGrid ItemGrid)
        {
            // Rows come back in grid order. A row counts as ticked when Util.DBBool reads its FSel
            // cell as true, with false as the fallback for anything it cannot read.
            List<DataGridViewRow> lstRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow dRow in ItemGrid.Rows)
            {
                if (Util.DBBool(dRow.Cells["FSel"].Value, false))
                {
                    lstRows.Add(dRow);
                }
            }
            return lstRows;
        }

        /// <summary>
        /// 取得选中行的ID
        /// </summary>
        /// <returns>选中行的ID</returns>
        public static List<string> GetSelectedRowsMID(K3TreeGrid ItemGrid)
        {
            // Yields each non-empty FInterID once, in order of first appearance. Several ticked
            // lines of one bill therefore give a single id, and ticked rows without an id add
            // nothing.
            List<string> lstIDs = new List<string>();
            foreach (DataGridViewRow dRow in GetSelectedRows(ItemGrid))
            {
                string strInterID = Util.DbString(dRow.Cells["FInterID"].Value, "");
                if ("".Equals(strInterID))
                {
                    continue;
                }
                if (!lstIDs.Contains(strInterID))
                {
                    lstIDs.Add(strInterID);
                }
            }
            return lstIDs;
        }

        /// <summary>
        /// 取得所有的回写采购订单与选中行有关联关系的行
        /// </summary>
        /// <returns>采购订单与选中行有关联关系的行</returns>
        public static List<DataGridViewRow> GetAllRelationRows(K3TreeGrid ItemGrid)
        {
            // Every row whose FInterID or FOrgBillInterID equals a selected FInterID is collected,
            // so picking one line pulls in its whole bill and the rows that point back to it as
            // their origin bill. Subtotal rows have an empty FInterID and are always left out.
            List<DataGridViewRow> lstAllRelationRow = new List<DataGridViewRow>();
            // The whole grid is scanned once per selected id, so the work grows with the number of
            // ticked bills times the number of rows.
            List<string> lstIDs = GetSelectedRowsMID(ItemGrid);
            foreach (string sID in lstIDs)
            {
                foreach (DataGridViewRow dRow in ItemGrid.Rows)
                {
                    string sInterID = Util.DbString(dRow.Cells["FInterID"].Value, "");
                    string sOrgBillInterID = Util.DbString(dRow.Cells["FOrgBillInterID"].Value, "");
                    string sBillNo = Util.DbString(dRow.Cells["FBillNo"].Value, "");
                    //判断是回写采购订单与选中关联的关系
                    if (!"".Equals(sInterID.ToString())
                        && (sID.Equals(sInterID) || sID.Equals(sOrgBillInterID)))
                    {
                        // The relation runs one way. Ticking a row pulls in rows whose origin is
                        // its bill, but not the rows of the bill named in its own FOrgBillInterID.
                        // A row whose FInterID and FOrgBillInterID both match ticked ids is added
                        // once for each, so the list can hold the same row twice.
                        lstAllRelationRow.Add(dRow);
                    }
                }
            }
            return lstAllRelationRow;
        }

        /// <summary>
        /// 行数据组织成信息对象
        /// </summary>
        /// <param name="enumReconType">对账类型。</param>
        /// <param name="itemRow">表格行。</param>
        /// <returns>信息对象</returns>
        public static CReconciliationInfoModel RowToRecModel(EnumReconType enumReconType,
            EnumReconOperationType enumReconOperationType,
            DataGridViewRow itemRow)
        {
            string strUnitPriceKey = string.Empty;
            string strMoneyKey = string.Empty;
            // A fresh model is built on every call. Nothing is read back from storage here; the
            // model only carries grid values to its own save or cancel methods.
            CReconciliationInfoModel recModel = new CReconciliationInfoModel();
            switch (enumReconType)
            {
                // FType and FTranType identify the reconciliation kind in the stored record: Sales
                // 1/21, Purchase 2/1, WW 3/5, WWJG 4/99. WB and WBJG set neither, and they leave
                // the price and amount keys empty.
                case EnumReconType.Sales://销售
                    recModel.FType = 1;
                    recModel.FTranType = 21;
                    strUnitPriceKey = "FConsignPrice";
                    strMoneyKey = "FConsignAmount";
                    break;
                case EnumReconType.Purchase://外购
                    recModel.FType = 2;
                    recModel.FTranType = 1;
                    strUnitPriceKey = "FPurchasePrice";
                    strMoneyKey = "FPurchaseAmount";
                    break;
                case EnumReconType.WW://外委加工
                    recModel.FType = 3;
                    recModel.FTranType = 5;
                    strUnitPriceKey = "FPurchasePrice";
                    strMoneyKey = "FPurchaseAmount";
                    break;
                case EnumReconType.WWJG://外委加工工序
                    recModel.FType = 4;
                    recModel.FTranType = 99;
                    strUnitPriceKey = "FPurchasePrice";
                    strMoneyKey = "FPurchaseAmount";
                    break;
                case EnumReconType.WB://委别
                    break;
                case EnumReconType.WBJG://外别工序
                    break;
            }

            // The remark is copied for every operation. Convert.ToString turns a null cell into an
            // empty string.
            recModel.FRemark = Convert.ToString(itemRow.Cells["FRemark"].Value);
            // Convert.ToInt32 throws on a non-numeric FInterID or FEntryID, so this must only be
            // called with detail rows, not subtotal rows.
            recModel.FInterID = Convert.ToInt32(itemRow.Cells["FInterID"].Value);
            recModel.FEntryID = Convert.ToInt32(itemRow.Cells["FEntryID"].Value);
            // A missing or unreadable origin id is stored as 0, unlike FInterID and FEntryID
            // above, which must convert or the call throws.
            recModel.FOrgBillInterID = Util.DbInt32(itemRow.Cells["FOrgBillInterID"].Value, 0);
            // Every operation starts with the current login user, and only the Edit branch clears
            // it again.
            recModel.FUserID = CurrLoginInfo.UserID;
            switch (enumReconOperationType)
            {
                // Edit saves the cell contents as they are, with blanks stored as 0 and no user
                // id, and takes the date from the grid rather than the current time.
                case EnumReconOperationType.Edit:
                    recModel.FUserID = null;
                    if (itemRow.Cells["FConfirmQty"].Value == null || "".Equals(itemRow.Cells["FConfirmQty"].Value.ToString()))
                    {
                        recModel.FQty = 0;
                    }
                    else
                    {
                        // Convert.ToDecimal throws on cell text that is not a number, so any
                        // formatting written into these cells must still read back as a decimal.
                        recModel.FQty = Convert.ToDecimal(itemRow.Cells["FConfirmQty"].Value);
                    }
                    if (itemRow.Cells["FConfirmPrice"].Value == null || "".Equals(itemRow.Cells["FConfirmPrice"].Value.ToString()))
                    {
                        recModel.FPrice = 0;
                    }
                    else
                    {
                        recModel.FPrice = Convert.ToDecimal(itemRow.Cells["FConfirmPrice"].Value);
                    }
                    if (itemRow.Cells["FConfirmAmount"].Value == null || "".Equals(itemRow.Cells["FConfirmAmount"].Value.ToString()))
                    {
                        recModel.FAmount = 0;
                    }
                    else
                    {
                        recModel.FAmount = Convert.ToDecimal(itemRow.Cells["FConfirmAmount"].Value);
                    }
                    if (itemRow.Cells["FIsDiff"].Tag == null)
                    {
                        recModel.FIsDiff = false;
                    }
                    else
                    {
                        // A null Tag is stored as not different. A Tag that holds a boolean is
                        // passed on as it is.
                        recModel.FIsDiff = Convert.ToBoolean(itemRow.Cells["FIsDiff"].Tag);
                    }
                    if (itemRow.Cells["FReconDate"].Value == null || "".Equals(itemRow.Cells["FReconDate"].Value.ToString()))
                    {
                        recModel.FDate = null;
                    }
                    else
                    {
                        // A non-empty FReconDate must convert to DateTime or the call throws. An
                        // empty or null cell is stored as a null date.
                        recModel.FDate = Convert.ToDateTime(itemRow.Cells["FReconDate"].Value);
                    }
                    break;
                // Confirm takes each confirmed value if one was entered, and otherwise falls back
                // to the delivered qty, price or amount for the reconciliation type. It also
                // recomputes FIsDiff against the Tag values and stamps the current time.
                case EnumReconOperationType.Confirm:
                    if (itemRow.Cells["FConfirmQty"].Value == null || "".Equals(itemRow.Cells["FConfirmQty"].Value.ToString()))
                    {
                        if (itemRow.Cells["Fauxqty"].Value == null || "".Equals(itemRow.Cells["Fauxqty"].Value.ToString()))
                        {
                            recModel.FQty = 0;
                        }
                        else
                        {
                            recModel.FQty = Convert.ToDecimal(itemRow.Cells["Fauxqty"].Value);
                        }
                    }
                    else
                    {
                        // A confirmed quantity, even zero, wins over the delivered quantity. The
                        // fallback applies only to a null or empty cell.
                        recModel.FQty = Convert.ToDecimal(itemRow.Cells["FConfirmQty"].Value);
                    }
                    if (itemRow.Cells["FConfirmPrice"].Value == null || "".Equals(itemRow.Cells["FConfirmPrice"].Value.ToString()))
                    {
                        if (itemRow.Cells[strUnitPriceKey].Value == null || "".Equals(itemRow.Cells[strUnitPriceKey].Value.ToString()))
                        {
                            recModel.FPrice = 0;
                        }
                        else
                        {
                            recModel.FPrice = Convert.ToDecimal(itemRow.Cells[strUnitPriceKey].Value);
                        }
                    }
                    else
                    {
                        recModel.FPrice = Convert.ToDecimal(itemRow.Cells["FConfirmPrice"].Value);
                    }
                    if (itemRow.Cells["FConfirmAmount"].Value == null || "".Equals(itemRow.Cells["FConfirmAmount"].Value.ToString()))
                    {
                        if (itemRow.Cells[strMoneyKey].Value == null || "".Equals(itemRow.Cells[strMoneyKey].Value.ToString()))
                        {
                            recModel.FAmount = 0;
                        }
                        else
                        {
                            recModel.FAmount = Convert.ToDecimal(itemRow.Cells[strMoneyKey].Value);
                        }
                    }
                    else
                    {
                        recModel.FAmount = Convert.ToDecimal(itemRow.Cells["FConfirmAmount"].Value);
                    }

                    //是否存在差异：存在差异的正常行显示橙色背景，带橙色背景的表格行可以再次刷新该表格行对账的对账单。
                    decimal dFQty = 0;//数量
                    decimal dFPrice = 0;//单价
                    decimal dFAmount = 0;//金额
                    string strPriceShowTxt = string.Empty;
                    string strAmountShowTxt = string.Empty;

                    // Unlike UpdateNullData, the comparison values are read through Util.DbDecimal
                    // with 0 as the default, straight from the cell value and Tags.
                    dFQty = Util.DbDecimal(itemRow.Cells["Fauxqty"].Value, 0);
                    switch (enumReconType)
                    {
                        case EnumReconType.Sales:
                            dFPrice = Util.DbDecimal(itemRow.Cells["FConsignPrice"].Tag, 0);
                            dFAmount = Util.DbDecimal(itemRow.Cells["FConsignAmount"].Tag, 0);
                            break;
                        case EnumReconType.Purchase:
                        case EnumReconType.WW:
                        case EnumReconType.WWJG:
                            dFPrice = Util.DbDecimal(itemRow.Cells["FPurchasePrice"].Tag, 0);
                            dFAmount = Util.DbDecimal(itemRow.Cells["FPurchaseAmount"].Tag, 0);
                            break;
                        case EnumReconType.WB:
                            break;
                        case EnumReconType.WBJG:
                            break;
                    }
                    // Example: confirmed qty 10, price 2.50 and amount 25.00 against delivered 10,
                    // 2.50 and 25.00 gives false. A confirmed price of 2.40 makes it true, even
                    // when the amount still matches.
                    if (recModel.FQty != dFQty || recModel.FPrice != dFPrice || recModel.FAmount != dFAmount)
                    {
                        recModel.FIsDiff = true;
                    }
                    else
                    {
                        recModel.FIsDiff = false;
                    }

                    // The time comes from the local clock of the machine running this code at the
                    // moment of confirmation.
                    recModel.FDate = DateTime.Now;
                    break;
                // CancelConfirm adds nothing beyond the type codes, ids, remark and user set
                // above.
                case EnumReconOperationType.CancelConfirm://取消确认
                    break;
                case EnumReconOperationType.Billing://开票
                    break;
                case EnumReconOperationType.AdjustStock://出入库调整
                    break;
            }
            return recModel;
        }

        #endregion

        #region 数据维护

        /// <summary>
        /// 设置确认信息
        /// </summary>
        /// <param name="recModel"></param>
        public static void SetConfirmRecInfo(CReconciliationInfoModel recModel)
        {
            // This is an upsert: an existing record for the row is updated, and otherwise a new
            // one is inserted.
            DataTable dtRec = recModel.GetReconciliationInfo();
            if (dtRec.Rows.Count > 0)
            {
                recModel.UpdateReconciliationInfo();
            }
            else
            {
                recModel.InsertReconciliationInfo();
            }
        }

        /// <summary>
        /// 设置发送标志信息
        /// </summary>
        /// <param name="recModel"></param>
        public static void SetSendInfo(CReconciliationInfoModel recModel)
        {
            // A direct pass-through to the model's UpdateSendInfo, with no check or lock around
            // it.
            recModel.UpdateSendInfo();
        }
        #endregion

        /// <summary>
        /// 为每个供应商添加小计行。
        /// </summary>
        /// <param name="ItemGrid">表格</param>
        public static void AppendSupplierSumRow(EnumReconType enumReconType, ref K3TreeGrid ItemGrid)
        {
            // An empty strCurSupplierName doubles as the start-of-group marker: while it is empty,
            // the next row opens a new running total instead of adding to one.
            string strCurSupplierName = string.Empty;
            string strCurSupplyID = string.Empty;
            decimal dCurFAmount = 0;
            decimal dConfirmFAmount = 0;

            // iOrderCounter counts detail rows of the current supplier and becomes the subtotal's
            // FSupplyIDName Tag. iIndex is the grid position at which the next subtotal is
            // inserted.
            int iOrderCounter = 0;
            int iIndex = 0;
            // Rows are expected to come grouped by supplier. A subtotal is emitted each time
            // FSupplyID changes from the previous row. iIndex follows the position where that
            // subtotal is inserted.
            foreach (DataGridViewRow row in ItemGrid.Rows)
            {
                if (string.IsNullOrEmpty(strCurSupplierName))
                {
                    strCurSupplierName = Util.DbString(row.Cells["FSupplyIDName"].Value, string.Empty);
                    strCurSupplyID = Util.DbString(row.Cells["FSupplyID"].Value, string.Empty);
                    if (enumReconType == EnumReconType.Sales)
                    {
                        // Running totals take the delivered amount from the Tag, which holds the
                        // unformatted number, and the confirmed amount from the displayed cell
                        // value.
                        dCurFAmount = Util.DbDecimal(row.Cells["FConsignAmount"].Tag, 0);
                        dConfirmFAmount = Util.DbDecimal(row.Cells["FConfirmAmount"].Value, 0);
                    }
                    else
                    {
                        dCurFAmount = Util.DbDecimal(row.Cells["FPurchaseAmount"].Tag, 0);
                        dConfirmFAmount = Util.DbDecimal(row.Cells["FConfirmAmount"].Value, 0);
                    }
                    iOrderCounter++;
                }
                else
                {
                    //相同的供应商累积计算总金额。
                    if (strCurSupplyID.Equals(Util.DbString(row.Cells["FSupplyID"].Value, string.Empty)))
                    {
                        if (enumReconType == EnumReconType.Sales)
                        {
                            dCurFAmount += Util.DbDecimal(row.Cells["FConsignAmount"].Tag, 0);
                            dConfirmFAmount += Util.DbDecimal(row.Cells["FConfirmAmount"].Value, 0);
                        }
                        else
                        {
                            dCurFAmount += Util.DbDecimal(row.Cells["FPurchaseAmount"].Tag, 0);
                            dConfirmFAmount += Util.DbDecimal(row.Cells["FConfirmAmount"].Value, 0);
                        }
                        iOrderCounter++;
                    }
                    else //遇到新供应商需要补充一行小计行。
                    {
                        // Trace for suppliers A, A, B: when B is reached, iIndex is 2, so the A
                        // subtotal is inserted at index 2 with a count of 2 and the B row moves
                        // down to index 3.
                        InsertSumRow(enumReconType, ref ItemGrid, false, iIndex,
                            strCurSupplierName, strCurSupplyID, dCurFAmount, dConfirmFAmount,
                            iOrderCounter);
                        //改为遇到新供应商开始记录下一供应商的信息
                        strCurSupplierName = Util.DbString(row.Cells["FSupplyIDName"].Value, string.Empty);
                        strCurSupplyID = Util.DbString(row.Cells["FSupplyID"].Value, string.Empty);
                        // The new supplier's amounts and count restart at zero here, not at the
                        // values of the row that started the new group.
                        dCurFAmount = 0;
                        dConfirmFAmount = 0;
                        iOrderCounter = 0;
                    }
                }
                // iIndex advances once per visited row, including the row at which a subtotal was
                // just inserted. In the A, A, B trace it goes from 2 to 3, which is B's new
                // position.
                iIndex++;
            }

            //最后一行需要补充一行小计行。
            InsertSumRow(enumReconType, ref ItemGrid, true, iIndex,
                strCurSupplierName, strCurSupplyID, dCurFAmount, dConfirmFAmount,
                iOrderCounter);
        }

        /// <summary>
        /// 插入小计行。
        /// </summary>
        /// <param name="bIsLastRow">是否最后一行。</param>
        /// <param name="iCurIndex">当前行下标。</param>
        /// <param name="strCurSupplierName">当前供应商名称。</param>
        /// <param name="dCurFAmount">当前供应商总金额。</param>
        /// <param name="iOrderCount">当前供应商单据的表格行数。</param>
        public static void InsertSumRow(EnumReconType enumReconType, ref K3TreeGrid ItemGrid, bool bIsLastRow, int iCurIndex,
            string strCurSupplierName, string strCurSupplyID, decimal dCurFAmount, decimal dConfirmFAmount, int iOrderCount)
        {
            // bIsLastRow chooses where the copy goes. In both cases iCurIndex must be the index
            // the new row ends up at, because sumRow is fetched by that index below.
            if (!bIsLastRow)
            {
                // InsertCopy copies row 0's template into the new row, so a subtotal row starts
                // with the same cells and style as the first data row and has its values
                // overwritten below. A non-final subtotal goes in at the position of the first row
                // of the next supplier, which pushes that row down by one.
                ItemGrid.Rows.InsertCopy(0, iCurIndex);
                ItemGrid.Rows[iCurIndex].DefaultCellStyle.BackColor = Color.LightGoldenrodYellow;
            }
            else
            {
                // The final subtotal is appended after the last row, and it is also the row that
                // iCurIndex addresses below.
                ItemGrid.Rows.InsertCopy(0, ItemGrid.Rows.Count);
                ItemGrid.Rows[ItemGrid.Rows.Count - 1].DefaultCellStyle.BackColor = Color.LightGoldenrodYellow;
            }
            DataGridViewRow sumRow = ItemGrid.Rows[iCurIndex];
            // Cell_Click recognises subtotal rows by this localized text in FRowIndex and never
            // ticks them.
            sumRow.Cells["FRowIndex"].Value = MultiLanguage.LoadKDString("小计");
            // An empty FInterID marks the subtotal for everything else: GetSelectedRowsMID,
            // GetAllRelationRows, Cell_MouseDown and both subtotal rebuild loops rely on it.
            sumRow.Cells["FInterID"].Value = string.Empty;
            sumRow.Cells["FSupplyIDName"].Value = strCurSupplierName;
            // FSupplyID is copied so that the rebuild loops can match this subtotal to edited or
            // refreshed rows of the same supplier.
            sumRow.Cells["FSupplyID"].Value = strCurSupplyID;
            if (enumReconType == EnumReconType.Sales)
            {
                // Totals are rounded half away from zero to 6 decimals, so 12.3456785 becomes
                // 12.345679. The Tag gets the same rounded number without formatting.
                sumRow.Cells["FConsignAmount"].Value = TextUtil.DecimalFormat(Math.Round(dCurFAmount, 6, MidpointRounding.AwayFromZero), 6);
                sumRow.Cells["FConsignAmount"].Tag = Math.Round(dCurFAmount, 6, MidpointRounding.AwayFromZero);

                sumRow.Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat(Math.Round(dConfirmFAmount, 6, MidpointRounding.AwayFromZero), 6);

                // A zero total is shown as "0.00" rather than the six-decimal form, and a zero
                // confirmed total is shown blank. The Tag keeps the rounded numeric total either
                // way.
                if (dCurFAmount == 0)
                {
                    sumRow.Cells["FConsignAmount"].Value = "0.00";
                }
                if (dConfirmFAmount == 0)
                {
                    sumRow.Cells["FConfirmAmount"].Value = "";
                }
            }
            else
            {
                // Every type other than Sales lands here and fills the FPurchaseAmount column, WB
                // and WBJG included.
                sumRow.Cells["FPurchaseAmount"].Value = TextUtil.DecimalFormat(Math.Round(dCurFAmount, 6, MidpointRounding.AwayFromZero), 6);
                sumRow.Cells["FPurchaseAmount"].Tag = Math.Round(dCurFAmount, 6, MidpointRounding.AwayFromZero);

                sumRow.Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat(Math.Round(dConfirmFAmount, 6, MidpointRounding.AwayFromZero), 6);

                if (dCurFAmount == 0)
                {
                    sumRow.Cells["FPurchaseAmount"].Value = "0.00";
                }
                if (dConfirmFAmount == 0)
                {
                    sumRow.Cells["FConfirmAmount"].Value = "";
                }
            }
            // The Tag holds how many detail rows sit directly above this subtotal. The subtotal
            // recalculation in UpdateNullData and Cell_EndEdit sums rows Index-1 down to
            // Index-count, so the count must match the rows placed before it.
            sumRow.Cells["FSupplyIDName"].Tag = iOrderCount;

            // A read-only row cannot be typed into through the grid, so its copied confirmed cells
            // stay as set here until a rebuild loop rewrites the amount.
            sumRow.ReadOnly = true;
            //记录是否合并行
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Value = "";
            // Swapping the checkbox cell for an empty text cell removes the tick box from the
            // subtotal row.
            sumRow.Cells["FSel"] = cell;

            sumRow.Cells["FSel"].ReadOnly = true;
            // Setting the fore colour to the FBillNo back colour hides any text in the FSel cell
            // against its background.
            sumRow.Cells["FSel"].Style.ForeColor = sumRow.Cells["FBillNo"].Style.BackColor;
            sumRow.Cells["FSel"].Style.BackColor = sumRow.Cells["FBillNo"].Style.BackColor;
        }

        /// <summary>
        /// 记录编辑前单元格数据
        /// </summary>
        /// <param name="ItemGrid">单据行数据Grid</param>
        /// <param name="iRowIndex">行下标</param>
        /// <param name="iColumnIndex">列下标</param>
        /// <param name="strPreCellValue">原来单元格值</param>
        public static void Cell_BeginEdit(EnumReconType enumReconType, ref K3TreeGrid ItemGrid, int iRowIndex, int iColumnIndex, ref string strPreCellValue)
        {
            // The column name comes from the cell's owning column. For any other column,
            // strPreCellValue keeps whatever the caller passed in.
            string strColumnName = ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].OwningColumn.Name;

            // Only these four editable columns are tracked. Cell_EndEdit compares against the
            // value captured here to skip edits that change nothing.
            if ("FConfirmQty".Equals(strColumnName) || "FConfirmPrice".Equals(strColumnName)
                    || "FConfirmAmount".Equals(strColumnName) || "FRemark".Equals(strColumnName))
            {
                //记录修改转换
                if (ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].Value == null)
                {
                    // A null cell is recorded as an empty string, which Cell_EndEdit treats as the
                    // empty state when it decides whether anything changed.
                    strPreCellValue = "";
                }
                else
                {
                    strPreCellValue = ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].Value.ToString();
                }
            }
        }

        /// <summary>
        /// 结束编辑单元格
        /// </summary>
        /// <param name="ItemGrid">单据行数据Grid</param>
        /// <param name="iRowIndex">行下标</param>
        /// <param name="iColumnIndex">列下标</param>
        /// <param name="strPreCellValue">原来单元格值</param>
        /// <param name="cDefaultBackColor">默认背景色</param>
        public static void Cell_EndEdit(EnumReconType enumReconType, ref K3TreeGrid ItemGrid, int iRowIndex, int iColumnIndex,
            string strPreCellValue, Color cDefaultBackColor)
        {
            //客户端
            string strColumnName = ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].OwningColumn.Name;

            // Same four columns as Cell_BeginEdit. Edits to any other column fall through and
            // nothing is saved.
            if ("FConfirmQty".Equals(strColumnName) || "FConfirmPrice".Equals(strColumnName)
                    || "FConfirmAmount".Equals(strColumnName) || "FRemark".Equals(strColumnName))
            {
                // strCellValue stays empty when the edited cell is null, so the validity and
                // length checks below then see an empty value.
                string strCellValue = string.Empty;

                //判断数据有修改并更改和修改后的数据都为空时，文本输入框修改触发后，只处理数据的有效性和不需处理联动和数值格式控制
                if (ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].Value != null)
                {
                    // The value is trimmed before it is compared with the pre-edit value, so an
                    // edit that only adds spaces counts as no change and nothing is saved.
                    ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].Value = ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].Value.ToString().Trim();

                    // This is the trimmed text. The comparison with the pre-edit value is exact,
                    // so "5" against "5.00" still counts as a change.
                    strCellValue = ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].Value.ToString();
                    if (strCellValue.Equals(strPreCellValue))
                    {
                        //触发单元格修改有效性校验且原值和新值相同，则不需要处理任何信息
                        return;
                    }
                }
                else
                {
                    // Both the old and the new value are empty, so there is nothing to save.
                    if ("".Equals(strPreCellValue))
                    {
                        //触发单元格修改有效性校验且原值和新值均为空，则不需要处理任何信息
                        return;
                    }
                }


                //当ICConsignAppentry.FNote修改时需检查长度
                if (!"FRemark".Equals(strColumnName))
                {
                    //校验通过:校验确认数量、确认单价、确认金额是否为非负数 true 
                    //校验不通过 false
                    if (!CommonInvalid.IVNormalAmount(strCellValue, true, true))
                    {
                        // An invalid number puts back the pre-edit text. Processing still goes on,
                        // so the restored value is re-rounded, compared and saved below.
                        ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].Value = strPreCellValue;
                    }

                    #region 数据有效性
                    //确认数量	确认单价	确认金额	数量差异	单价差异	金额差异	核销数量	核销金额	开票数量	开票金额
                    decimal dFConfirmQty = 0;//确认数量
                    decimal dFConfirmPrice = 0;//确认单价
                    decimal dFConfirmAmount = 0;//确认金额

                    // Clearing the quantity also clears price and amount, and further down resets
                    // the difference flag to blank.
                    if ("FConfirmQty".Equals(strColumnName) && ItemGrid.Rows[iRowIndex].Cells["FConfirmQty"].Value == null)
                    {
                        // Price and amount become null, and the confirmed values stay at 0. The
                        // difference test below compares zeros before the final step clears the
                        // flag.
                        ItemGrid.Rows[iRowIndex].Cells["FConfirmPrice"].Value = null;
                        ItemGrid.Rows[iRowIndex].Cells["FConfirmAmount"].Value = null;
                    }
                    else
                    {
                        //小数位数
                        int iQtyDecimal = 0;
                        int iPriceDecimal = 0;
                        if (ItemGrid.Rows[iRowIndex].Cells["FQtyDecimal"].Value != null)
                        {
                            int.TryParse(ItemGrid.Rows[iRowIndex].Cells["FQtyDecimal"].Value.ToString(), out iQtyDecimal);
                        }
                        if (ItemGrid.Rows[iRowIndex].Cells["FPriceDecimal"].Value != null)
                        {
                            int.TryParse(ItemGrid.Rows[iRowIndex].Cells["FPriceDecimal"].Value.ToString(), out iPriceDecimal);
                        }

                        if (ItemGrid.Rows[iRowIndex].Cells["FConfirmQty"].Value != null)
                        {
                            // Unparsable text leaves 0, because decimal.TryParse sets its output
                            // to 0 on failure, so such a quantity is treated as zero from here on.
                            decimal.TryParse(ItemGrid.Rows[iRowIndex].Cells["FConfirmQty"].Value.ToString(), out dFConfirmQty);
                        }

                        // Quantity is rounded half away from zero to the row's quantity decimals.
                        // Price and amount below use the price decimals. A missing or unparsable
                        // decimal count means 0 decimals.
                        dFConfirmQty = Math.Round(dFConfirmQty, Convert.ToInt32(iQtyDecimal), MidpointRounding.AwayFromZero);

                        // The rounded quantity is stored as a decimal first and then replaced by
                        // its text form with the quantity decimals.
                        ItemGrid.Rows[iRowIndex].Cells["FConfirmQty"].Value = dFConfirmQty;
                        //设置格式
                        if (ItemGrid.Rows[iRowIndex].Cells["FConfirmQty"].Value == null)
                        {
                            ItemGrid.Rows[iRowIndex].Cells["FConfirmQty"].Value = null;
                        }
                        else
                        {
                            ItemGrid.Rows[iRowIndex].Cells["FConfirmQty"].Value = TextUtil.DecimalFormat(dFConfirmQty, Convert.ToInt32(iQtyDecimal));
                        }

                        if (ItemGrid.Rows[iRowIndex].Cells["FConfirmPrice"].Value != null)
                        {
                            decimal.TryParse(ItemGrid.Rows[iRowIndex].Cells["FConfirmPrice"].Value.ToString(), out dFConfirmPrice);
                        }

                        // Price and amount are re-rounded on every edit of any of the three number
                        // columns, not only the one edited. Changing the quantity can therefore
                        // reformat a price typed earlier.
                        dFConfirmPrice = Math.Round(dFConfirmPrice, Convert.ToInt32(iPriceDecimal), MidpointRounding.AwayFromZero);
                        ItemGrid.Rows[iRowIndex].Cells["FConfirmPrice"].Value = TextUtil.DecimalFormat(dFConfirmPrice, Convert.ToInt32(iPriceDecimal));

                        if (ItemGrid.Rows[iRowIndex].Cells["FConfirmAmount"].Value != null)
                        {
                            decimal.TryParse(ItemGrid.Rows[iRowIndex].Cells["FConfirmAmount"].Value.ToString(), out dFConfirmAmount);
                        }

                        dFConfirmAmount = Math.Round(dFConfirmAmount, Convert.ToInt32(iPriceDecimal), MidpointRounding.AwayFromZero);
                        ItemGrid.Rows[iRowIndex].Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat(dFConfirmAmount, Convert.ToInt32(iPriceDecimal));

                        // The amount is recomputed as qty × price only when qty or price was
                        // edited. A directly typed amount is kept, apart from rounding. For
                        // example, with 2 price decimals, qty 2.5 and price 3.333 give price 3.33
                        // and amount 8.325, which rounds to 8.33.
                        if ("FConfirmPrice".Equals(strColumnName) || "FConfirmQty".Equals(strColumnName))
                        {
                            dFConfirmAmount = dFConfirmQty * dFConfirmPrice;
                            dFConfirmAmount = Math.Round(dFConfirmAmount, Convert.ToInt32(iPriceDecimal), MidpointRounding.AwayFromZero);
                            ItemGrid.Rows[iRowIndex].Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat(dFConfirmAmount, Convert.ToInt32(iPriceDecimal));
                        }
                    }

                    //是否存在差异：存在差异的正常行显示橙色背景，带橙色背景的表格行可以再次刷新该表格行对账的对账单。
                    if (string.IsNullOrEmpty(strCellValue))
                    {
                        strCellValue = "0";
                    }

                    decimal dFauxqty = 0;
                    if (ItemGrid.Rows[iRowIndex].Cells["Fauxqty"].Value != null)
                    {
                        decimal.TryParse(ItemGrid.Rows[iRowIndex].Cells["Fauxqty"].Value.ToString(), out dFauxqty);
                    }

                    decimal dFPrice = 0;
                    decimal dFAmount = 0;
                    if (enumReconType == EnumReconType.Sales)
                    {
                        if (ItemGrid.Rows[iRowIndex].Cells["FConsignPrice"].Tag != null)
                        {
                            decimal.TryParse(ItemGrid.Rows[iRowIndex].Cells["FConsignPrice"].Tag.ToString(), out dFPrice);
                        }
                        if (ItemGrid.Rows[iRowIndex].Cells["FConsignAmount"].Tag != null)
                        {
                            decimal.TryParse(ItemGrid.Rows[iRowIndex].Cells["FConsignAmount"].Tag.ToString(), out dFAmount);
                        }
                    }
                    else
                    {
                        if (ItemGrid.Rows[iRowIndex].Cells["FPurchasePrice"].Tag != null)
                        {
                            decimal.TryParse(ItemGrid.Rows[iRowIndex].Cells["FPurchasePrice"].Tag.ToString(), out dFPrice);
                        }
                        if (ItemGrid.Rows[iRowIndex].Cells["FPurchaseAmount"].Tag != null)
                        {
                            decimal.TryParse(ItemGrid.Rows[iRowIndex].Cells["FPurchaseAmount"].Tag.ToString(), out dFAmount);
                        }
                    }

                    // Example: delivered qty 10, Tag price 2.5 and Tag amount 25. Confirming qty 8
                    // recomputes the amount to 20, so the flag becomes true and the row turns
                    // yellow.
                    if (dFConfirmQty != dFauxqty || dFConfirmPrice != dFPrice || dFConfirmAmount != dFAmount)
                    {
                        ItemGrid.Rows[iRowIndex].Cells["FIsDiff"].Tag = true;
                        ItemGrid.Rows[iRowIndex].Cells["FIsDiff"].Value = MultiLanguage.LoadKDString("是");
                        ItemGrid.Rows[iRowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                    }
                    else
                    {
                        ItemGrid.Rows[iRowIndex].Cells["FIsDiff"].Tag = false;
                        ItemGrid.Rows[iRowIndex].Cells["FIsDiff"].Value = MultiLanguage.LoadKDString("否");
                        ItemGrid.Rows[iRowIndex].DefaultCellStyle.BackColor = cDefaultBackColor;
                    }
                    if ("FConfirmQty".Equals(strColumnName) && ItemGrid.Rows[iRowIndex].Cells["FConfirmQty"].Value == null)
                    {
                        ItemGrid.Rows[iRowIndex].Cells["FIsDiff"].Tag = false;
                        ItemGrid.Rows[iRowIndex].Cells["FIsDiff"].Value = "";
                        ItemGrid.Rows[iRowIndex].DefaultCellStyle.BackColor = cDefaultBackColor;
                    }
                    #endregion

                    #region 小计
                    //小计
                    foreach (DataGridViewRow row in ItemGrid.Rows)
                    {
                        // Same rebuild as in UpdateNullData. Here the edited row's supplier picks
                        // which subtotal rows are recalculated.
                        if (ItemGrid.Rows[iRowIndex].Cells["FSupplyID"].Value.ToString().Equals(row.Cells["FSupplyID"].Value.ToString())
                        && string.IsNullOrEmpty(Util.DbString(row.Cells["FInterID"].Value, "")))
                        {
                            row.Cells["FConfirmAmount"].Value = 0;
                            for (int i = 1; i <= Convert.ToInt32(row.Cells["FSupplyIDName"].Tag); i++)
                            {
                                row.Cells["FConfirmAmount"].Value = TextUtil.DecimalFormat
                                (
                                    Util.DbDecimal(row.Cells["FConfirmAmount"].Value, 0)
                                    + Util.DbDecimal(ItemGrid.Rows[row.Index - i].Cells["FConfirmAmount"].Value, 0), 6
                                );
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    // Remarks over 2000 characters are reverted to the previous text and not
                    // saved.
                    if (strCellValue.Length > 2000)
                    {
                        ItemGrid.Rows[iRowIndex].Cells[iColumnIndex].Value = strPreCellValue;
                        return;
                    }
                }

                // Every accepted change to the four editable columns, including remarks, is saved
                // straight away as an Edit record.
                CReconciliationInfoModel recModel = RowToRecModel(enumReconType, EnumReconOperationType.Edit, ItemGrid.Rows[iRowIndex]);
                // Saving happens after any revert or rounding above, so what is stored matches the
                // text the cells now show.
                SetConfirmRecInfo(recModel);
            }
        }

        /// <summary>
        /// 整行点击全选
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="ItemGrid">表格</param>
        /// <param name="iRowIndex">行下标</param>
        /// <param name="iColumnIndex">列下标</param>
        public static void Cell_Click(EnumReconType enumReconType, ref K3TreeGrid ItemGrid, int iRowIndex,
            int iColumnIndex, Color cDefaultBackColor)
        {
            // Row index -1 is the column header, so header clicks change nothing.
            if (iRowIndex == -1)
            {
                return;
            }

            // The column is taken from CurrentCell rather than from iColumnIndex. The FSel branch
            // below relies on this when it moves CurrentCell and calls itself.
            string strColumnName = ItemGrid.CurrentCell.OwningColumn.Name;

            int iItemGridRowsCount = ItemGrid.Rows.Count; //数据行数
            #region 全选
            // A Shift-click replaces the tick state with the grid's own row selection. All ticks
            // are cleared first, then the selected rows are ticked, and subtotal rows are never
            // ticked.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                int i = 0;
                #region 取消整体选定状态
                for (i = 0; i < iItemGridRowsCount; i++)
                {
                    // Rows with an empty FRowIndex and subtotal rows are skipped, so only data
                    // rows change tick state.
                    if (!string.IsNullOrEmpty(Util.DbString(ItemGrid.Rows[i].Cells["FRowIndex"].Value, null)))
                    {
                        if (!Util.DbString(ItemGrid.Rows[i].Cells["FRowIndex"].Value, "").Equals(MultiLanguage.LoadKDString("小计")))
                        {
                            ItemGrid.Rows[i].Cells["FSel"].Value = false;
                            // Unticked rows go back to cDefaultBackColor, which also wipes any
                            // yellow difference colouring until the next refresh or edit of that
                            // row.
                            ItemGrid.Rows[i].DefaultCellStyle.BackColor = cDefaultBackColor;
                        }
                    }
                }
                #endregion

                #region 设置选中行
                // SelectedRows is the grid's own highlight selection. It is separate from the FSel
                // tick column and is copied into it here.
                int iSelectRowCount = ItemGrid.SelectedRows.Count;
                if (iSelectRowCount > 0)
                {
                    for (i = 0; i < iSelectRowCount; i++)
                    {
                        if (!string.IsNullOrEmpty(Util.DbString(ItemGrid.SelectedRows[i].Cells["FRowIndex"].Value, null)))
                        {
                            if (!Util.DbString(ItemGrid.SelectedRows[i].Cells["FRowIndex"].Value, "").Equals(MultiLanguage.LoadKDString("小计")))
                            {
                                ItemGrid.SelectedRows[i].Cells["FSel"].Value = true;
                                // Ticked rows are shown light grey, which covers the yellow
                                // difference colour while they stay ticked.
                                ItemGrid.SelectedRows[i].DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                            }
                        }
                    }
                }
                #endregion
            }
            else
            {
                //确认数量、确认单价、确认金额、确认备注列支持通过文本框处理事件和下拉框处理事件进行全选设置
                if ("FConfirmQty".Equals(strColumnName) || "FConfirmPrice".Equals(strColumnName) || "FConfirmAmount".Equals(strColumnName)
                    || "FRemark".Equals(strColumnName))
                {
                    // Clicks in the four edit columns leave the tick state alone, so placing the
                    // cursor for editing does not toggle the row.
                    return;
                }

                // A click on the checkbox column moves the current cell to FBillNo and handles the
                // click again from there, so the toggle happens in one place.
                if ("FSel".Equals(strColumnName))
                {
                    ItemGrid.CurrentCell = ItemGrid.Rows[iRowIndex].Cells["FBillNo"];
                    // The recursive call now sees FBillNo as the current column, so it goes
                    // straight to the toggle branch and cannot recurse again.
                    Cell_Click(enumReconType, ref ItemGrid, iRowIndex, ItemGrid.CurrentCell.ColumnIndex, cDefaultBackColor);
                }
                else if (!string.IsNullOrEmpty(Util.DbString(ItemGrid.Rows[iRowIndex].Cells["FRowIndex"].Value, null)))
                {
                    if (!Util.DbString(ItemGrid.Rows[iRowIndex].Cells["FRowIndex"].Value, "").Equals(MultiLanguage.LoadKDString("小计")))
                    {
                        // A plain click flips this one row only. Other lines of the same bill keep
                        // their state, unlike a right-click in Cell_MouseDown.
                        ItemGrid.Rows[iRowIndex].Cells["FSel"].Value = !Util.DBBool(ItemGrid.Rows[iRowIndex].Cells["FSel"].Value, false);


                        if (Util.DBBool(ItemGrid.Rows[iRowIndex].Cells["FSel"].Value, false))
                        {
                            ItemGrid.Rows[iRowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                        }
                        else
                        {
                            ItemGrid.Rows[iRowIndex].DefaultCellStyle.BackColor = cDefaultBackColor;
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 鼠标按下的时候，选中解除
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="ItemGrid">表格</param>
        /// <param name="e">鼠标点击事件</param>
        /// <param name="cDefaultBackColor">默认背景色</param>
        public static void Cell_MouseDown(EnumReconType enumReconType,
            ref K3TreeGrid ItemGrid, DataGridViewCellMouseEventArgs e, Color cDefaultBackColor)
        {
            // 判断右键操作
            if (e.Button == MouseButtons.Right && e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                // The index checks exclude header clicks. Subtotal rows have an empty FInterID, so
                // right-clicking them changes nothing.
                string strInterID = Util.DbString(ItemGrid.Rows[e.RowIndex].Cells["FInterID"].Value, null);
                if(!string.IsNullOrEmpty(strInterID))
                {
                    // A right-click sets every row of the same bill to the opposite of the clicked
                    // row's tick state, so a bill's lines stay selected together.
                    bool bValue = Util.DBBool(ItemGrid.Rows[e.RowIndex].Cells["FSel"].Value, false);
                    foreach (DataGridViewRow dr in ItemGrid.Rows)
                    {
                        // Rows are matched on FInterID alone, so rows that point to this bill only
                        // through FOrgBillInterID keep their tick state.
                        if (strInterID.Equals(Util.DbString(dr.Cells["FInterID"].Value, null)))
                        {
                            dr.Cells["FSel"].Value = !bValue;
                            if (Util.DBBool(dr.Cells["FSel"].Value, false))
                            {
                                dr.DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                            }
                            else
                            {
                                dr.DefaultCellStyle.BackColor = cDefaultBackColor;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 得到整单开票的行数据
        /// </summary>
        /// <param name="ItemGrid">单据行数据Grid</param>
        /// <returns>整单开票的行数据</returns>
        public static List<DataGridViewRow> GetRowForInvoice(EnumReconType enumReconType,
             K3TreeGrid ItemGrid)
        {
            // lstRows and lstUpdateInvoice are filled side by side, one entry per ticked row in
            // grid order, with no widening to related rows.
            List<DataGridViewRow> lstUpdateInvoice = new List<DataGridViewRow>();
            List<string[]> lstRows = new List<string[]>();
            foreach (DataGridViewRow dRow in ItemGrid.Rows)
            {
                if (Util.DBBool(dRow.Cells["FSel"].Value, false))
                {
                    // The key is interid, entryid, FROB and partner: the customer for Sales and
                    // the supplier otherwise.
                    string[] strKeys = new string[4];
                    strKeys[0] = Util.DbString(dRow.Cells["FInterID"].Value, "");
                    strKeys[1] = Util.DbString(dRow.Cells["FEntryID"].Value, "");
                    // FROB is read as text with an empty default and passed to the stock check as
                    // it stands.
                    strKeys[2] = Util.DbString(dRow.Cells["FROB"].Value, "");
                    if (enumReconType == EnumReconType.Sales)
                    {
                        strKeys[3] = Util.DbString(dRow.Cells["FCustomerID"].Value, "");
                    }
                    else
                    {
                        strKeys[3] = Util.DbString(dRow.Cells["FSupplyID"].Value, "");
                    }
                    lstRows.Add(strKeys);
                    lstUpdateInvoice.Add(dRow);
                }
            }
            // The result is an empty list when nothing is ticked and null when the stock check
            // fails. Billing treats both the same way.
            if (lstUpdateInvoice.Count == 0)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("请至少选择一行数据！"), true, MessageBoxIcon.Warning);
                return lstUpdateInvoice;
            }

            string strCheckMsg = string.Empty;
            // CheckStock receives the key of every ticked row and fills strCheckMsg when it fails.
            // That text goes through LoadKDString before it is shown.
            if (!CPublicModel.CheckStock(lstRows, ref strCheckMsg, enumReconType))
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(strCheckMsg), true, MessageBoxIcon.Warning);
                return null;//不通过返回空
            }

            return lstUpdateInvoice;
        }

        /// <summary>
        /// 整单开票
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="ItemGrid">单据行数据Grid</param>
        public static void Billing(EnumReconType enumReconType,
             K3TreeGrid ItemGrid)
        {
            bool bHasRight = false;
            string postCode = string.Empty;
            string strLogInfo = string.Empty;
            //判断权限
            if (enumReconType == EnumReconType.Sales)
            {
                // Sales needs the new right on the sales invoice object. Every other type, WB and
                // WBJG included, checks the purchase invoice right.
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SCRM_LOGISTICS,
                CRightsObjectID.SALES_INVOICE,
                CRightsAccessMask.MASK_NEW);
                postCode = "AR2001";
                strLogInfo = MultiLanguage.LoadKDString("销售对账平台开票");
            }
            else
            {
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SCRM_LOGISTICS,
                CRightsObjectID.PURCHASE_INVOICE,
                CRightsAccessMask.MASK_NEW);
                postCode = "AP2001";
                strLogInfo = MultiLanguage.LoadKDString("采购对账平台开票");
            }
            //判断权限
            if (!bHasRight)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"), true,
                MessageBoxIcon.Warning);
                return;
            }

            //记录获取日志
            PublicFunction.WriteLog(postCode, 5L, strLogInfo);

            //如果是因为未对账的单据才有开票的权限，给提示是否继续开票
            bool result = false;
            // The log entry is written before the rows are gathered, so it is recorded even when
            // nothing is ticked or the stock check fails.
            List<Dictionary> lstDict = new List<Dictionary>();
            //得到整单开票的行
            List<DataGridViewRow> lstUpdateInvoice = GetRowForInvoice(enumReconType, ItemGrid);
            // A null list from a failed stock check and an empty list from no selection both end
            // here with no further message, because GetRowForInvoice has already shown one.
            if (lstUpdateInvoice != null && lstUpdateInvoice.Count > 0)
            {
                //组织开票数据
                foreach (DataGridViewRow dRow in lstUpdateInvoice)
                {
                    // Each kept row becomes one Dictionary. let_Value takes its value as a ref
                    // object, so each value is first put into a local object variable.
                    Dictionary dict = new Dictionary();
                    object strCancellation = "";
                    dict.let_Value("FCancellation", ref strCancellation);

                    // FEntryID and FInterID are passed as the cells' own text. A null cell throws
                    // here, so every ticked row must carry both ids.
                    object strEntryID = dRow.Cells["FEntryID"].Value.ToString();
                    dict.let_Value("FEntryID", ref strEntryID);

                    object intFInterID = dRow.Cells["FInterID"].Value.ToString();
                    dict.let_Value("FInterID", ref intFInterID);

                    object intFROB = Util.DbString(dRow.Cells["FROB"].Value, "");
                    dict.let_Value("FROB", ref intFROB);

                    // WB and WBJG rows get neither FTranType nor FClassTypeID, only the common
                    // keys and amounts.
                    switch (enumReconType)
                    {
                        case EnumReconType.Sales:
                            object intSaleType = 21;
                            dict.let_Value("FTranType", ref intSaleType);
                            break;
                        case EnumReconType.Purchase:
                            object intFTranType = 1;
                            dict.let_Value("FTranType", ref intFTranType);
                            break;
                        case EnumReconType.WW:
                            object intFTranTypeWW = 5;
                            dict.let_Value("FTranType", ref intFTranTypeWW);
                            break;
                        // WWJG rows are identified by class type 1002523 and FIndex instead of
                        // FTranType.
                        case EnumReconType.WWJG:
                            object ClassTypeID = 1002523;
                            dict.let_Value("FClassTypeID", ref ClassTypeID);
                            object intFIndex = dRow.Cells["FIndex"].Value.ToString();
                            dict.let_Value("FIndex", ref intFIndex);
                            break;
                        case EnumReconType.WB:
                            break;
                        case EnumReconType.WBJG:
                            break;
                    }

                    // The quantity to invoice is the confirmed quantity minus what has already
                    // been invoiced. For example, 10 confirmed with 4 invoiced sends 6.
                    decimal dFQty =
                        Util.DbDecimal(dRow.Cells["FConfirmQty"].Value, 0)
                        - Util.DbDecimal(dRow.Cells["FAuxQtyInvoice"].Value, 0);
                    object objFAuxQty = dFQty;//数量
                    dict.let_Value("FConfirmQty", ref objFAuxQty);

                    // Price and amount are the confirmed values as they stand. Only the quantity
                    // is reduced by what was already invoiced, so a partly invoiced row still
                    // sends its full confirmed amount.
                    object objFPrice = Util.DbDecimal(dRow.Cells["FConfirmPrice"].Value, 0);//单价
                    dict.let_Value("FConfirmPrice", ref objFPrice);
                    object objFTaxPrice = Util.DbDecimal(dRow.Cells["FConfirmAmount"].Value, 0);//金额
                    dict.let_Value("FConfirmAmount", ref objFTaxPrice);
                    //记录是来自应付应收对账界面调用的开票
                    object objIsCapital = "Capital";
                    dict.let_Value("IsCapital", ref objIsCapital);

                    // Rows with a non-negative remaining quantity are always sent. A negative
                    // remainder is sent only when FROB is "-1", which is the red-reversal case
                    // that needs a red invoice. All other rows are dropped.
                    if (dFQty >= 0)
                    {
                        // If any row sent is still unreconciled, the user must confirm before
                        // invoicing starts.
                        if (MultiLanguage.LoadKDString("未对账").Equals(dRow.Cells["FReconStatus"].Value))
                        {
                            result = true;
                        }
                        lstDict.Add(dict);
                    }
                    else
                    {
                        //数量小于零的情况下，判断红字标志等于红冲需要开红票
                        if (dFQty < 0 && "-1".Equals(Util.DbString(dRow.Cells["FROB"].Value, "")))
                        {
                            lstDict.Add(dict);
                        }
                    }
                }

                // All ticked rows can be dropped by the quantity rule, and then a plain message
                // box ends the call without invoicing.
                if (lstDict.Count <= 0)
                {
                    MessageBox.Show(MultiLanguage.LoadKDString("没有符合条件的记录！"), MultiLanguage.LoadKDString("金蝶提示"));
                    return;
                }

                if (result)
                {
                    // Only OK goes on. Cancel ends billing with nothing sent, even though the log
                    // entry was already written.
                    if (DialogResult.OK == MessageBox.Show(MultiLanguage.LoadKDString("所选单据中含有未对账的单据，是否继续开票？"), MultiLanguage.LoadKDString("金蝶提示"), MessageBoxButtons.OKCancel))
                    {
                        CallK3Billing(enumReconType, lstDict);
                    }
                    return;
                }
                else
                {
                    CallK3Billing(enumReconType, lstDict);
                }
            }
        }

        /// <summary>
        /// 调起K3开票
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="lstDict">单据行数据列表</param>
        private static void CallK3Billing(EnumReconType enumReconType, List<Dictionary> lstDict)
        {
            // The setting is read again on every call for the logged-in user, so a value saved
            // through SaveBillingSettings applies to the next billing.
            if (enumReconType == EnumReconType.Sales)
            {
                // A stored setting of "0" selects one invoice mode; any other value selects the
                // other. Sales uses codes 2 and 3, and purchase uses 0 and 1. WWJG goes through
                // DoPushOldBill with class type 1002523 instead.
                if ("0".Equals(GetBillingSettings(enumReconType, CurrLoginInfo.UserID)))
                {
                    CPublicModel.CallK3Invoice("2", lstDict);
                }
                else
                {
                    CPublicModel.CallK3Invoice("3", lstDict);
                }
            }
            else
            {
                if ("0".Equals(GetBillingSettings(enumReconType, CurrLoginInfo.UserID)))
                {
                    if (enumReconType == EnumReconType.WWJG)
                    {
                        CPublicModel.DoPushOldBill("1002523", "0", lstDict);
                    }
                    else
                    {
                        CPublicModel.CallK3Invoice("0", lstDict);
                    }
                }
                else
                {
                    if (enumReconType == EnumReconType.WWJG)
                    {
                        CPublicModel.DoPushOldBill("1002523", "1", lstDict);
                    }
                    else
                    {
                        CPublicModel.CallK3Invoice("1", lstDict);
                    }
                }
            }
        }

        /// <summary>
        /// 取得开票设置：判断如果为空就记录默认值
        /// </summary>
        /// <param name="iCurrentUserId">登录用户内码</param>
        /// <returns>开票设置：默认为手工</returns> 
        public static string GetBillingSettings(EnumReconType enumReconType, int iCurrentUserId)
        {
            //开票设置：默认为手工
            string strBillingType = "0";

            // The user id is an int joined into the SQL text, so it needs no quoting.
            StringBuilder sSql = new StringBuilder();

            switch (enumReconType)
            {
                case EnumReconType.Sales:
                    // The setting is stored per user under a separate category for sales and for
                    // purchase-side types. WB and WBJG build no query.
                    sSql.Append("SELECT FKey FROM  t_UserProfile WHERE FCategory = 'SRec_BillingType' " +
                        " AND FUserID = " + iCurrentUserId);
                    break;
                case EnumReconType.Purchase:
                case EnumReconType.WW:
                case EnumReconType.WWJG:
                    sSql.Append("SELECT FKey FROM  t_UserProfile WHERE FCategory = 'PRec_BillingType' " +
                        " AND FUserID = " + iCurrentUserId);
                    break;
                case EnumReconType.WB:
                    break;
                // Only the last row read is kept, so if several profile rows exist for one user
                // and category, the last row returned decides the setting. With no row, or when
                // the query throws, the default "0" is returned.
                case EnumReconType.WBJG:
                    break;
            }

            DataTable dt = null;
            AccessFromCom com = null;
            try
            {
                com = new AccessFromCom();
                dt = com.GetDataTable(sSql.ToString());
                com = null;
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                com = null;
            }
            // CallK3Billing compares the returned text with "0", so any other stored value, an
            // empty one included, selects the second invoice mode.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    strBillingType = Util.DbString(dr["FKey"], "0");
                }
            }
            return strBillingType;
        }

        /// <summary>
        /// 保存开票设置：如果没有则增加
        /// </summary>
        /// <param name="iCurUserId">当前登陆用户ID</param>
        /// <param name="strBillingType">开票设置</param>
        public static void SaveBillingSettings(EnumReconType enumReconType, int iCurUserId, string strBillingType)
        {
            // Single quotes are doubled because the value is concatenated into the SQL text, and a
            // null value is stored as an empty string.
            string strSafeBillingType = (strBillingType ?? string.Empty).Replace("'", "''");
            StringBuilder builder = new StringBuilder();
            switch (enumReconType)
            {
                case EnumReconType.Sales:
                    // Delete then insert leaves exactly one row per user and category, which is
                    // the shape GetBillingSettings reads.
                    builder.Append("DELETE FROM t_UserProfile WHERE FUserID=" + iCurUserId
                        + " and FCategory ='SRec_BillingType';");

                    // Example for user 7 and value 1: DELETE FROM t_UserProfile WHERE FUserID=7
                    // and FCategory ='SRec_BillingType'; then INSERT INTO t_UserProfile (FUserID
                    // ,FCategory ,FKey) VALUES (7 ,'SRec_BillingType' ,'1').
                    builder.Append("INSERT INTO t_UserProfile (FUserID ,FCategory ,FKey) VALUES ("
                        + iCurUserId + " ,'SRec_BillingType' ,'" + strSafeBillingType + "')");
                    break;
                case EnumReconType.Purchase:
                case EnumReconType.WW:
                case EnumReconType.WWJG:
                    builder.Append("DELETE FROM t_UserProfile WHERE FUserID=" + iCurUserId
                        + " and FCategory ='PRec_BillingType';");

                    builder.Append("INSERT INTO t_UserProfile (FUserID ,FCategory ,FKey) VALUES ("
                        + iCurUserId + " ,'PRec_BillingType' ,'" + strSafeBillingType + "')");
                    break;
                case EnumReconType.WB:
                    break;
                case EnumReconType.WBJG:
                    break;
            }

            AccessFromCom com = null;
            try
            {
                com = new AccessFromCom();
                // Both statements go to the database in one UpdateExecute call, joined by the
                // semicolon that ends the DELETE.
                com.UpdateExecute(builder.ToString());
                com = null;
            }
            catch (Exception ex)
            {
                // A failure is shown to the user and not rethrown, so the caller gets no signal
                // that the setting was not stored.
                PublicFunction.ShowMessage(ex.Message, true, MessageBoxIcon.Warning);
            }
            finally
            {
                com = null;
            }
        }

        /// <summary>
        /// 出库入库
        /// </summary>
        /// <param name="enumReconType">对账类型</param>
        /// <param name="ItemGrid">单据行数据Grid</param>
        public static void AdjustStockInOrOut(EnumReconType enumReconType,
             K3TreeGrid ItemGrid)
        {
            bool bHasRight = false;
            string postCode = string.Empty;
            string strLogInfo = string.Empty;
            string strCaption = string.Empty;
            int iBillType = 0;
            //判断权限
            if (enumReconType == EnumReconType.Sales)
            {
                // Each branch sets the right to check, the log code and text, the bill type handed
                // to the list call, and the window caption.
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SCM_STOCK_OUT,
                CRightsObjectID.SALES_STOCK_OUT,
                CRightsAccessMask.MASK_VIEW);

                postCode = "AR2001";
                strLogInfo = MultiLanguage.LoadKDString("出库调整");
                iBillType = 8;
                strCaption = MultiLanguage.LoadKDString("销售出库单_查看");
            }
            else if (enumReconType == EnumReconType.Purchase)
            {
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SCRM_STOCK_IN,
                CRightsObjectID.PURCHASE_RECEIPT,
                CRightsAccessMask.MASK_VIEW);

                postCode = "AP2001";
                strLogInfo = MultiLanguage.LoadKDString("入库调整");
                iBillType = 1;
                strCaption = MultiLanguage.LoadKDString("外购入库单_查看");
            }
            else if (enumReconType == EnumReconType.WW)
            {
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SCRM_STOCK_IN,
                CRightsObjectID.SUB_INSTOCK,
                CRightsAccessMask.MASK_VIEW);

                postCode = "AP2001";
                strLogInfo = MultiLanguage.LoadKDString("委外加工入库单_查看");
                iBillType = 5;
                strCaption = MultiLanguage.LoadKDString("委外加工入库单_查看");
            }
            else
            {
                // Every type not matched above, WB and WBJG included, is handled like WWJG and
                // opens the list with bill type 1002523.
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SUB_OPERATION,
                CRightsObjectID.SUB_OPERATION,
                CRightsAccessMask.MASK_VIEW);

                postCode = "AP2001";
                strLogInfo = MultiLanguage.LoadKDString("委外工序接收单_查看");
                iBillType = 1002523;
                strCaption = MultiLanguage.LoadKDString("委外工序接收单_查看");
            }

            //判断权限
            if (!bHasRight)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"),
                    true, MessageBoxIcon.Warning);
                return;
            }

            //入库下推
            if (!InputValidate(enumReconType, EnumReconOperationType.AdjustStock, ItemGrid))
            {
                return;
            }
            List<string> lstSelRowID = new List<string>();
            StringBuilder strFormFilter = new StringBuilder();
            // The list starts with '' so the IN clause is never empty. The selected ids are
            // appended once each; for example, ids 12 and 15 give "'',12,15".
            strFormFilter.Append("''");
            // Only ticked rows with a non-empty FInterID add to the filter, each id once. The ids
            // go in as the cells' text, without quotes.
            foreach (DataGridViewRow dRow in ItemGrid.Rows)
            {
                if (Util.DBBool(dRow.Cells["FSel"].Value, false))
                {
                    if (dRow.Cells["FInterID"].Value != null && !"".Equals(dRow.Cells["FInterID"].Value.ToString()))
                    {
                        if (!lstSelRowID.Contains(dRow.Cells["FInterID"].Value.ToString()))
                        {
                            lstSelRowID.Add(dRow.Cells["FInterID"].Value.ToString());
                            strFormFilter.Append("," + dRow.Cells["FInterID"].Value.ToString());
                        }
                    }
                }
            }

            //记录获取日志
            PublicFunction.WriteLog(postCode, 5L, strLogInfo);

            //委外工序接受单
            if (enumReconType == EnumReconType.WWJG)
            {
                Dictionary strBillParam = new Dictionary();
                // For WWJG the filter is sent even with no ids, which then reads
                // ICShop_SubcIn.FInterID in ('') and matches no bill id.
                object strfilterString = " ICShop_SubcIn.FInterID in (" + strFormFilter.ToString() + ")";
                strBillParam.let_Value("FilterString", ref strfilterString);
                // FilterStringEx is the always-true condition 1=1, so only FilterString narrows
                // the list.
                object strFilterStringEx = "1=1";
                strBillParam.let_Value("FilterStringEx", ref strFilterStringEx);
                PublicFunction.ShowBosList(new object[] { iBillType, strBillParam });
            }
            else
            {
                if (lstSelRowID.Count > 0)
                {
                    // The other types open the list through InvokeOldList with a filter on the v1
                    // alias and the caption chosen above.
                    PublicFunction.InvokeOldList(iBillType, "v1.FInterID in (" + strFormFilter.ToString() +
                        ")", strCaption);
                }
                else
                {
                    // With no bill selected, the list opens with no filter.
                    PublicFunction.InvokeOldList(iBillType, "", strCaption);
                }
            }
        }

        /// <summary>
        /// 查看K3单据
        /// </summary>
        /// <param name="ItemGrid">单据行数据Grid</param>
        /// <param name="enumReconType">对账类型</param>
        public static void ViewK3Bill(K3TreeGrid ItemGrid, EnumReconType enumReconType)
        {
            // Same rights, bill types, captions and filters as AdjustStockInOrOut. Only the Sales
            // and Purchase log texts and the validation operation differ.
            bool bHasRight = false;
            string postCode = string.Empty;
            string strLogInfo = string.Empty;
            string strCaption = string.Empty;
            int iBillType = 0;
            //判断权限
            if (enumReconType == EnumReconType.Sales)
            {
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SCM_STOCK_OUT,
                CRightsObjectID.SALES_STOCK_OUT,
                CRightsAccessMask.MASK_VIEW);

                postCode = "AR2001";
                strLogInfo = MultiLanguage.LoadKDString("销售出库单_查看");
                iBillType = 8;
                strCaption = MultiLanguage.LoadKDString("销售出库单_查看");
            }
            else if (enumReconType == EnumReconType.Purchase)
            {
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SCRM_STOCK_IN,
                CRightsObjectID.PURCHASE_RECEIPT,
                CRightsAccessMask.MASK_VIEW);

                postCode = "AP2001";
                strLogInfo = MultiLanguage.LoadKDString("外购入库单_查看");
                iBillType = 1;
                strCaption = MultiLanguage.LoadKDString("外购入库单_查看");
            }
            else if (enumReconType == EnumReconType.WW)
            {
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SCRM_STOCK_IN,
                CRightsObjectID.SUB_INSTOCK,
                CRightsAccessMask.MASK_VIEW);

                postCode = "AP2001";
                strLogInfo = MultiLanguage.LoadKDString("委外加工入库单_查看");
                iBillType = 5;
                strCaption = MultiLanguage.LoadKDString("委外加工入库单_查看");
            }
            else
            {
                // As in AdjustStockInOrOut, any type other than Sales, Purchase and WW falls into
                // this branch.
                bHasRight = PublicFunction.CheckRight(
                CRightsGroupID.SUB_OPERATION,
                CRightsObjectID.SUB_OPERATION,
                CRightsAccessMask.MASK_VIEW);

                postCode = "AP2001";
                strLogInfo = MultiLanguage.LoadKDString("委外工序接收单_查看");
                iBillType = 1002523;
                strCaption = MultiLanguage.LoadKDString("委外工序接收单_查看");
            }

            //判断权限
            if (!bHasRight)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString("没有权限，请联系管理员！"),
                    true, MessageBoxIcon.Warning);
                return;
            }

            // The check runs on the related rows, but the filter below is built from the ticked
            // rows only.
            if(!InputValidate(enumReconType, EnumReconOperationType.CallK3Bill, ItemGrid))
            {
                return;
            }
            List<string> lstSelRowID = new List<string>();
            StringBuilder strFormFilter = new StringBuilder();
            // The IN list starts with '' so it is valid even when no ids are appended.
            strFormFilter.Append("''");
            foreach (DataGridViewRow dRow in ItemGrid.Rows)
            {
                if (Util.DBBool(dRow.Cells["FSel"].Value, false))
                {
                    if (dRow.Cells["FInterID"].Value != null && !"".Equals(dRow.Cells["FInterID"].Value.ToString()))
                    {
                        if (!lstSelRowID.Contains(dRow.Cells["FInterID"].Value.ToString()))
                        {
                            lstSelRowID.Add(dRow.Cells["FInterID"].Value.ToString());
                            strFormFilter.Append("," + dRow.Cells["FInterID"].Value.ToString());
                        }
                    }
                }
            }

            //记录获取日志
            PublicFunction.WriteLog(postCode, 5L, strLogInfo);

            //委外工序接受单
            if (enumReconType == EnumReconType.WWJG)
            {
                // The WWJG filter names the ICShop_SubcIn table, while the list call for the other
                // types filters on the v1 alias.
                Dictionary strBillParam = new Dictionary();
                object strfilterString = " ICShop_SubcIn.FInterID in (" + strFormFilter.ToString() + ")";
                strBillParam.let_Value("FilterString", ref strfilterString);
                object strFilterStringEx = "1=1";
                strBillParam.let_Value("FilterStringEx", ref strFilterStringEx);
                PublicFunction.ShowBosList(new object[] { iBillType, strBillParam });
            }
            else
            {
                if (lstSelRowID.Count > 0)
                {
                    PublicFunction.InvokeOldList(iBillType, "v1.FInterID in (" + strFormFilter.ToString() +
                        ")", strCaption);
                }
                else
                {
                    PublicFunction.InvokeOldList(iBillType, "", strCaption);
                }
            }
        }

        #endregion
    }
}
