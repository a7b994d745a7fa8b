using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Kingdee.K3.Tests
{
    /// <summary>Answers the modal windows a job opens, and records what each showed.</summary>
    internal static class Modal
    {
        /// <summary>Runs the job; each window it shows modally is read, answered and closed.</summary>
        public static List<string> Answer(Action job, DialogResult answer = DialogResult.OK, Action<Form> fill = null)
        {
            List<string> shown = new List<string>();
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && known.Add(f)).ToList())
                    {
                        shown.Add(Describe(form));
                        if (fill != null)
                            fill(form);
                        form.DialogResult = answer;
                    }
                };
                timer.Start();
                job();
            }
            return shown;
        }

        private static string Describe(Form form)
        {
            // Mono's message box paints its text instead of holding it in a label.
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(form) : form.Text;
        }
    }
}
