using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ListViewCustomReorder;
using SolbeRia.PdfDt;

namespace SolbeRia.Tests
{
    /// <summary>
    /// The program's main window as a test drives it: opened with the given command line and the
    /// default settings, its controls found by name, its modal dialogs answered.
    /// </summary>
    class MainWindow : IDisposable
    {
        public Main Form;
        public ModalAnswer AtStart;
        public bool Error;

        public static MainWindow Open(params string[] args)
        {
            return Open(s => { }, null, args);
        }

        /// <summary>
        /// Opens the window on the default settings, changed by settings where given; with null
        /// for settings, on the settings kept from the last run.
        /// </summary>
        public static MainWindow Open(Action<SolbeRia.PdfDt.Properties.Settings> settings, Action<Form> answerAtStart, params string[] args)
        {
            if (settings != null)
            {
                SolbeRia.PdfDt.Properties.Settings.Default.Reset();
                settings(SolbeRia.PdfDt.Properties.Settings.Default);
            }
            // The pointer rests outside the window, so that no control shows its help.
            Cursor.Position = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Right - 1, Screen.PrimaryScreen.Bounds.Bottom - 1);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            MainWindow window = new MainWindow();
            window.AtStart = ModalAnswer.Run(() =>
            {
                window.Form = new Main(args, out window.Error);
                if (!window.Error)
                {
                    window.Form.Show();
                    Pump(300);
                }
            }, answerAtStart);
            return window;
        }

        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Lets the window work until the condition holds, at most ten seconds.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        public T Get<T>(string name) where T : Control
        {
            return ModalAnswer.Find<T>(Form, name);
        }

        public ListViewDragDrop List
        {
            get { return Get<ListViewDragDrop>("listViewFileNames"); }
        }

        public string[] Column(int column)
        {
            return List.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        public string Text(string name)
        {
            return Get<Control>(name).Text;
        }

        public ModalAnswer Click(string button, Action<Form> answer = null)
        {
            return ModalAnswer.Run(() => Get<Button>(button).PerformClick(), answer);
        }

        /// <summary>
        /// Calls a protected method of a control, as the window system would.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        public object Field(string name)
        {
            return typeof(Main).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public string StatusText
        {
            get { return Get<SolbeRia.PdfDt.Controls.OfficeStatusStrip>("officeStatusStrip1").Message; }
        }

        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed)
            {
                ModalAnswer.Run(() => Form.Close());
                Form.Dispose();
            }
        }

        /// <summary>
        /// Answers Mono's file dialog with names typed into it.
        /// </summary>
        public static void ChooseFiles(Form dialog, string names)
        {
            object owner = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).Text = names;
            ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).PerformClick();
        }

        /// <summary>
        /// Answers Mono's folder dialog with OK on the folder it opened on.
        /// </summary>
        public static void ChooseFolder(Form dialog)
        {
            object owner = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            ((Button)typeof(FolderBrowserDialog).GetField("okButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).PerformClick();
        }
    }
}
