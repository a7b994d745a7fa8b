// The host's start modes for the capital platforms (Kingdee.K3.FIN.ARAP.Capital): one of the five pages of ctlCapitalMain
// placed in the host window, or frmCapitalPlatform opened by key.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Kingdee.K3.FIN.ARAP.Capital.MainForm;

namespace Host
{
    public static partial class Program
    {
        /// <summary>
        /// `SalesCollection`, `SalesReconciliation`, `Monitor`, `PurchaseReconciliation`, `PurchasePayment`,
        /// or `Platform key [args…]` (for example `Platform ctlCapMonitor`).
        /// </summary>
        private static bool StartCapital(Form window, string[] args)
        {
            if (args[0] == "Platform" && args.Length > 1)
            {
                string[] platformArgs = args.Length > 2 ? args.Skip(2).ToArray() : null;
                // The forecast detail takes its rows from the forecast that opens it: by key it has none.
                using (frmCapitalPlatform form = new frmCapitalPlatform(args[1], platformArgs, new DataTable()))
                {
                    form.ShowDialog();
                }
                window.Dispose();
                return true;
            }

            Action<ctlCapitalMain> initPage;
            switch (args[0])
            {
                case "SalesCollection": initPage = m => m.initPageSalesCollection(); break;
                case "SalesReconciliation": initPage = m => m.initPageSalesReconciliation(); break;
                case "Monitor": initPage = m => m.initPageMonitor(); break;
                case "PurchaseReconciliation": initPage = m => m.initPagePurchaseReconciliation(); break;
                case "PurchasePayment": initPage = m => m.initPagePurchasePayment(); break;
                default: return false;
            }
            ctlCapitalMain main = new ctlCapitalMain();
            main.initUCP(window.Handle.ToInt32());
            initPage(main);
            window.Text = main.Text;
            main.Dock = DockStyle.Fill;
            main.AppendToContainerControl(window.Handle.ToInt32());
            return true;
        }
    }
}
