/*
 * Asks for the two numbers of a licence key and hands them to the engine; it closes with OK only
 * when the engine then reports a valid licence.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolbeRia.PdfDt.Dialogs
{
    /// <summary>
    /// The two text boxes are left out of the localization list below because they hold what the
    /// user types, not resource keys.
    /// </summary>
    public class DlgLicenseKey : Form
    {
        private Label labelEnter = new Label();
        private TextBox textBoxKey1 = new TextBox();
        private TextBox textBoxKey2 = new TextBox();
        private Button buttonOK = new Button();
        private Button buttonCancel = new Button();

        /// <summary>
        /// Each caption starts as a resource key. The form, its label and its buttons are then
        /// registered with localizationManager, and Update is called once, after every control has
        /// been added.
        /// </summary>
        public DlgLicenseKey(LocalizationManager localizationManager)
        {
            Text = "HEADER_LICENSE_KEY";
            Name = "DlgLicenseKey";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(340, 120);
            labelEnter.Text = "ENTER_LICENSE_KEY";
            labelEnter.SetBounds(10, 10, 320, 20);
            textBoxKey1.Name = "textBoxKey1";
            textBoxKey1.SetBounds(10, 40, 150, 22);
            textBoxKey2.Name = "textBoxKey2";
            textBoxKey2.SetBounds(180, 40, 150, 22);
            buttonOK.Text = "CAP_BTN_OK";
            buttonOK.SetBounds(140, 82, 90, 28);
            // Only Cancel has its own DialogResult. OK closes the dialog only when buttonOK_Click
            // sets one, so a refused key leaves the form open.
            buttonOK.Click += new EventHandler(this.buttonOK_Click);
            buttonCancel.Text = "DLG_ENCOPT_CANCEL";
            buttonCancel.SetBounds(240, 82, 90, 28);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { labelEnter, textBoxKey1, textBoxKey2, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            foreach (Control control in new Control[] { this, labelEnter, buttonOK, buttonCancel })
            {
                localizationManager.AddText(this, control);
            }
            localizationManager.Update();
        }

        /// <summary>
        /// Each box must hold a whole number from 0 to 4294967295 after trimming. For example, " 12
        /// " parses to 12, while "-1", "" and "4294967296" fail TryParse. Because of
        /// short-circuiting, SetLicense runs only when both boxes parse.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            uint key1, key2;
            if (UInt32.TryParse(textBoxKey1.Text.Trim(), out key1) && UInt32.TryParse(textBoxKey2.Text.Trim(), out key2)
                && PdfDtFactory.Engine.SetLicense(key1, key2) == EngineEnums.PdfDtLicenseStatus.cPDFDT_License_Licensed)
            {
                // Setting DialogResult on a modal form closes it and returns OK to the caller.
                DialogResult = DialogResult.OK;
                return;
            }
            // A refused key keeps the dialog open with the prompt in red.
            labelEnter.ForeColor = Color.FromArgb(128, 0, 0);
            // Focus goes back to the first box with its text selected, so the next entry replaces
            // the old one.
            textBoxKey1.Focus();
            textBoxKey1.SelectAll();
        }
    }
}
