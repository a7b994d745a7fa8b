// Stand-in for Kingdee.K3.InvoiceCheck, the licence assembly of the tax invoicing service (installed
// software versions, the CA dongle and the licence web service). Here nothing is installed and no
// licence is granted: every check refuses, and the purchase form answers that the service is unpaid.
using System.Drawing;
using System.Windows.Forms;

namespace Kingdee.K3.InvoiceCheck
{
    public class LicenseHelper
    {
        /// <summary>No invoicing software is installed: both versions stay empty.</summary>
        public static void getRegeditInfo(ref string aisinoVersion, ref string pwyVersion)
        {
            aisinoVersion = "";
            pwyVersion = "";
        }

        /// <summary>No CA dongle is present: no certificate and no serial number.</summary>
        public static void getLicenseInfo(out string ca, out string serialno)
        {
            ca = "";
            serialno = "";
        }
    }

    public class CInvoiceCheck
    {
        /// <summary>Access is always denied.</summary>
        public static bool CheckInvoiceAccess(string ca, string serialno, int invoiceType, ref string errMsg)
        {
            errMsg = "未检测到云盾证书，无权使用税务开票服务";
            return false;
        }

        /// <summary>The usage record is never accepted.</summary>
        public static bool UploadInvoiceRecord(string ca, string serialno, string record)
        {
            return false;
        }
    }

    /// <summary>The purchase form: it looks the order up and answers that it is unpaid.</summary>
    public class frmBuy : Form
    {
        public string ProductNo { get; set; }
        public string CustomerName { get; set; }

        public frmBuy()
        {
            Text = "购买税务开票处理服务";
            ClientSize = new Size(360, 90);
            StartPosition = FormStartPosition.CenterScreen;
            Label status = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(status);
            Load += delegate { status.Text = "未付款：尚未购买税务开票处理服务（" + ProductNo + " " + CustomerName + "）"; };
        }
    }
}
