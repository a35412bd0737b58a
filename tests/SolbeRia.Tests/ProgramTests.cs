/*
 * Runs whole-program scenarios, each in a new AppDomain whose entry is this test assembly and
 * whose configuration is the program's config file, so settings, logging and paths behave as on a
 * fresh start. Each Fact starts RunAsProgram with a scenario name; Program.Main in the new domain
 * dispatches it to the matching internal static method here, which drives the MainWindow and
 * asserts. The two settings scenarios run one after the other, so the second sees only what the
 * first saved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SolbeRia.PdfDt;
using Xunit;

namespace SolbeRia.Tests
{
    /// <summary>
    /// What the program does as a program: each scenario runs in a domain of its own, with this
    /// assembly as its entry and the program's configuration, as a new start of the program.
    /// </summary>
    public class ProgramTests
    {
        static void RunAsProgram(params string[] args)
        {
            string tests = typeof(ProgramTests).Assembly.Location;
            AppDomain domain = AppDomain.CreateDomain("program", null, new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(tests),
                ConfigurationFile = Path.Combine(Path.GetDirectoryName(tests), "PdfCompressorDesktop.exe.config")
            });
            try
            {
                // The domain is unloaded even when the scenario throws; the exception, rethrown by
                // Program.Main as text, comes out of ExecuteAssembly and fails the test.
                domain.ExecuteAssembly(tests, args);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void SettingsAreKeptBetweenRuns()
        {
            string folder = TestFiles.NewFolder();
            TestFiles.Write(folder, "a.pdf", 10);
            RunAsProgram("settings-change", folder);
            RunAsProgram("settings-check", folder);
        }

        internal static void ChangeSettings(string folder)
        {
            // Reset gives the defaults, so the dialog shown at start appears and its show-at-start
            // box is unchecked in answer.
            SolbeRia.PdfDt.Properties.Settings.Default.Reset();
            using (MainWindow window = MainWindow.Open(null, d => ModalAnswer.Find<CheckBox>(d, "checkBoxShowAtStart").Checked = false))
            {
                window.Form.Size = new Size(1000, 700);
                window.Form.Location = new Point(30, 40);
                ((DataBase)window.Field("_dataBase")).DefaultInputFolder = folder;
                window.Click("buttonFolderSelect", MainWindow.ChooseFolder);
                window.Click("buttonOptions", d =>
                {
                    // Quality 4 is set on the options dialog's track bar and confirmed with its
                    // accept button.
                    ModalAnswer.Find<TrackBar>(d, "trackBarQuality").Value = 4;
                    d.AcceptButton.PerformClick();
                });
            }
        }

        internal static void CheckSettings(string folder)
        {
            using (MainWindow window = MainWindow.Open(null, null, new string[0]))
            {
                // No dialog at start shows that the unchecked box was kept from the first run.
                Assert.Empty(window.AtStart.Seen);
                Assert.Equal(new Size(1000, 700), window.Form.Size);
                Assert.Equal(new Point(30, 40), window.Form.Location);
                Assert.Equal(folder, window.Get<ExplorerControl.ExplorerControl>("explorerControl1").ControlText);
                Assert.Equal(folder, ((DataBase)window.Field("_dataBase")).DefaultInputFolder);
                Assert.Equal(4, PdfDtFactory.Engine.Quality);
            }
        }

        [Fact]
        public void TheManualIsLookedForBesideTheProgram()
        {
            RunAsProgram("manual");
        }

        internal static void OpenManual()
        {
            using (MainWindow window = MainWindow.Open(s => s.ShowHelpDialog = false, null))
            {
                // The manual is expected beside the entry assembly, which in this domain is the
                // test assembly.
                string manual = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "PdfCompressorDesktop.html");
                Assert.True(File.Exists(manual));
                // Mono here opens no documents: the program then says which manual it could not open.
                ModalAnswer opened = window.Click("buttonHelp");
                Assert.Contains("Could not open the manual '" + manual + "'", opened.Seen.Single());
            }
        }

        [Fact]
        public void UnhandledErrorsAreLoggedAndShown()
        {
            string appData = TestFiles.NewFolder();
            // Environment variables belong to the whole process, and the new domain runs in it, so
            // the log is written under this new folder.
            Environment.SetEnvironmentVariable("APPDATA", appData);
            RunAsProgram("crash");
            string log = File.ReadAllText(Path.Combine(appData, "SolbeRia", "PdfCompressorDesktop.log"));
            Assert.Contains("ERROR SolbeRia.PdfDt.Program - An unexpected error occurred.", log);
            Assert.Contains("System.InvalidOperationException: the engine broke down", log);
        }

        internal static void Crash()
        {
            Type program = typeof(Main).Assembly.GetType("SolbeRia.PdfDt.Program");
            // Log output is set up first; then the uncaught-exception handler is called directly
            // with a null sender and a made-up exception, and ModalAnswer captures the message box
            // it shows.
            program.GetMethod("Log4net_InitOutputFolder", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            ModalAnswer shown = ModalAnswer.Run(() => program.GetMethod("HandleUncaughtException", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { null, new InvalidOperationException("the engine broke down") }));
            Assert.StartsWith("PDF Compressor Desktop: An unexpected error occurred.", shown.Seen.Single());
            Assert.Contains("The details were written to " + Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), "SolbeRia", "PdfCompressorDesktop.log"), shown.Seen.Single());
        }
    }
}
