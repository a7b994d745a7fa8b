// Stand-in for the accounting client that hosts these plug-ins: a WinForms window that starts one
// plug-in by its arguments. Its COM components live in Components.cs.
using System;
using System.Windows.Forms;

namespace Host
{
    public static partial class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Excel is installed beside the host: its stand-in is loaded, so that its ProgID is found as a registered one would be.
            System.Reflection.Assembly.Load("Microsoft.Office.Interop.Excel");
            // An error in a plug-in is written out and the window stays, as in the accounting client.
            Application.ThreadException += delegate (object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                Console.Error.WriteLine("host: error " + e.Exception);
            };
            Form window = new Form();
            window.Text = "Host";
            window.ClientSize = new System.Drawing.Size(1000, 650);
            window.StartPosition = FormStartPosition.CenterScreen;
            if (args.Length > 0 && !Start(window, args))
            {
                Console.Error.WriteLine("host: unknown start " + string.Join(" ", args));
                return 1;
            }
            if (!window.IsDisposed)
                Application.Run(window);
            return 0;
        }

        /// <summary>Starts the plug-in that the arguments name inside the host window.</summary>
        private static bool Start(Form window, string[] args)
        {
            return StartCapital(window, args) || StartInvoice(window, args);
        }
    }
}
