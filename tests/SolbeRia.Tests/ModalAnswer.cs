using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SolbeRia.Tests
{
    /// <summary>
    /// Answers the modal windows that a UI action opens: each window that appears while the
    /// action runs is handed to the answer (which may click in it) and then closed. The texts of
    /// every such window and its controls are kept in Seen. The program's main window is left open.
    /// </summary>
    class ModalAnswer
    {
        public List<string> Seen = new List<string>();
        public List<Form> Forms = new List<Form>();

        public static ModalAnswer Run(Action action, Action<Form> answer = null)
        {
            ModalAnswer result = new ModalAnswer();
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (before.Contains(form) || result.Forms.Contains(form) || !form.Visible || form is SolbeRia.PdfDt.Main)
                        continue;
                    result.Forms.Add(form);
                    // Mono's message box draws its text instead of holding it in a label.
                    var message = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    result.Seen.Add(form.Text + ": " + (message != null ? message.GetValue(form) + " | " : "") + string.Join(" | ", Texts(form)));
                    if (answer != null)
                        answer(form);
                    if (form.Visible)
                        form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            return result;
        }

        public static IEnumerable<string> Texts(Control root)
        {
            foreach (Control c in root.Controls)
            {
                if (!string.IsNullOrEmpty(c.Text))
                    yield return c.Text;
                foreach (string t in Texts(c))
                    yield return t;
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }
    }
}
