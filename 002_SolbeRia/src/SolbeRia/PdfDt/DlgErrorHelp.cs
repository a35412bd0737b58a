/*
 * Explains an error: its text and code, its effect, cause and repair, and the file it arose in.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolbeRia.PdfDt
{
    public class DlgErrorHelp : Form
    {
        /// <summary>
        /// errorText may be null. In that case the message, effect, cause and repair stay empty,
        /// and only the captions, the file name and the button show text.
        /// </summary>
        public DlgErrorHelp(GxText errorText, string faultyFile, LocalizationManager localizationManager)
        {
            Name = "DlgErrorHelp";
            Text = GxText.guiProductTitle.ToText();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(520, 300);

            string message = "";
            string effect = "", cause = "", repair = "";
            if (errorText != null)
            {
                // The code is appended only when it is nonzero: code 42 gives "text (42)", while
                // code 0 gives the text alone.
                message = errorText.ToText() + (errorText.ErrorCode != 0 ? " (" + errorText.ErrorCode + ")" : "");
                effect = errorText.ToEffectText();
                cause = errorText.ToCauseText();
                repair = errorText.ToRepairText();
            }
            Label labelError = NewLabel(message, 10, 10, 500, 40);
            labelError.Name = "labelError";
            labelError.Font = new Font(Font, FontStyle.Bold);
            Controls.Add(labelError);
            // The rows start at 55 and step by 55, so the captions sit at 55, 110 and 165, and the
            // file label lands at 220, above the button at 262.
            int top = 55;
            foreach (string[] row in new string[][] { new[] { "LABEL_EFFECT", effect }, new[] { "LABEL_CAUSE", cause }, new[] { "LABEL_REPAIR", repair } })
            {
                Label caption = NewLabel(row[0], 10, top, 90, 40);
                Controls.Add(caption);
                // Only the row captions are keys to register. The value labels already hold text
                // from GxText, and the file name is shown as it is.
                localizationManager.AddText(this, caption);
                Controls.Add(NewLabel(row[1], 100, top, 410, 50));
                top += 55;
            }
            Label labelFile = NewLabel(faultyFile, 10, top, 500, 40);
            labelFile.Name = "labelFile";
            Controls.Add(labelFile);

            Button buttonOK = new Button();
            buttonOK.Text = "CAP_BTN_OK";
            buttonOK.SetBounds(420, 262, 90, 28);
            buttonOK.DialogResult = DialogResult.OK;
            Controls.Add(buttonOK);
            // Both Enter and Escape close the dialog through this one button.
            AcceptButton = CancelButton = buttonOK;
            localizationManager.AddText(this, buttonOK);
            // Update runs once, after the captions and the button have all been registered.
            localizationManager.Update();
        }

        private static Label NewLabel(string text, int left, int top, int width, int height)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(left, top, width, height);
            return label;
        }
    }
}
