/*
 * Shows a message box with a fixed caption, owned by a new topmost form so it stays above other
 * windows.
 */
using log4net;
using System.Windows.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice
{
    public class CCommonHelper
    {
        public CCommonHelper()
        {
        }
        public static void ShowMessage(string str)
        {
            MessageBox.Show(new Form() { TopMost = true }, str, "金蝶提示");
        }

    }
}
