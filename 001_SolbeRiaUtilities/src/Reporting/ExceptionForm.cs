/*
 * Shows an error dialog for one exception: its message sits in a bold label beside the system
 * error icon, and a hidden read-only text box holds a report built from the whole inner-exception
 * chain. The constructor runs the designer setup first. It then collapses the form to its minimum
 * height and locks the maximum height, so only the width can change. After that it fills in the
 * captions and builds the report. The Details button shows or hides the report and resizes the
 * form, and the copy button puts the report text on the clipboard.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using SolbeRia.Utilities.Resources;
using System.Diagnostics;

namespace SolbeRia.Utilities.Reporting
{
  /// <summary>
  /// Summary description for ExceptionForm.
  /// </summary>
  public class ExceptionForm : System.Windows.Forms.Form
  {
    #region static fields
    /// <summary>
    /// Read once, when the class is first used, so a later change of screen resolution has no
    /// effect on it.
    /// </summary>
    private static readonly int MaximumWidth = Screen.PrimaryScreen.Bounds.Width;
    #endregion

    #region non public fields
    private Bitmap downBmp;
    private Bitmap upBmp;
    /// <summary>
    /// Extra height added when the details open; each collapse replaces it with how far the user
    /// had enlarged the form.
    /// </summary>
    private int stackTraceBoxHeight = 300;
    #endregion

    #region controls
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.Button copyButton;
    private System.Windows.Forms.TextBox stackTraceTextBox;
    private System.Windows.Forms.Label messageLabel;
    private System.Windows.Forms.Button detailsButton;
    private System.Windows.Forms.PictureBox pictureBox;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Report text taken at the end of ProcessException; the copy button uses this instead of the
    /// live text box.
    /// </summary>
    private String ClipboardMsg;
    #endregion

    #region constructor(s)
    public ExceptionForm(Exception exception)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      //Set center to screen if no owner
      if (this.Parent == null)
      {
        // Parent is not yet set while the constructor runs, so in practice this replaces the
        // designer's CenterParent.
        StartPosition = FormStartPosition.CenterScreen;
      }

      InitializeExceptionForm ();
      InitializeCaptions ();

      // Reads exception directly, so a null argument throws here even though ProcessException
      // tests for null.
      messageLabel.Text = exception.Message;

      ProcessException(exception);
    }
    #endregion

    #region non public methods
    private void InitializeExceptionForm ()
    {
      pictureBox.Image = SystemIcons.Error.ToBitmap ();

      downBmp = new Bitmap(typeof(ExceptionForm), "down.bmp");
      upBmp   = new Bitmap(typeof(ExceptionForm), "up.bmp");
      downBmp.MakeTransparent();
      upBmp.MakeTransparent();

      this.Height = this.MinimumSize.Height;
      // Setting the maximum height equal to the minimum lets the user widen the form up to the
      // screen width but not make it taller while the details are hidden.
      this.MaximumSize = new Size(MaximumWidth, this.MinimumSize.Height);
      stackTraceTextBox.Visible = false;
    }

    private void InitializeCaptions ()
    {
      String caption = Application.ExecutablePath;
      if (!String.IsNullOrEmpty(caption))
      {
        caption = Path.GetFileNameWithoutExtension(caption);
      }

      this.Text = caption + " " + Strings.ERROR;

      detailsButton.Text = Strings.BUTTON_DETAILS;
      copyButton.Text = Strings.BUTTON_COPY_TO_CLIPBOARD;
      closeButton.Text = Strings.BUTTON_CLOSE;
    }

    /// <summary>
    /// Builds three blank-line-separated sections: the type and message of each exception from
    /// outermost to innermost; for a ReflectionTypeLoadException, each loader exception's message
    /// and stack trace; then the type and stack trace of each exception in the chain. An outer
    /// exception with one inner gives two type/message pairs, then two stack-trace blocks.
    /// </summary>
    private void ProcessException(Exception exception)
    {
      StringBuilder sb = new StringBuilder();

      if (exception != null)
      {

        Exception ex = exception;


        do
         {
            sb.AppendFormat("{0}: {1}\n", Res.GetString("EXCEPTION_TYPE"), ex.GetType().ToString());
            sb.AppendFormat("{0}: {1}", Res.GetString("EXCEPTION_MESSAGE"), ex.Message);
            ex = ex.InnerException;
            sb.Append("\n\n");
        } while (ex != null);

        ReflectionTypeLoadException ex1 = exception as ReflectionTypeLoadException;
        if (ex1 != null)
        {
            // Used as a set of file names, so the unable-to-load notice appears once per file even
            // when several loader exceptions name it.
            Hashtable table = new Hashtable();
            foreach (Exception ex2 in ex1.LoaderExceptions)
            {
                FileLoadException ex3 = ex2 as FileLoadException;
                if ((ex3 != null) && (!table.ContainsKey(ex3.FileName)))
                {
                    table.Add(ex3.FileName, null);
                    sb.AppendFormat(Strings.FMT_UNABLE_TO_LOAD_FILE, ex3.FileName);
                }

                sb.Append(ex2.Message + "\n");
                sb.Append(ex2.StackTrace + Environment.NewLine);
            }
            sb.Append("\n\n");
        }

        ex = exception;


        while (ex != null)
        {
            sb.AppendFormat("{0}: {1}\n", Strings.EXCEPTION, ex.GetType().ToString());
            sb.Append(ex.StackTrace);
            sb.Append("\n\n");
            ex = ex.InnerException;
        }

        stackTraceTextBox.Lines = sb.ToString().Split('\n');
      }
      // With a null exception the box stays empty, so the copy button copies an empty string.
      ClipboardMsg = stackTraceTextBox.Text;
    }
    #endregion

    #region event handler methods
    private void ErrorForm_Load(object sender, System.EventArgs e)
    {
      detailsButton.Image = downBmp;
      detailsButton.ImageAlign = ContentAlignment.MiddleLeft;
      closeButton.Focus();
    }

    private void copyButton_Click(object sender, System.EventArgs e)
    {
      Clipboard.SetDataObject(ClipboardMsg, true);
    }

    private void detailsButton_Click(object sender, System.EventArgs e)
    {
      stackTraceTextBox.Visible = !stackTraceTextBox.Visible;
      if (stackTraceTextBox.Visible)
      {
        detailsButton.Image = upBmp;
        // A zero size removes the maximum limit so that the height can grow.
        this.MaximumSize = new Size(0, 0);

        // Example: collapsing at height 200 with a minimum of 162 stores 38; the next expansion
        // raises it to 100.
        if (stackTraceBoxHeight < 100)
        {
          stackTraceBoxHeight = 100;
        }

        this.Height += stackTraceBoxHeight;
      }
      else
      {
        detailsButton.Image = downBmp;
        // Stored before collapsing so that the next expansion restores the user's chosen height.
        stackTraceBoxHeight = this.Height - this.MinimumSize.Height;
        this.Height = this.MinimumSize.Height;
        this.MaximumSize = new Size(MaximumWidth, this.MinimumSize.Height);
      }
    }
    #endregion

    #region protected methods
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        detailsButton.Click -= new EventHandler(detailsButton_Click);
        if (components != null)
        {
          components.Dispose();
        }
        // The bitmaps come from InitializeExceptionForm and are not held by components, so they
        // are disposed here.
        downBmp.Dispose();
        upBmp.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion
    
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      closeButton = new System.Windows.Forms.Button();
      stackTraceTextBox = new System.Windows.Forms.TextBox();
      copyButton = new System.Windows.Forms.Button();
      messageLabel = new System.Windows.Forms.Label();
      detailsButton = new System.Windows.Forms.Button();
      pictureBox = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(pictureBox)).BeginInit();
      SuspendLayout();
      // 
      // closeButton
      // 
      closeButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      closeButton.Location = new System.Drawing.Point(384, 96);
      closeButton.Name = "closeButton";
      closeButton.Size = new System.Drawing.Size(104, 24);
      closeButton.TabIndex = 4;
      closeButton.Text = "&Close";
      // 
      // stackTraceTextBox
      // 
      stackTraceTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
      stackTraceTextBox.Location = new System.Drawing.Point(8, 136);
      stackTraceTextBox.Multiline = true;
      stackTraceTextBox.Name = "stackTraceTextBox";
      stackTraceTextBox.ReadOnly = true;
      stackTraceTextBox.ScrollBars = ScrollBars.Both;
      stackTraceTextBox.Size = new System.Drawing.Size(480, 175);
      stackTraceTextBox.TabIndex = 7;
      stackTraceTextBox.Visible = false;
      stackTraceTextBox.WordWrap = false;
      // 
      // copyButton
      // 
      copyButton.AutoSize = true;
      copyButton.Location = new System.Drawing.Point(128, 96);
      copyButton.Name = "copyButton";
      copyButton.Size = new System.Drawing.Size(135, 24);
      copyButton.TabIndex = 9;
      copyButton.Text = "C&opy Details to Clipboard";
      copyButton.Click += new System.EventHandler(copyButton_Click);
      // 
      // messageLabel
      // 
      messageLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
      messageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)8.25, (FontStyle)(System.Drawing.FontStyle.Bold), GraphicsUnit.Point, ((Byte)(0)));
      messageLabel.Location = new System.Drawing.Point(60, 16);
      messageLabel.Name = "messageLabel";
      messageLabel.Size = new System.Drawing.Size(428, 64);
      messageLabel.TabIndex = 10;
      messageLabel.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // detailsButton
      // 
      detailsButton.Location = new System.Drawing.Point(8, 96);
      detailsButton.Name = "detailsButton";
      detailsButton.Size = new System.Drawing.Size(104, 24);
      detailsButton.TabIndex = 11;
      detailsButton.Text = "&Details";
      detailsButton.Click += new System.EventHandler(detailsButton_Click);
      // 
      // pictureBox
      // 
      pictureBox.Location = new System.Drawing.Point(14, 25);
      pictureBox.Name = "pictureBox";
      pictureBox.Size = new System.Drawing.Size(40, 40);
      pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
      pictureBox.TabIndex = 12;
      pictureBox.TabStop = false;
      // 
      // ExceptionForm
      // 
      AcceptButton = this.closeButton;
      AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      CancelButton = this.closeButton;
      ClientSize = new System.Drawing.Size(496, 323);
      Controls.Add(this.pictureBox);
      Controls.Add(this.detailsButton);
      Controls.Add(this.messageLabel);
      Controls.Add(this.copyButton);
      Controls.Add(this.stackTraceTextBox);
      Controls.Add(this.closeButton);
      MaximizeBox = false;
      MinimizeBox = false;
      MinimumSize = new System.Drawing.Size(400, 162);
      Name = "ExceptionForm";
      ShowInTaskbar = false;
      SizeGripStyle = SizeGripStyle.Show;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Error";
      TopMost = true;
      Load += new System.EventHandler(ErrorForm_Load);
      ((System.ComponentModel.ISupportInitialize)(pictureBox)).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion
    
  }
}
