// The host's start modes for the capital platforms (part 002).
using System.Windows.Forms;

namespace Host
{
    public static partial class Program
    {
        private static bool StartCapital(Form window, string[] args)
        {
            return false;
        }
    }
}
