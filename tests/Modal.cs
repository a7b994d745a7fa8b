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
        /// <summary>Runs the job; each window it shows modally is read, then handled or answered.</summary>
        public static List<string> Answer(Action job, DialogResult answer = DialogResult.OK, Func<Form, bool> handle = null)
        {
            // A message an earlier window left behind would end the job's first modal loop at once.
            Application.DoEvents();
            List<string> shown = new List<string>();
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && known.Add(f)).ToList())
                    {
                        shown.Add(Describe(form));
                        if (handle == null || !handle(form))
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

        /// <summary>The first control of the type under the parent, depth first, that matches.</summary>
        public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T;
                if (found != null && (match == null || match(found)))
                    return found;
                found = Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
