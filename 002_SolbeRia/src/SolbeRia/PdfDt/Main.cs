/*
 * Implements the main window of the merge-and-compress tool. It keeps a DataBase of input files,
 * mirrors it into a checkable, reorderable list view and a row of favourite-folder tiles, and runs
 * conversions on a BackgroundWorker. Every user action ends in GUI2StateEvent, which copies check
 * marks into DataBase, refreshes the count and size labels and sends a command to
 * MainStateMachine; the state machine's transition handlers then enable or disable the buttons.
 * During a run the engine calls three progress callbacks on the worker thread. Those callbacks
 * update the shared Output model and post UserData objects whose DrawGUI runs on the UI thread.
 * Settings are loaded by RestoreLayout during construction and written back by SaveLayout, and a
 * command-line path starts a run at once in a compact layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace SolbeRia.PdfDt
{
    /// <summary>
    /// Owns all window state. DataBase holds the file list and results, while the list view only
    /// displays it and is rebuilt from DataBase after every change.
    /// </summary>
    public class Main : Form
    {
        /// <summary>
        /// Number of favourite-folder tiles. It is also the number of folder names requested from
        /// DataBase and the number of settings slots SaveLayout fills.
        /// </summary>
        private const int _cntExplorerControls = 6;

        private IContainer components;
        private Panel panelMainTop;
        private Panel panelMainBottom;
        private SolbeRia.PdfDt.Controls.OfficeStatusStrip officeStatusStrip1;
        private Panel panelMainBottom_Fill;
        private Panel panelMainBottom_Fill_Bottom;
        private Button buttonExit;
        private Button buttonSpace;
        private Button buttonOptions;
        private Button buttonSendEmail;
        private Button buttonOpenPDF;
        private Button buttonStart;
        private Panel panelResult;
        private Panel panelProgress;
        private Panel panelMainFill;
        private Panel panelFill_Fill_1;
        private ListViewCustomReorder.ListViewDragDrop listViewFileNames;
        private Panel panelFileFolderSelect;
        private Button buttonBackFromExplorerMode;
        private ExplorerControl.ExplorerControl explorerControl4;
        private ExplorerControl.ExplorerControl explorerControl5;
        private ExplorerControl.ExplorerControl explorerControl6;
        private ExplorerControl.ExplorerControl explorerControl3;
        private ExplorerControl.ExplorerControl explorerControl2;
        private ExplorerControl.ExplorerControl explorerControl1;
        private Panel panelMainButtons;
        private Button buttonLicenseKey;
        private Button buttonHelp;
        private Button buttonInfo;
        private Button buttonDelete;
        private Button buttonMoveDown;
        private Button buttonMoveUp;
        private Button buttonPredefinedFolderSelect;
        private Button buttonFolderSelect;
        private Button buttonFileSelect;
        private Panel panelReport;
        private Label labelSizeInput;
        private Label labelInputFilesSize;
        private Label label1;
        private Button buttonCancelConversion;
        private Button buttonAllFilesUnChecked;
        private Button buttonAllFilesChecked;
        private Button buttonLogFile;
        private Panel panelFill_Bottom;
        private Button buttonBrowse;
        private Label labelTargetLabel;
        private Panel panelSeparator;
        private TextBox textBoxTargetFile;
        private DimmedTime.DimTime dimTimeDuration;
        private Panel panelInput;
        private Label labelCompressionResult;
        private Label labelSizeOutput;
        private Label labelOutputFileSize;
        private Label labelVertSeparator1;
        private Label labelVertSeparator3;
        private Label labelVertSeparator2;
        private Label labelInputFilesCount;
        private Label labelCountInput;
        private Label labelVertSeparator5;
        private Label labelVertSeparator4;
        private Label labelVertSeparator6;
        private PieChart.PieChart pieChart1;
        private Label labelResultType;
        private Label labelResultTypeOK;
        private Label labelResultTypeErr;
        private Label labelResultTypeCld;
        private Label labelCompressionGrade;
        private Label labelProgressText;
        private XPProgress.XPProgressBar xpProgressBar1;
        private Label labelProgressFileName;
        private Label labelCurrentTask;
        private Button buttonHelpDialog;
        private Label label3;
        private Label label2;

        /// <summary>
        /// Created once in InitializeAsyncComponent and reused for every run. A second
        /// RunWorkerAsync while busy is kept out because the Processing state disables the Start
        /// button.
        /// </summary>
        private BackgroundWorker m_oWorker;
        /// <summary>
        /// A new stopwatch is started for each run in buttonStart_Click and stopped in whichever
        /// completion branch runs.
        /// </summary>
        private Stopwatch _stopWatch;
        /// <summary>
        /// Written through the out parameter of StartConversion on the worker thread. It is copied
        /// into Output.CompressionGrade only when the conversion succeeded.
        /// </summary>
        private int _result;
        /// <summary>
        /// Cleared in buttonStart_Click and DoWork and set by DoWork when StartConversion returns
        /// false. RunWorkerCompleted reads it to choose the error branch.
        /// </summary>
        private bool _errorOccured;
        /// <summary>
        /// Set true by State_ProcessingOK and false by State_ProcessingFailed. Later state handlers
        /// use it to decide whether Open and Send are enabled.
        /// </summary>
        private bool _outputGenerated;
        /// <summary>
        /// Tag of the first checked row as seen by the previous GUI2StateEvent call. Null means
        /// nothing was checked then, which is how GUI2StateEvent detects the step from an empty
        /// selection to a non-empty one.
        /// </summary>
        private object _firstSelected;
        private DataBase _dataBase;
        private ListViewColumnSorter _lvwColumnSorter;
        /// <summary>
        /// Persisted preference for showing the help dialog at start. It is loaded by
        /// RestoreLayout, changed by the dialog's own checkbox and saved by SaveLayout.
        /// </summary>
        private bool _showHelp;
        /// <summary>
        /// Decides in Main_Shown_1 whether the help dialog opens. It is copied from _showHelp after
        /// settings load, and forced false on the command-line path.
        /// </summary>
        private bool _showHelpDynamic;
        /// <summary>
        /// True when the command line passes m=Y or m=y. The result is then a temporary file that
        /// RunWorkerOK mails and deletes before closing the window.
        /// </summary>
        private bool _bSendEmail;
        /// <summary>
        /// Set by ShowContextMenuFormLayout. It keeps target-file editing and Options hidden
        /// through State_SpecialModeAdjustments and stops SaveLayout from persisting window and
        /// folder settings.
        /// </summary>
        private bool _inContextMenuMode;
        /// <summary>
        /// Re-entrancy guard for listViewFileNames_ItemChecked_Intern. While it is set, any check
        /// change is reverted to the state DataBase holds.
        /// </summary>
        private bool _isInProgrammaticalChange;
        /// <summary>
        /// Set when the user confirms closing during a run. RunWorkerCancelled then closes the
        /// window once the worker has stopped.
        /// </summary>
        private bool _closeIsPending;
        private ToolTip _reusableToolTip;
        /// <summary>
        /// Kept separately so ShowContextMenuFormLayout can replace the exit button's tooltip text.
        /// </summary>
        private ToolTip _toolTipButtonExit;
        private LocalizationManager _localizationManager;
        private bool drag;

        /// <summary>
        /// Starts in Void. InitStateMachine registers the transitions and fires Init to reach
        /// SelectedEmpty.
        /// </summary>
        private MainStateMachine _stateMachine = new MainStateMachine(GUIState.Void);
        /// <summary>
        /// Width and alignment per header column, filled by DefineListView. Columns missing from
        /// this map are not added to the list view.
        /// </summary>
        private Dictionary<FileBase.HeaderColumn, ColDescription> _dictColDesc = new Dictionary<FileBase.HeaderColumn, ColDescription>();
        private string _language = "";
        private GUIErrorLog _guiErrorLog = new GUIErrorLog();
        /// <summary>
        /// Used by RestoreLayout when a saved width is below 900 or a saved height is below 560.
        /// ShowContextMenuFormLayout also derives its fixed width from it: 950 − 133 = 817.
        /// </summary>
        private Size _minimalWindowSize = new Size(950, 563);
        /// <summary>
        /// Holds the ShowInfo setting, restored by RestoreLayout and saved by SaveLayout.
        /// </summary>
        private CheckBox checkBoxInfo = new CheckBox();
        /// <summary>
        /// Tiles in fixed order 1 to 6. Tile i shows the i-th folder name returned by DataBase.
        /// </summary>
        private List<ExplorerControl.ExplorerControl> _explorerControls = new List<ExplorerControl.ExplorerControl>();
        private CountingTimer _countingTimer = new CountingTimer();
        /// <summary>
        /// Pop-up that shows the target-path error above the text box. It is hidden whenever the
        /// form moves or resizes, or when the text box loses focus.
        /// </summary>
        private Dialogs.ErrorText errorTextWindow = new Dialogs.ErrorText();
        /// <summary>
        /// Starts as Minimized, so the first Resize of a normal window sees a change and sets the
        /// status strip grip.
        /// </summary>
        private FormWindowState LastWindowState = FormWindowState.Minimized;
        /// <summary>
        /// Starts true, so SaveLayout does nothing until RestoreLayout's finally block has cleared
        /// it. This stops partly initialised defaults from being written to the settings.
        /// </summary>
        private bool _restoringLayout = true;
        /// <summary>
        /// Cursor offset recorded by Title_MouseDown and used by Title_MouseMove while drag is
        /// true.
        /// </summary>
        private Point startPoint = new Point(0, 0);

        /// <summary>
        /// log4net logger named after the declaring type, Main.
        /// </summary>
        internal static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Chooses the result-file kind from the command line, builds the window, and on the
        /// command-line path starts a conversion without user input. The out parameter error is set
        /// true only when ProcessCommandLine fails; setup failures inside MainInitialization are
        /// rethrown instead.
        /// </summary>
        public Main(string[] args, out bool error)
        {
            error = false;
            ArgumentsCS.ArgumentList argumentList = null;
            _dataBase = new DataBase();
            // Any argument at all selects the command-line path. The m value only chooses between
            // a temporary and a permanent result file.
            if (args.Length > 0)
            {
                _showHelpDynamic = false;
                argumentList = new ArgumentsCS.ArgumentList(args);
                string sendMail = argumentList.GetValue("m");
                _bSendEmail = false;
                if (sendMail == "Y" || sendMail == "y")
                {
                    _bSendEmail = true;
                    _dataBase.Input.ResultFile = new TemporaryResultFile();
                }
                else
                {
                    _dataBase.Input.ResultFile = new SolidResultFile();
                }
            }
            else
            {
                _dataBase.Input.ResultFile = new SolidResultFile();
            }

            // MainInitialization runs RestoreLayout, which loads _showHelp, so the copy on the
            // next line must come after it.
            MainInitialization();
            _showHelpDynamic = _showHelp;
            buttonLogFile.Visible = false;

            if (args.Length > 0)
            {
                // ProcessCommandLine checks the password, adds the files and sets _showHelpDynamic
                // back to false. That keeps the help dialog from opening on Shown in this mode.
                if (!ProcessCommandLine(argumentList))
                {
                    error = true;
                    return;
                }
                log.Debug("     Adjust main form");
                // Switches to the compact layout, which also hides the list and shows the added
                // files' count and size.
                ShowContextMenuFormLayout();
                log.Info("     Start conversion");
                // With _firstSelected still null and a checked file present, B_AddFile yields
                // ChangeFSL.
                // That moves SelectedEmpty to SelectedNotEmpty, where the Start transition is
                // registered.
                GUI2StateEvent(GUICommand.B_AddFile, 0L);
                // Called directly because ShowContextMenuFormLayout hides the Start button.
                buttonStart_Click(null, null);
            }
        }

        #region Button handlers

        /// <summary>
        /// Adds one or more picked image or PDF files to DataBase and redraws the list. The tile
        /// overlay is closed first so the list is visible.
        /// </summary>
        private void buttonFileSelect_Click(object sender, EventArgs e)
        {
            panelFileFolderSelect.Visible = false;
            string folder = string.Empty;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            // The first filter entry offers all supported extensions together, followed by
            // image-only and PDF-only entries.
            string allFilter = GxText.fileOpenDialog.ToText() + " (*.???)|*.BMP;*.PPM;*.PGM;*.JPG;*.JPEG;*.TIF;*.TIFF;*.PDF";
            string imageFilter = "|" + GxText.fileOpenDialog.ToCauseText() + " (*.tif;*.jpg; etc.)|*.BMP;*.PPM;*.PGM;*.JPG;*.JPEG;*.TIF;*.TIFF";
            string pdfFilter = "|" + GxText.fileOpenDialog.ToEffectText() + " (*.pdf)|*.pdf";
            dialog.Filter = allFilter + imageFilter + pdfFilter;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                folder = Path.GetDirectoryName(dialog.FileName);
                // SafeFileNames holds bare names, so each is joined to the folder of the first
                // selected file. This relies on a multi-select dialog returning files from a
                // single folder.
                foreach (string fileName in dialog.SafeFileNames)
                {
                    string fullPath = folder + "\\" + fileName;
                    _dataBase.Input.AddItem(fullPath);
                }
                // The list is rebuilt from DataBase rather than appended to, so row order and the
                // numbers in the first column always come from DataBase.
                FillListView(_dataBase.Input.GetFiles());
                GUI2StateEvent(GUICommand.B_AddFile, 0L);
            }
            listViewFileNames.Focus();
        }

        /// <summary>
        /// Adds a whole folder, starting the browser at the remembered default folder.
        /// </summary>
        private void buttonFolderSelect_Click(object sender, EventArgs e)
        {
            panelFileFolderSelect.Visible = false;
            string folder = string.Empty;
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = GxText.folderSelectDescription.ToText();
            dialog.SelectedPath = _dataBase.DefaultInputFolder;
            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                folder = dialog.SelectedPath;
                // When DataBase rejects the folder, its error text is shown and the default
                // folder, tiles and list stay unchanged.
                if (!_dataBase.Input.AddItem(folder))
                {
                    _guiErrorLog.ShowErrorText(_dataBase.GetErrorText(true), GUIErrorLog.IconIndex.Icon_Error);
                    return;
                }
                _dataBase.DefaultInputFolder = folder;
                // Tiles are refilled because adding a folder can change the folder names DataBase
                // returns.
                FillExplorerControls();
                FillListView(_dataBase.Input.GetFiles());
                _guiErrorLog.ShowErrorText(GxText.msgFolderSelected, GUIErrorLog.IconIndex.Icon_Message);
                GUI2StateEvent(GUICommand.B_AddFolder, 0L);
            }
            listViewFileNames.Focus();
        }

        /// <summary>
        /// Shows the favourite-folder tiles as an overlay filling the list area. Most other actions
        /// hide the overlay again.
        /// </summary>
        private void buttonPredefinedFolderSelect_Click(object sender, EventArgs e)
        {
            panelFileFolderSelect.Dock = DockStyle.Fill;
            panelFileFolderSelect.Visible = true;
        }

        /// <summary>
        /// Lets the user pick the output PDF, starting at the currently set target's folder and
        /// name.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            string fileName = string.Empty;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = false;
            dialog.Filter = "pdf files (*.pdf)|*.pdf|All files (*.*)|*.*";
            // CheckFileExists is off so that a new, not yet existing output name can be chosen.
            dialog.CheckFileExists = false;
            if (_dataBase.Input.ResultFile.TargetFileName.Length > 0)
            {
                dialog.InitialDirectory = Path.GetDirectoryName(_dataBase.Input.ResultFile.TargetFileName);
                dialog.FileName = Path.GetFileName(_dataBase.Input.ResultFile.TargetFileName);
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fileName = dialog.FileName;
                // A syntax error is only reported; the name is still stored and shown. Assigning
                // the text box raises TextChanged, which sends T_Changed and moves the state
                // machine to WrongInput or back to SelectedNotEmpty.
                if (_dataBase.CheckFileNameSyntax(fileName) != 0)
                {
                    GxText errorText = _dataBase.GetErrorText(true);
                    _guiErrorLog.ShowErrorText(errorText, GUIErrorLog.IconIndex.Icon_Error);
                }
                _dataBase.Input.ResultFile.TargetFileName = fileName;
                textBoxTargetFile.Text = fileName;
            }
        }

        /// <summary>
        /// Moves the selected entry one place up. The first column's text is the numeric entry key
        /// passed to DataBase.MoveUp, which returns the new index; a negative or out-of-range index
        /// means nothing is redrawn.
        /// </summary>
        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            panelFileFolderSelect.Visible = false;
            ListView listView = listViewFileNames;
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem selected = listView.SelectedItems[0];
            int newIndex = _dataBase.MoveUp(Convert.ToInt32(selected.Text));
            if (newIndex >= 0 && newIndex < listView.Items.Count)
            {
                // The column sorter's order is reset so it no longer claims a sort order that the
                // manual move has just broken.
                _lvwColumnSorter.Order = SortOrder.None;
                listView.BeginUpdate();
                FillListView(_dataBase.Input.GetFiles());
                listView.Focus();
                listView.Items[newIndex].Selected = true;
                listView.Items[newIndex].Focused = true;
                listView.Select();
                listView.EnsureVisible(newIndex);
                listView.EndUpdate();
                // Index 0 means the entry reached the top, so the top message is shown instead of
                // the moved-up message.
                if (newIndex > 0)
                {
                    _guiErrorLog.ShowErrorText(GxText.msgEntryMovedUp, GUIErrorLog.IconIndex.Icon_Message);
                }
                else
                {
                    _guiErrorLog.ShowErrorText(GxText.msgEntryMovedTop, GUIErrorLog.IconIndex.Icon_Message);
                }
            }
            // B_MoveUp maps to no state command, but the call still refreshes the counts and
            // _firstSelected.
            GUI2StateEvent(GUICommand.B_MoveUp, 0L);
        }

        /// <summary>
        /// Mirror of buttonMoveUp_Click, using DataBase.MoveDown.
        /// </summary>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            panelFileFolderSelect.Visible = false;
            ListView listView = listViewFileNames;
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem selected = listView.SelectedItems[0];
            int newIndex = _dataBase.MoveDown(Convert.ToInt32(selected.Text));
            if (newIndex >= 0 && newIndex < listView.Items.Count)
            {
                _lvwColumnSorter.Order = SortOrder.None;
                listView.BeginUpdate();
                FillListView(_dataBase.Input.GetFiles());
                listView.Focus();
                listView.Items[newIndex].Selected = true;
                listView.Items[newIndex].Focused = true;
                listView.Select();
                listView.EnsureVisible(newIndex);
                listView.EndUpdate();
                // The last index means the entry reached the bottom. For example, with 5 files a
                // new index of 4 shows the bottom message.
                if (newIndex < _dataBase.Input.GetFiles().Count - 1)
                {
                    _guiErrorLog.ShowErrorText(GxText.msgEntryMovedDown, GUIErrorLog.IconIndex.Icon_Message);
                }
                else
                {
                    _guiErrorLog.ShowErrorText(GxText.msgEntryMovedBottom, GUIErrorLog.IconIndex.Icon_Message);
                }
            }
            GUI2StateEvent(GUICommand.B_MoveDn, 0L);
        }

        /// <summary>
        /// Deletes every selected entry by its numeric key. The index returned by the last
        /// DeleteEntry call is reselected after the list is rebuilt.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            panelFileFolderSelect.Visible = false;
            ListView listView = listViewFileNames;
            int nextIndex = -1;
            foreach (ListViewItem item in listView.SelectedItems)
            {
                nextIndex = _dataBase.DeleteEntry(Convert.ToInt32(item.Text));
            }
            if (nextIndex >= 0)
            {
                listView.BeginUpdate();
                FillListView(_dataBase.Input.GetFiles());
                // Guarded because after deleting the last remaining row there is no item to
                // select.
                if (listView.Items.Count > 0)
                {
                    listView.Focus();
                    listView.Items[nextIndex].Selected = true;
                    listView.Items[nextIndex].Focused = true;
                    listView.Select();
                    _guiErrorLog.ShowErrorText(GxText.msgEntryDeleted, GUIErrorLog.IconIndex.Icon_Message);
                }
                listView.EndUpdate();
            }
            // B_Remove becomes ClearSL only when no active file remains, which returns the window
            // to SelectedEmpty.
            GUI2StateEvent(GUICommand.B_Remove, 0L);
        }

        /// <summary>
        /// Shows the about dialog with a title built from the resource strings.
        /// </summary>
        private void buttonInfo_Click(object sender, EventArgs e)
        {
            SolbeRia.Utilities.Reporting.AboutDialog dialog = new SolbeRia.Utilities.Reporting.AboutDialog(GxText.GetString)
            {
                Text = Resources.Strings.CAP_ABOUT + " " + Resources.Strings.PDFDT_PRODUCT_TITLE
            };
            dialog.ShowDialog();
            dialog.Dispose();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            string manualPath = string.Empty;
            try
            {
                // The manual is expected beside the entry executable. Process.Start opens it with
                // the file type's associated viewer, and a missing file or viewer ends in the
                // message box and a warning log entry.
                manualPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                manualPath = Path.Combine(manualPath, Resources.Strings.HELPFILE);
                Process.Start(manualPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not open the manual '" + manualPath + "'. " + ex.Message, "PDF Compressor Desktop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                log.Warn("Could not open the manual '" + manualPath + "'. ", ex);
            }
        }

        private void buttonOpenPDF_Click(object sender, EventArgs e)
        {
            // Dirty is set by PrepareTargetFile at the start of each run. While it is set, the
            // result is not opened and an error is shown instead.
            if (_dataBase.Dirty)
            {
                _guiErrorLog.ShowErrorText(GxText.errNoPDF, GUIErrorLog.IconIndex.Icon_Error);
                return;
            }
            _dataBase.OpenPDF();
        }

        private void buttonSendEmail_Click(object sender, EventArgs e)
        {
            // Same Dirty check as buttonOpenPDF_Click, before DataBase mails the result.
            if (_dataBase.Dirty)
            {
                _guiErrorLog.ShowErrorText(GxText.errNoPDF, GUIErrorLog.IconIndex.Icon_Error);
                return;
            }
            if (_dataBase.SendEmail() > 0)
            {
                buttonErrorHelp_Click(null, null);
            }
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the web address held by the localized text through the shell. The logo labels
        /// reach this through labelDalsadexLogo_Click.
        /// </summary>
        private void labelDalsadexLogo_Click_intern(object sender, EventArgs e)
        {
            string webSite = GxText.webSiteFromLogo.ToText();
            Process.Start(webSite);
        }

        /// <summary>
        /// CheckItems checks only the selected rows when more than one row is selected, and all
        /// rows otherwise.
        /// </summary>
        private void buttonAllFilesChecked_Click(object sender, EventArgs e)
        {
            CheckItems(true);
        }

        private void buttonAllFilesUnChecked_Click(object sender, EventArgs e)
        {
            CheckItems(false);
        }

        /// <summary>
        /// Opens the log4net output file when the wrapper reports one. The button is hidden by the
        /// constructor, so this is reachable only if that is changed.
        /// </summary>
        private void buttonLogFile_Click(object sender, EventArgs e)
        {
            string logFile = log4net_wrapper.GetOutputFile();
            if (logFile.Length > 0)
            {
                Process.Start(logFile);
            }
        }

        /// <summary>
        /// Same web-address action as the logo labels.
        /// </summary>
        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            string webSite = GxText.webSiteFromLogo.ToText();
            Process.Start(webSite);
        }

        private void panel2_MouseClick(object sender, MouseEventArgs e)
        {
            string webSite = GxText.webSiteFromLogo.ToText();
            Process.Start(webSite);
        }

        #endregion

        /// <summary>
        /// Releases the components container when present, then lets Form dispose the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the control tree. The top panel holds the logos and the toolbar. The fill panel
        /// holds the list view with the tile overlay above it, and the target-file row. The bottom
        /// panel holds the report area, where the progress and result panels share one place and
        /// are swapped through Visible, above the action buttons and the status strip. This must
        /// run before any code touches a control, and after the UI culture is set so that
        /// ComponentResourceManager loads the images for that culture.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Main));
            this.panelMainTop = new Panel();
            this.label3 = new Label();
            this.label2 = new Label();
            this.panelMainButtons = new Panel();
            this.buttonHelpDialog = new Button();
            this.buttonAllFilesUnChecked = new Button();
            this.buttonAllFilesChecked = new Button();
            this.buttonLicenseKey = new Button();
            this.buttonHelp = new Button();
            this.buttonInfo = new Button();
            this.buttonDelete = new Button();
            this.buttonMoveDown = new Button();
            this.buttonMoveUp = new Button();
            this.buttonPredefinedFolderSelect = new Button();
            this.buttonFolderSelect = new Button();
            this.buttonFileSelect = new Button();
            this.panelMainBottom = new Panel();
            this.panelMainBottom_Fill = new Panel();
            this.panelReport = new Panel();
            this.panelProgress = new Panel();
            this.labelCurrentTask = new Label();
            this.labelProgressFileName = new Label();
            this.xpProgressBar1 = new XPProgress.XPProgressBar();
            this.labelProgressText = new Label();
            this.panelResult = new Panel();
            this.labelCompressionGrade = new Label();
            this.labelVertSeparator6 = new Label();
            this.labelResultTypeCld = new Label();
            this.labelResultTypeErr = new Label();
            this.labelCompressionResult = new Label();
            this.labelResultTypeOK = new Label();
            this.labelResultType = new Label();
            this.pieChart1 = new PieChart.PieChart();
            this.labelVertSeparator5 = new Label();
            this.labelVertSeparator4 = new Label();
            this.labelSizeOutput = new Label();
            this.labelOutputFileSize = new Label();
            this.panelInput = new Panel();
            this.labelInputFilesCount = new Label();
            this.labelCountInput = new Label();
            this.labelVertSeparator3 = new Label();
            this.labelVertSeparator2 = new Label();
            this.labelVertSeparator1 = new Label();
            this.dimTimeDuration = new DimmedTime.DimTime();
            this.label1 = new Label();
            this.labelSizeInput = new Label();
            this.labelInputFilesSize = new Label();
            this.panelMainBottom_Fill_Bottom = new Panel();
            this.buttonLogFile = new Button();
            this.buttonExit = new Button();
            this.buttonSpace = new Button();
            this.buttonOptions = new Button();
            this.buttonSendEmail = new Button();
            this.buttonOpenPDF = new Button();
            this.buttonCancelConversion = new Button();
            this.buttonStart = new Button();
            this.officeStatusStrip1 = new SolbeRia.PdfDt.Controls.OfficeStatusStrip();
            this.panelMainFill = new Panel();
            this.panelFill_Fill_1 = new Panel();
            this.panelFileFolderSelect = new Panel();
            this.buttonBackFromExplorerMode = new Button();
            this.explorerControl4 = new ExplorerControl.ExplorerControl();
            this.explorerControl5 = new ExplorerControl.ExplorerControl();
            this.explorerControl6 = new ExplorerControl.ExplorerControl();
            this.explorerControl3 = new ExplorerControl.ExplorerControl();
            this.explorerControl2 = new ExplorerControl.ExplorerControl();
            this.explorerControl1 = new ExplorerControl.ExplorerControl();
            this.listViewFileNames = new ListViewCustomReorder.ListViewDragDrop();
            this.panelFill_Bottom = new Panel();
            this.buttonBrowse = new Button();
            this.textBoxTargetFile = new TextBox();
            this.labelTargetLabel = new Label();
            this.panelSeparator = new Panel();
            this.panelMainTop.SuspendLayout();
            this.panelMainButtons.SuspendLayout();
            this.panelMainBottom.SuspendLayout();
            this.panelMainBottom_Fill.SuspendLayout();
            this.panelReport.SuspendLayout();
            this.panelProgress.SuspendLayout();
            this.panelResult.SuspendLayout();
            this.panelInput.SuspendLayout();
            this.panelMainBottom_Fill_Bottom.SuspendLayout();
            this.panelMainFill.SuspendLayout();
            this.panelFill_Fill_1.SuspendLayout();
            this.panelFileFolderSelect.SuspendLayout();
            this.panelFill_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMainTop
            // 
            this.panelMainTop.BackColor = SystemColors.ButtonHighlight;
            this.panelMainTop.Controls.Add(this.label3);
            this.panelMainTop.Controls.Add(this.label2);
            this.panelMainTop.Controls.Add(this.panelMainButtons);
            this.panelMainTop.Dock = DockStyle.Top;
            this.panelMainTop.Location = new Point(0, 0);
            this.panelMainTop.Name = "panelMainTop";
            this.panelMainTop.Size = new Size(944, 116);
            this.panelMainTop.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Dock = DockStyle.Left;
            this.label3.Image = Properties.Resources.PdfCompressorLogo;
            this.label3.ImageAlign = ContentAlignment.MiddleLeft;
            this.label3.Location = new Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(292, 82);
            this.label3.TabIndex = 26;
            this.label3.Click += new EventHandler(this.labelDalsadexLogo_Click);
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Right;
            this.label2.Image = Properties.Resources.SolbeRia_2;
            this.label2.ImageAlign = ContentAlignment.MiddleRight;
            this.label2.Location = new Point(701, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(243, 82);
            this.label2.TabIndex = 25;
            this.label2.Click += new EventHandler(this.labelDalsadexLogo_Click);
            // 
            // panelMainButtons
            // 
            this.panelMainButtons.BackColor = Color.FromArgb(104, 104, 104);
            this.panelMainButtons.Controls.Add(this.buttonHelpDialog);
            this.panelMainButtons.Controls.Add(this.buttonAllFilesUnChecked);
            this.panelMainButtons.Controls.Add(this.buttonAllFilesChecked);
            this.panelMainButtons.Controls.Add(this.buttonLicenseKey);
            this.panelMainButtons.Controls.Add(this.buttonHelp);
            this.panelMainButtons.Controls.Add(this.buttonInfo);
            this.panelMainButtons.Controls.Add(this.buttonDelete);
            this.panelMainButtons.Controls.Add(this.buttonMoveDown);
            this.panelMainButtons.Controls.Add(this.buttonMoveUp);
            this.panelMainButtons.Controls.Add(this.buttonPredefinedFolderSelect);
            this.panelMainButtons.Controls.Add(this.buttonFolderSelect);
            this.panelMainButtons.Controls.Add(this.buttonFileSelect);
            this.panelMainButtons.Dock = DockStyle.Bottom;
            this.panelMainButtons.Location = new Point(0, 82);
            this.panelMainButtons.Name = "panelMainButtons";
            this.panelMainButtons.Size = new Size(944, 34);
            this.panelMainButtons.TabIndex = 2;
            // 
            // buttonHelpDialog
            // 
            this.buttonHelpDialog.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonHelpDialog.FlatStyle = FlatStyle.Flat;
            this.buttonHelpDialog.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonHelpDialog.Image = Properties.Resources.HelpBig;
            this.buttonHelpDialog.Location = new Point(432, 3);
            this.buttonHelpDialog.Margin = new Padding(1);
            this.buttonHelpDialog.Name = "buttonHelpDialog";
            this.buttonHelpDialog.Size = new Size(28, 28);
            this.buttonHelpDialog.TabIndex = 13;
            this.buttonHelpDialog.UseVisualStyleBackColor = false;
            this.buttonHelpDialog.Click += new EventHandler(this.buttonHelpDialog_Click);
            // 
            // buttonAllFilesUnChecked
            // 
            this.buttonAllFilesUnChecked.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonAllFilesUnChecked.FlatStyle = FlatStyle.Flat;
            this.buttonAllFilesUnChecked.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonAllFilesUnChecked.Image = Properties.Resources.AllFilesUnChecked;
            this.buttonAllFilesUnChecked.Location = new Point(306, 3);
            this.buttonAllFilesUnChecked.Margin = new Padding(1);
            this.buttonAllFilesUnChecked.Name = "buttonAllFilesUnChecked";
            this.buttonAllFilesUnChecked.Size = new Size(28, 28);
            this.buttonAllFilesUnChecked.TabIndex = 9;
            this.buttonAllFilesUnChecked.UseVisualStyleBackColor = false;
            this.buttonAllFilesUnChecked.Click += new EventHandler(this.buttonAllFilesUnChecked_Click);
            // 
            // buttonAllFilesChecked
            // 
            this.buttonAllFilesChecked.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonAllFilesChecked.FlatStyle = FlatStyle.Flat;
            this.buttonAllFilesChecked.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonAllFilesChecked.Image = Properties.Resources.AllFilesChecked;
            this.buttonAllFilesChecked.Location = new Point(264, 3);
            this.buttonAllFilesChecked.Margin = new Padding(1);
            this.buttonAllFilesChecked.Name = "buttonAllFilesChecked";
            this.buttonAllFilesChecked.Size = new Size(28, 28);
            this.buttonAllFilesChecked.TabIndex = 8;
            this.buttonAllFilesChecked.UseVisualStyleBackColor = false;
            this.buttonAllFilesChecked.Click += new EventHandler(this.buttonAllFilesChecked_Click);
            // 
            // buttonLicenseKey
            // 
            this.buttonLicenseKey.FlatStyle = FlatStyle.Flat;
            this.buttonLicenseKey.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonLicenseKey.Image = Properties.Resources.LicenseKey;
            this.buttonLicenseKey.Location = new Point(516, 3);
            this.buttonLicenseKey.Margin = new Padding(1);
            this.buttonLicenseKey.Name = "buttonLicenseKey";
            this.buttonLicenseKey.Size = new Size(28, 28);
            this.buttonLicenseKey.TabIndex = 12;
            this.buttonLicenseKey.UseVisualStyleBackColor = true;
            this.buttonLicenseKey.Click += new EventHandler(this.buttonLicenseKey_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonHelp.FlatStyle = FlatStyle.Flat;
            this.buttonHelp.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonHelp.Image = Properties.Resources.Manual;
            this.buttonHelp.Location = new Point(390, 4);
            this.buttonHelp.Margin = new Padding(1);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(28, 28);
            this.buttonHelp.TabIndex = 11;
            this.buttonHelp.UseVisualStyleBackColor = false;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // buttonInfo
            // 
            this.buttonInfo.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonInfo.FlatStyle = FlatStyle.Flat;
            this.buttonInfo.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonInfo.Image = Properties.Resources.InfoBig;
            this.buttonInfo.Location = new Point(474, 3);
            this.buttonInfo.Margin = new Padding(1);
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Size = new Size(28, 28);
            this.buttonInfo.TabIndex = 10;
            this.buttonInfo.UseVisualStyleBackColor = false;
            this.buttonInfo.Click += new EventHandler(this.buttonInfo_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonDelete.FlatStyle = FlatStyle.Flat;
            this.buttonDelete.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonDelete.Image = Properties.Resources.RemoveFile;
            this.buttonDelete.Location = new Point(222, 3);
            this.buttonDelete.Margin = new Padding(1);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(28, 28);
            this.buttonDelete.TabIndex = 7;
            this.buttonDelete.UseVisualStyleBackColor = false;
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonMoveDown.FlatStyle = FlatStyle.Flat;
            this.buttonMoveDown.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonMoveDown.Image = Properties.Resources.MoveDownBig;
            this.buttonMoveDown.Location = new Point(180, 3);
            this.buttonMoveDown.Margin = new Padding(1);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new Size(28, 28);
            this.buttonMoveDown.TabIndex = 6;
            this.buttonMoveDown.UseVisualStyleBackColor = false;
            this.buttonMoveDown.Click += new EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonMoveUp.FlatStyle = FlatStyle.Flat;
            this.buttonMoveUp.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonMoveUp.Image = Properties.Resources.MoveUpBig;
            this.buttonMoveUp.Location = new Point(138, 3);
            this.buttonMoveUp.Margin = new Padding(1);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new Size(28, 28);
            this.buttonMoveUp.TabIndex = 5;
            this.buttonMoveUp.UseVisualStyleBackColor = false;
            this.buttonMoveUp.Click += new EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonPredefinedFolderSelect
            // 
            this.buttonPredefinedFolderSelect.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonPredefinedFolderSelect.FlatStyle = FlatStyle.Flat;
            this.buttonPredefinedFolderSelect.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonPredefinedFolderSelect.Image = Properties.Resources.FolderPredefinedSelectBig;
            this.buttonPredefinedFolderSelect.Location = new Point(96, 3);
            this.buttonPredefinedFolderSelect.Margin = new Padding(1);
            this.buttonPredefinedFolderSelect.Name = "buttonPredefinedFolderSelect";
            this.buttonPredefinedFolderSelect.Size = new Size(28, 28);
            this.buttonPredefinedFolderSelect.TabIndex = 4;
            this.buttonPredefinedFolderSelect.UseVisualStyleBackColor = false;
            this.buttonPredefinedFolderSelect.Click += new EventHandler(this.buttonPredefinedFolderSelect_Click);
            // 
            // buttonFolderSelect
            // 
            this.buttonFolderSelect.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonFolderSelect.FlatStyle = FlatStyle.Flat;
            this.buttonFolderSelect.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonFolderSelect.Image = Properties.Resources.AddFolder;
            this.buttonFolderSelect.Location = new Point(54, 3);
            this.buttonFolderSelect.Margin = new Padding(1);
            this.buttonFolderSelect.Name = "buttonFolderSelect";
            this.buttonFolderSelect.Size = new Size(28, 28);
            this.buttonFolderSelect.TabIndex = 3;
            this.buttonFolderSelect.UseVisualStyleBackColor = false;
            this.buttonFolderSelect.Click += new EventHandler(this.buttonFolderSelect_Click);
            // 
            // buttonFileSelect
            // 
            this.buttonFileSelect.BackColor = Color.FromArgb(104, 104, 104);
            this.buttonFileSelect.FlatStyle = FlatStyle.Flat;
            this.buttonFileSelect.ForeColor = Color.FromArgb(104, 104, 104);
            this.buttonFileSelect.Image = Properties.Resources.FileSelectBig;
            this.buttonFileSelect.Location = new Point(12, 3);
            this.buttonFileSelect.Margin = new Padding(1);
            this.buttonFileSelect.Name = "buttonFileSelect";
            this.buttonFileSelect.Size = new Size(28, 28);
            this.buttonFileSelect.TabIndex = 2;
            this.buttonFileSelect.UseVisualStyleBackColor = false;
            this.buttonFileSelect.Click += new EventHandler(this.buttonFileSelect_Click);
            // 
            // panelMainBottom
            // 
            this.panelMainBottom.Controls.Add(this.panelMainBottom_Fill);
            this.panelMainBottom.Controls.Add(this.officeStatusStrip1);
            this.panelMainBottom.Dock = DockStyle.Bottom;
            this.panelMainBottom.Location = new Point(0, 530);
            this.panelMainBottom.Name = "panelMainBottom";
            this.panelMainBottom.Size = new Size(944, 144);
            this.panelMainBottom.TabIndex = 2;
            // 
            // panelMainBottom_Fill
            // 
            this.panelMainBottom_Fill.Controls.Add(this.panelReport);
            this.panelMainBottom_Fill.Controls.Add(this.panelMainBottom_Fill_Bottom);
            this.panelMainBottom_Fill.Dock = DockStyle.Fill;
            this.panelMainBottom_Fill.Location = new Point(0, 0);
            this.panelMainBottom_Fill.Name = "panelMainBottom_Fill";
            this.panelMainBottom_Fill.Size = new Size(944, 112);
            this.panelMainBottom_Fill.TabIndex = 4;
            // 
            // panelReport
            // 
            this.panelReport.Controls.Add(this.panelProgress);
            this.panelReport.Controls.Add(this.panelResult);
            this.panelReport.Controls.Add(this.panelInput);
            this.panelReport.Dock = DockStyle.Fill;
            this.panelReport.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.panelReport.Location = new Point(0, 0);
            this.panelReport.Name = "panelReport";
            this.panelReport.Size = new Size(944, 76);
            this.panelReport.TabIndex = 6;
            // 
            // panelProgress
            // 
            this.panelProgress.Controls.Add(this.labelCurrentTask);
            this.panelProgress.Controls.Add(this.labelProgressFileName);
            this.panelProgress.Controls.Add(this.xpProgressBar1);
            this.panelProgress.Controls.Add(this.labelProgressText);
            this.panelProgress.Location = new Point(904, 0);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new Size(40, 76);
            this.panelProgress.TabIndex = 2;
            this.panelProgress.Visible = false;
            // 
            // labelCurrentTask
            // 
            this.labelCurrentTask.BorderStyle = BorderStyle.FixedSingle;
            this.labelCurrentTask.Location = new Point(6, 6);
            this.labelCurrentTask.Name = "labelCurrentTask";
            this.labelCurrentTask.Size = new Size(95, 19);
            this.labelCurrentTask.TabIndex = 3;
            this.labelCurrentTask.Text = "--";
            this.labelCurrentTask.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelProgressFileName
            // 
            this.labelProgressFileName.AutoSize = true;
            this.labelProgressFileName.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelProgressFileName.ForeColor = Color.DimGray;
            this.labelProgressFileName.Location = new Point(107, 9);
            this.labelProgressFileName.Name = "labelProgressFileName";
            this.labelProgressFileName.Size = new Size(15, 14);
            this.labelProgressFileName.TabIndex = 2;
            this.labelProgressFileName.Text = "--";
            // 
            // xpProgressBar1
            // 
            this.xpProgressBar1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xpProgressBar1.BackColor = Color.FromArgb(240, 240, 240);
            this.xpProgressBar1.BmCheck = null;
            this.xpProgressBar1.BorderStyle = BorderStyle.FixedSingle;
            this.xpProgressBar1.Location = new Point(6, 29);
            this.xpProgressBar1.Maximum = 100;
            this.xpProgressBar1.Minimum = 0;
            this.xpProgressBar1.Name = "xpProgressBar1";
            this.xpProgressBar1.ProgressBarColor = Color.SteelBlue;
            this.xpProgressBar1.ShowEllipsis = false;
            this.xpProgressBar1.Size = new Size(24, 20);
            this.xpProgressBar1.TabIndex = 0;
            this.xpProgressBar1.Text = "xpProgressBar1";
            this.xpProgressBar1.Value = 0;
            // 
            // labelProgressText
            // 
            this.labelProgressText.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelProgressText.ForeColor = Color.DimGray;
            this.labelProgressText.Location = new Point(6, 49);
            this.labelProgressText.Name = "labelProgressText";
            this.labelProgressText.Size = new Size(500, 27);
            this.labelProgressText.TabIndex = 1;
            this.labelProgressText.Text = "--";
            // 
            // panelResult
            // 
            this.panelResult.Controls.Add(this.labelCompressionGrade);
            this.panelResult.Controls.Add(this.labelVertSeparator6);
            this.panelResult.Controls.Add(this.labelResultTypeCld);
            this.panelResult.Controls.Add(this.labelResultTypeErr);
            this.panelResult.Controls.Add(this.labelCompressionResult);
            this.panelResult.Controls.Add(this.labelResultTypeOK);
            this.panelResult.Controls.Add(this.labelResultType);
            this.panelResult.Controls.Add(this.pieChart1);
            this.panelResult.Controls.Add(this.labelVertSeparator5);
            this.panelResult.Controls.Add(this.labelVertSeparator4);
            this.panelResult.Controls.Add(this.labelSizeOutput);
            this.panelResult.Controls.Add(this.labelOutputFileSize);
            this.panelResult.Dock = DockStyle.Fill;
            this.panelResult.Location = new Point(400, 0);
            this.panelResult.Name = "panelResult";
            this.panelResult.Size = new Size(544, 76);
            this.panelResult.TabIndex = 2;
            // 
            // labelCompressionGrade
            // 
            this.labelCompressionGrade.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelCompressionGrade.BackColor = Color.Transparent;
            this.labelCompressionGrade.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelCompressionGrade.ForeColor = Color.DimGray;
            this.labelCompressionGrade.Location = new Point(416, 3);
            this.labelCompressionGrade.Name = "labelCompressionGrade";
            this.labelCompressionGrade.Size = new Size(105, 18);
            this.labelCompressionGrade.TabIndex = 82;
            this.labelCompressionGrade.Text = "LABEL_GRAD";
            // 
            // labelVertSeparator6
            // 
            this.labelVertSeparator6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelVertSeparator6.BorderStyle = BorderStyle.FixedSingle;
            this.labelVertSeparator6.Location = new Point(415, 0);
            this.labelVertSeparator6.Name = "labelVertSeparator6";
            this.labelVertSeparator6.Size = new Size(1, 76);
            this.labelVertSeparator6.TabIndex = 74;
            // 
            // labelResultTypeCld
            // 
            this.labelResultTypeCld.Font = new Font("Arial Black", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelResultTypeCld.ForeColor = Color.FromArgb(255, 128, 0);
            this.labelResultTypeCld.Image = (Image)resources.GetObject("labelResultTypeCld.Image");
            this.labelResultTypeCld.ImageAlign = ContentAlignment.MiddleRight;
            this.labelResultTypeCld.Location = new Point(124, 27);
            this.labelResultTypeCld.Name = "labelResultTypeCld";
            this.labelResultTypeCld.Size = new Size(130, 30);
            this.labelResultTypeCld.TabIndex = 81;
            this.labelResultTypeCld.Text = "LABEL_RESULTTYPE_CLD";
            this.labelResultTypeCld.TextAlign = ContentAlignment.MiddleLeft;
            this.labelResultTypeCld.Visible = false;
            // 
            // labelResultTypeErr
            // 
            this.labelResultTypeErr.Font = new Font("Arial Black", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelResultTypeErr.ForeColor = Color.FromArgb(192, 0, 0);
            this.labelResultTypeErr.Image = (Image)resources.GetObject("labelResultTypeErr.Image");
            this.labelResultTypeErr.ImageAlign = ContentAlignment.MiddleRight;
            this.labelResultTypeErr.Location = new Point(124, 26);
            this.labelResultTypeErr.Name = "labelResultTypeErr";
            this.labelResultTypeErr.Size = new Size(130, 30);
            this.labelResultTypeErr.TabIndex = 80;
            this.labelResultTypeErr.Text = "LABEL_RESULTTYPE_ERR";
            this.labelResultTypeErr.TextAlign = ContentAlignment.MiddleLeft;
            this.labelResultTypeErr.Visible = false;
            // 
            // labelCompressionResult
            // 
            this.labelCompressionResult.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelCompressionResult.BackColor = Color.Transparent;
            this.labelCompressionResult.Font = new Font("Arial Black", 21.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelCompressionResult.ForeColor = Color.FromArgb(0, 82, 149);
            this.labelCompressionResult.Location = new Point(420, 20);
            this.labelCompressionResult.Name = "labelCompressionResult";
            this.labelCompressionResult.Size = new Size(120, 38);
            this.labelCompressionResult.TabIndex = 69;
            this.labelCompressionResult.Text = "--";
            this.labelCompressionResult.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelResultTypeOK
            // 
            this.labelResultTypeOK.Font = new Font("Arial Black", 14.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelResultTypeOK.ForeColor = Color.FromArgb(0, 82, 149);
            this.labelResultTypeOK.Image = (Image)resources.GetObject("labelResultTypeOK.Image");
            this.labelResultTypeOK.ImageAlign = ContentAlignment.MiddleRight;
            this.labelResultTypeOK.Location = new Point(123, 26);
            this.labelResultTypeOK.Name = "labelResultTypeOK";
            this.labelResultTypeOK.Size = new Size(130, 30);
            this.labelResultTypeOK.TabIndex = 79;
            this.labelResultTypeOK.Text = "LABEL_RESULTTYPE_OK";
            this.labelResultTypeOK.TextAlign = ContentAlignment.MiddleLeft;
            this.labelResultTypeOK.Visible = false;
            // 
            // labelResultType
            // 
            this.labelResultType.BackColor = Color.Transparent;
            this.labelResultType.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelResultType.ForeColor = Color.DimGray;
            this.labelResultType.Location = new Point(124, 3);
            this.labelResultType.Name = "labelResultType";
            this.labelResultType.Size = new Size(105, 18);
            this.labelResultType.TabIndex = 78;
            this.labelResultType.Text = "LABEL_RESULTTYPE";
            // 
            // pieChart1
            // 
            this.pieChart1.BorderColor = Color.FromArgb(105, 105, 105);
            this.pieChart1.ColorPie1 = Color.FromArgb(229, 229, 229);
            this.pieChart1.ColorPie2 = Color.FromArgb(193, 227, 255);
            this.pieChart1.Location = new Point(274, 13);
            this.pieChart1.Name = "pieChart1";
            this.pieChart1.Percent = 0;
            this.pieChart1.Size = new Size(125, 55);
            this.pieChart1.TabIndex = 77;
            this.pieChart1.Text = "pieChart1";
            this.pieChart1.Text1 = null;
            this.pieChart1.Text2 = null;
            // 
            // labelVertSeparator5
            // 
            this.labelVertSeparator5.BorderStyle = BorderStyle.FixedSingle;
            this.labelVertSeparator5.Location = new Point(260, 0);
            this.labelVertSeparator5.Name = "labelVertSeparator5";
            this.labelVertSeparator5.Size = new Size(1, 76);
            this.labelVertSeparator5.TabIndex = 76;
            // 
            // labelVertSeparator4
            // 
            this.labelVertSeparator4.BorderStyle = BorderStyle.FixedSingle;
            this.labelVertSeparator4.Location = new Point(120, 0);
            this.labelVertSeparator4.Name = "labelVertSeparator4";
            this.labelVertSeparator4.Size = new Size(1, 76);
            this.labelVertSeparator4.TabIndex = 75;
            // 
            // labelSizeOutput
            // 
            this.labelSizeOutput.Font = new Font("Arial Black", 15.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelSizeOutput.ForeColor = Color.FromArgb(0, 82, 149);
            this.labelSizeOutput.Location = new Point(1, 26);
            this.labelSizeOutput.Name = "labelSizeOutput";
            this.labelSizeOutput.Size = new Size(129, 30);
            this.labelSizeOutput.TabIndex = 74;
            this.labelSizeOutput.Text = "--";
            this.labelSizeOutput.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelOutputFileSize
            // 
            this.labelOutputFileSize.BackColor = Color.Transparent;
            this.labelOutputFileSize.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelOutputFileSize.ForeColor = Color.DimGray;
            this.labelOutputFileSize.Location = new Point(2, 3);
            this.labelOutputFileSize.Name = "labelOutputFileSize";
            this.labelOutputFileSize.Size = new Size(105, 18);
            this.labelOutputFileSize.TabIndex = 73;
            this.labelOutputFileSize.Text = "LABEL_OUTPUT_FILE_SIZE";
            // 
            // panelInput
            // 
            this.panelInput.Controls.Add(this.labelInputFilesCount);
            this.panelInput.Controls.Add(this.labelCountInput);
            this.panelInput.Controls.Add(this.labelVertSeparator3);
            this.panelInput.Controls.Add(this.labelVertSeparator2);
            this.panelInput.Controls.Add(this.labelVertSeparator1);
            this.panelInput.Controls.Add(this.dimTimeDuration);
            this.panelInput.Controls.Add(this.label1);
            this.panelInput.Controls.Add(this.labelSizeInput);
            this.panelInput.Controls.Add(this.labelInputFilesSize);
            this.panelInput.Dock = DockStyle.Left;
            this.panelInput.Location = new Point(0, 0);
            this.panelInput.Name = "panelInput";
            this.panelInput.Size = new Size(400, 76);
            this.panelInput.TabIndex = 69;
            // 
            // labelInputFilesCount
            // 
            this.labelInputFilesCount.BackColor = Color.Transparent;
            this.labelInputFilesCount.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelInputFilesCount.ForeColor = Color.DimGray;
            this.labelInputFilesCount.Location = new Point(177, 2);
            this.labelInputFilesCount.Name = "labelInputFilesCount";
            this.labelInputFilesCount.Size = new Size(73, 18);
            this.labelInputFilesCount.TabIndex = 73;
            this.labelInputFilesCount.Text = "LABEL_INPUT_FILES_COUNT";
            // 
            // labelCountInput
            // 
            this.labelCountInput.Font = new Font("Arial Black", 15.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelCountInput.ForeColor = Color.FromArgb(0, 82, 149);
            this.labelCountInput.Location = new Point(172, 26);
            this.labelCountInput.Name = "labelCountInput";
            this.labelCountInput.Size = new Size(68, 30);
            this.labelCountInput.TabIndex = 72;
            this.labelCountInput.Text = "0";
            this.labelCountInput.TextAlign = ContentAlignment.TopRight;
            // 
            // labelVertSeparator3
            // 
            this.labelVertSeparator3.BorderStyle = BorderStyle.FixedSingle;
            this.labelVertSeparator3.Location = new Point(399, 0);
            this.labelVertSeparator3.Name = "labelVertSeparator3";
            this.labelVertSeparator3.Size = new Size(1, 76);
            this.labelVertSeparator3.TabIndex = 71;
            // 
            // labelVertSeparator2
            // 
            this.labelVertSeparator2.BorderStyle = BorderStyle.FixedSingle;
            this.labelVertSeparator2.Location = new Point(250, 0);
            this.labelVertSeparator2.Name = "labelVertSeparator2";
            this.labelVertSeparator2.Size = new Size(1, 76);
            this.labelVertSeparator2.TabIndex = 70;
            // 
            // labelVertSeparator1
            // 
            this.labelVertSeparator1.BorderStyle = BorderStyle.FixedSingle;
            this.labelVertSeparator1.Location = new Point(170, 0);
            this.labelVertSeparator1.Name = "labelVertSeparator1";
            this.labelVertSeparator1.Size = new Size(1, 76);
            this.labelVertSeparator1.TabIndex = 69;
            // 
            // dimTimeDuration
            // 
            this.dimTimeDuration.DarkColor = Color.FromArgb(0, 82, 149);
            this.dimTimeDuration.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.dimTimeDuration.HourInfo = "hrs";
            this.dimTimeDuration.LightColor = Color.FromArgb(190, 190, 190);
            this.dimTimeDuration.Location = new Point(51, 22);
            this.dimTimeDuration.MinuteInfo = "min";
            this.dimTimeDuration.Name = "dimTimeDuration";
            this.dimTimeDuration.SecondInfo = "sec";
            this.dimTimeDuration.Size = new Size(115, 51);
            this.dimTimeDuration.TabIndex = 68;
            this.dimTimeDuration.Text = "dimTime1";
            // 
            // label1
            // 
            this.label1.Image = Properties.Resources.stop_watch_icon_48;
            this.label1.Location = new Point(6, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(50, 50);
            this.label1.TabIndex = 62;
            // 
            // labelSizeInput
            // 
            this.labelSizeInput.Font = new Font("Arial Black", 15.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelSizeInput.ForeColor = Color.FromArgb(0, 82, 149);
            this.labelSizeInput.Location = new Point(260, 26);
            this.labelSizeInput.Name = "labelSizeInput";
            this.labelSizeInput.Size = new Size(134, 30);
            this.labelSizeInput.TabIndex = 66;
            this.labelSizeInput.Text = "0 MB";
            this.labelSizeInput.TextAlign = ContentAlignment.TopRight;
            // 
            // labelInputFilesSize
            // 
            this.labelInputFilesSize.BackColor = Color.Transparent;
            this.labelInputFilesSize.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelInputFilesSize.ForeColor = Color.DimGray;
            this.labelInputFilesSize.Location = new Point(260, 3);
            this.labelInputFilesSize.Name = "labelInputFilesSize";
            this.labelInputFilesSize.Size = new Size(111, 18);
            this.labelInputFilesSize.TabIndex = 64;
            this.labelInputFilesSize.Text = "LABEL_INPUT_FILES_SIZE";
            // 
            // panelMainBottom_Fill_Bottom
            // 
            this.panelMainBottom_Fill_Bottom.Controls.Add(this.buttonLogFile);
            this.panelMainBottom_Fill_Bottom.Controls.Add(this.buttonExit);
            this.panelMainBottom_Fill_Bottom.Controls.Add(this.buttonSpace);
            this.panelMainBottom_Fill_Bottom.Controls.Add(this.buttonOptions);
            this.panelMainBottom_Fill_Bottom.Controls.Add(this.buttonSendEmail);
            this.panelMainBottom_Fill_Bottom.Controls.Add(this.buttonOpenPDF);
            this.panelMainBottom_Fill_Bottom.Controls.Add(this.buttonCancelConversion);
            this.panelMainBottom_Fill_Bottom.Controls.Add(this.buttonStart);
            this.panelMainBottom_Fill_Bottom.Dock = DockStyle.Bottom;
            this.panelMainBottom_Fill_Bottom.Location = new Point(0, 76);
            this.panelMainBottom_Fill_Bottom.Name = "panelMainBottom_Fill_Bottom";
            this.panelMainBottom_Fill_Bottom.Size = new Size(944, 36);
            this.panelMainBottom_Fill_Bottom.TabIndex = 0;
            // 
            // buttonLogFile
            // 
            this.buttonLogFile.BackColor = SystemColors.Control;
            this.buttonLogFile.Dock = DockStyle.Left;
            this.buttonLogFile.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonLogFile.ForeColor = Color.Black;
            this.buttonLogFile.Image = Properties.Resources.BtnFileOpenLog;
            this.buttonLogFile.Location = new Point(539, 0);
            this.buttonLogFile.Name = "buttonLogFile";
            this.buttonLogFile.Size = new Size(110, 36);
            this.buttonLogFile.TabIndex = 7;
            this.buttonLogFile.Text = "BTN_LOGFILE";
            this.buttonLogFile.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonLogFile.UseVisualStyleBackColor = true;
            this.buttonLogFile.Visible = false;
            this.buttonLogFile.Click += new EventHandler(this.buttonLogFile_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.BackColor = SystemColors.Control;
            this.buttonExit.Dock = DockStyle.Right;
            this.buttonExit.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonExit.ForeColor = Color.Black;
            this.buttonExit.Image = Properties.Resources.BtnQuitBig;
            this.buttonExit.Location = new Point(841, 0);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new Size(103, 36);
            this.buttonExit.TabIndex = 5;
            this.buttonExit.Text = "BTN_EXIT";
            this.buttonExit.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new EventHandler(this.buttonExit_Click);
            // 
            // buttonSpace
            // 
            this.buttonSpace.BackColor = Color.FromArgb(224, 224, 224);
            this.buttonSpace.Dock = DockStyle.Fill;
            this.buttonSpace.Enabled = false;
            this.buttonSpace.FlatStyle = FlatStyle.Flat;
            this.buttonSpace.ForeColor = Color.FromArgb(180, 180, 180);
            this.buttonSpace.Location = new Point(539, 0);
            this.buttonSpace.Name = "buttonSpace";
            this.buttonSpace.Size = new Size(405, 36);
            this.buttonSpace.TabIndex = 4;
            this.buttonSpace.UseVisualStyleBackColor = false;
            // 
            // buttonOptions
            // 
            this.buttonOptions.BackColor = SystemColors.Control;
            this.buttonOptions.Dock = DockStyle.Left;
            this.buttonOptions.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonOptions.ForeColor = Color.Black;
            this.buttonOptions.Image = Properties.Resources.BtnOptionBig;
            this.buttonOptions.Location = new Point(429, 0);
            this.buttonOptions.Name = "buttonOptions";
            this.buttonOptions.Size = new Size(110, 36);
            this.buttonOptions.TabIndex = 4;
            this.buttonOptions.Text = "BTN_OPTIONS";
            this.buttonOptions.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonOptions.UseVisualStyleBackColor = true;
            this.buttonOptions.Click += new EventHandler(this.buttonOption_Click);
            // 
            // buttonSendEmail
            // 
            this.buttonSendEmail.BackColor = SystemColors.Control;
            this.buttonSendEmail.Dock = DockStyle.Left;
            this.buttonSendEmail.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonSendEmail.ForeColor = Color.Black;
            this.buttonSendEmail.Image = Properties.Resources.BtnMailBig;
            this.buttonSendEmail.Location = new Point(319, 0);
            this.buttonSendEmail.Name = "buttonSendEmail";
            this.buttonSendEmail.Size = new Size(110, 36);
            this.buttonSendEmail.TabIndex = 3;
            this.buttonSendEmail.Text = "BTN_SEND";
            this.buttonSendEmail.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonSendEmail.UseVisualStyleBackColor = true;
            this.buttonSendEmail.Click += new EventHandler(this.buttonSendEmail_Click);
            // 
            // buttonOpenPDF
            // 
            this.buttonOpenPDF.BackColor = SystemColors.Control;
            this.buttonOpenPDF.Dock = DockStyle.Left;
            this.buttonOpenPDF.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonOpenPDF.ForeColor = Color.Black;
            this.buttonOpenPDF.Image = Properties.Resources.BtnFileViewBig;
            this.buttonOpenPDF.Location = new Point(219, 0);
            this.buttonOpenPDF.Name = "buttonOpenPDF";
            this.buttonOpenPDF.Size = new Size(100, 36);
            this.buttonOpenPDF.TabIndex = 2;
            this.buttonOpenPDF.Text = "BTN_OPEN";
            this.buttonOpenPDF.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonOpenPDF.UseVisualStyleBackColor = true;
            this.buttonOpenPDF.Click += new EventHandler(this.buttonOpenPDF_Click);
            // 
            // buttonCancelConversion
            // 
            this.buttonCancelConversion.BackColor = SystemColors.Control;
            this.buttonCancelConversion.Dock = DockStyle.Left;
            this.buttonCancelConversion.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonCancelConversion.ForeColor = Color.Black;
            this.buttonCancelConversion.Image = Properties.Resources.BtnCancelBig;
            this.buttonCancelConversion.Location = new Point(100, 0);
            this.buttonCancelConversion.Name = "buttonCancelConversion";
            this.buttonCancelConversion.Size = new Size(119, 36);
            this.buttonCancelConversion.TabIndex = 1;
            this.buttonCancelConversion.Text = "BTN_CANCEL_CONVERSION";
            this.buttonCancelConversion.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonCancelConversion.UseVisualStyleBackColor = true;
            this.buttonCancelConversion.Click += new EventHandler(this.btnCancelConversion_Click);
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = SystemColors.Control;
            this.buttonStart.Dock = DockStyle.Left;
            this.buttonStart.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonStart.ForeColor = Color.Black;
            this.buttonStart.Image = Properties.Resources.BtnGoBig;
            this.buttonStart.Location = new Point(0, 0);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new Size(100, 36);
            this.buttonStart.TabIndex = 0;
            this.buttonStart.Text = "BTN_START";
            this.buttonStart.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            // 
            // officeStatusStrip1
            // 
            this.officeStatusStrip1.Dock = DockStyle.Bottom;
            this.officeStatusStrip1.ImageIndex = 0;
            this.officeStatusStrip1.Location = new Point(0, 112);
            this.officeStatusStrip1.Message = null;
            this.officeStatusStrip1.Name = "officeStatusStrip1";
            this.officeStatusStrip1.ShowGrip = true;
            this.officeStatusStrip1.Size = new Size(944, 32);
            this.officeStatusStrip1.StatusIcons = null;
            this.officeStatusStrip1.TabIndex = 2;
            this.officeStatusStrip1.Text = "officeStatusStrip1";
            // 
            // panelMainFill
            // 
            this.panelMainFill.Controls.Add(this.panelFill_Fill_1);
            this.panelMainFill.Controls.Add(this.panelFill_Bottom);
            this.panelMainFill.Controls.Add(this.panelSeparator);
            this.panelMainFill.Dock = DockStyle.Fill;
            this.panelMainFill.Location = new Point(0, 116);
            this.panelMainFill.Name = "panelMainFill";
            this.panelMainFill.Size = new Size(944, 414);
            this.panelMainFill.TabIndex = 1;
            // 
            // panelFill_Fill_1
            // 
            this.panelFill_Fill_1.Controls.Add(this.panelFileFolderSelect);
            this.panelFill_Fill_1.Controls.Add(this.listViewFileNames);
            this.panelFill_Fill_1.Dock = DockStyle.Fill;
            this.panelFill_Fill_1.Location = new Point(0, 0);
            this.panelFill_Fill_1.Name = "panelFill_Fill_1";
            this.panelFill_Fill_1.Size = new Size(944, 365);
            this.panelFill_Fill_1.TabIndex = 1;
            // 
            // panelFileFolderSelect
            // 
            this.panelFileFolderSelect.BackColor = SystemColors.InactiveCaption;
            this.panelFileFolderSelect.BorderStyle = BorderStyle.FixedSingle;
            this.panelFileFolderSelect.Controls.Add(this.buttonBackFromExplorerMode);
            this.panelFileFolderSelect.Controls.Add(this.explorerControl4);
            this.panelFileFolderSelect.Controls.Add(this.explorerControl5);
            this.panelFileFolderSelect.Controls.Add(this.explorerControl6);
            this.panelFileFolderSelect.Controls.Add(this.explorerControl3);
            this.panelFileFolderSelect.Controls.Add(this.explorerControl2);
            this.panelFileFolderSelect.Controls.Add(this.explorerControl1);
            this.panelFileFolderSelect.Location = new Point(147, 21);
            this.panelFileFolderSelect.Name = "panelFileFolderSelect";
            this.panelFileFolderSelect.Size = new Size(434, 246);
            this.panelFileFolderSelect.TabIndex = 19;
            // 
            // buttonBackFromExplorerMode
            // 
            this.buttonBackFromExplorerMode.BackColor = SystemColors.ControlText;
            this.buttonBackFromExplorerMode.Image = Properties.Resources.BackButton;
            this.buttonBackFromExplorerMode.Location = new Point(10, 19);
            this.buttonBackFromExplorerMode.Name = "buttonBackFromExplorerMode";
            this.buttonBackFromExplorerMode.Size = new Size(58, 55);
            this.buttonBackFromExplorerMode.TabIndex = 15;
            this.buttonBackFromExplorerMode.UseVisualStyleBackColor = false;
            this.buttonBackFromExplorerMode.Click += new EventHandler(this.buttonBackFromExplorerMode_Click);
            // 
            // explorerControl4
            // 
            this.explorerControl4.Backcolor = Color.White;
            this.explorerControl4.CheckMark = null;
            this.explorerControl4.ClickCallback = null;
            this.explorerControl4.ControlBorderstyle = BorderStyle.None;
            this.explorerControl4.ControlColor = Color.Gray;
            this.explorerControl4.ControlText = "";
            this.explorerControl4.Location = new Point(74, 202);
            this.explorerControl4.Name = "explorerControl4";
            this.explorerControl4.Size = new Size(171, 148);
            this.explorerControl4.TabIndex = 14;
            this.explorerControl4.Text = "explorerControl4";
            // 
            // explorerControl5
            // 
            this.explorerControl5.Backcolor = Color.White;
            this.explorerControl5.CheckMark = null;
            this.explorerControl5.ClickCallback = null;
            this.explorerControl5.ControlBorderstyle = BorderStyle.None;
            this.explorerControl5.ControlColor = Color.Gray;
            this.explorerControl5.ControlText = "";
            this.explorerControl5.Location = new Point(262, 202);
            this.explorerControl5.Name = "explorerControl5";
            this.explorerControl5.Size = new Size(166, 148);
            this.explorerControl5.TabIndex = 13;
            this.explorerControl5.Text = "explorerControl5";
            // 
            // explorerControl6
            // 
            this.explorerControl6.Backcolor = Color.White;
            this.explorerControl6.CheckMark = null;
            this.explorerControl6.ClickCallback = null;
            this.explorerControl6.ControlBorderstyle = BorderStyle.None;
            this.explorerControl6.ControlColor = Color.Gray;
            this.explorerControl6.ControlText = "";
            this.explorerControl6.Location = new Point(443, 202);
            this.explorerControl6.Name = "explorerControl6";
            this.explorerControl6.Size = new Size(171, 148);
            this.explorerControl6.TabIndex = 12;
            this.explorerControl6.Text = "explorerControl6";
            // 
            // explorerControl3
            // 
            this.explorerControl3.Backcolor = Color.White;
            this.explorerControl3.CheckMark = null;
            this.explorerControl3.ClickCallback = null;
            this.explorerControl3.ControlBorderstyle = BorderStyle.None;
            this.explorerControl3.ControlColor = Color.Gray;
            this.explorerControl3.ControlText = "";
            this.explorerControl3.Location = new Point(443, 30);
            this.explorerControl3.Name = "explorerControl3";
            this.explorerControl3.Size = new Size(171, 148);
            this.explorerControl3.TabIndex = 11;
            this.explorerControl3.Text = "explorerControl3";
            // 
            // explorerControl2
            // 
            this.explorerControl2.Backcolor = Color.White;
            this.explorerControl2.CheckMark = null;
            this.explorerControl2.ClickCallback = null;
            this.explorerControl2.ControlBorderstyle = BorderStyle.None;
            this.explorerControl2.ControlColor = Color.Gray;
            this.explorerControl2.ControlText = "";
            this.explorerControl2.Location = new Point(262, 30);
            this.explorerControl2.Name = "explorerControl2";
            this.explorerControl2.Size = new Size(166, 148);
            this.explorerControl2.TabIndex = 10;
            this.explorerControl2.Text = "explorerControl2";
            // 
            // explorerControl1
            // 
            this.explorerControl1.Backcolor = Color.White;
            this.explorerControl1.CheckMark = null;
            this.explorerControl1.ClickCallback = null;
            this.explorerControl1.ControlBorderstyle = BorderStyle.None;
            this.explorerControl1.ControlColor = Color.Gray;
            this.explorerControl1.ControlText = "";
            this.explorerControl1.Location = new Point(74, 30);
            this.explorerControl1.Name = "explorerControl1";
            this.explorerControl1.Size = new Size(171, 148);
            this.explorerControl1.TabIndex = 9;
            this.explorerControl1.Text = "explorerControl1";
            // 
            // listViewFileNames
            // 
            this.listViewFileNames.Dock = DockStyle.Fill;
            this.listViewFileNames.FileDropCallback = null;
            this.listViewFileNames.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.listViewFileNames.FullRowSelect = true;
            this.listViewFileNames.HideSelection = false;
            this.listViewFileNames.LineAfter = -1;
            this.listViewFileNames.LineBefore = -1;
            this.listViewFileNames.Location = new Point(0, 0);
            this.listViewFileNames.Name = "listViewFileNames";
            this.listViewFileNames.RowDropCallback = null;
            this.listViewFileNames.Size = new Size(944, 365);
            this.listViewFileNames.TabIndex = 3;
            this.listViewFileNames.UseCompatibleStateImageBehavior = false;
            this.listViewFileNames.ColumnClick += new ColumnClickEventHandler(this.listViewFileNames_ColumnClick);
            this.listViewFileNames.ItemChecked += new ItemCheckedEventHandler(this.listViewFileNames_ItemChecked);
            this.listViewFileNames.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.listViewFileNames_ItemSelectionChanged);
            this.listViewFileNames.KeyDown += new KeyEventHandler(this.listViewFileNames_KeyDown);
            this.listViewFileNames.MouseDoubleClick += new MouseEventHandler(this.listViewFileNames_MouseDoubleClick);
            // 
            // panelFill_Bottom
            // 
            this.panelFill_Bottom.Controls.Add(this.buttonBrowse);
            this.panelFill_Bottom.Controls.Add(this.textBoxTargetFile);
            this.panelFill_Bottom.Controls.Add(this.labelTargetLabel);
            this.panelFill_Bottom.Dock = DockStyle.Bottom;
            this.panelFill_Bottom.Location = new Point(0, 365);
            this.panelFill_Bottom.Name = "panelFill_Bottom";
            this.panelFill_Bottom.Size = new Size(944, 48);
            this.panelFill_Bottom.TabIndex = 4;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonBrowse.BackColor = SystemColors.Control;
            this.buttonBrowse.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonBrowse.Image = Properties.Resources.BtnFileOpenBig;
            this.buttonBrowse.Location = new Point(841, 8);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(100, 36);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "BTN_BROWSE";
            this.buttonBrowse.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxTargetFile
            // 
            this.textBoxTargetFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxTargetFile.BackColor = SystemColors.Window;
            this.textBoxTargetFile.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.textBoxTargetFile.ForeColor = SystemColors.ControlText;
            this.textBoxTargetFile.Location = new Point(180, 13);
            this.textBoxTargetFile.Name = "textBoxTargetFile";
            this.textBoxTargetFile.Size = new Size(651, 24);
            this.textBoxTargetFile.TabIndex = 1;
            this.textBoxTargetFile.Text = "C:\\temp\\PDF_Compressor.pdf";
            this.textBoxTargetFile.TextChanged += new EventHandler(this.textBoxTargetFile_TextChanged);
            this.textBoxTargetFile.Enter += new EventHandler(this.textBoxTargetFile_Enter);
            this.textBoxTargetFile.KeyUp += new KeyEventHandler(this.textBoxTargetFile_KeyUp);
            this.textBoxTargetFile.Leave += new EventHandler(this.textBoxTargetFile_Leave);
            this.textBoxTargetFile.MouseEnter += new EventHandler(this.textBoxTargetFile_MouseEnter);
            // 
            // labelTargetLabel
            // 
            this.labelTargetLabel.AutoSize = true;
            this.labelTargetLabel.Font = new Font("Arial Black", 15.75F, FontStyle.Bold);
            this.labelTargetLabel.ForeColor = Color.DimGray;
            this.labelTargetLabel.Location = new Point(4, 11);
            this.labelTargetLabel.Name = "labelTargetLabel";
            this.labelTargetLabel.Size = new Size(194, 30);
            this.labelTargetLabel.TabIndex = 0;
            this.labelTargetLabel.Text = "LABEL_TARGET";
            // 
            // panelSeparator
            // 
            this.panelSeparator.BorderStyle = BorderStyle.FixedSingle;
            this.panelSeparator.Dock = DockStyle.Bottom;
            this.panelSeparator.Location = new Point(0, 413);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new Size(944, 1);
            this.panelSeparator.TabIndex = 3;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(944, 674);
            this.Controls.Add(this.panelMainFill);
            this.Controls.Add(this.panelMainBottom);
            this.Controls.Add(this.panelMainTop);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new Size(960, 512);
            this.Name = "Main";
            this.Text = "PDF Compressor Desktop";
            this.FormClosing += new FormClosingEventHandler(this.Main_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.Main_FormClosed);
            this.Shown += new EventHandler(this.Main_Shown_1);
            this.Click += new EventHandler(this.Main_Click);
            this.HelpRequested += new HelpEventHandler(this.Main_HelpRequested);
            this.KeyDown += new KeyEventHandler(this.Main_KeyDown);
            this.Move += new EventHandler(this.Main_Move);
            this.Resize += new EventHandler(this.Main_Resize);
            this.panelMainTop.ResumeLayout(false);
            this.panelMainButtons.ResumeLayout(false);
            this.panelMainBottom.ResumeLayout(false);
            this.panelMainBottom_Fill.ResumeLayout(false);
            this.panelReport.ResumeLayout(false);
            this.panelProgress.ResumeLayout(false);
            this.panelProgress.PerformLayout();
            this.panelResult.ResumeLayout(false);
            this.panelInput.ResumeLayout(false);
            this.panelMainBottom_Fill_Bottom.ResumeLayout(false);
            this.panelMainFill.ResumeLayout(false);
            this.panelFill_Fill_1.ResumeLayout(false);
            this.panelFileFolderSelect.ResumeLayout(false);
            this.panelFill_Bottom.ResumeLayout(false);
            this.panelFill_Bottom.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Background conversion

        /// <summary>
        /// WorkerReportsProgress and WorkerSupportsCancellation must both be on. Without them
        /// BackgroundWorker throws InvalidOperationException from ReportProgress or CancelAsync.
        /// </summary>
        private void InitializeAsyncComponent()
        {
            m_oWorker = new BackgroundWorker();
            m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);
            m_oWorker.ProgressChanged += new ProgressChangedEventHandler(m_oWorker_ProgressChanged);
            m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);
            m_oWorker.WorkerReportsProgress = true;
            m_oWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Completion path for a cancelled run, called on the UI thread by
        /// m_oWorker_RunWorkerCompleted.
        /// </summary>
        private void RunWorkerCancelled()
        {
            _guiErrorLog.ShowErrorText(GxText.wrnOperationCancelled, GUIErrorLog.IconIndex.Icon_Warning);
            // The partly written output is deleted so no incomplete PDF is left at the target
            // path.
            _dataBase.Input.ResultFile.RemoveTargetFile();
            _dataBase.Output.ConversionResult = Output.EConversionResult.Cancelled;
            log.Info("conversion was cancelled.");
            _stopWatch.Stop();
            labelCompressionResult.Text = "--";
            _guiErrorLog.ShowErrorText(_dataBase.GetErrorText(true), GUIErrorLog.IconIndex.Icon_Error);
            // B_Cancel moves Processing to SelectedNotEmpty through State_ProcessingFailed.
            // Because the state has left Processing, the Close call below is no longer vetoed by
            // Main_FormClosing.
            GUI2StateEvent(GUICommand.B_Cancel, 0L);
            // -1 marks that no file is being processed.
            _dataBase.CurrentFileIndex = -1;
            if (_closeIsPending)
            {
                Close();
            }
        }

        /// <summary>
        /// Completion path when StartConversion reported failure. It removes the output, logs
        /// DataBase's error text, shows it in the status strip and opens the error-help dialog.
        /// </summary>
        private void RunWorkerError()
        {
            GxText errorText = _dataBase.GetErrorText(false);
            string message = errorText.ToText();
            _dataBase.Input.ResultFile.RemoveTargetFile();
            _dataBase.Output.ConversionResult = Output.EConversionResult.Defective;
            log.Error("conversion terminated with error.");
            log.Error(message);
            _stopWatch.Stop();
            labelCompressionResult.Text = "--";
            _guiErrorLog.ShowErrorText(errorText, GUIErrorLog.IconIndex.Icon_Error);
            // B_Error leaves Processing through State_ProcessingFailed, which also disables Open
            // and Send.
            GUI2StateEvent(GUICommand.B_Error, 0L);
            buttonErrorHelp_Click(null, null);
        }

        /// <summary>
        /// Completion path for a successful run. It shows sizes and the compression grade, and in
        /// mail mode sends and deletes the result before closing.
        /// </summary>
        private void RunWorkerOK()
        {
            log.Info("conversion terminated successfully.");
            _stopWatch.Stop();
            _guiErrorLog.ShowErrorText(GxText.msgSuccess, GUIErrorLog.IconIndex.Icon_Message);
            long inputSize, outputSize;
            // The output size is passed with B_OK. Because it is nonzero, UpdateCountAndSize shows
            // it instead of clearing the result labels.
            _dataBase.GetFileStatistic(out inputSize, out outputSize);
            GUI2StateEvent(GUICommand.B_OK, outputSize);
            _dataBase.Output.ConversionResult = Output.EConversionResult.Clean;
            pieChart1.Percent = _dataBase.Output.CompressionGrade;
            pieChart1.ImmediateUpdate();
            labelCompressionResult.Text = _dataBase.Output.SCompressionGrade();
            // A grade above 100 hides the pie chart and shows a warning box. Otherwise the chart
            // is shown, except in context-menu mode where that layout keeps it hidden.
            if (_dataBase.Output.CompressionGrade > 100)
            {
                pieChart1.Visible = false;
                MessageBox.Show(GxText.msgGrade.ToText(), GxText.guiProductTitle.ToText(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (!_inContextMenuMode)
            {
                pieChart1.Visible = true;
            }

            // In mail mode the window is hidden, the result is mailed, and a positive return from
            // SendEmail opens the error-help dialog. The temporary file is deleted and the window
            // closes whatever SendEmail returned.
            if (_bSendEmail)
            {
                this.Visible = false;
                if (_dataBase.SendEmail() > 0)
                {
                    buttonErrorHelp_Click(null, null);
                }
                _dataBase.Input.ResultFile.RemoveTargetFile();
                Close();
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns. It restores the cursor, stops the clock,
        /// swaps the progress panel for the result panel, removes the per-row bars and picks one of
        /// three paths. Exceptions from those steps are only logged, and the switch below sits
        /// outside the try, so a result badge is still set.
        /// </summary>
        private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                log.Debug("worker thread finished.");
                this.Cursor = Cursors.Default;
                _countingTimer.Stop();
                panelProgress.Visible = false;
                panelResult.Visible = true;
                RemoveProgressControls();
                // Cancellation is checked first, so a cancel request wins even if the engine also
                // reported an error.
                if (e.Cancelled)
                {
                    RunWorkerCancelled();
                }
                else if (_errorOccured || e.Error != null)
                {
                    RunWorkerError();
                }
                else
                {
                    RunWorkerOK();
                }
            }
            catch (Exception ex)
            {
                string message = string.Format("  an exception occurred after the conversion: {0}", ex.ToString());
                log.Error(message);
            }

            // Shows exactly one of the three result badges for the result the branch stored; any
            // other value hides all three.
            switch (_dataBase.Output.ConversionResult)
            {
                case Output.EConversionResult.Clean:
                    labelResultTypeOK.Visible = true;
                    labelResultTypeErr.Visible = false;
                    labelResultTypeCld.Visible = false;
                    break;
                case Output.EConversionResult.Defective:
                    labelResultTypeOK.Visible = false;
                    labelResultTypeErr.Visible = true;
                    labelResultTypeCld.Visible = false;
                    break;
                case Output.EConversionResult.Cancelled:
                    labelResultTypeOK.Visible = false;
                    labelResultTypeErr.Visible = false;
                    labelResultTypeCld.Visible = true;
                    break;
                default:
                    labelResultTypeOK.Visible = false;
                    labelResultTypeErr.Visible = false;
                    labelResultTypeCld.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Runs on the UI thread. UserState is null for the ReportProgress(0) calls made after a
        /// cancel request, and those calls draw nothing.
        /// </summary>
        private void m_oWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each UserData subclass carries the controls it paints, so the worker thread never
            // touches a control directly.
            UserData userData = (UserData)e.UserState;
            if (userData != null)
            {
                userData.DrawGUI();
            }
        }

        /// <summary>
        /// Runs on a worker thread and must not touch controls. StartConversion blocks until the
        /// engine finishes, calling the three callbacks below. Each callback returns false once
        /// cancellation is requested, so the engine stops early.
        /// </summary>
        private void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool success = false;
            _errorOccured = false;
            success = _dataBase.StartConversion(
                new PdfDtGeneralProgress(MainPDFGeneralProgressAsync),
                new PdfDtFileProgress(MainPDFFileProgressAsync),
                new PdfDtFileProgressCompletion(MainPDFFileProgressCompletionAsync),
                out _result);
            if (!success)
            {
                _errorOccured = true;
            }
            else
            {
                _dataBase.Output.CompressionGrade = _result;
            }
            // e.Cancel follows CancellationPending even when the engine completed. A cancel
            // clicked after the last file still takes the cancel path in RunWorkerCompleted.
            if (m_oWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Overall-progress callback, called on the worker thread. It stores the step in Output and
        /// posts a UserDataGeneralProgress for the main progress bar. Returning false asks the
        /// engine to stop.
        /// </summary>
        public bool MainPDFGeneralProgressAsync(int step, int totalSteps, EngineEnums.PdfDtProcessingStep currentTask)
        {
            // A zero total is skipped and the engine is told to continue.
            if (totalSteps == 0)
            {
                return true;
            }
            _dataBase.Output.GeneralProgress(step, totalSteps, currentTask);
            m_oWorker.ReportProgress(step, new UserDataGeneralProgress(_dataBase.Output, xpProgressBar1));
            if (m_oWorker.CancellationPending)
            {
                // The extra empty report carries no UserData and is ignored by
                // m_oWorker_ProgressChanged.
                m_oWorker.ReportProgress(0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Per-file progress callback, called on the worker thread. The first call for a file posts
        /// UpdateFileBegin to show the file name and task; every call posts UpdateFileProgress to
        /// move that row's bar.
        /// </summary>
        public bool MainPDFFileProgressAsync(int fileIndex, int step, int totalSteps, EngineEnums.PdfDtProcessingStep currentTask)
        {
            if (totalSteps == 0)
            {
                return true;
            }
            // The engine counts only active files. Its index is mapped to the full-list index so
            // it addresses the matching list row and file name.
            fileIndex = _dataBase.Input.MapFileNameIndexFromActive2FullList(fileIndex);
            if (_dataBase.Output.IsFileBeginning(fileIndex))
            {
                _dataBase.Output.FileBegin(_dataBase.Input.GetFileName(fileIndex), currentTask);
                m_oWorker.ReportProgress(100, new UpdateFileBegin(_dataBase.Output, labelCurrentTask, labelProgressFileName, labelProgressText));
                log.Debug(_dataBase.Output.SFileOutOf());
            }
            // Records the file in progress in DataBase until the completion callback resets it to
            // -1.
            _dataBase.CurrentFileIndex = fileIndex;
            _dataBase.Output.FileProgress(fileIndex, step, totalSteps, currentTask);
            m_oWorker.ReportProgress(step, new UpdateFileProgress(_dataBase.Output, new UserDataFileProgressDelegate(ShowPercent), labelCurrentTask));
            if (m_oWorker.CancellationPending)
            {
                m_oWorker.ReportProgress(0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called when the engine finishes one file. It clears the current-file marker, tells
        /// Output the file ended and posts UpdateFileEnd, which fills that row's bar to its
        /// maximum.
        /// </summary>
        public bool MainPDFFileProgressCompletionAsync(int fileIndex, int errorCode)
        {
            fileIndex = _dataBase.Input.MapFileNameIndexFromActive2FullList(fileIndex);
            string message = string.Format("   MainPDFFileProgressCompletionAsync: .. fileIndex={0}", fileIndex);
            log.Debug(message);
            _dataBase.CurrentFileIndex = -1;
            _dataBase.Output.FileEnd(fileIndex);
            m_oWorker.ReportProgress(100, new UpdateFileEnd(_dataBase.Output, new UserDataFileProgressDelegate(ShowPercent)));
            if (m_oWorker.CancellationPending)
            {
                m_oWorker.ReportProgress(0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the output path before a run and returns false when the run must not start.
        /// DataBase.CreateTargetPath reports No (logged only) or Error (error-help dialog and
        /// status text). The oracle object is built from the mail flag and the target name.
        /// </summary>
        private bool PrepareTargetFile()
        {
            string targetFile = textBoxTargetFile.Text;
            Oracle oracle = new OracleFileDelete(_bSendEmail, targetFile);
            TriState created = _dataBase.CreateTargetPath(targetFile, oracle);
            if (created == TriState.No)
            {
                log.Info(string.Format(" *** Do not create output file {0}", targetFile));
                return false;
            }
            if (created == TriState.Error)
            {
                log.Error(string.Format(" *** Failed to create output file {0}", targetFile));
                buttonErrorHelp_Click(null, null);
                _guiErrorLog.ShowErrorText(_dataBase.GetErrorText(false), GUIErrorLog.IconIndex.Icon_Error);
                return false;
            }
            log.Error(string.Format("     output file {0} created successfully", targetFile));
            int removedIndex;
            // The target is removed from the input list so the file being written is not also read
            // as an input.
            _dataBase.Input.RemoveFileFromList(targetFile, out removedIndex);
            _dataBase.Input.ResultFile.TargetFileName = targetFile;
            // The active count is taken after that removal. For example, 5 checked files that
            // include the target name give a total of 4.
            _dataBase.Output.FileTotalCount = _dataBase.Input.GetActiveFileCount();
            _dataBase.Dirty = true;
            return true;
        }

        /// <summary>
        /// Starts a conversion. Result labels, Output and the error flag are reset, and the target
        /// is prepared. Only when PrepareTargetFile succeeds does the state move to Processing, the
        /// progress panel and per-row bars appear, and the clock and worker start; otherwise the
        /// state stays unchanged.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            ClearAllResultLabels();
            _dataBase.Output.Clear();
            _errorOccured = false;
            _guiErrorLog.ShowErrorText(GxText.msgConversionStarted, GUIErrorLog.IconIndex.Icon_Message);
            panelFileFolderSelect.Visible = false;
            if (!PrepareTargetFile())
            {
                log.Info("+--------------------------------------------------+");
                log.Info("|     Conversion   NOT   started                   |");
                log.Info("+--------------------------------------------------+");
                return;
            }
            GUI2StateEvent(GUICommand.B_Start, 0L);
            panelProgress.Visible = true;
            panelResult.Visible = false;
            AddProgressControls();
            _stopWatch = Stopwatch.StartNew();
            _countingTimer.Start();
            log.Debug("worker thread started...");
            m_oWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Embeds one progress bar in the State column of every row. ShowPercent later finds each
        /// bar by that column and the row index. The list is disabled and its selection cleared so
        /// rows cannot be moved or checked during a run.
        /// </summary>
        private void AddProgressControls()
        {
            int stateColumn = FileBase.IndexOfColOrder(FileBase.HeaderColumn.State);
            foreach (ListViewItem item in listViewFileNames.Items)
            {
                XPProgress.XPProgressBar progressBar = new XPProgress.XPProgressBar();
                progressBar.Value = 0;
                progressBar.BorderStyle = BorderStyle.None;
                progressBar.BackColor = Color.FromArgb(240, 240, 240);
                listViewFileNames.AddEmbeddedControl(progressBar, stateColumn, item.Index);
            }
            listViewFileNames.Enabled = false;
            listViewFileNames.SelectedItems.Clear();
        }

        /// <summary>
        /// Undoes AddProgressControls and re-enables the list.
        /// </summary>
        private void RemoveProgressControls()
        {
            listViewFileNames.RemoveEmbeddedControls();
            listViewFileNames.Enabled = true;
        }

        /// <summary>
        /// Runs every 300 ms, the Interval set in InitializeComponentIntern, and copies the elapsed
        /// hours, minutes and seconds into dimTimeDuration. Exceptions are swallowed so a failing
        /// tick does not leave the timer event.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                _countingTimer.Tick();
                _countingTimer.GetTime();
                dimTimeDuration.SetTime(_countingTimer.Hour, _countingTimer.Minute, _countingTimer.Second);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only asks the worker to stop. The engine stops at its next callback, which sees
        /// CancellationPending and returns false. The wait cursor stays until RunWorkerCompleted
        /// sets the default cursor.
        /// </summary>
        private void btnCancelConversion_Click(object sender, EventArgs e)
        {
            if (m_oWorker.IsBusy)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                }
                catch (Exception)
                {
                }
                m_oWorker.CancelAsync();
            }
        }

        #endregion

        #region State machine

        /// <summary>
        /// True while a wrong target path keeps the window in WrongInput. textBoxTargetFile_Check
        /// uses it to colour the text and show the pop-up.
        /// </summary>
        private bool IsInErrorState()
        {
            return _stateMachine.GetActState() == GUIState.WrongInput;
        }

        /// <summary>
        /// Shortcut that passes the current target text and the first checked row.
        /// </summary>
        private StateCommand GUI2StateEvent(GUICommand guiCmd, long resultSize)
        {
            return GUI2StateEvent(guiCmd, textBoxTargetFile.Text, GetFirstSelected(), resultSize);
        }

        /// <summary>
        /// Translates a UI event into a state-machine command and applies it. It also writes check
        /// marks to DataBase, re-validates the target path, refreshes counts and sizes and updates
        /// the target-path pop-up. It returns the command it sent, Void when none applies.
        /// </summary>
        private StateCommand GUI2StateEvent(GUICommand guiCmd, string textboxOutputFile, object firstSelected, long resultSize)
        {
            StateCommand command = StateCommand.Void;
            // When nothing was checked before and nothing is checked now, the call ends here.
            // Check marks are not copied and the labels are not refreshed.
            if (_firstSelected == null && firstSelected == null)
            {
                return StateCommand.Void;
            }
            textboxOutputFile = textboxOutputFile.Trim();
            // Check marks are copied into DataBase before counting, so activeFileCount reflects
            // the current boxes.
            ActivateInputFiles();
            bool targetPathOk = _dataBase.FormalTargetPathCheck(textboxOutputFile) == 0;
            int activeFileCount = _dataBase.Input.GetActiveFileCount();

            // Commands not named here (moves, sort, row drag) leave command as Void, and Void is
            // what MakeTransition then receives.
            switch (guiCmd)
            {
                case GUICommand.B_Start:
                    command = StateCommand.Start;
                    break;
                case GUICommand.B_OK:
                    command = StateCommand.OK;
                    break;
                case GUICommand.B_Error:
                    command = StateCommand.Error;
                    break;
                case GUICommand.B_Cancel:
                    command = StateCommand.Cancel;
                    break;
                case GUICommand.B_Remove:
                case GUICommand.B_UnChkAll:
                case GUICommand.L_Uncheck:
                case GUICommand.L_Remove:
                    // For example, unchecking the last checked row gives an active count of 0 and
                    // ClearSL, which returns SelectedNotEmpty or WrongInput to SelectedEmpty.
                    if (activeFileCount == 0)
                    {
                        command = StateCommand.ClearSL;
                    }
                    break;
                case GUICommand.B_AddFile:
                case GUICommand.B_AddFolder:
                case GUICommand.B_AddPredef:
                case GUICommand.B_ChkAll:
                case GUICommand.L_DragDrop:
                    // ChangeFSL is sent only when the previous call saw nothing checked. Adding
                    // files to a non-empty selection sends Void.
                    if (_firstSelected == null)
                    {
                        command = StateCommand.ChangeFSL;
                    }
                    break;
                case GUICommand.T_Changed:
                    command = targetPathOk ? StateCommand.InsertOK : StateCommand.InsertERR;
                    break;
                // When files were already checked, a new check re-validates the target path
                // instead of signalling a first selection.
                case GUICommand.L_Check:
                    if (_firstSelected == null)
                    {
                        command = StateCommand.ChangeFSL;
                    }
                    else if (targetPathOk)
                    {
                        command = StateCommand.InsertOK;
                    }
                    else
                    {
                        command = StateCommand.InsertERR;
                    }
                    break;
            }

            // _firstSelected is updated before the transition, so the next call compares against this
            // call's first checked row.
            _firstSelected = firstSelected;
            // A result size of 0 clears the result labels. The nonzero values passed by sort, move
            // and text changes leave them as they are.
            UpdateCountAndSize(resultSize);
            _stateMachine.MakeTransition(command);
            // After every transition the text colour and error pop-up are brought in line with the
            // new state.
            textBoxTargetFile_Check();
            return command;
        }

        /// <summary>
        /// Registers the allowed (from, to, command, handler) transitions and fires Init. Typical
        /// path: Void to SelectedEmpty on Init; to SelectedNotEmpty on ChangeFSL; to WrongInput on
        /// InsertERR and back on InsertOK; to Processing on Start; back to SelectedNotEmpty on OK,
        /// Cancel or Error. No Start transition is registered from WrongInput or SelectedEmpty.
        /// </summary>
        private void InitStateMachine()
        {
            MainStateMachine machine = _stateMachine;
            machine.AddTransition(GUIState.Void, GUIState.SelectedEmpty, StateCommand.Init, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_NothingSelected));
            machine.AddTransition(GUIState.SelectedEmpty, GUIState.SelectedNotEmpty, StateCommand.ChangeFSL, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_SomethingSelected));
            machine.AddTransition(GUIState.WrongInput, GUIState.SelectedEmpty, StateCommand.ClearSL, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_NothingSelected));
            machine.AddTransition(GUIState.WrongInput, GUIState.WrongInput, StateCommand.InsertERR, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_NothingToDo));
            machine.AddTransition(GUIState.WrongInput, GUIState.SelectedNotEmpty, StateCommand.InsertOK, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_OKInput));
            machine.AddTransition(GUIState.SelectedNotEmpty, GUIState.SelectedEmpty, StateCommand.ClearSL, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_NothingSelected));
            machine.AddTransition(GUIState.SelectedNotEmpty, GUIState.SelectedNotEmpty, StateCommand.InsertOK, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_NothingToDo));
            machine.AddTransition(GUIState.SelectedNotEmpty, GUIState.WrongInput, StateCommand.InsertERR, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_WrongInput));
            machine.AddTransition(GUIState.SelectedNotEmpty, GUIState.Processing, StateCommand.Start, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_Processing));
            machine.AddTransition(GUIState.Processing, GUIState.SelectedNotEmpty, StateCommand.OK, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_ProcessingOK));
            machine.AddTransition(GUIState.Processing, GUIState.SelectedNotEmpty, StateCommand.Cancel, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_ProcessingFailed));
            machine.AddTransition(GUIState.Processing, GUIState.SelectedNotEmpty, StateCommand.Error, new StateMachine<GUIState, StateCommand>.TransitionFunc(State_ProcessingFailed));
            // Init runs State_NothingSelected, which touches controls, so this must follow
            // InitializeComponent.
            _stateMachine.MakeTransition(StateCommand.Init);
        }

        private void State_NothingToDo()
        {
        }

        /// <summary>
        /// Layout for no checked file. List and file buttons are on, Start and the target controls
        /// are off, and Open and Send follow the last run's outcome.
        /// </summary>
        private void State_NothingSelected()
        {
            buttonFileSelect.Enabled = true;
            buttonFolderSelect.Enabled = true;
            buttonPredefinedFolderSelect.Enabled = true;
            buttonMoveUp.Enabled = true;
            buttonMoveDown.Enabled = true;
            buttonDelete.Enabled = true;
            buttonAllFilesChecked.Enabled = true;
            buttonAllFilesUnChecked.Enabled = true;
            buttonStart.Enabled = false;
            buttonCancelConversion.Enabled = false;
            buttonOpenPDF.Enabled = _outputGenerated;
            buttonSendEmail.Enabled = _outputGenerated;
            buttonOptions.Enabled = true;
            buttonExit.Enabled = true;
            if (listViewFileNames != null)
            {
                listViewFileNames.Enabled = true;
                listViewFileNames.CheckBoxes = true;
            }
            buttonBrowse.Enabled = false;
            textBoxTargetFile.Enabled = false;
            // The target text is cleared without raising TextChanged, so no T_Changed event
            // re-enters GUI2StateEvent during this transition.
            SetTargetFile_by_Program("");
            panelFileFolderSelect.Enabled = true;
            State_SpecialModeAdjustments();
        }

        /// <summary>
        /// Layout for at least one checked file. Start and the target controls are enabled and an
        /// output name may be proposed.
        /// </summary>
        private void State_SomethingSelected()
        {
            buttonFileSelect.Enabled = true;
            buttonFolderSelect.Enabled = true;
            buttonPredefinedFolderSelect.Enabled = true;
            buttonMoveUp.Enabled = true;
            buttonMoveDown.Enabled = true;
            buttonDelete.Enabled = true;
            buttonAllFilesChecked.Enabled = true;
            buttonAllFilesUnChecked.Enabled = true;
            buttonStart.Enabled = true;
            buttonCancelConversion.Enabled = false;
            buttonOpenPDF.Enabled = _outputGenerated;
            buttonSendEmail.Enabled = _outputGenerated;
            buttonOptions.Enabled = true;
            buttonExit.Enabled = true;
            listViewFileNames.Enabled = true;
            listViewFileNames.CheckBoxes = true;
            buttonBrowse.Enabled = true;
            textBoxTargetFile.Enabled = true;
            ShowOutputFileName();
            panelFileFolderSelect.Enabled = true;
            State_SpecialModeAdjustments();
        }

        /// <summary>
        /// Keeps Start disabled while the target path fails the formal check.
        /// </summary>
        private void State_WrongInput()
        {
            buttonStart.Enabled = false;
        }

        private void State_OKInput()
        {
            buttonStart.Enabled = true;
        }

        /// <summary>
        /// Asks DataBase for a proposed output name, passing the current text by reference. The
        /// text box is written only when DataBase returns true, and without raising TextChanged.
        /// </summary>
        private void ShowOutputFileName()
        {
            string outputFile = textBoxTargetFile.Text;
            if (_dataBase.Input.ShowNewOutputFilename(ref outputFile))
            {
                SetTargetFile_by_Program(outputFile);
            }
        }

        /// <summary>
        /// Enables Start and the target controls and proposes an output name, touching no other
        /// buttons.
        /// </summary>
        private void State_ChangeFSL()
        {
            buttonStart.Enabled = true;
            buttonBrowse.Enabled = true;
            textBoxTargetFile.Enabled = true;
            ShowOutputFileName();
        }

        /// <summary>
        /// Disables everything except Cancel while a run is active. The window's close box still
        /// reaches Main_FormClosing, which asks before stopping.
        /// </summary>
        private void State_Processing()
        {
            buttonAllFilesChecked.Enabled = false;
            buttonAllFilesUnChecked.Enabled = false;
            buttonFileSelect.Enabled = false;
            buttonFolderSelect.Enabled = false;
            buttonPredefinedFolderSelect.Enabled = false;
            buttonMoveUp.Enabled = false;
            buttonMoveDown.Enabled = false;
            buttonDelete.Enabled = false;
            buttonStart.Enabled = false;
            buttonCancelConversion.Enabled = true;
            buttonOpenPDF.Enabled = false;
            buttonSendEmail.Enabled = false;
            buttonOptions.Enabled = false;
            buttonExit.Enabled = false;
            buttonBrowse.Enabled = false;
            textBoxTargetFile.Enabled = false;
            panelFileFolderSelect.Enabled = false;
            State_SpecialModeAdjustments();
        }

        /// <summary>
        /// Restores the idle layout after success and marks that an output exists, which enables
        /// Open and Send.
        /// </summary>
        private void State_ProcessingOK()
        {
            buttonAllFilesChecked.Enabled = true;
            buttonAllFilesUnChecked.Enabled = true;
            buttonFileSelect.Enabled = true;
            buttonFolderSelect.Enabled = true;
            buttonPredefinedFolderSelect.Enabled = true;
            buttonMoveUp.Enabled = true;
            buttonMoveDown.Enabled = true;
            buttonDelete.Enabled = true;
            buttonStart.Enabled = true;
            buttonCancelConversion.Enabled = false;
            _outputGenerated = true;
            buttonOpenPDF.Enabled = _outputGenerated;
            buttonSendEmail.Enabled = _outputGenerated;
            buttonOptions.Enabled = true;
            buttonExit.Enabled = true;
            buttonBrowse.Enabled = true;
            textBoxTargetFile.Enabled = true;
            panelFileFolderSelect.Enabled = true;
        }

        /// <summary>
        /// Same layout as State_ProcessingOK but marks that no output exists, so Open and Send stay
        /// disabled.
        /// </summary>
        private void State_ProcessingFailed()
        {
            buttonAllFilesChecked.Enabled = true;
            buttonAllFilesUnChecked.Enabled = true;
            buttonFileSelect.Enabled = true;
            buttonFolderSelect.Enabled = true;
            buttonPredefinedFolderSelect.Enabled = true;
            buttonMoveUp.Enabled = true;
            buttonMoveDown.Enabled = true;
            buttonDelete.Enabled = true;
            buttonStart.Enabled = true;
            buttonCancelConversion.Enabled = false;
            _outputGenerated = false;
            buttonOpenPDF.Enabled = _outputGenerated;
            buttonSendEmail.Enabled = _outputGenerated;
            buttonOptions.Enabled = true;
            buttonExit.Enabled = true;
            buttonBrowse.Enabled = true;
            textBoxTargetFile.Enabled = true;
            panelFileFolderSelect.Enabled = true;
        }

        /// <summary>
        /// In context-menu mode the target cannot be edited and Start and Options stay off,
        /// whichever state handler ran before.
        /// </summary>
        private void State_SpecialModeAdjustments()
        {
            if (_inContextMenuMode)
            {
                buttonBrowse.Visible = false;
                textBoxTargetFile.Enabled = false;
                buttonStart.Enabled = false;
                buttonOptions.Visible = false;
            }
        }

        #endregion

        #region List view

        /// <summary>
        /// Sets up the details view. Columns are added in FileBase.ColOrder with widths and
        /// alignments from _dictColDesc; the ID width of -2 asks ListView to size the column to its
        /// header. Icon lists get one small and one large image per supported extension.
        /// </summary>
        private bool DefineListView()
        {
            bool success = true;
            ListView listView = listViewFileNames;
            listView.View = View.Details;
            listView.LabelEdit = false;
            listView.AllowColumnReorder = false;
            listView.CheckBoxes = true;
            listView.FullRowSelect = true;
            listView.GridLines = true;
            listView.Sorting = SortOrder.None;
            listView.ShowItemToolTips = true;

            _dictColDesc.Add(FileBase.HeaderColumn.ID, new ColDescription(-2, HorizontalAlignment.Left));
            _dictColDesc.Add(FileBase.HeaderColumn.FileName, new ColDescription(250, HorizontalAlignment.Left));
            _dictColDesc.Add(FileBase.HeaderColumn.FileSize, new ColDescription(100, HorizontalAlignment.Right));
            _dictColDesc.Add(FileBase.HeaderColumn.PageCount, new ColDescription(50, HorizontalAlignment.Right));
            _dictColDesc.Add(FileBase.HeaderColumn.State, new ColDescription(200, HorizontalAlignment.Left));
            _dictColDesc.Add(FileBase.HeaderColumn.Folder, new ColDescription(500, HorizontalAlignment.Left));

            foreach (FileBase.HeaderColumn column in FileBase.ColOrder)
            {
                string header = FileBase.GetHeaderValue(column);
                ColDescription description = null;
                // A column in ColOrder without an entry in _dictColDesc is left out of the view.
                if (_dictColDesc.TryGetValue(column, out description) && description != null)
                {
                    listView.Columns.Add(header, description.Width, description.Alignment);
                }
            }

            ImageList smallImages = new ImageList();
            ImageList largeImages = new ImageList();
            // Images are added in SupportedExtensionList order, so an image's position is the
            // index that ListViewItem receives from file.ExtensionIndex in FillListView.
            foreach (string extension in _dataBase.Input.SupportedExtensionList)
            {
                bool iconFound = true;
                Icon smallIcon = null;
                Icon largeIcon = null;
                try
                {
                    smallIcon = FileIcon.IconFromExtension(extension, FileIcon.SystemIconSize.Small);
                    largeIcon = FileIcon.IconFromExtension(extension, FileIcon.SystemIconSize.Large);
                    if (smallIcon == null || largeIcon == null)
                    {
                        iconFound = false;
                    }
                }
                catch (Exception)
                {
                    iconFound = false;
                }
                // When the system has no icon for an extension, the icon registered for .txt is
                // used instead.
                if (!iconFound)
                {
                    try
                    {
                        smallIcon = FileIcon.IconFromExtension(".txt", FileIcon.SystemIconSize.Small);
                        largeIcon = FileIcon.IconFromExtension(".txt", FileIcon.SystemIconSize.Large);
                        if (smallIcon == null || largeIcon == null)
                        {
                            iconFound = false;
                        }
                    }
                    catch (Exception)
                    {
                        iconFound = false;
                    }
                }
                if (!iconFound)
                {
                    log.Debug(string.Format("no icon found for extension {0}", extension));
                }
                if (smallIcon != null)
                {
                    smallImages.Images.Add(smallIcon.ToBitmap());
                }
                if (largeIcon != null)
                {
                    largeImages.Images.Add(largeIcon.ToBitmap());
                }
            }
            listView.LargeImageList = largeImages;
            listView.SmallImageList = smallImages;
            listViewFileNames.AllowDrop = true;
            return success;
        }

        /// <summary>
        /// Picks the text colour, and for file-name cells with an error also the background. Error
        /// file names get their own pair of colours, with a paler text when unchecked. Any other
        /// cell of an unchecked row gets faded text, and checked rows keep black on the caller's
        /// row background.
        /// </summary>
        private void ComputeItemColor(ListViewItem item, FileBase.HeaderColumn col, out Color foreColor, ref Color backColor)
        {
            foreColor = Color.Black;
            FileBase file = (FileBase)item.Tag;
            if (col == FileBase.HeaderColumn.FileName)
            {
                if (file.HasError())
                {
                    if (!item.Checked)
                    {
                        backColor = Color.FromArgb(220, 220, 220);
                        foreColor = Color.FromArgb(240, 170, 140);
                        return;
                    }
                    backColor = Color.FromArgb(220, 220, 220);
                    foreColor = Color.FromArgb(180, 0, 50);
                    return;
                }
                if (!item.Checked)
                {
                    foreColor = Color.FromArgb(170, 170, 170);
                }
            }
            else if (!item.Checked)
            {
                foreColor = Color.FromArgb(170, 170, 170);
            }
        }

        /// <summary>
        /// Rebuilds every row from the given DataBase list and keeps the scroll position where
        /// possible. The first ColOrder column becomes the item text, and the others become
        /// coloured sub-items. The item text is later parsed as an integer entry key by the move
        /// and delete handlers and passed to GetActiveState, so the first column must hold that
        /// key.
        /// </summary>
        private void FillListView(List<FileBase> fileList)
        {
            ListView listView = listViewFileNames;
            int checkedCount = 0;
            int topIndex = -1;
            if (listView.Items.Count > 0)
            {
                ListViewItem topItem = listView.TopItem;
                topIndex = topItem.Index;
            }
            // The list is cleared before the empty checks, so an empty column order or file list
            // leaves an empty view.
            listView.Items.Clear();
            if (FileBase.ColOrder.Count == 0)
            {
                return;
            }
            if (fileList.Count == 0)
            {
                return;
            }

            // The check handler is detached while item.Checked is set from file.Active. Otherwise
            // each row would raise ItemChecked and send state events.
            ActivateListViewCheckCallback(false);
            for (int i = 0; i < fileList.Count; i++)
            {
                FileBase file = fileList[i];
                ListViewItem item = null;
                Color foreColor;
                Color backColor = Color.FromArgb(235, 235, 235);
                Font font = listView.Font;
                foreach (FileBase.HeaderColumn column in FileBase.ColOrder)
                {
                    // Even and odd rows get different backgrounds so neighbouring rows can be told
                    // apart.
                    if (i % 2 == 0)
                    {
                        backColor = Color.FromArgb(235, 235, 235);
                    }
                    else
                    {
                        backColor = Color.FromArgb(255, 255, 255);
                    }
                    string value = file.GetColumnValue(column);
                    if (item == null)
                    {
                        item = new ListViewItem(value, file.ExtensionIndex);
                        // Tag holds the FileBase object. Other handlers cast it back, and
                        // ReorderDataBase writes it into DataBase in row order.
                        item.Tag = file;
                        item.Checked = file.Active;
                    }
                    else
                    {
                        ComputeItemColor(item, column, out foreColor, ref backColor);
                        item.SubItems.Add(value, foreColor, backColor, font);
                    }
                }
                if (item != null)
                {
                    // Per-sub-item colours take effect only when the item's own style is not
                    // applied to its sub-items.
                    item.UseItemStyleForSubItems = false;
                    listView.Items.Add(item);
                    if (item.Checked)
                    {
                        checkedCount++;
                    }
                }
            }
            // Scrolls back to the row that was at the top before the rebuild when that index still
            // exists. For example, top row 12 with 20 rows left returns to 12; with 10 rows left
            // it stays at the top.
            if (topIndex >= 0 && listView.Items.Count > 0 && topIndex < listView.Items.Count)
            {
                listView.EnsureVisible(topIndex);
            }
            ActivateListViewCheckCallback(true);
        }

        /// <summary>
        /// Moves the embedded progress bar of one row. For example, row 2, step 3 of 10 sets that
        /// bar to maximum 10 and value 3. Rows past the end are ignored, and a step outside
        /// 0..totalsteps is ignored after the row has been scrolled into view.
        /// </summary>
        private void ShowPercent(int row, int step, int totalsteps)
        {
            ListView listView = listViewFileNames;
            if (row >= listView.Items.Count)
            {
                return;
            }
            listView.EnsureVisible(row);
            if (step < 0 || step > totalsteps)
            {
                return;
            }
            int stateColumn = FileBase.IndexOfColOrder(FileBase.HeaderColumn.State);
            XPProgress.XPProgressBar progressBar = (XPProgress.XPProgressBar)listViewFileNames.GetEmbeddedControl(stateColumn, row);
            if (progressBar != null)
            {
                progressBar.Maximum = totalsteps;
                progressBar.Value = step;
                progressBar.Update();
            }
        }

        /// <summary>
        /// Empties the fifth cell of a row and repaints only that cell's rectangle.
        /// </summary>
        private void ClearPercent(int row)
        {
            ListView listView = listViewFileNames;
            ListViewItem item = listView.Items[row];
            item.SubItems[4].Text = "";
            Rectangle bounds = item.SubItems[4].Bounds;
            listView.Invalidate(bounds);
            listView.Update();
        }

        /// <summary>
        /// Sorts by the clicked column. Clicking the current sort column again toggles between
        /// ascending and descending, and another column starts ascending. The sorted order is then
        /// written back to DataBase, so it also becomes the conversion order.
        /// </summary>
        private void listViewFileNames_ColumnClick_Intern(object sender, ColumnClickEventArgs e)
        {
            ListViewCustomReorder.ListViewDragDrop listView = listViewFileNames;
            if (e.Column == _lvwColumnSorter.SortColumn)
            {
                if (_lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    _lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    _lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                _lvwColumnSorter.SortColumn = e.Column;
                _lvwColumnSorter.Order = SortOrder.Ascending;
            }
            listView.ListViewItemSorter = _lvwColumnSorter;
            listView.Sort();
            // ReorderDataBase must run before FillListView, because the rebuild reads DataBase's
            // order. The sorter is then taken off, so that a rebuild adds the rows unsorted.
            ReorderDataBase();
            listView.ListViewItemSorter = null;
            FillListView(_dataBase.Input.GetFiles());
            listView.Invalidate();
            listView.Update();
            // L_Sort sends no command. Passing -1 keeps the result labels.
            GUI2StateEvent(GUICommand.L_Sort, -1L);
        }

        /// <summary>
        /// Called by the list view when files or folders are dropped onto it. When DataBase accepts
        /// none of them, nothing is redrawn and no message appears.
        /// </summary>
        private void FileDropCallback(string[] pathes)
        {
            if (pathes.Length == 0)
            {
                return;
            }
            Console.WriteLine("FileDropCallback");
            if (!_dataBase.Input.AddItems(pathes))
            {
                return;
            }
            FillListView(_dataBase.Input.GetFiles());
            GUI2StateEvent(GUICommand.L_DragDrop, 0L);
            _guiErrorLog.ShowErrorText(GxText.msgFolderSelected, GUIErrorLog.IconIndex.Icon_Message);
        }

        /// <summary>
        /// Called by the list view for a row drag: with true when the drag starts and with false
        /// after the drop. After the drop the displayed order is written to DataBase and the list
        /// is rebuilt from it.
        /// </summary>
        private void RowDropCallback(bool first)
        {
            if (first)
            {
                _lvwColumnSorter.Order = SortOrder.None;
            }
            else
            {
                ReorderDataBase();
                ListViewCustomReorder.ListViewDragDrop listView = listViewFileNames;
                FillListView(_dataBase.Input.GetFiles());
                listView.Invalidate();
                listView.Update();
            }
            GUI2StateEvent(GUICommand.L_Move, -1L);
        }

        /// <summary>
        /// Writes each row's FileBase object into DataBase at that row's position, so DataBase
        /// follows the visible order. Both lists are expected to have the same length.
        /// </summary>
        private void ReorderDataBase()
        {
            ListViewCustomReorder.ListViewDragDrop listView = listViewFileNames;
            int index = 0;
            foreach (ListViewItem item in listView.Items)
            {
                _dataBase.Input.SetFileObject(index++, item.Tag);
            }
        }

        /// <summary>
        /// Keyboard shortcuts: Alt+Up and Alt+Down move the selected row, Ctrl+A selects all rows
        /// and Delete removes the selection.
        /// </summary>
        private void listViewFileNames_KeyDown_Intern(object sender, KeyEventArgs e)
        {
            // buttonDelete is disabled only by State_Processing, so the shortcuts are off during a
            // run.
            if (!buttonDelete.Enabled)
            {
                return;
            }
            if (e.Alt && e.KeyCode == Keys.Up)
            {
                buttonMoveUp_Click(this, null);
                return;
            }
            if (e.Alt && e.KeyCode == Keys.Down)
            {
                buttonMoveDown_Click(this, null);
                return;
            }
            if (e.Control && e.KeyCode == Keys.A)
            {
                foreach (ListViewItem item in listViewFileNames.Items)
                {
                    item.Selected = true;
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                buttonDelete_Click(this, null);
            }
        }

        /// <summary>
        /// Double-clicking a row toggles its check box with the check handler detached. The new
        /// value goes straight to DataBase through ActivateInputFiles, and L_Check or L_Uncheck is sent.
        /// </summary>
        private void listViewFileNames_MouseDoubleClick_Intern(object sender, MouseEventArgs e)
        {
            ListViewItem item = listViewFileNames.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                return;
            }
            bool isChecked = !item.Checked;
            ActivateListViewCheckCallback(false);
            item.Checked = isChecked;
            ActivateInputFiles();
            GUI2StateEvent(isChecked ? GUICommand.L_Check : GUICommand.L_Uncheck, 0L);
            listViewFileNames.Invalidate();
            listViewFileNames.Update();
            ActivateListViewCheckCallback(true);
        }

        /// <summary>
        /// Accepts or reverts a check-box change. Nested or programmatic changes while the guard is
        /// set are reset to DataBase's stored state. Accepted changes recolour the row and send
        /// L_Check or L_Uncheck.
        /// </summary>
        private void listViewFileNames_ItemChecked_Intern(object sender, ItemCheckedEventArgs e)
        {
            if (_isInProgrammaticalChange)
            {
                e.Item.Checked = _dataBase.Input.GetActiveState(e.Item.Text);
                return;
            }
            _isInProgrammaticalChange = true;
            // The cursor is converted to form client coordinates, so the 18-pixel test below is
            // measured from the form's left client edge.
            Point clientPosition = this.PointToClient(Cursor.Position);
            int mouseX = clientPosition.X;
            // A change made with the cursor further right than 18 pixels is undone by restoring
            // DataBase's active state.
            if (mouseX > 18)
            {
                e.Item.Checked = _dataBase.Input.GetActiveState(e.Item.Text);
                _isInProgrammaticalChange = false;
                return;
            }

            Color foreColor;
            Color backColor = Color.Black;
            ListViewItem item = e.Item;
            if (item.Checked)
            {
                foreColor = Color.Black;
            }
            else
            {
                foreColor = Color.FromArgb(170, 170, 170);
            }
            foreach (FileBase.HeaderColumn column in FileBase.ColOrder)
            {
                // Sub-items are indexed by the column's enum value. This assumes every
                // HeaderColumn value equals its position in the row.
                ListViewItem.ListViewSubItem subItem = item.SubItems[(int)column];
                ComputeItemColor(item, column, out foreColor, ref backColor);
                subItem.ForeColor = foreColor;
            }
            GUI2StateEvent(e.Item.Checked ? GUICommand.L_Check : GUICommand.L_Uncheck, 0L);
            _isInProgrammaticalChange = false;
        }

        /// <summary>
        /// Attaches or detaches the ItemChecked handler. Each detach must be matched by one attach.
        /// Two attaches in a row would run the handler twice per change, while detaching a handler
        /// that is not attached has no effect.
        /// </summary>
        private void ActivateListViewCheckCallback(bool activate)
        {
            if (activate)
            {
                listViewFileNames.ItemChecked += new ItemCheckedEventHandler(listViewFileNames_ItemChecked);
                return;
            }
            listViewFileNames.ItemChecked -= new ItemCheckedEventHandler(listViewFileNames_ItemChecked);
        }

        /// <summary>
        /// Sets all check boxes, or only the selected ones when more than one row is selected.
        /// GUI2StateEvent runs before FillListView because it copies the boxes into DataBase, and
        /// the rebuild reads file.Active back.
        /// </summary>
        private void CheckItems(bool bcheck)
        {
            ActivateListViewCheckCallback(false);
            ListViewCustomReorder.ListViewDragDrop listView = listViewFileNames;
            ActivateListViewCheckCallback(false);
            if (listView.SelectedItems.Count > 1)
            {
                foreach (ListViewItem item in listView.SelectedItems)
                {
                    item.Checked = bcheck;
                }
            }
            else
            {
                foreach (ListViewItem item in listView.Items)
                {
                    item.Checked = bcheck;
                }
            }
            GUI2StateEvent(bcheck ? GUICommand.B_ChkAll : GUICommand.B_UnChkAll, 0L);
            ActivateListViewCheckCallback(true);
            FillListView(_dataBase.Input.GetFiles());
        }

        /// <summary>
        /// Keeps a row's check box at DataBase's stored state when its selection changes, so
        /// selecting a row by key or click never unchecks it.
        /// </summary>
        private void listViewFileNames_ItemSelectionChanged_Intern(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            e.Item.Checked = _dataBase.Input.GetActiveState(e.Item.Text);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// The status strip picks icons by position in this list, so new icons must keep the
        /// existing order.
        /// </summary>
        private void Init_StatusImages()
        {
            ImageList statusImages = new ImageList();
            statusImages.TransparentColor = Color.White;
            statusImages.Images.Add(Properties.Resources.ErrorIcon);
            statusImages.Images.Add(Properties.Resources.WarningIcon);
            statusImages.Images.Add(Properties.Resources.MessageIcon);
            statusImages.Images.Add(Properties.Resources.MessageIcon);
            statusImages.Images.Add(Properties.Resources.SmileyIcon);
            statusImages.Images.Add(Properties.Resources.HelpIcon);
            officeStatusStrip1.StatusIcons = statusImages;
        }

        /// <summary>
        /// Registers a help text for each control with LocalizationManager, so it must run after
        /// _localizationManager is created.
        /// </summary>
        private void InitializeInfoText()
        {
            _localizationManager.AddHelpText(buttonStart, GxText.helpbuttonStart);
            _localizationManager.AddHelpText(buttonOpenPDF, GxText.helpbuttonOpenPDF);
            _localizationManager.AddHelpText(buttonSendEmail, GxText.helpbuttonSendEmail);
            _localizationManager.AddHelpText(buttonOptions, GxText.helpbuttonOptions);
            _localizationManager.AddHelpText(buttonExit, GxText.helpbuttonExit);
            _localizationManager.AddHelpText(buttonBrowse, GxText.helpbuttonBrowse);
            _localizationManager.AddHelpText(textBoxTargetFile, GxText.helptextBoxTargetFile);
            _localizationManager.AddHelpText(buttonFileSelect, GxText.helpbuttonFileSelect);
            _localizationManager.AddHelpText(buttonFolderSelect, GxText.helpbuttonFolderSelect);
            _localizationManager.AddHelpText(buttonPredefinedFolderSelect, GxText.helpbuttonPredefinedFolderSelect);
            _localizationManager.AddHelpText(buttonMoveUp, GxText.helpbuttonMoveUp);
            _localizationManager.AddHelpText(buttonMoveDown, GxText.helpbuttonMoveDown);
            _localizationManager.AddHelpText(buttonDelete, GxText.helpbuttonDelete);
            _localizationManager.AddHelpText(buttonInfo, GxText.helpbuttonInfo);
            _localizationManager.AddHelpText(buttonHelp, GxText.helpbuttonHelp);
            _localizationManager.AddHelpText(buttonHelpDialog, GxText.helpbuttonHelpDlg);
            _localizationManager.AddHelpText(buttonAllFilesChecked, GxText.helpbuttonAllChecked);
            _localizationManager.AddHelpText(buttonAllFilesUnChecked, GxText.helpbuttonAllUnChecked);
            _localizationManager.AddHelpText(listViewFileNames, GxText.helplistViewFileNames);
            _localizationManager.AddHelpText(dimTimeDuration, GxText.helplabelTimeDuration);
            _localizationManager.AddHelpText(labelSizeInput, GxText.helplabelSizeInput);
            _localizationManager.AddHelpText(labelCountInput, GxText.helplabelCountInput);
            _localizationManager.AddHelpText(labelSizeOutput, GxText.helplabelSizeOutput);
            _localizationManager.AddHelpText(labelCompressionResult, GxText.helplabelCompressionResult);
            _localizationManager.AddHelpText(buttonLicenseKey, GxText.helpbuttonLicenseKey);
            _localizationManager.AddHelpText(checkBoxInfo, GxText.helpcheckBoxInfo);
        }

        /// <summary>
        /// Gives each control a tooltip with its help text. _reusableToolTip is replaced before
        /// most controls, and buttonHelp and buttonHelpDialog share one instance.
        /// </summary>
        private void InitializeTooltips()
        {
            _toolTipButtonExit = new ToolTip();
            _toolTipButtonExit.SetToolTip(buttonExit, GxText.helpbuttonExit.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonStart, GxText.helpbuttonStart.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonOpenPDF, GxText.helpbuttonOpenPDF.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonSendEmail, GxText.helpbuttonSendEmail.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonOptions, GxText.helpbuttonOptions.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonBrowse, GxText.helpbuttonBrowse.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(textBoxTargetFile, GxText.helptextBoxTargetFile.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonFileSelect, GxText.helpbuttonFileSelect.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonFolderSelect, GxText.helpbuttonFolderSelect.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonPredefinedFolderSelect, GxText.helpbuttonPredefinedFolderSelect.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonMoveUp, GxText.helpbuttonMoveUp.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonMoveDown, GxText.helpbuttonMoveDown.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonDelete, GxText.helpbuttonDelete.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonInfo, GxText.helpbuttonInfo.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonHelp, GxText.helpbuttonHelp.ToText());
            _reusableToolTip.SetToolTip(buttonHelpDialog, GxText.helpbuttonHelpDlg.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonAllFilesChecked, GxText.helpbuttonAllChecked.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonAllFilesUnChecked, GxText.helpbuttonAllUnChecked.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(listViewFileNames, GxText.helplistViewFileNames.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(dimTimeDuration, GxText.helplabelTimeDuration.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(labelSizeInput, GxText.helplabelSizeInput.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(labelCountInput, GxText.helplabelCountInput.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(labelSizeOutput, GxText.helplabelSizeOutput.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(labelCompressionResult, GxText.helplabelCompressionResult.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(buttonLicenseKey, GxText.helpbuttonLicenseKey.ToText());
            _reusableToolTip = new ToolTip();
            _reusableToolTip.SetToolTip(checkBoxInfo, GxText.helpcheckBoxInfo.ToText());
        }

        /// <summary>
        /// Registers the controls whose captions LocalizationManager manages and applies them with
        /// Update. The time-unit captions of the duration display are set directly.
        /// </summary>
        private void InitializeLocalization()
        {
            _localizationManager.AddText(this, buttonStart);
            _localizationManager.AddText(this, buttonOpenPDF);
            _localizationManager.AddText(this, buttonSendEmail);
            _localizationManager.AddText(this, buttonOptions);
            _localizationManager.AddText(this, buttonBrowse);
            _localizationManager.AddText(this, buttonCancelConversion);
            _localizationManager.AddText(this, buttonLogFile);
            _localizationManager.AddText(this, buttonExit);
            _localizationManager.AddText(this, labelTargetLabel);
            _localizationManager.AddText(this, labelInputFilesSize);
            _localizationManager.AddText(this, labelInputFilesCount);
            _localizationManager.AddText(this, labelOutputFileSize);
            _localizationManager.AddText(this, labelResultType);
            _localizationManager.AddText(this, labelResultTypeOK);
            _localizationManager.AddText(this, labelResultTypeErr);
            _localizationManager.AddText(this, labelResultTypeCld);
            _localizationManager.AddText(this, labelCompressionGrade);
            dimTimeDuration.HourInfo = GxText.timeHrs.ToText();
            dimTimeDuration.MinuteInfo = GxText.timeMin.ToText();
            dimTimeDuration.SecondInfo = GxText.timeSec.ToText();
            _localizationManager.Update();
        }

        /// <summary>
        /// Tests whether a DLL file exists and logs the outcome. A bare file name is resolved
        /// against the current working directory by File.Exists.
        /// </summary>
        private bool CheckDLL(string dllName)
        {
            log.Info("   CheckDLL()");
            bool exists = true;
            log.Info("checking dll: " + dllName + "...");
            if (!File.Exists(dllName))
            {
                log.Info("     ...DOES NOT EXIST!!");
                exists = false;
            }
            else
            {
                log.Info("  ..ok.");
            }
            return exists;
        }

        /// <summary>
        /// Checks the four required DLLs. The names of missing ones are joined with ';' into one
        /// message box, and the method returns true only when all four exist.
        /// </summary>
        private bool CheckDLLs()
        {
            log.Info("CheckDLLs()");
            bool allPresent = true;
            string message = "Fehlende DLL(s): ";
            List<string> dllNames = new List<string>();
            dllNames.Add("log4net.dll");
            dllNames.Add("PdfDtInterface.dll");
            dllNames.Add("PdfDtEngine.dll");
            dllNames.Add("SolbeRia.Utilities.dll");
            foreach (string dllName in dllNames)
            {
                if (!CheckDLL(dllName))
                {
                    allPresent = false;
                    message = message + dllName + ";";
                }
            }
            if (!allPresent)
            {
                message += "\nProgramm kann nicht gestartet werden.";
                MessageBox.Show(message);
            }
            return allPresent;
        }

        /// <summary>
        /// Compact layout for the command-line path. The toolbar, list and status strip are hidden,
        /// only the target row and report stay, and the window gets a fixed size that cannot be
        /// resized.
        /// </summary>
        private void ShowContextMenuFormLayout()
        {
            _inContextMenuMode = true;
            buttonBrowse.Enabled = false;
            textBoxTargetFile.Enabled = false;
            officeStatusStrip1.Visible = false;
            // The hidden status strip's height is removed from the bottom panel so no empty band
            // remains.
            panelMainBottom.Height -= officeStatusStrip1.Height;
            panelMainTop.Visible = false;
            panelFill_Fill_1.Visible = false;
            // With the list hidden, the fill panel shrinks to the height of the target row.
            panelMainFill.Height = panelFill_Bottom.Height;
            Size clientSize = textBoxTargetFile.ClientSize;
            // The text box takes over the hidden browse button's width plus 5 pixels.
            textBoxTargetFile.ClientSize = new Size(clientSize.Width + buttonBrowse.Width + 5, clientSize.Height);
            buttonBrowse.Visible = false;
            buttonStart.Visible = false;
            buttonOptions.Visible = false;
            pieChart1.Visible = false;
            labelVertSeparator5.Visible = false;
            _toolTipButtonExit.SetToolTip(buttonExit, GxText.helpbuttonExit2.ToText());
            // For example, with the design status strip height of 32 the window becomes 817 by
            // 188, set as minimum, maximum and actual size.
            int width = _minimalWindowSize.Width - 133;
            int height = 220 - officeStatusStrip1.Height;
            this.Height = height;
            this.MinimumSize = new Size(width, height);
            this.MaximumSize = new Size(width, height);
            Size = new Size(width, height);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ControlBox = true;
            ShowInTaskbar = false;
            FillExplorerControls();
            FillListView(_dataBase.Input.GetFiles());
            _guiErrorLog.ShowErrorText(GxText.msgFolderSelected, GUIErrorLog.IconIndex.Icon_Message);
            ClearAllResultLabels();
            UpdateCountAndSize(0L);
        }

        /// <summary>
        /// Loads the engine, sets the UI language, then builds and initialises the window in a
        /// fixed order. Any exception is shown, logged as fatal and rethrown, so the constructor
        /// fails.
        /// </summary>
        private void MainInitialization()
        {
            try
            {
                log.Info("+--------------------------------------------------+");
                log.Info("|          PDF Compressor Desktop started          |");
                log.Info("+--------------------------------------------------+");
                log.Info(string.Format("Product version {0}", SolbeRia.Utilities.AssemblyUtils.GetEntryAssemblyFileVersion()));
                PdfDtFactory.EngineType = PdfDtFactory.EngineTypes.DefaultEngine;
                IPdfDtEngine engine = PdfDtFactory.Engine;
                log.Debug("PdfDtEngine loaded");
                EngineEnums.PdfDtLicenseStatus licenseStatus = engine.LicenseStatus;
                log.Debug(string.Format("PdfDtEngine license status is {0}.", licenseStatus));
                GxText.InitializeSystemText();
                PdfDtFactory.EngineType = PdfDtFactory.EngineTypes.DefaultEngine;
                _language = Properties.Settings.Default.Language;
                // A stored language sets the UI culture of the current thread, so the resources
                // loaded afterwards use that language.
                if (!string.IsNullOrEmpty(_language))
                {
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(_language);
                    Type cultureInfoType = typeof(CultureInfo);
                    try
                    {
                        // The static DefaultThreadCurrentCulture property is tried first so that
                        // threads started later, such as the worker's, use this culture. The two
                        // non-public fields are fallbacks, and if all three attempts fail nothing
                        // changes.
                        cultureInfoType.InvokeMember("DefaultThreadCurrentCulture", BindingFlags.Static | BindingFlags.SetProperty, null, null, new object[] { Thread.CurrentThread.CurrentUICulture });
                    }
                    catch
                    {
                        try
                        {
                            cultureInfoType.InvokeMember("s_userDefaultUICulture", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField, null, null, new object[] { Thread.CurrentThread.CurrentUICulture });
                        }
                        catch
                        {
                            try
                            {
                                cultureInfoType.InvokeMember("m_userDefaultUICulture", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField, null, null, new object[] { Thread.CurrentThread.CurrentUICulture });
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Controls must exist before the state machine's Init handler touches them, and
                // LocalizationManager must exist before InitializeComponentIntern registers help
                // texts.
                InitializeComponent();
                panelProgress.Dock = DockStyle.Fill;
                InitializeAsyncComponent();
                InitStateMachine();
                _localizationManager = new LocalizationManager(_guiErrorLog);
                InitializeComponentIntern();
                InitializeLocalization();
                textBoxTargetFile.Left = labelTargetLabel.Right + 5;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in Main.Main: {0}.", ex);
                MessageBox.Show("Top-level exception: " + ex.Message, "PDF Compressor Desktop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                log.Fatal("Top-level exception: ", ex);
                throw;
            }
        }

        /// <summary>
        /// Wires the list view callbacks, columns and sorter, the status strip, the tiles, the
        /// clock, help texts and tooltips, then restores saved settings. Corrupt user settings end
        /// the process, after optionally deleting the file and restarting.
        /// </summary>
        private bool InitializeComponentIntern()
        {
            bool success = true;
            this.DoubleBuffered = true;
            UpdateLicenseStatus();
            Init_StatusImages();
            panelFileFolderSelect.Visible = false;
            InitExplorerControls();
            ListViewCustomReorder.ListViewDragDrop listView = listViewFileNames;
            listView.FileDropCallback = new ListViewCustomReorder.ListViewDragDrop.ListViewFileDragDrop(FileDropCallback);
            listView.RowDropCallback = new ListViewCustomReorder.ListViewDragDrop.ListViewRowDragDrop(RowDropCallback);
            bool listViewDefined = DefineListView();
            _lvwColumnSorter = new ListViewColumnSorter();
            _guiErrorLog.OutputLabel = officeStatusStrip1;
            if (listViewDefined)
            {
                _guiErrorLog.ShowErrorText(GxText.msgStart, GUIErrorLog.IconIndex.Icon_Message);
            }
            else
            {
                _guiErrorLog.ShowErrorText(GxText.wrnFileIcon, GUIErrorLog.IconIndex.Icon_Warning);
            }
            _countingTimer.SetEventHandler(new CountingTimer.timer_TickFunc(timer_Tick));
            // Sets the clock interval that timer_Tick runs at, 300 ms.
            _countingTimer.Interval = 300;
            InitializeInfoText();
            InitializeTooltips();
            pieChart1.Text1 = GxText.msgInput.ToText();
            pieChart1.Text2 = GxText.msgOutput.ToText();
            Shown += new EventHandler(Main_Shown);
            try
            {
                // RestoreLayout runs last because it sets engine options and window size and fills
                // the tiles, all of which must already exist.
                RestoreLayout();
            }
            catch (ConfigurationErrorsException ex)
            {
                string settingsFile = ((ConfigurationErrorsException)ex.InnerException).Filename;
                // On Yes the settings file is deleted and a restart is requested. In both cases
                // Environment.Exit then ends this process.
                if (MessageBox.Show("PdfCompressorDesktop.exe has detected that following user settings file has become corrupted: \n" + settingsFile + "\n\nThis may be due to a crash or improper exiting of the program. PdfCompressorDesktop.exe must reset your user settings in order to continue.\n\nClick Yes to automatically reset your user settings and continue.\n\nClick No if you wish to attempt manual repair or to rescue information before proceeding.", "Corrupt user settings", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
                {
                    File.Delete(settingsFile);
                    Application.Restart();
                }
                Environment.Exit(-1);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Collects the six tiles once and gives each its colour. On every call it sets each tile's
        /// check mark and click callback and refills the folder names.
        /// </summary>
        private void InitExplorerControls()
        {
            if (_explorerControls.Count == 0)
            {
                _explorerControls.Add(explorerControl1);
                _explorerControls.Add(explorerControl2);
                _explorerControls.Add(explorerControl3);
                _explorerControls.Add(explorerControl4);
                _explorerControls.Add(explorerControl5);
                _explorerControls.Add(explorerControl6);
                explorerControl1.ControlColor = Color.FromArgb(28, 187, 236);
                explorerControl2.ControlColor = Color.FromArgb(66, 133, 243);
                explorerControl3.ControlColor = Color.FromArgb(232, 63, 31);
                explorerControl4.ControlColor = Color.FromArgb(249, 149, 0);
                explorerControl5.ControlColor = Color.FromArgb(43, 70, 97);
                explorerControl6.ControlColor = Color.FromArgb(179, 179, 179);
            }
            foreach (ExplorerControl.ExplorerControl control in _explorerControls)
            {
                control.CheckMark = Properties.Resources.AllFilesChecked;
                control.ClickCallback = new ExplorerControl.ExplorerControl.ExplorerControlClick(ExplorerControlClick);
            }
            FillExplorerControls();
        }

        /// <summary>
        /// Handles the command line: p is the password and every f value is an input file. A failed
        /// password check opens the error-help dialog and returns false, so the constructor reports
        /// an error. In mail mode the temporary target name is shown in the text box.
        /// </summary>
        private bool ProcessCommandLine(ArgumentsCS.ArgumentList argl)
        {
            if (argl == null)
            {
                return false;
            }
            log.Info("**** START WITH COMMAND LINE (context menu version) *****");
            _showHelpDynamic = false;
            string password = argl.GetValue("p");
            ArgumentsCS.stringListMap arguments = argl.result();
            List<string> files = arguments.find_list("f");
            if (!_dataBase.CheckPassword(password, false))
            {
                buttonErrorHelp_Click(null, null);
                log.Error("----- password check failed; program aborted ------");
                return false;
            }
            _dataBase.Input.AddItems(files);
            if (_bSendEmail)
            {
                log.Info("     OPTION: send email = YES");
                textBoxTargetFile.Text = _dataBase.Input.ResultFile.TargetFileName;
                log.Info(string.Format("     TARGET FILE: {0}", _dataBase.Input.ResultFile.TargetFileName));
            }
            else
            {
                _dataBase.Input.ResultFile = new SolidResultFile();
                log.Info("     OPTION: send email = NO");
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Opens the help dialog offset by a quarter of the window size from the window's corner.
        /// The dialog's checkbox is read back into _showHelp, which SaveLayout persists.
        /// </summary>
        public void ShowHelpDialog()
        {
            Point location = new Point(Location.X + this.Width / 4, Location.Y + this.Height / 4);
            PdfDtHelp.DlgHelp dialog = new PdfDtHelp.DlgHelp();
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Location = location;
            dialog.ShowHelpDialog = _showHelp;
            dialog.ShowDialog();
            _showHelp = dialog.ShowHelpDialog;
            dialog.Dispose();
        }

        private void buttonBackFromExplorerMode_Click(object sender, EventArgs e)
        {
            panelFileFolderSelect.Visible = false;
            listViewFileNames.Focus();
        }

        /// <summary>
        /// Click handler for a folder tile. It works like picking a folder: a rejected path shows
        /// DataBase's error; an accepted one becomes the default folder, the list is rebuilt,
        /// result labels are cleared and B_AddPredef is sent.
        /// </summary>
        private void ExplorerControlClick(string path)
        {
            panelFileFolderSelect.Visible = false;
            if (!_dataBase.Input.AddItem(path))
            {
                _guiErrorLog.ShowErrorText(_dataBase.GetErrorText(true), GUIErrorLog.IconIndex.Icon_Error);
                return;
            }
            _dataBase.DefaultInputFolder = path;
            FillListView(_dataBase.Input.GetFiles());
            ClearAllResultLabels();
            _guiErrorLog.ShowErrorText(GxText.msgFolderSelected, GUIErrorLog.IconIndex.Icon_Message);
            listViewFileNames.Focus();
            // Clears the re-entrancy guard of the check handler before the state event.
            _isInProgrammaticalChange = false;
            GUI2StateEvent(GUICommand.B_AddPredef, 0L);
        }

        /// <summary>
        /// Arranges the tiles in rows of cntCol across the window, setting only Width and Left. For
        /// example, a client width of 944 with 3 columns gives 944 − 2·15 − 2·70 = 774, so tiles
        /// are 258 wide at lefts 70, 343 and 616, and the next row starts again at 70.
        /// </summary>
        private void AdjustExplorerControlsPosition(int cntCol)
        {
            int count = _explorerControls.Count;
            if (count == 0)
            {
                return;
            }
            if (cntCol <= 0)
            {
                return;
            }
            int margin = 70;
            int spacing = 15;
            int availableWidth = this.ClientRectangle.Width - (cntCol - 1) * spacing - 2 * margin;
            int controlWidth = availableWidth / cntCol;
            int rowStart = 0;
            int left = margin;
            while (rowStart < count)
            {
                for (int index = rowStart; index < rowStart + cntCol; index++)
                {
                    if (index >= count)
                    {
                        break;
                    }
                    ExplorerControl.ExplorerControl control = _explorerControls[index];
                    control.Width = controlWidth;
                    if (index == rowStart)
                    {
                        control.Left = left;
                    }
                    else
                    {
                        // Each following tile is placed one tile width plus the spacing to the
                        // right of the previous tile.
                        control.Left = left + controlWidth + spacing;
                    }
                    control.Invalidate();
                    left = control.Left;
                }
                rowStart += cntCol;
                left = margin;
            }
            foreach (ExplorerControl.ExplorerControl control in _explorerControls)
            {
                control.Update();
            }
        }

        /// <summary>
        /// Writes up to six folder names from DataBase into the tiles in order. Tiles beyond the
        /// number of returned names keep their previous text.
        /// </summary>
        private void FillExplorerControls()
        {
            int index = 0;
            List<string> folderNames = _dataBase.Input.GetFolderNames(_cntExplorerControls);
            foreach (string folderName in folderNames)
            {
                if (index >= _explorerControls.Count)
                {
                    break;
                }
                ExplorerControl.ExplorerControl control = _explorerControls[index++];
                control.ControlText = folderName;
            }
        }

        /// <summary>
        /// Copies the engine's quality, profile, compatibility and OCR settings into the options
        /// dialog and writes them back on OK. SaveLayout then persists them.
        /// </summary>
        private void buttonOption_Click(object sender, EventArgs e)
        {
            Dialogs.DlgOption dialog = new Dialogs.DlgOption(_localizationManager);
            IPdfDtEngine engine = PdfDtFactory.Engine;
            dialog.Quality = engine.Quality;
            dialog.Profile = engine.Profile;
            dialog.Compatibility = engine.Compatibility;
            dialog.OCR = engine.OCR;
            dialog.DialogWriteData();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                engine.Quality = dialog.Quality;
                engine.Profile = dialog.Profile;
                engine.Compatibility = dialog.Compatibility;
                engine.OCR = dialog.OCR;
                SaveLayout();
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Returns the Tag of the first checked row, or null when no row is checked. GUI2StateEvent
        /// compares this with _firstSelected to detect the first check.
        /// </summary>
        private object GetFirstSelected()
        {
            ListViewCustomReorder.ListViewDragDrop listView = listViewFileNames;
            object firstSelected = null;
            foreach (ListViewItem item in listView.Items)
            {
                if (firstSelected == null && item.Checked)
                {
                    firstSelected = item.Tag;
                    break;
                }
            }
            return firstSelected;
        }

        /// <summary>
        /// Copies every row's check box into DataBase as the file's active flag. Returns true when
        /// at least one file's flag changed.
        /// </summary>
        private bool ActivateInputFiles()
        {
            ListViewCustomReorder.ListViewDragDrop listView = listViewFileNames;
            bool changed = false;
            foreach (ListViewItem item in listView.Items)
            {
                if (_dataBase.Input.SetFileObjectActive(item.Tag, item.Checked))
                {
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// Invalidate followed by Update repaints the label at once instead of waiting for the
        /// message loop.
        /// </summary>
        private void FlushText(Label label, string value)
        {
            label.Text = value;
            label.Invalidate();
            label.Update();
        }

        private void FlushText(Label label, int value, string unit)
        {
            // For example, a value of 5 with unit " MB" shows "5 MB".
            label.Text = value.ToString() + (unit.Length > 0 ? unit : "");
            label.Invalidate();
            label.Update();
        }

        private void FlushText(Label label, int total_seconds)
        {
            // Only the minute and second parts are used. For example, 125 seconds gives minute 2
            // and second 5 and shows "02:05 Min". total_seconds must stay below 3600, because the
            // DateTime constructor rejects a minute value above 59.
            DateTime time = new DateTime(2008, 3, 9, 16, total_seconds / 60, total_seconds % 60, 123);
            string text = string.Format("{0:mm:ss}", time);
            label.Text = text + " Min";
            label.Invalidate();
            label.Update();
        }

        /// <summary>
        /// Resets output size, grade, duration, result badges and pie chart before a new run or a
        /// new selection.
        /// </summary>
        private void ClearAllResultLabels()
        {
            labelCompressionResult.Text = "--";
            labelSizeOutput.Text = "--";
            dimTimeDuration.Clear();
            labelResultTypeOK.Visible = false;
            labelResultTypeErr.Visible = false;
            labelResultTypeCld.Visible = false;
            pieChart1.Percent = 0;
            pieChart1.ImmediateUpdate();
        }

        private void Main_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hides the error pop-up, whose position is fixed in screen coordinates. It shows the size
        /// grip only in the normal window state and rearranges the tiles three per row.
        /// </summary>
        private void Main_Resize(object sender, EventArgs e)
        {
            if (errorTextWindow.Visible)
            {
                errorTextWindow.Hide();
            }
            if (WindowState != LastWindowState)
            {
                LastWindowState = WindowState;
                if (WindowState == FormWindowState.Maximized)
                {
                    officeStatusStrip1.ShowGrip = false;
                }
                if (WindowState == FormWindowState.Normal)
                {
                    officeStatusStrip1.ShowGrip = true;
                }
            }
            AdjustExplorerControlsPosition(3);
        }

        /// <summary>
        /// Persists settings once the window has closed.
        /// </summary>
        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveLayout();
        }

        /// <summary>
        /// Writes engine options and the help preference to the user settings. Outside context-menu
        /// mode it also writes window geometry, folders, the target name and the six tile folders,
        /// then saves. Save is called only outside context-menu mode, and all exceptions are
        /// swallowed.
        /// </summary>
        private void SaveLayout()
        {
            if (_restoringLayout)
            {
                return;
            }
            try
            {
                IPdfDtEngine engine = PdfDtFactory.Engine;
                Properties.Settings.Default.OptQuality = engine.Quality;
                Properties.Settings.Default.OptProfile = EngineEnums.Enum2Int(engine.Profile);
                Properties.Settings.Default.OptCompatibility = EngineEnums.Enum2Int(engine.Compatibility);
                Properties.Settings.Default.OptOCR = EngineEnums.Enum2Int(engine.OCR);
                Properties.Settings.Default.ShowHelpDialog = _showHelp;
                if (!_inContextMenuMode)
                {
                    // A maximized window stores only the flag, so the last normal size and
                    // position remain in the settings.
                    if (WindowState == FormWindowState.Maximized)
                    {
                        Properties.Settings.Default.LayoutWindowMaximized = true;
                    }
                    else
                    {
                        Properties.Settings.Default.LayoutWindowSize = Size;
                        Properties.Settings.Default.LayoutWindowPosition = Location;
                        Properties.Settings.Default.LayoutWindowMaximized = false;
                    }
                    _dataBase.Input.ResultFile.TargetFileName = textBoxTargetFile.Text;
                    Properties.Settings.Default.DefaultInputFolder = _dataBase.DefaultInputFolder;
                    Properties.Settings.Default.DefaultOutputFolder = _dataBase.Input.ResultFile.TargetFileName;
                    int folderNumber = 1;
                    List<string> folderNames = _dataBase.Input.GetFolderNames(_cntExplorerControls);
                    // Folder names are written in the order DataBase returns them, into slots 1 to
                    // 6.
                    foreach (string folderName in folderNames)
                    {
                        if (folderNumber == 1)
                        {
                            Properties.Settings.Default.PredefindedInputFolder1 = folderName;
                        }
                        else if (folderNumber == 2)
                        {
                            Properties.Settings.Default.PredefindedInputFolder2 = folderName;
                        }
                        else if (folderNumber == 3)
                        {
                            Properties.Settings.Default.PredefindedInputFolder3 = folderName;
                        }
                        else if (folderNumber == 4)
                        {
                            Properties.Settings.Default.PredefindedInputFolder4 = folderName;
                        }
                        else if (folderNumber == 5)
                        {
                            Properties.Settings.Default.PredefindedInputFolder5 = folderName;
                        }
                        else if (folderNumber == 6)
                        {
                            Properties.Settings.Default.PredefindedInputFolder6 = folderName;
                        }
                        folderNumber++;
                    }
                    Properties.Settings.Default.ShowInfo = checkBoxInfo.Checked;
                    Properties.Settings.Default.Save();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the default folder, help preference, tile folders, engine options and window
        /// geometry from the user settings. _restoringLayout is cleared in the finally block, even
        /// when loading fails.
        /// </summary>
        private void RestoreLayout()
        {
            try
            {
                Rectangle screen = SystemInformation.VirtualScreen;
                _restoringLayout = true;
                this.SuspendLayout();
                _dataBase.DefaultInputFolder = Properties.Settings.Default.DefaultInputFolder;
                _showHelp = Properties.Settings.Default.ShowHelpDialog;
                // The tile folders are handed over from slot 6 down to slot 1.
                _dataBase.Input.SetPredefinedFolder(Properties.Settings.Default.PredefindedInputFolder6);
                _dataBase.Input.SetPredefinedFolder(Properties.Settings.Default.PredefindedInputFolder5);
                _dataBase.Input.SetPredefinedFolder(Properties.Settings.Default.PredefindedInputFolder4);
                _dataBase.Input.SetPredefinedFolder(Properties.Settings.Default.PredefindedInputFolder3);
                _dataBase.Input.SetPredefinedFolder(Properties.Settings.Default.PredefindedInputFolder2);
                _dataBase.Input.SetPredefinedFolder(Properties.Settings.Default.PredefindedInputFolder1);
                FillExplorerControls();
                IPdfDtEngine engine = PdfDtFactory.Engine;
                engine.Quality = Properties.Settings.Default.OptQuality;
                engine.Profile = EngineEnums.Int2Profiles(Properties.Settings.Default.OptProfile);
                engine.Compatibility = EngineEnums.Int2Compats(Properties.Settings.Default.OptCompatibility);
                engine.OCR = EngineEnums.Int2OCRLanguages(Properties.Settings.Default.OptOCR);
                checkBoxInfo.Checked = Properties.Settings.Default.ShowInfo;

                Point savedPosition = Properties.Settings.Default.LayoutWindowPosition;
                Size savedSize = Properties.Settings.Default.LayoutWindowSize;
                // A negative saved position or size skips the geometry block and keeps the size
                // set by the control layout.
                if (savedPosition.X >= 0 && savedPosition.Y >= 0 && savedSize.Width >= 0 && savedSize.Height >= 0)
                {
                    int width = savedSize.Width;
                    int height = savedSize.Height;
                    if (width < 900)
                    {
                        width = _minimalWindowSize.Width;
                    }
                    if (height < 560)
                    {
                        height = _minimalWindowSize.Height;
                    }
                    // Small saved sizes are raised to the minimum and large ones capped at the
                    // virtual screen. For example, a saved 800×600 at (1500, 100) on a 1920×1080
                    // screen becomes 950×600 at (970, 100), because 1920 − 950 = 970.
                    Size = new Size(Math.Min(screen.Width, width), Math.Min(screen.Height, height));
                    // Without a manual start position the window system's default place would
                    // replace the restored one.
                    StartPosition = FormStartPosition.Manual;
                    Location = new Point(
                        Math.Min(screen.Width - Size.Width, Properties.Settings.Default.LayoutWindowPosition.X),
                        Math.Min(screen.Height - Size.Height, Properties.Settings.Default.LayoutWindowPosition.Y));
                }
                WindowState = Properties.Settings.Default.LayoutWindowMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
                this.ResumeLayout();
            }
            finally
            {
                this.ResumeLayout();
                _restoringLayout = false;
            }
        }

        /// <summary>
        /// Opens the licence-key dialog near the window centre and refreshes the licence display
        /// when it returns OK.
        /// </summary>
        private void buttonLicenseKey_Click(object sender, EventArgs e)
        {
            Dialogs.DlgLicenseKey dialog = new Dialogs.DlgLicenseKey(_localizationManager);
            Point location = new Point(Location.X + this.Width / 2 - 40, Location.Y + this.Height / 2 - 40);
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Location = location;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                UpdateLicenseStatus();
            }
            dialog.Dispose();
        }

        /// <summary>
        /// A valid licence disables the key button, shows the valid-licence image and uses the
        /// plain window title. Any other status enables the button and adds a demo-mode suffix to
        /// the title.
        /// </summary>
        private void UpdateLicenseStatus()
        {
            EngineEnums.PdfDtLicenseStatus licenseStatus = PdfDtFactory.Engine.LicenseStatus;
            if (licenseStatus == EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Licensed)
            {
                buttonLicenseKey.Enabled = false;
                buttonLicenseKey.Image = Properties.Resources.LicenseValid;
                this.Text = "PDF Compressor Desktop";
                return;
            }
            buttonLicenseKey.Enabled = true;
            buttonLicenseKey.Image = Properties.Resources.LicenseKey;
            this.Text = "PDF Compressor Desktop (Demo Mode)";
        }

        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Formats a byte count with binary units, 1 KB = 1024 bytes. Bytes get no decimals, KB
        /// one, and MB two below 100 MB and none from 100 up. For example, 1,572,864 bytes in MB
        /// gives "1.5 MB" and 512,000 bytes in KB gives "500 KB". The number uses the current
        /// culture's decimal separator.
        /// </summary>
        private string ConvertByte2MByte(long fileSize, FileSizeUnit unit)
        {
            string unitText;
            string valueText;
            long kiloByte = 1024L;
            long megaByte = 1024L * kiloByte;
            float value;
            int decimals = 1;
            switch (unit)
            {
                case FileSizeUnit.Bytes:
                    value = fileSize;
                    unitText = " B";
                    decimals = 0;
                    break;
                case FileSizeUnit.Kilobytes:
                    value = (float)fileSize / kiloByte;
                    unitText = " KB";
                    decimals = 1;
                    break;
                case FileSizeUnit.Megabytes:
                    value = (float)fileSize / megaByte;
                    unitText = " MB";
                    decimals = value >= 100f ? 0 : 2;
                    break;
                default:
                    value = (float)fileSize / megaByte;
                    unitText = " MB";
                    decimals = value >= 100f ? 0 : 2;
                    break;
            }
            float rounded = (float)Math.Round(value, decimals);
            // A positive size that rounds to zero shows "< 1". For example, 10 bytes in KB is
            // 0.0098, which rounds to 0.0 and shows "< 1 KB".
            if (fileSize > 0L && rounded == 0)
            {
                valueText = "< 1";
            }
            else
            {
                valueText = rounded.ToString();
            }
            return valueText + unitText;
        }

        /// <summary>
        /// Shows the active file count and input size, and the output size when one is given. A
        /// result size of 0 clears all result labels first.
        /// </summary>
        private void UpdateCountAndSize(long resultSize)
        {
            int activeCount = _dataBase.Input.GetActiveFileCount();
            long activeSize = _dataBase.Input.GetActiveFileSize();
            long oneMillion = 1000000L;
            labelCountInput.Text = activeCount.ToString();
            FileSizeUnit unit = FileSizeUnit.Megabytes;
            // Kilobytes are used when the input is above zero and below one million bytes. For
            // example, 800,000 bytes shows "781.3 KB" while 2,000,000 bytes shows "1.91 MB".
            if (activeSize > 0L && activeSize < oneMillion)
            {
                unit = FileSizeUnit.Kilobytes;
            }
            if (resultSize == 0L)
            {
                ClearAllResultLabels();
            }
            labelSizeInput.Text = ConvertByte2MByte(activeSize, unit);
            // The output size is formatted with the input's unit so both are shown in the same
            // unit.
            if (resultSize >= 0L)
            {
                labelSizeOutput.Text = resultSize == 0L ? "--" : ConvertByte2MByte(resultSize, unit);
            }
            labelCountInput.Invalidate();
            labelCountInput.Update();
            labelSizeInput.Invalidate();
            labelSizeInput.Update();
            labelSizeOutput.Invalidate();
            labelSizeOutput.Update();
        }

        /// <summary>
        /// Shows DataBase's current error text and faulty file in a dialog centred on the window.
        /// </summary>
        private void buttonErrorHelp_Click(object sender, EventArgs e)
        {
            DlgErrorHelp dialog = new DlgErrorHelp(_dataBase.GetErrorText(false), _dataBase.GetFaultyFile(), _localizationManager)
            {
                StartPosition = FormStartPosition.CenterParent
            };
            dialog.ShowDialog();
            dialog.Dispose();
        }

        private void Main_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// During a run the close request is always cancelled. When the user confirms,
        /// _closeIsPending is set and the worker is asked to stop; RunWorkerCancelled closes the
        /// window once the state has left Processing.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            GUIState state = _stateMachine.GetActState();
            if (state == GUIState.Processing)
            {
                DialogResult answer = MessageBox.Show(GxText.questionCancel.ToText(), GxText.guiProductTitle.ToText(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                e.Cancel = true;
                if (answer == DialogResult.Yes)
                {
                    _closeIsPending = true;
                    btnCancelConversion_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Title_MouseDown, Title_MouseMove and Title_MouseUp let the window be dragged by a title
        /// area while the mouse button is held.
        /// </summary>
        private void Title_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void Title_MouseDown(object sender, MouseEventArgs e)
        {
            startPoint = e.Location;
            drag = true;
        }

        private void Title_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                Point screenPoint = this.PointToScreen(new Point(e.X, e.Y));
                // The window's corner follows the cursor minus the offset recorded at MouseDown
                // and a fixed 8-pixel shift on both axes.
                Location = new Point(screenPoint.X - startPoint.X - 8, screenPoint.Y - startPoint.Y - 8);
            }
        }

        /// <summary>
        /// The list view event handlers below only forward to their _Intern counterparts.
        /// </summary>
        private void listViewFileNames_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewFileNames_ColumnClick_Intern(sender, e);
        }

        private void listViewFileNames_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            listViewFileNames_ItemChecked_Intern(sender, e);
        }

        private void listViewFileNames_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            listViewFileNames_ItemSelectionChanged_Intern(sender, e);
        }

        private void listViewFileNames_KeyDown(object sender, KeyEventArgs e)
        {
            listViewFileNames_KeyDown_Intern(sender, e);
        }

        private void listViewFileNames_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            listViewFileNames_MouseDoubleClick_Intern(sender, e);
        }

        private void Main_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
        }

        /// <summary>
        /// Opens the help dialog when the window first appears, unless the command-line path or the
        /// saved preference turned it off.
        /// </summary>
        private void Main_Shown_1(object sender, EventArgs e)
        {
            if (_showHelpDynamic)
            {
                ShowHelpDialog();
            }
        }

        private void buttonHelpDialog_Click(object sender, EventArgs e)
        {
            ShowHelpDialog();
        }

        private void textBoxTargetFile_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Entering the text box refreshes the error pop-up, so it appears as soon as a wrong path
        /// gets focus.
        /// </summary>
        private void textBoxTargetFile_Enter(object sender, EventArgs e)
        {
            textBoxTargetFile.Focus();
            textBoxTargetFile_Check();
        }

        /// <summary>
        /// Hovering over the text box takes focus, so the error pop-up appears without a click.
        /// </summary>
        private void textBoxTargetFile_MouseEnter(object sender, EventArgs e)
        {
            textBoxTargetFile.Focus();
            textBoxTargetFile_Check();
        }

        private void textBoxTargetFile_Leave(object sender, EventArgs e)
        {
            if (errorTextWindow.Visible)
            {
                errorTextWindow.Hide();
            }
        }

        /// <summary>
        /// In WrongInput the text turns dark red and the pop-up shows the cause text from DataBase.
        /// The pop-up opens only when the box has focus and the pop-up is not already visible. In
        /// every other state the text is black and the pop-up is hidden. Always returns true.
        /// </summary>
        private bool textBoxTargetFile_Check()
        {
            if (IsInErrorState())
            {
                textBoxTargetFile.ForeColor = Color.FromArgb(128, 0, 0);
                GxText errorText = _dataBase.GetErrorText(false);
                string cause = errorText != null ? errorText.ToCauseText() : "?? unknown ???";
                errorTextWindow.SetErrorText(cause);
                if (!errorTextWindow.Visible && textBoxTargetFile.Focused)
                {
                    // The pop-up is aligned with the character before the caret, or with the first
                    // character when the caret is at 0, and placed 20 pixels above the text box.
                    int charIndex = textBoxTargetFile.SelectionStart;
                    if (charIndex > 0)
                    {
                        charIndex--;
                    }
                    Point charPosition = textBoxTargetFile.GetPositionFromCharIndex(charIndex);
                    Point textBoxOrigin = textBoxTargetFile.PointToScreen(Point.Empty);
                    Point windowLocation = new Point(textBoxOrigin.X + charPosition.X, textBoxOrigin.Y - 20);
                    errorTextWindow.Show(this);
                    errorTextWindow.Location = windowLocation;
                }
            }
            else
            {
                textBoxTargetFile.ForeColor = Color.FromArgb(0, 0, 0);
                if (errorTextWindow.Visible)
                {
                    errorTextWindow.Hide();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the target text without raising TextChanged. State handlers call this during a
        /// transition, where a T_Changed event would re-enter GUI2StateEvent.
        /// </summary>
        private void SetTargetFile_by_Program(string text)
        {
            textBoxTargetFile.TextChanged -= new EventHandler(textBoxTargetFile_TextChanged);
            textBoxTargetFile.Text = text;
            textBoxTargetFile.TextChanged += new EventHandler(textBoxTargetFile_TextChanged);
        }

        /// <summary>
        /// User edits send T_Changed, which moves between WrongInput and SelectedNotEmpty. Passing
        /// -1 keeps the result labels.
        /// </summary>
        private void textBoxTargetFile_TextChanged(object sender, EventArgs e)
        {
            textBoxTargetFile.Focus();
            GUI2StateEvent(GUICommand.T_Changed, -1L);
            textBoxTargetFile.Focus();
        }

        private void Main_Move(object sender, EventArgs e)
        {
            if (errorTextWindow.Visible)
            {
                errorTextWindow.Hide();
            }
        }

        private void labelDalsadexLogo_Click(object sender, EventArgs e)
        {
            labelDalsadexLogo_Click_intern(sender, e);
        }

        #region Nested types

        /// <summary>
        /// Base for the objects posted through ReportProgress. m_oWorker_ProgressChanged calls
        /// DrawGUI on the UI thread, and this base version draws nothing.
        /// </summary>
        public class UserData
        {
            public UserData()
            {
            }

            public virtual void DrawGUI()
            {
            }
        }

        public class UserDataGeneralProgress : UserData
        {
            private Output _output;

            public UserDataGeneralProgress(Output output, XPProgress.XPProgressBar xpProgressBar)
            {
                _output = output;
                ProgressBar = xpProgressBar;
            }

            public XPProgress.XPProgressBar ProgressBar { get; set; }

            public override void DrawGUI()
            {
                // Percent of overall progress. For example, step 3 of 12 gives 3 · 100 / 12 = 25.
                ProgressBar.Value = _output.GeneralStep * 100 / _output.GeneralTotalSteps;
            }
        }

        /// <summary>
        /// Shows the task label, file name and the file-count text when the engine starts a file.
        /// Values are read from Output when DrawGUI runs, not when the object is created.
        /// </summary>
        public class UpdateFileBegin : UserData
        {
            private Label labelCurrentTask;
            private Label labelProgressFileName;
            private Label labelProgressText;
            private Output output;

            public UpdateFileBegin(Output output, Label labelCurrentTask, Label labelProgressFileName, Label labelProgressText)
            {
                this.output = output;
                this.labelProgressFileName = labelProgressFileName;
                this.labelCurrentTask = labelCurrentTask;
                this.labelProgressText = labelProgressText;
            }

            public override void DrawGUI()
            {
                labelCurrentTask.Text = output.SCurrentTask();
                labelCurrentTask.ForeColor = output.CurrentTaskForeColor();
                labelCurrentTask.BackColor = output.CurrentTaskBackColor();
                Font font = labelProgressFileName.Font;
                // The file name is shortened with an ellipsis to fit a 250-pixel-wide area in the
                // label's font.
                Rectangle bounds = new Rectangle(0, 0, 250, 10);
                labelProgressFileName.Text = StringExtensions.ComputeEllipsis(output.FileCurrentName, font, bounds);
                labelProgressText.Text = output.SFileOutOf();
                labelProgressText.Invalidate();
                labelProgressText.Update();
            }
        }

        /// <summary>
        /// Moves the current row's bar through the given delegate and refreshes the task label,
        /// reading Output when DrawGUI runs.
        /// </summary>
        public class UpdateFileProgress : UserData
        {
            private UserDataFileProgressDelegate _f;
            private Label labelCurrentTask;
            private Output output;

            public UpdateFileProgress(Output output, UserDataFileProgressDelegate f, Label labelCurrentTask)
            {
                this.output = output;
                this.labelCurrentTask = labelCurrentTask;
                _f = f;
            }

            public override void DrawGUI()
            {
                _f(output.FileIndex, output.FileStep, output.FileTotalSteps);
                labelCurrentTask.Text = output.SCurrentTask();
                labelCurrentTask.ForeColor = output.CurrentTaskForeColor();
                labelCurrentTask.BackColor = output.CurrentTaskBackColor();
            }
        }

        /// <summary>
        /// Fills a finished file's bar by calling the delegate with step equal to the total.
        /// </summary>
        public class UpdateFileEnd : UserData
        {
            private UserDataFileProgressDelegate _f;

            public UpdateFileEnd(Output output, UserDataFileProgressDelegate f)
            {
                _f = f;
                // Index and total are copied when the object is created. By the time DrawGUI runs
                // on the UI thread, Output may already describe the next file.
                FileIndex = output.FileIndex;
                FileTotalSteps = output.FileTotalSteps;
            }

            private int FileIndex { get; set; }

            private int FileTotalSteps { get; set; }

            public override void DrawGUI()
            {
                _f(FileIndex, FileTotalSteps, FileTotalSteps);
            }
        }

        /// <summary>
        /// State machine over GUIState and StateCommand. Its string overrides return the plain enum
        /// names.
        /// </summary>
        private class MainStateMachine : StateMachine<GUIState, StateCommand>
        {
            public MainStateMachine(GUIState startState) : base(startState)
            {
            }

            public override string StateToString(GUIState state)
            {
                return state.ToString("g");
            }

            public override string CmdToString(StateCommand cmd)
            {
                return cmd.ToString("g");
            }
        }

        /// <summary>
        /// Width and alignment of one list column, plus optional colours and font.
        /// </summary>
        private class ColDescription
        {
            public ColDescription(int width, HorizontalAlignment align)
            {
                Width = width;
                Alignment = align;
            }

            public ColDescription(int width, HorizontalAlignment align, Color fore, Color back, Font fn)
            {
                Width = width;
                Alignment = align;
                ForeColor = fore;
                BackColor = back;
                Font = fn;
            }

            public int Width { get; set; }

            public HorizontalAlignment Alignment { get; set; }

            public Color ForeColor { get; set; }

            public Color BackColor { get; set; }

            public Font Font { get; set; }
        }

        /// <summary>
        /// Unit chosen by UpdateCountAndSize and applied by ConvertByte2MByte.
        /// </summary>
        private enum FileSizeUnit
        {
            Bytes = 0,
            Kilobytes = 1,
            Megabytes = 2,
        }

        /// <summary>
        /// UI events sent to GUI2StateEvent. The B_ values come from buttons and worker completion,
        /// the L_ values from the list view and T_Changed from the target text box.
        /// </summary>
        private enum GUICommand
        {
            B_AddFile = 0,
            B_AddFolder = 1,
            B_AddPredef = 2,
            B_MoveDn = 3,
            B_MoveUp = 4,
            B_Remove = 5,
            B_ChkAll = 6,
            B_UnChkAll = 7,
            B_Start = 8,
            B_OK = 9,
            B_Error = 10,
            B_Cancel = 11,
            L_Sort = 12,
            L_Check = 13,
            L_Uncheck = 14,
            L_Remove = 15,
            L_Move = 16,
            L_DragDrop = 17,
            T_Changed = 18,
        }

        /// <summary>
        /// Window states. WrongInput means a bad target path, and Processing means a conversion is
        /// running.
        /// </summary>
        private enum GUIState
        {
            Void = 0,
            SelectedEmpty = 1,
            SelectedNotEmpty = 2,
            WrongInput = 3,
            Processing = 4,
        }

        /// <summary>
        /// Commands registered in InitStateMachine. Void is sent when an event needs no transition.
        /// </summary>
        private enum StateCommand
        {
            Void = 0,
            Init = 1,
            ClearSL = 2,
            InsertOK = 3,
            InsertERR = 4,
            ChangeFSL = 5,
            Start = 6,
            Cancel = 7,
            Error = 8,
            OK = 9,
        }

        /// <summary>
        /// Signature of ShowPercent, which UpdateFileProgress and UpdateFileEnd call to move a
        /// row's progress bar.
        /// </summary>
        public delegate void UserDataFileProgressDelegate(int row, int step, int totalsteps);

        #endregion
    }
}
