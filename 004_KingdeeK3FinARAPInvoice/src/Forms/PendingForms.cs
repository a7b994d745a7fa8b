// Placeholders: declarations only, with the members their callers use and no behaviour, so that the
// entry classes (ARInvInterface, RecvInvInterface, OperBusiness, RecvOperBusiness) and frmInvoice
// compile. The next invoicing issue writes each of these controls and dialogs for real (gaps/004.md
// §2a-13) and removes this file. A dialog here opens empty; the controls keep no totals.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Kingdee.K3.FinARAP.Invoice.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice
{
    public class ListViewEx : ListView
    {
        public bool ReadOnly { get; set; }
        public void AddRow(int index, string amount, ConstInfo.RebateAmtType amtType, ConstInfo.PriceShowType priceType) { }
        public void AddRebate2Discount(int index, string amount, ConstInfo.RebateAmtType amtType, ConstInfo.PriceShowType priceType) { }
        public void RemoveRebateRow(int index) { }
    }

    public class EventChange
    {
        public void setControl(ListViewEx list, DataGridViewEx2 grid, Label sum1, Label sum2, Label sumTax1, Label sumTax2) { }
        public void OnNumChanged() { }
        public void OnRedBillNumChanged() { }
        public void OnDtgNumChanged() { }
        public void ListViewColorChange() { }
    }
}

namespace Kingdee.K3.FinARAP.Invoice.Forms
{
    public class DataGridViewEx2 : DataGridView
    {
        public event Action<string> DgvEvent;
        public void DisplayEdit(DataTable dt, string custId, bool amtDiscountInTax, bool flag) { }
        public void SwitchPrice() { }
        public void DeleteLine() { }
        public void MultiChange() { }
        public DataTable GetEditedTable() { return new DataTable(); }
    }

    public class frmRebate : Form
    {
        public event Action<int, string, ConstInfo.RebateAmtType> AddRebateRowEvent;
        public event Action<string, ConstInfo.RebateAmtType> AddEntireRebateEvent;
        public void SetData(int index, double amount, double tax, ConstInfo.RebateType type) { }
    }

    public class frmInvRolSel : Form
    {
        public delegate void RefreshInvRoll();
        public event RefreshInvRoll RefreshInvRollEvent;
    }

    public class frmRecvInfo : Form
    {
        public void InitSetting(List<ModInvoice> lstFirst, List<ModInvoice> lstSecond, RecvConstInfo.RecvDisplayType type) { }
    }

    public class frmRecvSetting : Form
    {
    }

    public class frmInfoAppFilter : Form
    {
        public frmInfoAppFilter(string sCurId) { }
    }

    public class frmAliveConn : Form
    {
    }
}
