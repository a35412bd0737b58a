/*
 * Shows a registration dialog that reports the current license state and lets the user register
 * with either a two-part serial number or a license file. The constructor builds the controls,
 * reads the license state from SettingsUtils into _valid and _eval, and only then sets captions
 * and removes the controls for the unused entry mode, because the captions depend on that state.
 * Clicking Register runs TryRegister, which checks the key or file, stores it, and then re-reads
 * the state and refreshes captions and controls. Static settings for license files and help are
 * shared by every instance and must be set before a dialog is constructed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.IO;

using SolbeRia.Utilities.Settings;
using SolbeRia.Utilities.Resources;


namespace SolbeRia.Utilities.Registration
{
   /// <summary>
   /// Displays a registration dialog to the user.
   /// </summary>
   public class RegistrationDialog : System.Windows.Forms.Form
   {
      #region Data Members
      private PictureBox picProductLogo;
      private Label lblProductName;
      private Label lblProductVersion;
      private Label lblCopyright;
      private LinkLabel llblWWW;
      private Label lblLicense;
      private Button butTry;
      private Button butRegister;
      private Label lblLicenseCap;

      private Label lblSerial;
      private TextBox txtLicNum1;
      private TextBox txtLicNum2;
      private Label label1;
      private Label lblSep;
      private Button butHelp;
      private TextBox fileTextBox;
      private Button browseButton;
      /// <summary>
      /// Tracks whether license-file mode is active; it starts false to match the serial radio
      /// button being checked by default, and it flips on every CheckedChanged event.
      /// </summary>
      private bool _useFile;
      private RadioButton serialNumberRadioButton;
      private RadioButton licenseFileRadioButton;
      /// <summary>
      /// Read by InitControls and TryRegister, so changing it after construction only affects the
      /// file/serial branch choice, not which controls were removed.
      /// </summary>
      private static bool _handlePasswordFiles = true;
      private static string _helpFile = Res.GetHelpFile();
      /// <summary>
      /// Default help topic passed to Help.ShowHelp; callers may override it through HelpTopicID.
      /// </summary>
      private static int _topicID = 70;
      private ToolTip toolTip1;
      private System.ComponentModel.IContainer components;
      /// <summary>
      /// True if the key is valid.
      /// </summary>
      bool _valid;
      /// <summary>
      /// True if we are still in evaluation period
      /// </summary>
      bool _eval;

      /// <summary>
      /// Supplies product text by key, such as "FULLPRODUCTNAME" and "WEBSITE"; it is called on
      /// every caption refresh, so it must stay usable for the dialog's lifetime.
      /// </summary>
      private LocalizationHandlerDelegate _localizationHandler;

      #endregion Data Members

      #region IDisposable Members

      /// <summary>
      /// Disposes the components container, which owns toolTip1, before the base form releases its
      /// controls.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }

         base.Dispose(disposing);
      }
      #endregion // IDisposable Members

      /// <summary>
      /// Builds every control in both entry modes; InitControls later removes the set that the
      /// current mode does not use.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationDialog));
         this.butTry = new System.Windows.Forms.Button();
         this.lblProductName = new System.Windows.Forms.Label();
         this.lblProductVersion = new System.Windows.Forms.Label();
         this.lblCopyright = new System.Windows.Forms.Label();
         this.llblWWW = new System.Windows.Forms.LinkLabel();
         this.lblLicense = new System.Windows.Forms.Label();
         this.butRegister = new System.Windows.Forms.Button();
         this.lblLicenseCap = new System.Windows.Forms.Label();
         this.lblSerial = new System.Windows.Forms.Label();
         this.txtLicNum1 = new System.Windows.Forms.TextBox();
         this.txtLicNum2 = new System.Windows.Forms.TextBox();
         this.label1 = new System.Windows.Forms.Label();
         this.lblSep = new System.Windows.Forms.Label();
         this.butHelp = new System.Windows.Forms.Button();
         this.fileTextBox = new System.Windows.Forms.TextBox();
         this.serialNumberRadioButton = new System.Windows.Forms.RadioButton();
         this.licenseFileRadioButton = new System.Windows.Forms.RadioButton();
         this.browseButton = new System.Windows.Forms.Button();
         this.picProductLogo = new System.Windows.Forms.PictureBox();
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         ((System.ComponentModel.ISupportInitialize)(this.picProductLogo)).BeginInit();
         this.SuspendLayout();
         // 
         // butTry
         // 
         this.butTry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.butTry.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.butTry.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.butTry.Location = new System.Drawing.Point(376, 254);
         this.butTry.Name = "butTry";
         this.butTry.Size = new System.Drawing.Size(96, 24);
         this.butTry.TabIndex = 0;
         this.butTry.Text = "Try";
         this.butTry.Click += new System.EventHandler(this.butTry_Click);
         // 
         // lblProductName
         // 
         this.lblProductName.Location = new System.Drawing.Point(48, 72);
         this.lblProductName.Name = "lblProductName";
         this.lblProductName.Size = new System.Drawing.Size(208, 16);
         this.lblProductName.TabIndex = 7;
         this.lblProductName.Text = "Productname";
         // 
         // lblProductVersion
         // 
         this.lblProductVersion.Location = new System.Drawing.Point(256, 72);
         this.lblProductVersion.Name = "lblProductVersion";
         this.lblProductVersion.Size = new System.Drawing.Size(88, 16);
         this.lblProductVersion.TabIndex = 8;
         this.lblProductVersion.Text = "Productversion";
         // 
         // lblCopyright
         // 
         this.lblCopyright.Location = new System.Drawing.Point(48, 88);
         this.lblCopyright.Name = "lblCopyright";
         this.lblCopyright.Size = new System.Drawing.Size(296, 16);
         this.lblCopyright.TabIndex = 9;
         this.lblCopyright.Text = "Copyright";
         // 
         // llblWWW
         // 
         this.llblWWW.Location = new System.Drawing.Point(48, 104);
         this.llblWWW.Name = "llblWWW";
         this.llblWWW.Size = new System.Drawing.Size(288, 16);
         this.llblWWW.TabIndex = 1;
         this.llblWWW.TabStop = true;
         this.llblWWW.Text = "Webseite";
         this.llblWWW.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblWWW_LinkClicked);
         // 
         // lblLicense
         // 
         this.lblLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblLicense.Location = new System.Drawing.Point(184, 139);
         this.lblLicense.Name = "lblLicense";
         this.lblLicense.Size = new System.Drawing.Size(278, 16);
         this.lblLicense.TabIndex = 11;
         this.lblLicense.Text = "License";
         // 
         // butRegister
         // 
         this.butRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.butRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.butRegister.Location = new System.Drawing.Point(272, 254);
         this.butRegister.Name = "butRegister";
         this.butRegister.Size = new System.Drawing.Size(96, 24);
         this.butRegister.TabIndex = 4;
         this.butRegister.Text = "Register";
         this.butRegister.Click += new System.EventHandler(this.butRegister_Click);
         // 
         // lblLicenseCap
         // 
         this.lblLicenseCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblLicenseCap.Location = new System.Drawing.Point(48, 139);
         this.lblLicenseCap.Name = "lblLicenseCap";
         this.lblLicenseCap.Size = new System.Drawing.Size(136, 16);
         this.lblLicenseCap.TabIndex = 13;
         this.lblLicenseCap.Text = "License:";
         // 
         // lblSerial
         // 
         this.lblSerial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblSerial.Location = new System.Drawing.Point(48, 168);
         this.lblSerial.Name = "lblSerial";
         this.lblSerial.Size = new System.Drawing.Size(128, 16);
         this.lblSerial.TabIndex = 14;
         this.lblSerial.Text = "Serial Number:";
         // 
         // txtLicNum1
         // 
         this.txtLicNum1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.txtLicNum1.Location = new System.Drawing.Point(184, 168);
         this.txtLicNum1.Name = "txtLicNum1";
         this.txtLicNum1.Size = new System.Drawing.Size(128, 22);
         this.txtLicNum1.TabIndex = 2;
         // 
         // txtLicNum2
         // 
         this.txtLicNum2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.txtLicNum2.Location = new System.Drawing.Point(334, 168);
         this.txtLicNum2.Name = "txtLicNum2";
         this.txtLicNum2.Size = new System.Drawing.Size(128, 22);
         this.txtLicNum2.TabIndex = 3;
         // 
         // label1
         // 
         this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label1.Location = new System.Drawing.Point(315, 168);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(18, 24);
         this.label1.TabIndex = 17;
         this.label1.Text = "-";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // lblSep
         // 
         this.lblSep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.lblSep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this.lblSep.Location = new System.Drawing.Point(0, 238);
         this.lblSep.Name = "lblSep";
         this.lblSep.Size = new System.Drawing.Size(484, 2);
         this.lblSep.TabIndex = 18;
         // 
         // butHelp
         // 
         this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.butHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.butHelp.Location = new System.Drawing.Point(8, 254);
         this.butHelp.Name = "butHelp";
         this.butHelp.Size = new System.Drawing.Size(96, 24);
         this.butHelp.TabIndex = 5;
         this.butHelp.Text = "Help";
         this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
         // 
         // fileTextBox
         // 
         this.fileTextBox.Enabled = false;
         this.fileTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.fileTextBox.Location = new System.Drawing.Point(184, 198);
         this.fileTextBox.Name = "fileTextBox";
         this.fileTextBox.Size = new System.Drawing.Size(240, 22);
         this.fileTextBox.TabIndex = 19;
         // 
         // serialNumberRadioButton
         // 
         this.serialNumberRadioButton.AutoSize = true;
         this.serialNumberRadioButton.Checked = true;
         this.serialNumberRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
         this.serialNumberRadioButton.Location = new System.Drawing.Point(48, 169);
         this.serialNumberRadioButton.Name = "serialNumberRadioButton";
         this.serialNumberRadioButton.Size = new System.Drawing.Size(115, 20);
         this.serialNumberRadioButton.TabIndex = 24;
         this.serialNumberRadioButton.TabStop = true;
         this.serialNumberRadioButton.Text = "Serial Number:";
         this.serialNumberRadioButton.UseVisualStyleBackColor = true;
         this.serialNumberRadioButton.CheckedChanged += new System.EventHandler(this.serialNumberRadioButton_CheckedChanged);
         // 
         // licenseFileRadioButton
         // 
         this.licenseFileRadioButton.AutoSize = true;
         this.licenseFileRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
         this.licenseFileRadioButton.Location = new System.Drawing.Point(48, 199);
         this.licenseFileRadioButton.Name = "licenseFileRadioButton";
         this.licenseFileRadioButton.Size = new System.Drawing.Size(101, 20);
         this.licenseFileRadioButton.TabIndex = 25;
         this.licenseFileRadioButton.Text = "License File:";
         this.licenseFileRadioButton.UseVisualStyleBackColor = true;
         // 
         // browseButton
         // 
         this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.browseButton.Enabled = false;
         this.browseButton.Image = Properties.Resources.open;
         this.browseButton.Location = new System.Drawing.Point(425, 197);
         this.browseButton.Name = "browseButton";
         this.browseButton.Size = new System.Drawing.Size(37, 24);
         this.browseButton.TabIndex = 21;
         this.browseButton.UseVisualStyleBackColor = true;
         this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
         // 
         // picProductLogo
         // 
         this.picProductLogo.Image = ((System.Drawing.Image)(resources.GetObject("picProductLogo.Image")));
         this.picProductLogo.Location = new System.Drawing.Point(16, 16);
         this.picProductLogo.Name = "picProductLogo";
         this.picProductLogo.Size = new System.Drawing.Size(450, 50);
         this.picProductLogo.TabIndex = 6;
         this.picProductLogo.TabStop = false;
         // 
         // RegistrationDialog
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.CancelButton = this.butTry;
         this.ClientSize = new System.Drawing.Size(482, 286);
         this.Controls.Add(this.licenseFileRadioButton);
         this.Controls.Add(this.serialNumberRadioButton);
         this.Controls.Add(this.browseButton);
         this.Controls.Add(this.fileTextBox);
         this.Controls.Add(this.butHelp);
         this.Controls.Add(this.lblSep);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.txtLicNum2);
         this.Controls.Add(this.txtLicNum1);
         this.Controls.Add(this.lblSerial);
         this.Controls.Add(this.lblLicenseCap);
         this.Controls.Add(this.butRegister);
         this.Controls.Add(this.lblLicense);
         this.Controls.Add(this.llblWWW);
         this.Controls.Add(this.lblCopyright);
         this.Controls.Add(this.lblProductVersion);
         this.Controls.Add(this.lblProductName);
         this.Controls.Add(this.picProductLogo);
         this.Controls.Add(this.butTry);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.Name = "RegistrationDialog";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "DlgAbout";
         ((System.ComponentModel.ISupportInitialize)(this.picProductLogo)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      public RegistrationDialog(LocalizationHandlerDelegate localizationHandler)
      {
         _localizationHandler = localizationHandler;
         InitializeComponent();
         // Must run before InitializeCaptions, because the Try button's caption is chosen from
         // _eval and _valid.
         CheckAndUpdateLicense();

         InitializeCaptions();
         InitControls();
      }
      #region public properties

      /// <summary>
      /// Gets/Sets whether a license file may be used for registration.
      /// </summary>
      public static bool HandlePasswordFiles
      {
         get { return _handlePasswordFiles; }
         set { _handlePasswordFiles = value; }
      }
      /// <summary>
      /// Gets/Sets the help file name.
      /// </summary>
      public static string HelpFile
      {
         get { return _helpFile; }
         set { _helpFile = value; }
      }
      /// <summary>
      /// Gets/Sets the help topic ID
      /// </summary>
      public static int HelpTopicID
      {
         get { return _topicID; }
         set { _topicID = value; }
      }
      /// <summary>
      /// Gets/Sets the logo shown at the top of the dialog.
      /// </summary>
      public Image Image
      {
         get { return picProductLogo.Image; }
         set { picProductLogo.Image=value; }
      }
      #endregion // public properties

      /// <summary>
      /// Initializes all captions on the dialog
      /// </summary>
      private void InitializeCaptions()
      {
         // The window title and the product-name label both come from the "FULLPRODUCTNAME" key.
         Text = String.Format(Strings.FMT_REGISTER, _localizationHandler("FULLPRODUCTNAME"));
         lblProductName.Text = _localizationHandler("FULLPRODUCTNAME");
         lblProductVersion.Text = _localizationHandler("PRODUCTVERSIONSTRING");
         lblCopyright.Text = _localizationHandler("COPYRIGHT");
         String url = _localizationHandler("WEBSITE");
         llblWWW.Text = url;
         // Captions are refreshed after a successful registration, so an existing link is updated
         // in place rather than adding a second one.
         if (llblWWW.Links.Count == 0)
            llblWWW.Links.Add(0, url.Length, url);
         else
         {
            llblWWW.Links[0].Start = 0;
            llblWWW.Links[0].Length = url.Length;
            llblWWW.Links[0].LinkData = url;
         }

         lblLicenseCap.Text = Strings.CAP_LICENSE + ":";
         lblSerial.Text = Strings.CAP_SERIAL + ":";
         serialNumberRadioButton.Text = Strings.CAP_SERIAL + ":";
         licenseFileRadioButton.Text = Strings.CAP_LICENSE_FILE + ":";
         // Evaluate is shown only while an evaluation is still valid; an expired evaluation or a
         // full license shows Close.
         butTry.Text = _eval && _valid ? Strings.BUTTON_EVALUATE : Strings.BUTTON_CLOSE;
         butRegister.Text = Strings.BUTTON_REGISTER;
         butHelp.Text = Strings.BUTTON_HELP;
      }

      /// <summary>
      /// Initialize control visibility
      /// </summary>
      private void InitControls()
      {
         if (_handlePasswordFiles)
         {
            // In file mode the serial radio button sits at the serial label's position and takes
            // over its role, so the plain label is removed.
            Controls.Remove(lblSerial);

            // 
            // toolTip
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 500;
            // Force the ToolTip text to be displayed whether or not the form is active.
            this.toolTip1.ShowAlways = true;

            // Set up the ToolTip text for the browse button.
            this.toolTip1.SetToolTip(this.browseButton, Strings.BROWSE);
         }
         else
         {
            Controls.Remove(serialNumberRadioButton);
            Controls.Remove(licenseFileRadioButton);
            Controls.Remove(fileTextBox);
            Controls.Remove(browseButton);

            // Without the file row, the dialog is shortened to close the gap it leaves.
            Height -= 32;
         }
      }

      /// <summary>
      /// Updates the license information shown by the dialog
      /// </summary>
      private void CheckAndUpdateLicense()
      {
         string sError = null;
         // Sets both state flags and returns the status text shown in the license label.
         SettingsUtils.GetInfo(out _valid, out _eval, out sError);
         lblLicense.Text = sError;
      }

      /// <summary>
      /// Tries to register the product
      /// </summary>
      private void TryRegister()
      {
         TimeSpan tsLeft;
         try
         {
            // Placeholder key that CheckFile fills in by reference; the serial branch replaces it
            // with the parsed numbers.
            SettingsUtils.LRT_Number iKey = new SettingsUtils.LRT_Number(0, 0);
            if (_handlePasswordFiles && licenseFileRadioButton.Checked)
            {
               String sPasswordFile = fileTextBox.Text;
               if (String.IsNullOrEmpty(sPasswordFile))
               {
                  MessageBox.Show(Strings.MSG_EMPTY_LICENSE_FILE, Strings.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               }
               else if (!File.Exists(sPasswordFile))
               {
                  String sMsg = String.Format(Strings.FMT_UNABLE_TO_LOAD_FILE, sPasswordFile);
                  MessageBox.Show(sMsg, Strings.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               }
               else if (SettingsUtils.CheckFile(sPasswordFile, ref iKey, out tsLeft) == SettingsUtils.LRT_Error.OK)
               {
                  String sDest = Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar +
                     SettingsUtils.PasswordFile;
                  if (File.Exists(sDest))
                  {
                     DialogResult result = MessageBox.Show(Strings.MSG_REPLACE_LICENSE, Strings.WARNING, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                     // Cancel returns straight away, so butRegister.Enabled is not recalculated on
                     // this path.
                     if (result == DialogResult.Cancel)
                        return;
                  }
                  try
                  {
                     File.Copy(sPasswordFile, sDest, true);
                  }
                  catch
                  {
                     // A failed copy is reported, but the license state is still re-read below, so
                     // the status label shows whatever is currently stored.
                     String sMsg = String.Format(Strings.FMT_COPY_LICENSE_FILE_FAILED, sPasswordFile);
                     MessageBox.Show(sMsg, Strings.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  }
                  CheckAndUpdateLicense();
                  InitControls();
                  InitializeCaptions();
               }
               else
                  throw new Exception(Strings.MSG_INVALID_LICENSE);
            }
            else
            {
               // UInt32.Parse throws on empty, non-numeric or out-of-range text, and the outer
               // catch reports that as an invalid license.
               iKey = new SettingsUtils.LRT_Number(UInt32.Parse(txtLicNum1.Text), UInt32.Parse(txtLicNum2.Text));

               if (SettingsUtils.CheckKey(iKey, out tsLeft) == SettingsUtils.LRT_Error.OK)
               {
                  // The key is stored only after CheckKey returns OK, and the dialog is then
                  // refreshed from the stored state.
                  SettingsUtils.WriteKey(iKey);
                  CheckAndUpdateLicense();
                  InitControls();
                  InitializeCaptions();
               }
               else
                  throw new Exception(Strings.MSG_INVALID_LICENSE);
            }
         }
         catch
         {
            // Every failure in either branch, including the explicit throws above, ends here with
            // the same invalid-license message.
            MessageBox.Show(Strings.MSG_INVALID_LICENSE, Strings.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
         // Register stays enabled while evaluating or unlicensed; for example, a valid full
         // license (_valid true, _eval false) disables it.
         butRegister.Enabled = _eval || !_valid;
      }//TryRegister

      #region GUI Methods
      private void butTry_Click(object sender, System.EventArgs e)
      {
         Close();
      }
      private void butRegister_Click(object sender, System.EventArgs e)
      {
         TryRegister();
      }
      private void llblWWW_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         try
         {
            // LinkData holds the website text from the localization handler, which is handed to
            // the shell to open.
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
         }
         catch
         {
            MessageBox.Show(String.Format(Strings.FMT_RUN_URL_FAILED, e.Link.LinkData.ToString()), Strings.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }
      private void butHelp_Click(object sender, EventArgs e)
      {
         if (!String.IsNullOrEmpty(_helpFile))
         {
            // The help file is looked up beside the entry assembly; CodeBase is a file URI, so it
            // is converted to a local path through Uri first.
            String codebase = Assembly.GetEntryAssembly().CodeBase;
            Uri uri = new Uri(codebase);

            String path = Path.Combine(Path.GetDirectoryName(uri.LocalPath), _helpFile);
            Help.ShowHelp(this, path, HelpNavigator.TopicId, _topicID.ToString());
         }
      }

      private void serialNumberRadioButton_CheckedChanged(object sender, EventArgs e)
      {
         // The serial and file radio buttons form one group, so this handler fires once for each
         // change of the serial button, and toggling keeps _useFile in step with the file button.
         _useFile = !_useFile;
         // Only the inputs for the active mode are enabled, so TryRegister never reads a disabled
         // field's stale text as the chosen input.
         fileTextBox.Enabled = browseButton.Enabled = _useFile;
         txtLicNum1.Enabled = txtLicNum2.Enabled = !_useFile;

         if (_useFile)
            fileTextBox.Focus();
         else
            txtLicNum1.Focus();
      }

      private void browseButton_Click(object sender, EventArgs e)
      {
         using (OpenFileDialog dlg = new OpenFileDialog())
         {
            String sOldFile = fileTextBox.Text;
            // If the current text is a file path rather than a directory, the dialog opens in that
            // file's folder; a missing folder leaves the default start location.
            if (!String.IsNullOrEmpty(sOldFile))
            {
               if (!Directory.Exists(sOldFile))
                  sOldFile = Path.GetDirectoryName(sOldFile);
               if (Directory.Exists(sOldFile))
                  dlg.InitialDirectory = sOldFile;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
               fileTextBox.Text = dlg.FileName;
               fileTextBox.Focus();
               // Places the caret at the end of the path and scrolls to it, so the file name is
               // visible in the narrow box.
               fileTextBox.SelectionLength = 0;
               fileTextBox.SelectionStart = fileTextBox.Text.Length;
               fileTextBox.ScrollToCaret();
            }
         }
      }
      #endregion GUI Methods


      #region Properties
      /// <summary>
      /// Gets/Sets the product logo
      /// </summary>
      public Image ProductLogo
      {
         // Reads and sets the same picture box as Image, so both properties change one logo.
         get { return picProductLogo.Image; }
         set { picProductLogo.Image=value; }
      }
      #endregion Properties //

   }//RegistrationDialog
}
