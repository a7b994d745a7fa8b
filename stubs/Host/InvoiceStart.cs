// The host's start mode for the invoicing entry classes (part 004).
using System.Windows.Forms;

namespace Host
{
    public static partial class Program
    {
        private static bool StartInvoice(Form window, string[] args)
        {
            return false;
        }
    }
}
