namespace SolbeRia.Utilities.Reporting
{
	partial class UpdateDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.butOK = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelMostRecentVersionNumber = new System.Windows.Forms.Label();
			this.labelCurrentVersionNumber = new System.Windows.Forms.Label();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelMostRecentVersion = new System.Windows.Forms.Label();
			this.lblLicense = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelCurrentVersion = new System.Windows.Forms.Label();
			this.lblSep = new System.Windows.Forms.Label();
			this.labelVersionMessage = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// butOK
			// 
			this.butOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOK.Location = new System.Drawing.Point(118, 237);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(96, 24);
			this.butOK.TabIndex = 22;
			this.butOK.Text = "BUTTON_OK";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.labelVersionMessage);
			this.panel1.Controls.Add(this.labelMostRecentVersionNumber);
			this.panel1.Controls.Add(this.labelCurrentVersionNumber);
			this.panel1.Controls.Add(this.buttonBrowse);
			this.panel1.Controls.Add(this.labelMostRecentVersion);
			this.panel1.Controls.Add(this.lblLicense);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.labelCurrentVersion);
			this.panel1.Location = new System.Drawing.Point(0, -2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(334, 227);
			this.panel1.TabIndex = 23;
			// 
			// labelMostRecentVersionNumber
			// 
			this.labelMostRecentVersionNumber.AutoSize = true;
			this.labelMostRecentVersionNumber.BackColor = System.Drawing.Color.White;
			this.labelMostRecentVersionNumber.Location = new System.Drawing.Point(154, 158);
			this.labelMostRecentVersionNumber.Name = "labelMostRecentVersionNumber";
			this.labelMostRecentVersionNumber.Size = new System.Drawing.Size(63, 13);
			this.labelMostRecentVersionNumber.TabIndex = 15;
			this.labelMostRecentVersionNumber.Text = "<unknown>";
			// 
			// labelCurrentVersionNumber
			// 
			this.labelCurrentVersionNumber.AutoSize = true;
			this.labelCurrentVersionNumber.BackColor = System.Drawing.Color.White;
			this.labelCurrentVersionNumber.Location = new System.Drawing.Point(154, 132);
			this.labelCurrentVersionNumber.Name = "labelCurrentVersionNumber";
			this.labelCurrentVersionNumber.Size = new System.Drawing.Size(63, 13);
			this.labelCurrentVersionNumber.TabIndex = 14;
			this.labelCurrentVersionNumber.Text = "<unknown>";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonBrowse.Location = new System.Drawing.Point(99, 189);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(134, 23);
			this.buttonBrowse.TabIndex = 13;
			this.buttonBrowse.Text = "BUTTON_BROWSE";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// labelMostRecentVersion
			// 
			this.labelMostRecentVersion.AutoSize = true;
			this.labelMostRecentVersion.BackColor = System.Drawing.Color.White;
			this.labelMostRecentVersion.Location = new System.Drawing.Point(27, 158);
			this.labelMostRecentVersion.Name = "labelMostRecentVersion";
			this.labelMostRecentVersion.Size = new System.Drawing.Size(169, 13);
			this.labelMostRecentVersion.TabIndex = 12;
			this.labelMostRecentVersion.Text = "CAP_MOST_RECENT_VERSION";
			// 
			// lblLicense
			// 
			this.lblLicense.BackColor = System.Drawing.Color.White;
			this.lblLicense.Location = new System.Drawing.Point(27, 159);
			this.lblLicense.Name = "lblLicense";
			this.lblLicense.Size = new System.Drawing.Size(228, 16);
			this.lblLicense.TabIndex = 11;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Image = global::SolbeRia.Utilities.Properties.Resources.PdfCompressorLogo;
			this.pictureBox1.ImageLocation = "";
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point(15, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Padding = new System.Windows.Forms.Padding(2);
			this.pictureBox1.Size = new System.Drawing.Size(298, 80);
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			// 
			// labelCurrentVersion
			// 
			this.labelCurrentVersion.AutoSize = true;
			this.labelCurrentVersion.BackColor = System.Drawing.Color.White;
			this.labelCurrentVersion.Location = new System.Drawing.Point(27, 132);
			this.labelCurrentVersion.Name = "labelCurrentVersion";
			this.labelCurrentVersion.Size = new System.Drawing.Size(141, 13);
			this.labelCurrentVersion.TabIndex = 9;
			this.labelCurrentVersion.Text = "CAP_CURRENT_VERSION";
			// 
			// lblSep
			// 
			this.lblSep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSep.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSep.Location = new System.Drawing.Point(0, 224);
			this.lblSep.Name = "lblSep";
			this.lblSep.Size = new System.Drawing.Size(332, 2);
			this.lblSep.TabIndex = 24;
			// 
			// labelVersionMessage
			// 
			this.labelVersionMessage.AutoSize = true;
			this.labelVersionMessage.BackColor = System.Drawing.Color.White;
			this.labelVersionMessage.Location = new System.Drawing.Point(27, 106);
			this.labelVersionMessage.Name = "labelVersionMessage";
			this.labelVersionMessage.Size = new System.Drawing.Size(0, 13);
			this.labelVersionMessage.TabIndex = 16;
			// 
			// UpdateDialog
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(332, 272);
			this.Controls.Add(this.lblSep);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "CAP_UPDATE_INFO";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblLicense;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelCurrentVersion;
		private System.Windows.Forms.Label labelMostRecentVersion;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Label labelMostRecentVersionNumber;
		private System.Windows.Forms.Label labelCurrentVersionNumber;
		private System.Windows.Forms.Label lblSep;
		private System.Windows.Forms.Label labelVersionMessage;
	}
}
