/*
 * Drives the main window end to end through a test wrapper around `MainWindow`. `Open`, `Click`,
 * `Raise`, `Field`, `Text` and `Column` reach controls and private fields by name, while
 * `ModalAnswer` answers dialogs and records the texts they showed. Input files come from
 * `TestFiles` in fresh temp folders, and each run uses the simulating engine. That engine writes a
 * text file of input paths next to the target, named with a ".txt" suffix. `Blocker` stalls the
 * engine at that file to keep a run going, and the mail tests redirect output through the
 * `MAPI_OUTBOX` environment variable. The static engine from `PdfDtFactory`, the saved settings
 * and that environment variable all outlive a single test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SolbeRia.PdfDt;
using Xunit;

namespace SolbeRia.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// The callback edits the settings before the window opens. Turning off `ShowHelpDialog`
        /// keeps the help from appearing at start, which the first test confirms by finding
        /// `AtStart.Seen` empty.
        /// </summary>
        static MainWindow OpenWithoutHelp()
        {
            return MainWindow.Open(s => s.ShowHelpDialog = false, null);
        }

        /// <summary>
        /// Wraps each path in double quotes and joins them with spaces. This is the single string
        /// `ChooseFiles` is given for the file dialog.
        /// </summary>
        static string Quoted(params string[] paths)
        {
            return string.Join(" ", paths.Select(p => "\"" + p + "\""));
        }

        /// <summary>
        /// A window holding the given files, added through the file dialog.
        /// </summary>
        static MainWindow WithFiles(params string[] paths)
        {
            // Files are added the way a user would, by answering the dialog that
            // `buttonFileSelect` opens.
            MainWindow window = OpenWithoutHelp();
            window.Click("buttonFileSelect", d => MainWindow.ChooseFiles(d, Quoted(paths)));
            return window;
        }

        [Fact]
        public void WindowOpensWithItsCaptionsAndTheHelpAtStart()
        {
            // Opened with default settings, so the help dialog is shown once at start and recorded
            // in `AtStart`.
            using (MainWindow window = MainWindow.Open())
            {
                Assert.Equal("PDF Compressor Desktop (Demo Mode)", window.Form.Text);
                Assert.Contains("Add image and PDF files", window.AtStart.Seen.Single());
                Assert.Equal("Start", window.Text("buttonStart"));
                Assert.Equal("Target file:", window.Text("labelTargetLabel"));
                Assert.Equal(new[] { "No.", "Name", "Size", "Pages", "State", "Folder" }, window.List.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal("Add the files to merge.", window.StatusText);
                Assert.Equal("Close PDF Compressor Desktop.", ((ToolTip)window.Field("_toolTipButtonExit")).GetToolTip(window.Get<Button>("buttonExit")));

                // Hovering over a button replaces the status text with its hint, and leaving
                // restores the default text.
                MainWindow.Raise(window.Get<Button>("buttonMoveUp"), "OnMouseEnter", EventArgs.Empty);
                Assert.Equal("Move the selected file up (Alt+Up).", window.StatusText);
                MainWindow.Raise(window.Get<Button>("buttonMoveUp"), "OnMouseLeave", EventArgs.Empty);
                Assert.Equal("Add the files to merge.", window.StatusText);
                // With no files in the list there is nothing to convert, so Start stays disabled.
                Assert.False(window.Get<Button>("buttonStart").Enabled);
            }
            using (MainWindow window = OpenWithoutHelp())
            {
                Assert.Empty(window.AtStart.Seen);
            }
        }

        [Fact]
        public void FilesAndAFolderAreAddedWithTheirDetailsAndAProposedOutputName()
        {
            string dir = TestFiles.NewFolder();
            string a = TestFiles.Write(dir, "a.pdf", 2048);
            string b = TestFiles.Write(dir, "b.jpg", 5120);
            string other = TestFiles.NewFolder();
            TestFiles.Write(other, "c.tif", 1024);
            TestFiles.Write(other, "notes.txt", 1024);
            using (MainWindow window = WithFiles(a, b))
            {
                Assert.Equal(new[] { "1", "2" }, window.Column(0));
                Assert.Equal(new[] { "a.pdf", "b.jpg" }, window.Column(1));
                // Sizes show in whole kilobytes: 2048 bytes gives "2 KB" and 5120 bytes gives "5
                // KB". Their 7168-byte total gives "7 KB".
                Assert.Equal(new[] { "2 KB", "5 KB" }, window.Column(2));
                Assert.Equal(new[] { "5", "5" }, window.Column(3));
                Assert.Equal(new[] { dir, dir }, window.Column(5));
                Assert.Equal("2", window.Text("labelCountInput"));
                Assert.Equal("7 KB", window.Text("labelSizeInput"));
                // The proposed target sits in the first file's folder and is named from it, so
                // a.pdf gives a.o.pdf.
                Assert.Equal(dir + "\\a.o.pdf", window.Text("textBoxTargetFile"));
                Assert.True(window.Get<Button>("buttonStart").Enabled);

                ((DataBase)window.Field("_dataBase")).DefaultInputFolder = other;
                window.Click("buttonFolderSelect", MainWindow.ChooseFolder);
                // notes.txt is left out. Only c.tif is added from that folder.
                Assert.Equal(new[] { "a.pdf", "b.jpg", "c.tif" }, window.Column(1));
                Assert.Equal("3", window.Text("labelCountInput"));
                Assert.Equal("The files were added.", window.StatusText);
                // The first tile is expected to show the folder just added.
                Assert.Equal(other, window.Get<ExplorerControl.ExplorerControl>("explorerControl1").ControlText);
            }
        }

        [Fact]
        public void TilesShowTheRecentFoldersAndAddOneWhenClicked()
        {
            // Six fresh folders fill the six predefined slots. Only the third holds a file, so
            // clicking its tile adds exactly that file.
            string[] folders = Enumerable.Range(1, 6).Select(i => TestFiles.NewFolder()).ToArray();
            TestFiles.Write(folders[2], "third.pdf", 10);
            using (MainWindow window = MainWindow.Open(s =>
            {
                s.ShowHelpDialog = false;
                s.PredefindedInputFolder1 = folders[0];
                s.PredefindedInputFolder2 = folders[1];
                s.PredefindedInputFolder3 = folders[2];
                s.PredefindedInputFolder4 = folders[3];
                s.PredefindedInputFolder5 = folders[4];
                s.PredefindedInputFolder6 = folders[5];
            }, null))
            {
                Func<int, string> tile = i => window.Get<ExplorerControl.ExplorerControl>("explorerControl" + i).ControlText;
                Assert.Equal(folders, Enumerable.Range(1, 6).Select(tile));

                window.Click("buttonPredefinedFolderSelect");
                Assert.True(window.Get<Panel>("panelFileFolderSelect").Visible);
                // Clicking a tile closes the selection panel and adds the files of that tile's
                // folder.
                MainWindow.Raise(window.Get<ExplorerControl.ExplorerControl>("explorerControl3"), "OnClick", EventArgs.Empty);
                Assert.False(window.Get<Panel>("panelFileFolderSelect").Visible);
                Assert.Equal(new[] { "third.pdf" }, window.Column(1));
            }
        }

        [Fact]
        public void DroppedFilesAreAddedAndRowsAreDraggedAndSorted()
        {
            string dir = TestFiles.NewFolder();
            string big = TestFiles.Write(dir, "big.pdf", 9000);
            string other = TestFiles.NewFolder();
            TestFiles.Write(other, "small.jpg", 100);
            TestFiles.Write(other, "mid.bmp", 3000);
            using (MainWindow window = OpenWithoutHelp())
            {
                var list = window.List;
                // The drop holds one file and one folder. The list shows the file first, followed
                // by the folder's files sorted by name.
                MainWindow.Raise(list, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { big, other }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(new[] { "big.pdf", "mid.bmp", "small.jpg" }, window.Column(1));
                Assert.Equal("3", window.Text("labelCountInput"));

                list.Items[0].Selected = true;
                Rectangle last = list.Items[2].Bounds;
                // The drop point is inside the lower edge of the last row. The selected first row
                // is moved there and ends up last.
                Point drop = list.PointToScreen(new Point(last.X + 5, last.Bottom - 2));
                MainWindow.Raise(list, "OnDragDrop", new DragEventArgs(new DataObject(list), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(new[] { "mid.bmp", "small.jpg", "big.pdf" }, window.Column(1));
                // -1 means no insertion line is showing once the drop is finished.
                Assert.Equal(-1, list.LineBefore);

                // Column 2 is Size. The first click sorts ascending (100, 3000, 9000 bytes), and
                // the second click reverses the order.
                MainWindow.Raise(list, "OnColumnClick", new ColumnClickEventArgs(2));
                Assert.Equal(new[] { "small.jpg", "mid.bmp", "big.pdf" }, window.Column(1));
                MainWindow.Raise(list, "OnColumnClick", new ColumnClickEventArgs(2));
                Assert.Equal(new[] { "big.pdf", "mid.bmp", "small.jpg" }, window.Column(1));
                DataBase dataBase = (DataBase)window.Field("_dataBase");
                // Sorting reorders the `DataBase` input as well as the rows.
                Assert.Equal(new[] { "big.pdf", "mid.bmp", "small.jpg" }, dataBase.Input.GetFileNames());

                // With more than 16 rows, every rebuild still shows DataBase's order.
                string many = TestFiles.NewFolder();
                // The names run from 10.pdf to 29.pdf, all two digits, so name order matches
                // number order. Together with the three earlier rows this makes 23 rows.
                for (int i = 10; i < 30; i++)
                {
                    TestFiles.Write(many, i + ".pdf", 10);
                }
                MainWindow.Raise(list, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { many }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                // Each row's `Tag` must be the matching `DataBase` file at the same position.
                Assert.Equal<object>(dataBase.Input.GetFiles(), list.Items.Cast<ListViewItem>().Select(i => i.Tag));
                list.Items[0].Selected = true;
                window.Click("buttonMoveDown");
                Assert.Equal<object>(dataBase.Input.GetFiles(), list.Items.Cast<ListViewItem>().Select(i => i.Tag));
            }
        }

        [Fact]
        public void RowsAreMovedDeletedAndCheckedByButtonsKeysAndDoubleClicks()
        {
            string dir = TestFiles.NewFolder();
            using (MainWindow window = WithFiles(new[] { "1.pdf", "2.pdf", "3.pdf", "4.pdf" }.Select(n => TestFiles.Write(dir, n, 10)).ToArray()))
            {
                var list = window.List;
                list.Items[1].Selected = true;
                // 2.pdf moves from index 1 to index 0. Reaching the first position gives the "top"
                // message.
                window.Click("buttonMoveUp");
                Assert.Equal(new[] { "2.pdf", "1.pdf", "3.pdf", "4.pdf" }, window.Column(1));
                Assert.Equal("The file was moved to the top.", window.StatusText);
                // Two Alt+Down presses move 2.pdf from index 0 to index 2.
                MainWindow.Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.Down));
                MainWindow.Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.Down));
                Assert.Equal(new[] { "1.pdf", "3.pdf", "2.pdf", "4.pdf" }, window.Column(1));
                Assert.Equal("The file was moved down.", window.StatusText);
                // One more step puts it at index 3, the last position, hence the "end" message.
                window.Click("buttonMoveDown");
                Assert.Equal("The file was moved to the end.", window.StatusText);

                // Delete removes the selected 2.pdf. The button that follows is expected to remove
                // 4.pdf.
                MainWindow.Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "1.pdf", "3.pdf", "4.pdf" }, window.Column(1));
                Assert.Equal("The files were removed from the list.", window.StatusText);
                window.Click("buttonDelete");
                Assert.Equal(new[] { "1.pdf", "3.pdf" }, window.Column(1));

                MainWindow.Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A));
                Assert.Equal(2, list.SelectedItems.Count);
                // Unchecking every row leaves no active files. The count drops to 0 and Start
                // becomes disabled.
                window.Click("buttonAllFilesUnChecked");
                Assert.True(list.Items.Cast<ListViewItem>().All(i => !i.Checked));
                Assert.Equal("0", window.Text("labelCountInput"));
                Assert.False(window.Get<Button>("buttonStart").Enabled);

                Rectangle row = list.Items[1].Bounds;
                // A double click at that point toggles the row's check box, so only 3.pdf is
                // active again.
                MainWindow.Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, row.X + 30, row.Y + 3, 0));
                Assert.True(list.Items[1].Checked);
                Assert.Equal(new[] { dir + "\\3.pdf" }, ((DataBase)window.Field("_dataBase")).Input.GetActiveFileNames());
                window.Click("buttonAllFilesChecked");
                Assert.Equal("2", window.Text("labelCountInput"));
                Assert.True(window.Get<Button>("buttonStart").Enabled);
            }
        }

        [Fact]
        public void ABadTargetNameIsShownInRedWithItsCauseAndBlocksStart()
        {
            string dir = TestFiles.NewFolder();
            using (MainWindow window = WithFiles(TestFiles.Write(dir, "a.pdf", 10)))
            {
                TextBox target = window.Get<TextBox>("textBoxTargetFile");
                target.Focus();
                // `*` is not allowed in a file name, so this target is refused.
                target.Text = Path.Combine(dir, "out*.pdf");
                // Messages are pumped before the checks, which expect the validation to have run
                // by then.
                MainWindow.Pump(100);
                // A refused name is drawn in dark red, and the error popup opens with the cause.
                Assert.Equal(Color.FromArgb(128, 0, 0), target.ForeColor);
                Assert.False(window.Get<Button>("buttonStart").Enabled);
                Form popup = (Form)window.Field("errorTextWindow");
                Assert.True(popup.Visible);
                Assert.StartsWith("The name holds a character that is not allowed", ModalAnswer.Find<Label>(popup, "labelText").Text);

                // A target equal to the only input file is refused as well, with another message.
                target.Text = dir + "\\a.pdf";
                Assert.StartsWith("The target file is checked", ModalAnswer.Find<Label>(popup, "labelText").Text);
                Assert.False(window.Get<Button>("buttonStart").Enabled);

                string chosen = Path.Combine(dir, "chosen.pdf");
                // A name picked through Browse clears the error: the colour turns black, the popup
                // closes and Start is enabled again.
                window.Click("buttonBrowse", d => MainWindow.ChooseFiles(d, Quoted(chosen)));
                Assert.Equal(chosen, target.Text);
                Assert.Equal(Color.FromArgb(0, 0, 0), target.ForeColor);
                Assert.False(popup.Visible);
                Assert.True(window.Get<Button>("buttonStart").Enabled);
            }
        }

        [Fact]
        public void StartConvertsWithProgressAndShowsTheResult()
        {
            string dir = TestFiles.NewFolder();
            // 42 names, f10 to f51, alternating .pdf for even numbers and .jpg for odd ones. At
            // 30000 bytes each the run lasts long enough for the list to scroll.
            string[] names = Enumerable.Range(10, 42).Select(i => "f" + i + (i % 2 == 0 ? ".pdf" : ".jpg")).ToArray();
            using (MainWindow window = WithFiles(names.Select(n => TestFiles.Write(dir, n, 30000)).ToArray()))
            {
                var list = window.List;
                window.Click("buttonStart");
                Assert.False(window.Get<Button>("buttonStart").Enabled);
                Assert.True(window.Get<Button>("buttonCancelConversion").Enabled);
                // After every step, the bar of each row lies over the row's State cell, and
                // shows while that cell is in view, though the list scrolls to the current row.
                Control[] bars = list.Items.Cast<ListViewItem>().Select(i => list.GetEmbeddedControl(4, i.Index)).ToArray();
                var misplaced = new System.Collections.Generic.List<int>();
                bool scrolled = false;
                ((System.ComponentModel.BackgroundWorker)window.Field("m_oWorker")).ProgressChanged += (s, e) =>
                {
                    foreach (ListViewItem item in list.Items)
                    {
                        Rectangle cell = item.SubItems[4].Bounds;
                        // A cell counts as in view only if its top-left corner is inside the
                        // client area and it is not above the top visible row.
                        bool inView = list.ClientRectangle.Contains(cell.Location) && cell.Top >= list.TopItem.Bounds.Top;
                        // Inside the view, a bar must fill its cell less one pixel on each side.
                        // Outside the view, it must be hidden.
                        if (bars[item.Index].Visible != inView || inView && bars[item.Index].Bounds != new Rectangle(cell.X + 1, cell.Y + 1, cell.Width - 2, cell.Height - 2))
                            misplaced.Add(item.Index);
                    }
                    // The first row's bar becoming hidden proves the list scrolled along with the
                    // run.
                    scrolled |= !bars[0].Visible;
                };
                Assert.True(MainWindow.WaitFor(() => window.Get<Label>("labelResultTypeOK").Visible));
                Assert.Empty(misplaced);
                Assert.True(scrolled);

                Assert.Equal("The PDF file was written.", window.StatusText);
                int grade = ((DataBase)window.Field("_dataBase")).Output.CompressionGrade;
                // The percentage label and the pie chart both show the output's compression grade.
                Assert.Equal(grade + "%", window.Text("labelCompressionResult"));
                string outputSize = window.Text("labelSizeOutput");
                Assert.NotEqual("--", outputSize);
                Assert.Equal(grade, window.Get<Control>("pieChart1").GetType().GetProperty("Percent").GetValue(window.Get<Control>("pieChart1")));
                Assert.Equal(100, window.Get<XPProgress.XPProgressBar>("xpProgressBar1").Value);
                Assert.Equal("42 of 42", window.Text("labelProgressText"));
                Assert.Equal("Working", window.Text("labelCurrentTask"));
                // Once the run ends, the progress bars are removed from the list.
                Assert.Empty(window.List.Controls.OfType<XPProgress.XPProgressBar>());
                Assert.True(window.Get<Button>("buttonOpenPDF").Enabled);
                // The simulating engine records the input paths in list order in target name plus
                // ".txt".
                Assert.Equal(names.Select(n => dir + "\\" + n), File.ReadAllLines(dir + "\\f10.o.pdf.txt"));

                // Sorting after the run keeps the output size.
                MainWindow.Raise(list, "OnColumnClick", new ColumnClickEventArgs(2));
                Assert.Equal(outputSize, window.Text("labelSizeOutput"));
            }
        }

        [Fact]
        public void CancelStopsTheRunAndAnEngineErrorOpensTheErrorHelp()
        {
            string dir = TestFiles.NewFolder();
            using (MainWindow window = WithFiles(TestFiles.Write(dir, "a.pdf", 1000)))
            {
                // The engine waits at the pipe, so the run is still going when Cancel is clicked.
                // Disposing the blocker afterwards lets the engine finish its write.
                using (new Blocker(dir + "\\a.o.pdf.txt"))
                {
                    window.Click("buttonStart");
                    window.Click("buttonCancelConversion");
                }
                Assert.True(MainWindow.WaitFor(() => window.Get<Label>("labelResultTypeCld").Visible));
                Assert.Equal("--", window.Text("labelCompressionResult"));
                Assert.True(window.Get<Button>("buttonStart").Enabled);
                Assert.False(window.Get<Button>("buttonSendEmail").Enabled);

                File.Delete(dir + "\\a.o.pdf.txt");
                // A folder now sits where the engine writes its file, so the next run fails with
                // the fatal error.
                Directory.CreateDirectory(dir + "\\a.o.pdf.txt");
                // The dialogs shown while the action runs are recorded, which captures the error
                // help.
                ModalAnswer error = ModalAnswer.Run(() =>
                {
                    window.Get<Button>("buttonStart").PerformClick();
                    MainWindow.WaitFor(() => window.Get<Label>("labelResultTypeErr").Visible);
                });
                Assert.Contains("The engine stopped with a fatal error. (-500)", error.Seen.Single());
                Assert.Contains("Try again; if it fails again", error.Seen.Single());
                Assert.Equal("The engine stopped with a fatal error.", window.StatusText);
            }
        }

        [Fact]
        public void SendMailsTheResultOrShowsWhyItCouldNot()
        {
            string dir = TestFiles.NewFolder();
            string outbox = Path.Combine(dir, "outbox");
            // This variable stays set after the test ends.
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
            using (MainWindow window = WithFiles(TestFiles.Write(dir, "a.pdf", 1000)))
            {
                window.Click("buttonStart");
                Assert.True(MainWindow.WaitFor(() => window.Get<Label>("labelResultTypeOK").Visible));

                // The simulating engine writes no PDF, so there is nothing to attach.
                ModalAnswer failed = window.Click("buttonSendEmail");
                Assert.Contains("The e-mail could not be sent. (11)", failed.Seen.Single());
                Assert.False(Directory.Exists(outbox));

                File.WriteAllText(dir + "\\a.o.pdf", "%PDF-1.4 result");
                // Once a.o.pdf exists, the send succeeds without a dialog and leaves exactly one
                // message file in the outbox.
                Assert.Empty(window.Click("buttonSendEmail").Seen);
                string mail = File.ReadAllText(Directory.GetFiles(outbox).Single());
                Assert.Contains("Please find the PDF file attached.", mail);
                Assert.Contains("filename=\"a.o.pdf\"", mail);
                // The attachment is expected in Base64 form inside that message.
                Assert.Contains(Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 result")), mail);
            }
        }

        [Fact]
        public void OptionsAreHandedToTheEngineAndKept()
        {
            using (MainWindow window = OpenWithoutHelp())
            {
                // The engine is static, so the values set here carry over to later tests. The
                // initial quality of 10 assumes no earlier test changed it.
                IPdfDtEngine engine = PdfDtFactory.Engine;
                Assert.Equal(10, engine.Quality);
                ModalAnswer options = window.Click("buttonOptions", d =>
                {
                    Assert.Equal(10, ModalAnswer.Find<TrackBar>(d, "trackBarQuality").Value);
                    Assert.Equal("German", ModalAnswer.Find<ComboBox>(d, "comboBoxOCR").Text);
                    ModalAnswer.Find<TrackBar>(d, "trackBarQuality").Value = 15;
                    foreach (RadioButton radio in AllControls(d).OfType<RadioButton>())
                        radio.Checked = radio.Text == "Photo" || radio.Text == "PDF";
                    // Index 3 in the OCR list corresponds to `English` on the engine and is stored
                    // as 3 in the settings.
                    ModalAnswer.Find<ComboBox>(d, "comboBoxOCR").SelectedIndex = 3;
                    AllControls(d).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                Assert.Contains("Options", options.Seen.Single());
                Assert.Contains("For photos and coloured pages.", options.Seen.Single());
                Assert.Equal(15, engine.Quality);
                Assert.Equal(EngineEnums.Profiles.Photo, engine.Profile);
                Assert.Equal(EngineEnums.Compats.PDF, engine.Compatibility);
                Assert.Equal(EngineEnums.OCRLanguages.English, engine.OCR);
                // The Photo profile is saved as 1.
                Assert.Equal(1, SolbeRia.PdfDt.Properties.Settings.Default.OptProfile);
                Assert.Equal(3, SolbeRia.PdfDt.Properties.Settings.Default.OptOCR);

                // Cancel leaves the engine unchanged at quality 15.
                window.Click("buttonOptions", d => AllControls(d).OfType<Button>().Single(b => b.Text == "Cancel").PerformClick());
                Assert.Equal(15, engine.Quality);
            }
        }

        [Fact]
        public void LicenceKeyIsHandedToTheEngineAndRefused()
        {
            using (MainWindow window = OpenWithoutHelp())
            {
                bool stayedOpen = false;
                // A refused key keeps the dialog open after OK, and the title still says Demo
                // Mode.
                ModalAnswer licence = window.Click("buttonLicenseKey", d =>
                {
                    ModalAnswer.Find<TextBox>(d, "textBoxKey1").Text = "123456";
                    ModalAnswer.Find<TextBox>(d, "textBoxKey2").Text = "654321";
                    AllControls(d).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    stayedOpen = d.Visible && d.DialogResult != DialogResult.OK;
                });
                Assert.Contains("Enter the two numbers of your licence key:", licence.Seen.Single());
                Assert.True(stayedOpen);
                Assert.Equal("PDF Compressor Desktop (Demo Mode)", window.Form.Text);
                Assert.True(window.Get<Button>("buttonLicenseKey").Enabled);
            }
        }

        [Fact]
        public void HelpDialogKeepsItsShowAtStartChoice()
        {
            using (MainWindow window = OpenWithoutHelp())
            {
                Assert.False((bool)window.Field("_showHelp"));
                // Checking the box in the help dialog turns on showing the help at start.
                window.Click("buttonHelpDialog", d => ModalAnswer.Find<CheckBox>(d, "checkBoxShowAtStart").Checked = true);
                Assert.True((bool)window.Field("_showHelp"));
            }
        }

        [Fact]
        public void ClosingDuringARunAsksAndThenCancels()
        {
            string dir = TestFiles.NewFolder();
            // No `using` here, because the test itself checks that the close disposes the form.
            MainWindow window = WithFiles(TestFiles.Write(dir, "a.pdf", 1000));
            Blocker blocker = new Blocker(dir + "\\a.o.pdf.txt");
            window.Click("buttonStart");
            // Closing while a run is stalled at the pipe asks for confirmation, and the test
            // answers Yes, with "&" stripped from the button text.
            ModalAnswer asked = ModalAnswer.Run(() => window.Form.Close(),
                d => AllControls(d).OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            // The form stays open while the engine is still held at the pipe. It closes once the
            // blocker releases the run and the run ends.
            Assert.False(window.Form.IsDisposed);
            blocker.Dispose();
            MainWindow.WaitFor(() => window.Form.IsDisposed);
            Assert.Contains("A conversion is running. Do you want to cancel it and close?", asked.Seen.First());
            Assert.True(window.Form.IsDisposed);
        }

        [Fact]
        public void CommandLineConvertsAtOnceInTheCompactLayout()
        {
            string dir = TestFiles.NewFolder();
            string a = TestFiles.Write(dir, "a.pdf", 1000);
            string b = TestFiles.Write(dir, "b.jpg", 1000);
            // Each "-f" adds a file, and the conversion starts without any click. The help is not
            // shown, and the compact layout hides the top panel and Start and uses a fixed dialog
            // border.
            using (MainWindow window = MainWindow.Open("-psecret", "-f" + a, "-f" + b))
            {
                Assert.False(window.Error);
                Assert.Empty(window.AtStart.Seen);
                Assert.True(MainWindow.WaitFor(() => window.Get<Label>("labelResultTypeOK").Visible));
                Assert.False(window.Get<Panel>("panelMainTop").Visible);
                Assert.False(window.Get<Button>("buttonStart").Visible);
                Assert.Equal(FormBorderStyle.FixedDialog, window.Form.FormBorderStyle);
                Assert.Equal("2", window.Text("labelCountInput"));
                Assert.Equal(new[] { a, b }, File.ReadAllLines(dir + "\\a.o.pdf.txt"));
            }
        }

        [Fact]
        public void CommandLineMailModeConvertsShowsTheMailErrorAndCloses()
        {
            string dir = TestFiles.NewFolder();
            string a = TestFiles.Write(dir, "a.pdf", 1000);
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", Path.Combine(dir, "outbox"));
            MainWindow window = null;
            // The window is opened inside `Run` so the mail error shown during the unattended run
            // is recorded. The window then closes itself.
            ModalAnswer run = ModalAnswer.Run(() =>
            {
                window = MainWindow.Open("-psecret", "-f" + a, "-mY");
                MainWindow.WaitFor(() => window.Form.IsDisposed);
            });
            Assert.True(window.Form.IsDisposed);
            Assert.Equal(new[] { a }, File.ReadAllLines(dir + "\\a.o.pdf.txt"));
            // The simulating engine writes no PDF: the mail can't take it along and says so.
            Assert.Contains("The e-mail could not be sent. (11)", run.Seen.Single());
        }

        /// <summary>
        /// Holds the simulating engine at the file it writes first: a pipe that nobody reads
        /// until the blocker is disposed.
        /// </summary>
        class Blocker : IDisposable
        {
            /// <summary>
            /// The slash-separated form of the path under which the pipe is created, then opened
            /// and deleted.
            /// </summary>
            string _pipe;

            public Blocker(string pipe)
            {
                _pipe = pipe.Replace("\\", "/");
                // Waits for `mkfifo` to exit, so the pipe exists before the run begins.
                System.Diagnostics.Process.Start("mkfifo", "\"" + _pipe + "\"").WaitForExit();
            }

            public void Dispose()
            {
                // Opening the read end waits until the writer has the pipe open. `CopyTo` then
                // reads until the writer closes it, which lets the engine carry on.
                using (FileStream reader = new FileStream(_pipe, FileMode.Open, FileAccess.Read))
                {
                    reader.CopyTo(Stream.Null);
                }
                // Removes the pipe so the path is free again. The cancel test relies on this
                // before deleting the path itself.
                File.Delete(_pipe);
            }
        }

        /// <summary>
        /// Yields every control below `root` depth first, each parent before its children, so
        /// dialog buttons nested in panels are found too.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> AllControls(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c))
                    yield return child;
            }
        }
    }
}
