/*
 * Drives the Utilities dialogs as a user would: forms are shown, pumped once with DoEvents, then
 * read and clicked by control name. ModalAnswer.Run wraps an action that opens modal windows, can
 * act on each form through a handler, and hands back the texts it saw and the forms it met. The
 * update check runs in a separate AppDomain that executes this test assembly as its program,
 * talking to VersionServer, a local HttpListener that answers every path with one version string.
 * CustomizableMessageBox keeps remembered answers in static state, so its test re-enables its key
 * before it ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SolbeRia.Utilities.IO;
using SolbeRia.Utilities.Registration;
using SolbeRia.Utilities.Reporting;
using SolbeRia.Utilities.UI;
using Xunit;

namespace SolbeRia.Tests
{
    public class FormsTests
    {
        static string Product(string key)
        {
            return "T_" + key;
        }

        [Fact]
        public void AboutDialogShowsProductTextsAndTheRefusedLicence()
        {
            using (AboutDialog dialog = new AboutDialog(Product))
            {
                dialog.Show();
                // Show raises Load, and one DoEvents pass handles pending messages, so controls
                // hold their final texts before they are read.
                Application.DoEvents();
                Assert.Equal("&About... T_FULLPRODUCTNAME", dialog.Text);
                Assert.Equal("T_PRODUCTNAME", ModalAnswer.Find<Label>(dialog, "lblProductName").Text);
                Assert.Equal("T_WEBSITE", ModalAnswer.Find<LinkLabel>(dialog, "llblWWW").Text);
                Assert.StartsWith("The license period has expired", ModalAnswer.Find<Label>(dialog, "lblLicense").Text);
                Assert.NotNull(dialog.ProductLogo);
                Assert.NotNull(dialog.CompanyLogo);
                Assert.NotNull(dialog.Icon);

                // A click on Register is expected to open exactly one modal message, which
                // Seen.Single() enforces.
                ModalAnswer registration = ModalAnswer.Run(() => ModalAnswer.Find<Button>(dialog, "butRegister").PerformClick());
                Assert.StartsWith("To register please contact support", registration.Seen.Single());
            }
        }

        [Fact]
        public void RegistrationRefusesSerialNumbersAndLicenceFiles()
        {
            string licence = TestFiles.Write(TestFiles.NewFolder(), "licence.lic", 64);
            using (RegistrationDialog dialog = new RegistrationDialog(Product))
            {
                dialog.Show();
                Application.DoEvents();
                // This dialog is expected to offer Close instead of a trial button and to have no
                // serial label.
                Assert.Equal("&Close", ModalAnswer.Find<Button>(dialog, "butTry").Text);
                Assert.Null(dialog.Controls.Find("lblSerial", true).SingleOrDefault());

                // Serial numbers get the same "missing or invalid" refusal as a licence file, as
                // asserted below.
                ModalAnswer.Find<TextBox>(dialog, "txtLicNum1").Text = "12345";
                ModalAnswer.Find<TextBox>(dialog, "txtLicNum2").Text = "67890";
                Button register = ModalAnswer.Find<Button>(dialog, "butRegister");
                ModalAnswer serial = ModalAnswer.Run(() => register.PerformClick());

                // Choosing the licence-file option is expected to enable the file box before a
                // path is typed.
                ModalAnswer.Find<RadioButton>(dialog, "licenseFileRadioButton").Checked = true;
                Assert.True(ModalAnswer.Find<TextBox>(dialog, "fileTextBox").Enabled);
                ModalAnswer.Find<TextBox>(dialog, "fileTextBox").Text = licence;
                ModalAnswer file = ModalAnswer.Run(() => register.PerformClick());
                // A path that does not exist gives "Unable to load file" instead of the
                // invalid-licence message.
                ModalAnswer.Find<TextBox>(dialog, "fileTextBox").Text = licence + ".missing";
                ModalAnswer missing = ModalAnswer.Run(() => register.PerformClick());

                Assert.Contains("The license file is missing or invalid", serial.Seen.Single());
                Assert.Contains("The license file is missing or invalid", file.Seen.Single());
                Assert.Contains("Unable to load file", missing.Seen.Single());
                // After all three refusals, the licence label still reports expiry and Register
                // stays enabled, so the user can try again.
                Assert.StartsWith("The license period has expired", ModalAnswer.Find<Label>(dialog, "lblLicense").Text);
                Assert.True(register.Enabled);
            }
        }

        [Fact]
        public void MessageBoxRemembersAnAnswerUntilTheMessageIsEnabled()
        {
            // Every call uses the same key, so the second call meets the answer remembered from
            // the first.
            Func<DialogResult> ask = () => CustomizableMessageBox.Show("key.test", "Overwrite the file?", "Question", MessageBoxButtons.YesNo);
            DialogResult first = DialogResult.None;
            // The handler ticks "don't show again" and then clicks cancelButton, which in a Yes/No
            // box is expected to return No; the seen text lists the captions as "&No | &Yes".
            ModalAnswer shown = ModalAnswer.Run(() => first = ask(), form =>
            {
                ModalAnswer.Find<CheckBox>(form, "dontShowAgainCheckBox").Checked = true;
                ModalAnswer.Find<Button>(form, "cancelButton").PerformClick();
            });
            Assert.Equal(DialogResult.No, first);
            Assert.Contains("Overwrite the file?", shown.Seen.Single());
            Assert.Contains("&No | &Yes", shown.Seen.Single());

            DialogResult second = DialogResult.None;
            // With the answer stored, no window opens and the stored No comes back;
            // DisabledMessages holds it under the key.
            Assert.Empty(ModalAnswer.Run(() => second = ask()).Seen);
            Assert.Equal(DialogResult.No, second);
            Assert.Equal(DialogResult.No, CustomizableMessageBox.DisabledMessages["key.test"]);

            // EnableMessage is expected to return true and make the next call show a window again;
            // this also clears the static state for other tests.
            Assert.True(CustomizableMessageBox.EnableMessage("key.test"));
            Assert.Single(ModalAnswer.Run(() => ask()).Seen);
        }

        [Fact]
        public void MessageBoxWithThreeButtonsAndNoKeyOffersNoCheckBox()
        {
            DialogResult result = DialogResult.None;
            // A null key with three buttons; the handler finds Ignore by its caption inside panel1
            // and clicks it.
            ModalAnswer shown = ModalAnswer.Run(() => result = CustomizableMessageBox.Show(null, "Retry?", "Error", MessageBoxButtons.AbortRetryIgnore),
                form => form.Controls.Find("panel1", true).Single().Controls.OfType<Button>().Single(b => b.Text == "&Ignore").PerformClick());
            Assert.Equal(DialogResult.Ignore, result);
            // Without a key the box is expected to have no "don't show again" text.
            Assert.DoesNotContain("Don't show this dialog again", shown.Seen.Single());
        }

        [Fact]
        public void ExceptionFormShowsTheMessageAndItsDetails()
        {
            // The outer exception's message fills the label, and the details are expected to
            // include the inner exception's type line and message line.
            Exception error = new InvalidOperationException("outer failure", new IOException("inner failure"));
            using (ExceptionForm form = new ExceptionForm(error))
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal("outer failure", ModalAnswer.Find<Label>(form, "messageLabel").Text);
                TextBox details = ModalAnswer.Find<TextBox>(form, "stackTraceTextBox");
                // Details stay hidden until the details button is clicked.
                Assert.False(details.Visible);
                ModalAnswer.Find<Button>(form, "detailsButton").PerformClick();
                Assert.True(details.Visible);
                Assert.Contains("Exception Type:: System.InvalidOperationException", details.Text);
                Assert.Contains("Exception Message:: inner failure", details.Text);
                Assert.Equal("&Close", ModalAnswer.Find<Button>(form, "closeButton").Text);
            }
        }

        [Theory]
        [InlineData("9.8.7.6", true, "A newer version is available.")]
        [InlineData("1.0.0.0", false, "Your version is up to date.")]
        [InlineData("0.9.0.0", false, "Unknown version")]
        public void UpdateCheckComparesTheServersVersionWithTheProgramsAndBrowsesTheHistory(string served, bool newer, string message)
        {
            // Rows cover a newer version, the same version and an older one; each row carries the
            // message the dialog is expected to show for it.
            using (VersionServer server = new VersionServer(served))
            {
                // The update dialog compares with the entry assembly's version, which only a
                // program started as such has.
                string program = typeof(FormsTests).Assembly.Location;
                // The domain's base folder and config file are the test assembly's own, so it
                // resolves the same dependencies when it runs as a program.
                AppDomain domain = AppDomain.CreateDomain("update", null, new AppDomainSetup
                {
                    ApplicationBase = Path.GetDirectoryName(program),
                    ConfigurationFile = program + ".config"
                });
                try
                {
                    // The arguments follow UpdateScenario's parameters in order, with newer passed
                    // as "True" or "False".
                    domain.ExecuteAssembly(program, new[] { "update", server.BaseUrl, served, newer.ToString(), message });
                }
                finally
                {
                    // Unloading in finally means a scenario that throws does not leave its domain
                    // loaded.
                    AppDomain.Unload(domain);
                }
                // LastPath holds the last request: a newer version ends with the history page
                // being browsed, otherwise the last request is the version check.
                Assert.Equal(newer ? "/history/PDFC" : "/version/PDFC", server.LastPath);
            }
        }

        /// <summary>
        /// Runs in the domain that the test above starts with this assembly as its program.
        /// </summary>
        internal static void UpdateScenario(string baseUrl, string served, bool newer, string message)
        {
            // Only BUTTON_BROWSE gets a caption; every other key gets null.
            CaptionManager.LocalizationHandler = key => key == "BUTTON_BROWSE" ? "Browse history" : null;
            bool? completed = null;
            UpdateDialog dialog = new UpdateDialog(baseUrl, "PDFC", ok => completed = ok);
            // The completion callback is expected to have run with true by the time
            // CheckForUpdates returns, since the next line reads it.
            dialog.CheckForUpdates(null);
            Assert.True(completed);
            Assert.Equal(new Version(served), dialog.MostRecentVersion);
            Assert.Equal(newer, dialog.IsNewerVersionAvailable());

            dialog.Show();
            Application.DoEvents();
            Assert.Equal("1.0.0.0", ModalAnswer.Find<Label>(dialog, "labelCurrentVersionNumber").Text);
            Assert.Equal(served, ModalAnswer.Find<Label>(dialog, "labelMostRecentVersionNumber").Text);
            Assert.Equal(message, ModalAnswer.Find<Label>(dialog, "labelVersionMessage").Text);
            // Only a newer version goes on to browse the history.
            if (!newer)
                return;
            Button browse = ModalAnswer.Find<Button>(dialog, "buttonBrowse");
            Assert.Equal("Browse history", browse.Text);
            string page = null;
            // Browse is expected to open one BrowserDialog titled with the history URL, whose page
            // box shows the server's reply, and to dispose the update dialog.
            ModalAnswer history = ModalAnswer.Run(() => browse.PerformClick(), f => page = ModalAnswer.Find<TextBox>(f, "textBoxPage").Text);
            BrowserDialog browser = (BrowserDialog)history.Forms.Single();
            Assert.Equal(baseUrl + "/history/PDFC", browser.Text);
            Assert.Equal(served, page);
            Assert.True(dialog.IsDisposed);
        }

        [Fact]
        public void UpdateCheckFailsOnABadVersionOrNoServer()
        {
            // A reply of "1.2" is expected to make the check report false, just as a loopback port
            // with no listener does.
            using (VersionServer server = new VersionServer("1.2"))
            {
                bool? completed = null;
                new UpdateDialog(server.BaseUrl, "PDFC", ok => completed = ok).CheckForUpdates(null);
                Assert.False(completed);
            }
            bool? noServer = null;
            new UpdateDialog("http://127.0.0.1:1", "PDFC", ok => noServer = ok).CheckForUpdates(null);
            Assert.False(noServer);
        }

        [Fact]
        public void PathUtilsWorkOnWindowsStylePaths()
        {
            // Canonicalize drops "." segments and resolves ".." against the segment before it:
            // \work\b\..\c\.\d becomes \work\c\d.
            Assert.Equal(@"\work\c\d", PathUtils.Canonicalize(@"\work\b\..\c\.\d"));
            // A 258-character path (6 + 252) is expected back unchanged.
            string deep = @"\work\" + new string('a', 252);
            Assert.Equal(deep, PathUtils.Canonicalize(deep));
            // The relative path climbs from \work\a to its parent before descending; folder names
            // match case-insensitively and gain a ".\" prefix, and a target that is already
            // relative is returned unchanged.
            Assert.Equal(@"..\b\c.txt", PathUtils.ComputeRelativePath(@"\work\a", @"\work\b\c.txt"));
            Assert.Equal(@".\b\c.txt", PathUtils.ComputeRelativePath(@"\work", @"\Work\b\c.txt"));
            Assert.Equal("relative\\x", PathUtils.ComputeRelativePath(@"\work", @"relative\x"));
            // A base ending in a separator counts as a folder and a base with a file name drops
            // that name; the result loses its leading separator and keeps "%20" as written. A
            // rooted second part or a relative base gives "".
            Assert.Equal(@"images\2004\image.jpg", PathUtils.CombinePaths(@"\images\2005\", @"..\2004\image.jpg"));
            Assert.Equal(@"images\a%20b.jpg", PathUtils.CombinePaths(@"\images\2005\x.jpg", @"..\a%20b.jpg"));
            Assert.Equal("", PathUtils.CombinePaths(@"\images\2005\", @"\2004\image.jpg"));
            Assert.Equal("", PathUtils.CombinePaths(@"images\2005\", @"..\2004\image.jpg"));
        }

        /// <summary>
        /// Answers every request on 127.0.0.1 with one text and keeps the path asked for.
        /// </summary>
        class VersionServer : IDisposable
        {
            HttpListener listener = new HttpListener();
            public string BaseUrl;
            public string LastPath;

            public VersionServer(string version)
            {
                // Next's upper bound is exclusive, so the port lies in 20000 to 39999.
                int port = new Random().Next(20000, 40000);
                BaseUrl = "http://127.0.0.1:" + port;
                listener.Prefixes.Add(BaseUrl + "/");
                listener.Start();
                // The loop serves one request at a time until Dispose closes the listener;
                // GetContext then throws, and the empty catch ends the thread. IsBackground keeps
                // it from holding the process open.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            HttpListenerContext context = listener.GetContext();
                            LastPath = context.Request.Url.AbsolutePath;
                            // Every path gets the same body, so only LastPath tells which request
                            // came last.
                            byte[] body = Encoding.ASCII.GetBytes(version);
                            context.Response.OutputStream.Write(body, 0, body.Length);
                            context.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                listener.Close();
            }
        }
    }
}
