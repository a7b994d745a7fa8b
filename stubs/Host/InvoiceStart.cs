// The host's start mode for the invoicing entry classes (Kingdee.K3.FinARAP.Invoice): `Host.exe ARInvInterface <method> [json]`
// or `Host.exe RecvInvInterface <method> [json]` calls that public method of a new instance, writes
// its return value to standard output and ends.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Kingdee.K3.FinARAP.Invoice;

namespace Host
{
    public static partial class Program
    {
        private static bool StartInvoice(Form window, string[] args)
        {
            Type type = args[0] == "ARInvInterface" ? typeof(ARInvInterface)
                : args[0] == "RecvInvInterface" ? typeof(RecvInvInterface) : null;
            if (type == null || args.Length < 2)
                return false;
            object[] arguments = args.Skip(2).Cast<object>().ToArray();
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == args[1] && m.GetParameters().Length == arguments.Length);
            if (method == null)
                return false;
            object result = method.Invoke(Activator.CreateInstance(type), arguments);
            if (method.ReturnType != typeof(void))
                Console.WriteLine(result);
            window.Dispose();
            return true;
        }
    }
}
