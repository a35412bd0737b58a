using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SolbeRia.Utilities.Resources;
using SolbeRia.Utilities.Registration;
using SolbeRia.Utilities.Settings;
namespace SolbeRia.Utilities.Reporting
{
	/// <summary>
	/// Zusammenfassung für AboutDialog.
	/// </summary>
	public class AboutDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.PictureBox picProductLogo;
		private System.Windows.Forms.Label lblProductName;
		private System.Windows.Forms.Label lblProductVersion;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.LinkLabel llblWWW;
		private System.Windows.Forms.Label lblLicense;
		private System.Windows.Forms.Button butRegister;
		private System.Windows.Forms.Label lblSep;
		private System.Windows.Forms.PictureBox picCompanyLogo;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Licence validity and evaluation flags, filled by UpdateLicense from
		/// SettingsUtils.GetInfo.
		/// </summary>
		bool _regValid = false;
		bool _regEval = false;
		private bool _showReg = true;
		private string _helpFileName;
		/// <summary>
		/// Maps keys such as PRODUCTNAME and WEBSITE to display strings; SetCaptions calls it, and
		/// it is passed on to RegistrationDialog.
		/// </summary>
		private LocalizationHandlerDelegate _localizationHandler;

		public AboutDialog( LocalizationHandlerDelegate localizationHandler, bool showRegistration )
		{
			_localizationHandler = localizationHandler;
      _showReg = showRegistration;
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Hiding the licence controls also skips the settings lookup entirely.
			if ( _showReg == false )
			{
				lblLicense.Visible = false;
				butRegister.Visible = false;
			}
			else
			{
				UpdateLicense();
			}
			SetCaptions();
		}

    public AboutDialog( LocalizationHandlerDelegate localizationHandler )
      : this( localizationHandler, true )
		{
		}

    /// <summary>
    /// Gets or sets the path to the help file on hard disk.
    /// </summary>
    public string HelpFileName
    {
      get { return _helpFileName; }
      set { _helpFileName = value; }
    }

		private void SetCaptions( )
		{
			this.Text = Strings.CAP_ABOUT+" "+_localizationHandler("FULLPRODUCTNAME");
			lblProductName.Text = _localizationHandler("PRODUCTNAME");
			lblProductVersion.Text = _localizationHandler("PRODUCTVERSIONSTRING");
			lblCopyright.Text = _localizationHandler("COPYRIGHT");
			string url = _localizationHandler("WEBSITE");
			llblWWW.Text = url;
			// Makes the whole link text a single link whose data is the URL; the click handler
			// opens that data.
			llblWWW.Links.Add(0,url.Length,url);

			butOK.Text = Strings.BUTTON_OK;
			butRegister.Text = Strings.BUTTON_REGISTER;
		}

		private void UpdateLicense( )
		{
			string s;
			SettingsUtils.GetInfo( out _regValid, out _regEval, out s );
			lblLicense.Text = s;
		}

		private void butOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void llblWWW_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Hands the URL to the shell, which opens it in the default browser; any failure
				// is caught and shown as a warning that names the URL.
				System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
			}
			catch
			{
				MessageBox.Show( String.Format(Strings.FMT_RUN_URL_FAILED, e.Link.LinkData), Strings.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		private void butRegister_Click(object sender, System.EventArgs e)
		{
			// RegistrationDialog.HelpFile is static, so it is set only when a help file name is
			// known and is otherwise left as it was.
			if(!string.IsNullOrEmpty(_helpFileName))
        RegistrationDialog.HelpFile = _helpFileName;
			RegistrationDialog r = new RegistrationDialog(_localizationHandler);
			r.Icon = this.Icon;
			r.ProductLogo = this.ProductLogo;
			r.ShowDialog(this);
			// Reads the licence again after the modal registration dialog closes, so the label
			// shows any new registration.
			UpdateLicense();
		}

    /// <summary>
    /// Gets or sets the product logo.
    /// </summary>
    public Image ProductLogo
    {
      get { return this.picProductLogo.Image; }
      set { this.picProductLogo.Image = value; }
    }

    /// <summary>
    /// Gets or sets the company logo.
    /// </summary>
    public Image CompanyLogo
    {
      get { return picCompanyLogo.Image; }
      set { picCompanyLogo.Image = value; }
    }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
			this.butOK = new System.Windows.Forms.Button();
			this.picProductLogo = new System.Windows.Forms.PictureBox();
			this.lblProductName = new System.Windows.Forms.Label();
			this.lblProductVersion = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.llblWWW = new System.Windows.Forms.LinkLabel();
			this.lblLicense = new System.Windows.Forms.Label();
			this.butRegister = new System.Windows.Forms.Button();
			this.lblSep = new System.Windows.Forms.Label();
			this.picCompanyLogo = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picProductLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picCompanyLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// butOK
			// 
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOK.Location = new System.Drawing.Point(264, 200);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(96, 24);
			this.butOK.TabIndex = 5;
			this.butOK.Text = "OK";
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// picProductLogo
			// 
			this.picProductLogo.Image = ((System.Drawing.Image)(resources.GetObject("picProductLogo.Image")));
			this.picProductLogo.Location = new System.Drawing.Point(16, 16);
			this.picProductLogo.Name = "picProductLogo";
			this.picProductLogo.Size = new System.Drawing.Size(340, 50);
			this.picProductLogo.TabIndex = 6;
			this.picProductLogo.TabStop = false;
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
			this.lblCopyright.Location = new System.Drawing.Point(48, 96);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(296, 16);
			this.lblCopyright.TabIndex = 9;
			this.lblCopyright.Text = "Copyright";
			// 
			// llblWWW
			// 
			this.llblWWW.Location = new System.Drawing.Point(48, 120);
			this.llblWWW.Name = "llblWWW";
			this.llblWWW.Size = new System.Drawing.Size(288, 16);
			this.llblWWW.TabIndex = 10;
			this.llblWWW.TabStop = true;
			this.llblWWW.Text = "Webseite";
			this.llblWWW.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblWWW_LinkClicked);
			// 
			// lblLicense
			// 
			this.lblLicense.Location = new System.Drawing.Point(48, 144);
			this.lblLicense.Name = "lblLicense";
			this.lblLicense.Size = new System.Drawing.Size(296, 16);
			this.lblLicense.TabIndex = 11;
			this.lblLicense.Text = "License";
			// 
			// butRegister
			// 
			this.butRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butRegister.Location = new System.Drawing.Point(160, 200);
			this.butRegister.Name = "butRegister";
			this.butRegister.Size = new System.Drawing.Size(96, 24);
			this.butRegister.TabIndex = 12;
			this.butRegister.Text = "Register";
			this.butRegister.Click += new System.EventHandler(this.butRegister_Click);
			// 
			// lblSep
			// 
			this.lblSep.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.lblSep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSep.Location = new System.Drawing.Point(0, 184);
			this.lblSep.Name = "lblSep";
			this.lblSep.Size = new System.Drawing.Size(370, 2);
			this.lblSep.TabIndex = 19;
			// 
			// picCompanyLogo
			// 
			this.picCompanyLogo.Image = ((System.Drawing.Image)(resources.GetObject("picCompanyLogo.Image")));
			this.picCompanyLogo.Location = new System.Drawing.Point(296, 96);
			this.picCompanyLogo.Name = "picCompanyLogo";
			this.picCompanyLogo.Size = new System.Drawing.Size(64, 80);
			this.picCompanyLogo.TabIndex = 20;
			this.picCompanyLogo.TabStop = false;
			// 
			// AboutDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butOK;
			this.ClientSize = new System.Drawing.Size(368, 232);
			this.Controls.Add(this.picCompanyLogo);
			this.Controls.Add(this.lblSep);
			this.Controls.Add(this.butRegister);
			this.Controls.Add(this.lblLicense);
			this.Controls.Add(this.llblWWW);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblProductVersion);
			this.Controls.Add(this.lblProductName);
			this.Controls.Add(this.picProductLogo);
			this.Controls.Add(this.butOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AboutDialog";
			((System.ComponentModel.ISupportInitialize)(this.picProductLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picCompanyLogo)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
