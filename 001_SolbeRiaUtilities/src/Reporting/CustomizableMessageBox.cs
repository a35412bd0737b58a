/*
 * Shows a modal message box that works like MessageBox.Show but lets the user tick "don't show
 * again" for a message identified by a key. The static Show overloads fill in defaults and end in
 * the full overload. That overload first looks the key up in a static dictionary shared by all
 * instances and, on a hit, returns the stored answer without showing anything. Otherwise the
 * constructor builds the form, sizes it to the text and relabels and rearranges the buttons, and
 * the Shown event focuses the default button. When the dialog closes, a ticked box records the
 * answer under the key.
 */
namespace SolbeRia.Utilities.Reporting {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using SolbeRia.Utilities.Resources;

  public class CustomizableMessageBox : Form {
    /// <summary>
    /// Storage for all messages that should not be displayed again.
    /// </summary>
    private static MessageDictionary DisabledMessageDictionary = new MessageDictionary();
    /// <summary>
    /// Widest the message label may grow, in pixels; longer text is laid out in rows of this width.
    /// </summary>
    private const int MAX_LABEL_WIDTH = 600;
    /// <summary>
    /// DLG_WIDTH_OFFSET and DLG_HEIGHT_OFFSET are the room kept around the label for the icon,
    /// margins and button panel; InitializeMessageBox adds them to the label size to get the dialog
    /// size.
    /// </summary>
    private const int DLG_WIDTH_OFFSET = 90;
    private const int DLG_HEIGHT_OFFSET = 110;
    private IContainer components;
    private PictureBox pictureBox;
    private Label messageLabel;
    private Panel panel1;
    private CheckBox dontShowAgainCheckBox;
    private Button cancelButton;
    private Button okButton;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose( bool disposing ) {
      if ( disposing && components != null ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizableMessageBox));
      this.pictureBox = new System.Windows.Forms.PictureBox();
      this.messageLabel = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.dontShowAgainCheckBox = new System.Windows.Forms.CheckBox();
      this.cancelButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // pictureBox
      // 
      resources.ApplyResources(this.pictureBox, "pictureBox");
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.TabStop = false;
      // 
      // messageLabel
      // 
      resources.ApplyResources(this.messageLabel, "messageLabel");
      this.messageLabel.Name = "messageLabel";
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.dontShowAgainCheckBox);
      this.panel1.Controls.Add(this.cancelButton);
      this.panel1.Controls.Add(this.okButton);
      this.panel1.Name = "panel1";
      // 
      // dontShowAgainCheckBox
      // 
      resources.ApplyResources(this.dontShowAgainCheckBox, "dontShowAgainCheckBox");
      this.dontShowAgainCheckBox.Name = "dontShowAgainCheckBox";
      this.dontShowAgainCheckBox.UseVisualStyleBackColor = true;
      // 
      // cancelButton
      // 
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Name = "cancelButton";
      // 
      // okButton
      // 
      resources.ApplyResources(this.okButton, "okButton");
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Name = "okButton";
      // 
      // CustomizableMessageBox
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pictureBox);
      this.Controls.Add(this.messageLabel);
      this.Controls.Add(this.panel1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CustomizableMessageBox";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.TopMost = true;
      this.Shown += new System.EventHandler(this.CustomizableMessageBox_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Gets or sets the collection of messages that should no longer be shown.
    /// </summary>
    public static MessageDictionary DisabledMessages {
      // Hands out a new MessageDictionary constructed from the stored one, not the stored instance
      // itself.
      get { return new MessageDictionary( CustomizableMessageBox.DisabledMessageDictionary ); }
      set {
        // A null assignment is ignored, so this setter never leaves the stored dictionary null.
        if ( value != null ) {
          CustomizableMessageBox.DisabledMessageDictionary = value;
        }
      }
    }

    /// <summary>
    /// Null or empty means the message cannot be disabled, and the checkbox is removed from the
    /// panel.
    /// </summary>
    private readonly string messageKey;
    private MessageBoxDefaultButton defaultButton;
    /// <summary>
    /// Created only for AbortRetryIgnore and YesNoCancel; stays null for every other button set.
    /// </summary>
    private Button thirdButton;
    public CustomizableMessageBox( string key, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton ) {
      this.messageKey = key;
      this.defaultButton = defaultButton;
      // The designer controls must exist before the text, icon, size and button captions are
      // applied to them.
      InitializeComponent();
      InitializeMessageBox( key, text, caption, icon );
      InitializeCaptions( buttons );
    }

    /// <summary>
    /// Focus is set here rather than in the constructor, because a control on a form that is not
    /// yet visible cannot take focus.
    /// </summary>
    private void CustomizableMessageBox_Shown( object sender, EventArgs e ) {
      InitializeDefaultButton( defaultButton );
    }

    /// <summary>
    /// Enables a message with the supplied <paramref name="key"/>.
    /// </summary>
    /// <param name="key"></param>
    public static bool EnableMessage( string key ) {
      return DisabledMessageDictionary.Remove( key );
    }

    private void InitializeMessageBox( string key, string text, string caption, MessageBoxIcon icon ) {
      messageLabel.Text = text;
      this.Text = caption;
      // Hand maps to the error icon and Exclamation to the warning icon; Asterisk, Information and
      // any other value fall through to the information icon.
      switch ( icon ) {
        case MessageBoxIcon.Hand:
          pictureBox.Image = System.Drawing.SystemIcons.Error.ToBitmap();
          break;
        case MessageBoxIcon.Exclamation:
          pictureBox.Image = System.Drawing.SystemIcons.Exclamation.ToBitmap();
          break;
        case MessageBoxIcon.None:
          pictureBox.Image = null;
          break;
        case MessageBoxIcon.Question:
          pictureBox.Image = System.Drawing.SystemIcons.Question.ToBitmap();
          break;
        default:
          pictureBox.Image = System.Drawing.SystemIcons.Information.ToBitmap();
          break;
      }
      try {
        Size dialogSize = new Size( this.Width, this.Height );
        this.SuspendLayout();
        // Text wider than the form, label plus offset, is handled in two ways. Example: a
        // preferred width of 400 gives 490, which is under 600; if the one-line height fits the
        // label, the text is centred and the label takes its preferred size. Otherwise the text is
        // left-aligned and wrapped at 600.
        if ( messageLabel.PreferredWidth + DLG_WIDTH_OFFSET > this.Width ) {
          if ( messageLabel.PreferredWidth + DLG_WIDTH_OFFSET < MAX_LABEL_WIDTH && messageLabel.PreferredHeight < messageLabel.Height ) {
            messageLabel.TextAlign = ContentAlignment.MiddleCenter;
            messageLabel.Size = messageLabel.PreferredSize;
          }
          else {
            messageLabel.TextAlign = ContentAlignment.MiddleLeft;
            // Estimates the wrapped height as one line's preferred height times the number of
            // 600-pixel rows. Example: a preferred width of 1500 and a height of 13 give 13 *
            // (1500 / 600 + 1) = 13 * 3 = 39 pixels. Integer division drops the remainder, and the
            // +1 covers the last partial row.
            int lines = messageLabel.PreferredHeight * ( messageLabel.PreferredWidth / MAX_LABEL_WIDTH + 1 );
            if ( messageLabel.Height < lines ) {
              // Readjust height, because height is not a multiple of pixelheight
              messageLabel.Height = lines;
            }
            messageLabel.Width = MAX_LABEL_WIDTH;
          }
        }
        else {
          messageLabel.TextAlign = ContentAlignment.MiddleCenter;
        }
        // The dialog only grows here and never shrinks below its designed size. Example: a
        // 600-pixel label needs a width of 690.
        if ( this.Width < messageLabel.Width + DLG_WIDTH_OFFSET ) {
          dialogSize.Width = messageLabel.Width + DLG_WIDTH_OFFSET;
        }
        if ( this.Height < messageLabel.Height + DLG_HEIGHT_OFFSET ) {
          dialogSize.Height = messageLabel.Height + DLG_HEIGHT_OFFSET;
        }
        if ( String.IsNullOrEmpty( key ) ) {
          // remove checkbox, if application did not supply a key to identify the
          // warning. This way, the warning can *not* be disabled.
          this.panel1.Controls.Remove( this.dontShowAgainCheckBox );
          // Takes back the vertical space that the removed checkbox occupied.
          dialogSize.Height -= 20;
        }
        this.Size = dialogSize;
      }
      finally {
        // Runs in finally so that layout resumes even if the sizing code throws.
        this.ResumeLayout();
      }
    }

    /// <summary>
    /// Starts from OK/Cancel, with Enter on OK and Escape on Cancel. Each case then relabels the
    /// two designer buttons and reassigns their DialogResult, which is the value ShowDialog returns
    /// when that button is clicked.
    /// </summary>
    private void InitializeCaptions( MessageBoxButtons buttons ) {
      this.okButton.Text = Strings.BUTTON_OK;
      this.cancelButton.Text = Strings.BUTTON_CANCEL;
      this.dontShowAgainCheckBox.Text = Strings.CAP_DONT_SHOW_AGAIN;
      // Used only to apply the designer layout to the third button in the three-button cases.
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizableMessageBox));
      this.AcceptButton = this.okButton;
      this.CancelButton = this.cancelButton;
      switch ( buttons ) {
        case MessageBoxButtons.AbortRetryIgnore:
          {
            this.okButton.Text = Strings.BUTTON_ABORT;
            this.okButton.DialogResult = DialogResult.Abort;
            this.cancelButton.Text = Strings.BUTTON_RETRY;
            this.cancelButton.DialogResult = DialogResult.Retry;
            // Shifts both buttons 43 pixels left and places the third button 86 pixels right of
            // the cancel button, which makes room for a row of three.
            this.okButton.Left -= 43;
            this.cancelButton.Left -= 43;
            this.thirdButton = new Button();
            resources.ApplyResources(this.thirdButton, "thirdButton");
            this.thirdButton.Text = Strings.BUTTON_IGNORE;
            this.thirdButton.DialogResult = DialogResult.Ignore;
            this.thirdButton.Top = this.cancelButton.Top;
            this.thirdButton.Left = this.cancelButton.Left + 86;
            this.panel1.Controls.Add( this.thirdButton );
            // This case has no Enter default, and Escape triggers the first button, so it returns
            // Abort.
            this.AcceptButton = null;
            this.CancelButton = this.okButton;
            break;
          }
        case MessageBoxButtons.YesNoCancel:
          {
            this.okButton.Text = Strings.BUTTON_YES;
            this.okButton.DialogResult = DialogResult.Yes;
            this.cancelButton.Text = Strings.BUTTON_NO;
            this.cancelButton.DialogResult = DialogResult.No;
            this.okButton.Left -= 43;
            this.cancelButton.Left -= 43;
            this.thirdButton = new Button();
            resources.ApplyResources(this.thirdButton, "thirdButton");
            this.thirdButton.Text = Strings.BUTTON_CANCEL;
            this.thirdButton.DialogResult = DialogResult.Cancel;
            this.thirdButton.Top = this.cancelButton.Top;
            this.thirdButton.Left = this.cancelButton.Left + 86;
            this.panel1.Controls.Add( this.thirdButton );
            // Escape maps to the third button, which returns Cancel.
            this.CancelButton = this.thirdButton;
            break;
          }
        case MessageBoxButtons.RetryCancel:
          {
            // The second button keeps its Cancel text and its Cancel result.
            this.okButton.Text = Strings.BUTTON_RETRY;
            this.okButton.DialogResult = DialogResult.Retry;
            break;
          }
        case MessageBoxButtons.YesNo:
          {
            this.okButton.Text = Strings.BUTTON_YES;
            this.okButton.DialogResult = DialogResult.Yes;
            this.cancelButton.Text = Strings.BUTTON_NO;
            this.cancelButton.DialogResult = DialogResult.No;
            break;
          }
        case MessageBoxButtons.OK:
          // A single button: Cancel is taken out of the panel and OK is moved 43 pixels right.
          this.panel1.Controls.Remove( this.cancelButton );
          this.okButton.Left += 43;
          break;
        case MessageBoxButtons.OKCancel:
          break;
        default:
          break;
      } // switch
    }

    private void InitializeDefaultButton( MessageBoxDefaultButton button ) {
      switch ( this.defaultButton ) {
        case MessageBoxDefaultButton.Button1:
          this.okButton.Focus();
          break;
        case MessageBoxDefaultButton.Button2:
          this.cancelButton.Focus();
          break;
        case MessageBoxDefaultButton.Button3:
          // thirdButton is null unless the box has three buttons, so Button3 focuses nothing on
          // two-button boxes.
          if ( this.thirdButton != null ) {
            this.thirdButton.Focus();
          }
          break;
      }
    }

    #region Static Public Methods

    /// <summary>
    /// Displays a <see cref="CustomizableMessageBox"/> with the supplied message.
    /// </summary>
    /// <param name="text"></param>
    public static DialogResult Show( string text ) {
      // With a null key the box cannot be disabled, and no checkbox is shown.
      return Show( null, text );
    }

    /// <summary>
    /// Displays a <see cref="CustomizableMessageBox"/> with the supplied key and message.
    /// </summary>
    /// <param name="messageKey">
    /// A key that identifies the message. If the parameter is supplied, the user may chose to turn off the
    /// message by checking a corresponding checkbox.
    /// </param>
    /// <param name="text"></param>
    public static DialogResult Show( string messageKey, string text ) {
      return Show( messageKey, text, String.Empty );
    }

    /// <summary>
    /// Displays a <see cref="CustomizableMessageBox"/> with the supplied key, message and caption.
    /// </summary>
    /// <param name="messageKey">
    /// A key that identifies the message. If the parameter is supplied, the user may chose to turn off the
    /// message by checking a corresponding checkbox.
    /// </param>
    /// <param name="text"></param>
    /// <param name="caption"></param>
    public static DialogResult Show( string messageKey, string text, string caption ) {
      return Show( messageKey, text, caption, MessageBoxButtons.OK );
    }

    /// <summary>
    /// Displays a <see cref="CustomizableMessageBox"/> with the supplied key, message, caption and button.
    /// </summary>
    /// <param name="messageKey">
    /// A key that identifies the message. If the parameter is supplied, the user may chose to turn off the
    /// message by checking a corresponding checkbox.
    /// </param>
    /// <param name="text"></param>
    /// <param name="caption"></param>
    /// <param name="buttons"></param>
    public static DialogResult Show( string messageKey, string text, string caption, MessageBoxButtons buttons ) {
      // Asterisk has the same value as Information, so the information icon is shown.
      return CustomizableMessageBox.Show( messageKey, text, caption, buttons, MessageBoxIcon.Asterisk );
    }

    /// <summary>
    /// Displays a <see cref="CustomizableMessageBox"/> with the supplied key, message, caption, button and icon.
    /// </summary>
    /// <param name="messageKey">
    /// A key that identifies the message. If the parameter is supplied, the user may chose to turn off the
    /// message by checking a corresponding checkbox.
    /// </param>
    /// <param name="text"></param>
    /// <param name="caption"></param>
    /// <param name="buttons"></param>
    /// <param name="icon"></param>
    public static DialogResult Show( string messageKey, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon ) {
      return Show( messageKey, text, caption, buttons, icon, MessageBoxDefaultButton.Button1 );
    }

    /// <summary>
    /// Displays a <see cref="CustomizableMessageBox"/> with the supplied key, message, caption, button and icon.
    /// </summary>
    /// <param name="messageKey">
    /// A key that identifies the message. If the parameter is supplied, the user may chose to turn off the
    /// message by checking a corresponding checkbox.
    /// </param>
    /// <param name="text"></param>
    /// <param name="caption"></param>
    /// <param name="buttons"></param>
    /// <param name="icon"></param>
    /// <param name="defaultButton"></param>
    public static DialogResult Show( string messageKey, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton ) {
      // A key found in the shared dictionary skips the dialog and returns the remembered result;
      // null or empty keys are never looked up.
      DialogResult result = DialogResult.None;
      if ( !String.IsNullOrEmpty( messageKey ) && CustomizableMessageBox.DisabledMessageDictionary.TryGetValue( messageKey, out result ) ) {
        return result;
      }
      CustomizableMessageBox customMessageBox = new CustomizableMessageBox( messageKey, text, caption, buttons, icon, defaultButton );
      result = customMessageBox.ShowDialog();
      // Non-Cancel answers are the ones remembered, so cancelling with the box ticked still shows
      // the message next time. Example: a YesNo box with the box ticked and No clicked stores No,
      // and later calls with that key return No at once.
      if ( customMessageBox.dontShowAgainCheckBox.Checked && result != DialogResult.Cancel ) {
        // check, if the user desires to never see this again
        if ( !( buttons == MessageBoxButtons.YesNoCancel && result == DialogResult.Cancel ) ) {
          // Assigning through the indexer replaces any earlier entry for the same key.
          CustomizableMessageBox.DisabledMessageDictionary[messageKey] = result;
        }
      }
      customMessageBox.Dispose();
      return result;
    }
    #endregion
  }
}
