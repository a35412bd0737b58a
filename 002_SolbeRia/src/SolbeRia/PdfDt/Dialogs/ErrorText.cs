/*
 * The small pop-up that shows, above the target file box, why the name is wrong. It does not
 * take the focus, so typing goes on in the box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolbeRia.PdfDt.Dialogs
{
    public class ErrorText : Form
    {
        private Label labelText;

        public ErrorText()
        {
            labelText = new Label();
            labelText.Name = "labelText";
            labelText.AutoSize = true;
            labelText.Padding = new Padding(4);
            labelText.ForeColor = Color.FromArgb(128, 0, 0);
            Controls.Add(labelText);
            BackColor = Color.FromArgb(255, 255, 225);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void SetErrorText(string text)
        {
            labelText.Text = text;
        }
    }
}
