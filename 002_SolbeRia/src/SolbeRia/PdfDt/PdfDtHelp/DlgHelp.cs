/*
 * The quick help, with the box that decides whether it opens at start.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolbeRia.PdfDt.PdfDtHelp
{
    /// <summary>
    /// Shows the help text with a check box and a single OK button. ShowHelpDialog reads and sets
    /// that box, so a caller can set it before showing the dialog and read it back afterwards; the
    /// name matches the ShowHelpDialog user setting.
    /// </summary>
    public class DlgHelp : Form
    {
        private CheckBox checkBoxShowAtStart = new CheckBox();

        public DlgHelp()
        {
            Name = "DlgHelp";
            Text = GxText.guiProductTitle.ToText();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(460, 220);
            Label labelHelp = new Label();
            labelHelp.Name = "labelHelp";
            labelHelp.Text = GxText.GetString("MESSAGE_01");
            labelHelp.SetBounds(10, 10, 440, 140);
            checkBoxShowAtStart.Name = "checkBoxShowAtStart";
            checkBoxShowAtStart.Text = GxText.helpcheckBoxInfo.ToText();
            checkBoxShowAtStart.SetBounds(10, 155, 440, 22);
            Button buttonOK = new Button();
            buttonOK.Text = GxText.GetString("CAP_BTN_OK");
            buttonOK.SetBounds(360, 182, 90, 28);
            buttonOK.DialogResult = DialogResult.OK;
            Controls.AddRange(new Control[] { labelHelp, checkBoxShowAtStart, buttonOK });
            // The same button is both accept and cancel, so Enter and Escape both close the dialog
            // with OK.
            AcceptButton = CancelButton = buttonOK;
        }

        public bool ShowHelpDialog
        {
            get { return checkBoxShowAtStart.Checked; }
            set { checkBoxShowAtStart.Checked = value; }
        }
    }
}
