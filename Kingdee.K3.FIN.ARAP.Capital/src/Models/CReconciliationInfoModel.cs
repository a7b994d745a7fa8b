/*
 * Reads and writes one reconciliation row in t_RP_ReconPlatform, keyed by the FType, FInterID and
 * FEntryID fields that the caller sets on this object first. Each method builds a SQL string from
 * the public fields and passes it to a new CPublicModel. On any exception the method shows the
 * message in a warning box and does not rethrow, so a caller sees failure only as an empty table
 * or an unchanged row. For type 4 rows, confirming with a date also marks the matching
 * ICShop_SubcInEntry line with FReconStatus 'Y', and unconfirming clears that mark.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Kingdee.K3.COMMON.Utils;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    /// <summary>
    /// Holds one row's column values; the same instance serves as the key for lookups and as the
    /// source of values for writes.
    /// </summary>
    public class CReconciliationInfoModel
    {
        /** @section 声明 */
        public int FID;	
        /// <summary>
        /// FType, FInterID and FEntryID together form the WHERE key for the read, every update and
        /// the unconfirm.
        /// </summary>
        public int FType;
        public int FTranType;
        public int FOrgBillInterID;
        public int FInterID;
        public int FEntryID;
        public decimal FQty;
        public decimal FPrice;
        public decimal FAmount;
        public string FRemark;
        /// <summary>
        /// For these nullable fields, null is written as SQL NULL instead of a value.
        /// </summary>
        public int? FUserID;
        public DateTime? FDate;
        public bool FIsDiff;
        public int? FSendUserID;
        public DateTime? FSendDate;

        /// <summary>
        /// On failure the method returns the empty table created here, which has no columns, rather
        /// than null.
        /// </summary>
        public DataTable GetReconciliationInfo()
        {
            DataTable table = new DataTable();
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append("FID");
            strSQL.Append(",FType");
            strSQL.Append(",FTranType");
            strSQL.Append(",FInterID");
            strSQL.Append(",FEntryID");
            strSQL.Append(",FQty");
            strSQL.Append(",FPrice");
            strSQL.Append(",FAmount");
            strSQL.Append(",FRemark");
            strSQL.Append(",FUserID");
            strSQL.Append(",FDate");
            strSQL.Append(",FIsDiff");
            strSQL.Append(" FROM t_RP_ReconPlatform");
            // The constant true condition lets each key filter below begin uniformly with AND.
            strSQL.Append(" WHERE 1=1 ");
            strSQL.Append(" AND FType=" + this.FType);
            strSQL.Append(" AND FInterID=" + this.FInterID);
            strSQL.Append(" AND FEntryID=" + this.FEntryID);

            CPublicModel model = null;
            try
            {
                model = new CPublicModel();
                // The query fills the local table by reference, and that table is then returned.
                model.query(strSQL.ToString(), ref table);
            }
            catch (Exception ex)
            {
                // The error is shown to the user and swallowed, so execution continues to the
                // return with whatever the table holds.
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(ex.Message), true, MessageBoxIcon.Warning);
            }
            finally
            {
                model = null;
            }
            return table;
        }

        /// <summary>
        /// Overwrites the value, user, remark, date and difference columns of the keyed row. The
        /// send columns are left as they are.
        /// </summary>
        public void UpdateReconciliationInfo()
        {
            CPublicModel model = new CPublicModel();
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE t_RP_ReconPlatform set ");
            strSQL.Append(" FQty=" + this.FQty.ToString());
            strSQL.Append(" ,FPrice=" + this.FPrice.ToString());
            strSQL.Append(" ,FAmount=" + this.FAmount.ToString());
            if (this.FUserID == null)
            {
                strSQL.Append(" , FUserID=null ");
            }
            else
            {
                strSQL.Append(" ,FUserID=" + this.FUserID.ToString());
            }
            // Single quotes are doubled so the remark stays inside its SQL literal; for example,
            // it's becomes 'it''s'.
            strSQL.Append(" ,FRemark='" + this.FRemark.ToString().Replace("'", "''") + "'");
            if (this.FDate == null)
            {
                strSQL.Append(" , FDate=null ");
            }
            else
            {
                // Only the date part is written in yyyy-MM-dd form, so any time of day in FDate is
                // dropped.
                strSQL.Append(" ,FDate='" + this.FDate.Value.ToString("yyyy-MM-dd") + "'");
            }
            // The flag is stored as the text '1' or '0', not as a boolean literal.
            strSQL.Append(" ,FIsDiff='" + (this.FIsDiff ? "1" : "0") + "'");
            strSQL.Append(" WHERE FType=" + this.FType.ToString());
            strSQL.Append(" AND FInterID=" + this.FInterID.ToString());
            strSQL.Append(" AND FEntryID=" + this.FEntryID.ToString());
            // The second statement is joined with a semicolon, so both go to the database in one
            // execute call. It is added only when a date is set and FType is 4.
            if (this.FDate != null)
            {
                if (this.FType == 4)
                {
                    strSQL.Append(" ; \r\n");
                    strSQL.Append(" update ICShop_SubcInEntry set FReconStatus='Y' ");
                    strSQL.Append(" where FInterID=");
                    strSQL.Append(this.FInterID.ToString());
                    strSQL.Append(" and FEntryID=");
                    strSQL.Append(this.FEntryID.ToString());
                }
            }

            try
            {
                if (strSQL.Length > 0)
                {
                    // The whole batch, which may hold two statements, is sent at once. The builder
                    // is then emptied.
                    model.UpdateExecute(strSQL.ToString());
                    strSQL.Remove(0, strSQL.Length);
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(ex.Message), true, MessageBoxIcon.Warning);
            }
            finally
            {
                model = null;
            }
        }

        /// <summary>
        /// Changes only FSendUserID and FSendDate on the keyed row; reconciliation values are not
        /// touched.
        /// </summary>
        public void UpdateSendInfo()
        {
            CPublicModel model = new CPublicModel();
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE t_RP_ReconPlatform set ");
            if (this.FSendUserID == null)
            {
                strSQL.Append(" FSendUserID=null ");
            }
            else
            {
                strSQL.Append(" FSendUserID=" + this.FSendUserID.ToString());
            }
            if (this.FSendDate == null)
            {
                strSQL.Append(" , FSendDate=null ");
            }
            else
            {
                strSQL.Append(" ,FSendDate='" + this.FSendDate.Value.ToString("yyyy-MM-dd") + "'");
            }
            strSQL.Append(" WHERE FType=" + this.FType.ToString());
            strSQL.Append(" AND FInterID=" + this.FInterID.ToString());
            strSQL.Append(" AND FEntryID=" + this.FEntryID.ToString());
            try
            {
                if (strSQL.Length > 0)
                {
                    model.UpdateExecute(strSQL.ToString());
                    strSQL.Remove(0, strSQL.Length);
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(ex.Message), true, MessageBoxIcon.Warning);
            }
            finally
            {
                model = null;
            }
        }

        /// <summary>
        /// Inserts a full row with every column except FID. FUserID and FSendUserID are written as
        /// quoted literals here, unlike the unquoted user ID in UpdateReconciliationInfo.
        /// </summary>
        public void InsertReconciliationInfo()
        {
            CPublicModel model = new CPublicModel();
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append(" INSERT INTO t_RP_ReconPlatform ");
            strSQL.Append(" ([FType],[FTranType],[FOrgBillInterID],[FInterID],[FEntryID],[FQty],[FPrice],[FAmount],[FRemark],[FUserID],[FDate],[FSendUserID],[FSendDate],[FIsDiff]) VALUES (");
            strSQL.Append(" " + FType.ToString());
            strSQL.Append(" ," + FTranType.ToString());
            strSQL.Append(" ," + FOrgBillInterID.ToString());
            strSQL.Append(" ," + FInterID.ToString());
            strSQL.Append(" ," + FEntryID.ToString());
            strSQL.Append(" ," + FQty.ToString());
            strSQL.Append(" ," + FPrice.ToString());
            strSQL.Append(" ," + FAmount.ToString());
            // The remark goes through Util.DbString with an empty-string default before it is
            // quoted.
            strSQL.Append(" ,'" + Util.DbString(this.FRemark, "") + "'");
            if (this.FUserID == null)
            {
                strSQL.Append(" , null ");
            }
            else
            {
                strSQL.Append(" ,'" + this.FUserID.ToString() + "'");
            }
            if (this.FDate == null)
            {
                strSQL.Append(" , null ");
            }
            else
            {
                strSQL.Append(" ,'" + this.FDate.Value.ToString("yyyy-MM-dd") + "'");
            }
            if (this.FSendUserID == null)
            {
                strSQL.Append(" , null ");
            }
            else
            {
                strSQL.Append(" ,'" + this.FSendUserID.ToString() + "'");
            }
            if (this.FSendDate == null)
            {
                strSQL.Append(" , null ");
            }
            else
            {
                strSQL.Append(" ,'" + this.FSendDate.Value.ToString("yyyy-MM-dd") + "'");
            }
            strSQL.Append(" ,'" + (this.FIsDiff ? "1" : "0") + "')");
            if (FDate != null)
            {
                // The condition for marking the subcontract entry is narrower than in the update:
                // FTranType must also be 99, besides FType 4 and a set date.
                if (FTranType == 99 && FType == 4)
                {
                    strSQL.Append(" ; \r\n");
                    strSQL.Append(" update ICShop_SubcInEntry set FReconStatus='Y' ");
                    strSQL.Append(" where FInterID=");
                    strSQL.Append(this.FInterID.ToString());
                    strSQL.Append(" and FEntryID=");
                    strSQL.Append(this.FEntryID.ToString());
                }
            }
            try
            {
                if (strSQL.Length > 0)
                {
                    model.UpdateExecute(strSQL.ToString());
                    strSQL.Remove(0, strSQL.Length);
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(ex.Message), true, MessageBoxIcon.Warning);
            }
            finally
            {
                model = null;
            }
        }

        /// <summary>
        /// Resets the keyed row to unconfirmed. Quantity, price and amount become 0, the user and
        /// date become null, the remark becomes empty and FIsDiff becomes '1'. The send columns are
        /// kept.
        /// </summary>
        public void UnConfirmReconciliationInfo()
        {
            CPublicModel model = new CPublicModel();
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("UPDATE t_RP_ReconPlatform set ");
            strSQL.Append(" FQty=0");
            strSQL.Append(" ,FPrice=0");
            strSQL.Append(" ,FAmount=0");
            strSQL.Append(" ,FUserID=null");
            strSQL.Append(" ,FRemark=''");
            strSQL.Append(" , FDate=null ");
            strSQL.Append(" ,FIsDiff='1'");
            strSQL.Append(" WHERE FType=" + this.FType.ToString());
            strSQL.Append(" AND FInterID=" + this.FInterID.ToString());
            strSQL.Append(" AND FEntryID=" + this.FEntryID.ToString());
            // For type 4 the subcontract entry's FReconStatus is cleared to an empty string
            // whatever FDate holds, undoing the 'Y' set on confirm.
            if (this.FType == 4)
            {
                strSQL.Append(" ; \r\n");
                strSQL.Append(" update ICShop_SubcInEntry set FReconStatus='' ");
                strSQL.Append(" where FInterID=");
                strSQL.Append(this.FInterID.ToString());
                strSQL.Append(" and FEntryID=");
                strSQL.Append(this.FEntryID.ToString());
            }
            try
            {
                if (strSQL.Length > 0)
                {
                    model.UpdateExecute(strSQL.ToString());
                    strSQL.Remove(0, strSQL.Length);
                }
            }
            catch (Exception ex)
            {
                PublicFunction.ShowMessage(MultiLanguage.LoadKDString(ex.Message), true, MessageBoxIcon.Warning);
            }
            finally
            {
                model = null;
            }
        }        
    }
}
