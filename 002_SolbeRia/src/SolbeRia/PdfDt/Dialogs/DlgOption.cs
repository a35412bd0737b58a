/*
 * The conversion options: quality, profile, compatibility and the language of the text
 * recognition. DialogWriteData puts the properties into the controls; OK reads them back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolbeRia.PdfDt.Dialogs
{
    /// <summary>
    /// The four properties, not the controls, carry the options. The caller sets the properties,
    /// calls DialogWriteData before showing the dialog, and reads them back after OK.
    /// </summary>
    public class DlgOption : Form
    {
        private TrackBar trackBarQuality = new TrackBar();
        private RadioButton radioButtonStandard = new RadioButton();
        private RadioButton radioButtonPhoto = new RadioButton();
        private RadioButton radioButtonBW = new RadioButton();
        private RadioButton radioButtonPDF = new RadioButton();
        private RadioButton radioButtonPDFA = new RadioButton();
        private ComboBox comboBoxOCR = new ComboBox();
        private Button buttonOK = new Button();
        private Button buttonCancel = new Button();

        #region Layout

        /// <summary>
        /// The groups stack downward: quality at 10 with height 80, profiles at 95 with height 120,
        /// and compatibility at 220 with height 120, which ends at 340, just above the buttons at
        /// 350.
        /// </summary>
        public DlgOption(LocalizationManager localizationManager)
        {
            Text = "DLG_ENCOPT_TITLE";
            Name = "DlgOption";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 390);

            GroupBox quality = Group("DLG_ENCOPT_QUALITY", 10, 80);
            trackBarQuality.Name = "trackBarQuality";
            trackBarQuality.SetBounds(60, 20, 290, 45);
            trackBarQuality.Minimum = 0;
            // The slider ranges from 0 to 20. DialogWriteData clamps Quality into this range, so
            // 25 shows as 20 and -3 shows as 0.
            trackBarQuality.Maximum = 20;
            quality.Controls.Add(trackBarQuality);
            quality.Controls.Add(Caption("DLG_ENCOPT_LOW", 10, 25, 50));
            quality.Controls.Add(Caption("DLG_ENCOPT_HIGH", 350, 25, 50));

            GroupBox profiles = Group("DLG_ENCOPT_PROFILES", 95, 120);
            AddChoice(profiles, radioButtonStandard, "DLG_ENCOPT_STANDARD", 20);
            AddChoice(profiles, radioButtonPhoto, "DLG_ENCOPT_PHOTO", 52);
            AddChoice(profiles, radioButtonBW, "DLG_ENCOPT_BW", 84);

            GroupBox compatibility = Group("DLG_ENCOPT_COMPATIBILITY", 220, 120);
            // PDF and PDF/A sit in their own group box, so they form one exclusive pair, separate
            // from the three profile buttons.
            radioButtonPDF.Text = "PDF";
            radioButtonPDF.SetBounds(10, 20, 100, 22);
            radioButtonPDFA.Text = "PDF/A";
            radioButtonPDFA.SetBounds(120, 20, 100, 22);
            comboBoxOCR.Name = "comboBoxOCR";
            // DropDownList allows only listed items, so SelectedIndex is the only value
            // DialogReadData needs.
            comboBoxOCR.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxOCR.SetBounds(10, 60, 250, 22);
            // In the order of EngineEnums.OCRLanguages, so that an item's index is its value.
            foreach (GxText language in new GxText[] { GxText.cboxNone, GxText.cboxGerman, GxText.cboxGermanNew,
                GxText.cboxEnglish, GxText.cboxSpanish, GxText.cboxPortuguese, GxText.cboxPortugueseBrazil, GxText.cboxFrench })
            {
                // ToText runs once, here. Items are not controls, so AddTexts never registers
                // them, and their texts stay as they were when the form was built.
                comboBoxOCR.Items.Add(language.ToText());
            }
            compatibility.Controls.AddRange(new Control[] { radioButtonPDF, radioButtonPDFA, comboBoxOCR });

            buttonOK.Text = "CAP_BTN_OK";
            buttonOK.SetBounds(220, 350, 90, 28);
            // This button both sets the form's result and raises Click. buttonOK_Click copies the
            // controls into the properties before ShowDialog returns.
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Click += new EventHandler(this.buttonOK_Click);
            buttonCancel.Text = "DLG_ENCOPT_CANCEL";
            buttonCancel.SetBounds(320, 350, 90, 28);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { quality, profiles, compatibility, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;

            // The form is registered directly, while AddTexts walks every control below it,
            // including those inside the group boxes.
            localizationManager.AddText(this, this);
            AddTexts(localizationManager, this);
            localizationManager.Update();
        }

        private GroupBox Group(string key, int top, int height)
        {
            GroupBox group = new GroupBox();
            group.Text = key;
            group.SetBounds(10, top, 400, height);
            return group;
        }

        private Label Caption(string key, int left, int top, int width)
        {
            Label label = new Label();
            label.Text = key;
            label.SetBounds(left, top, width, 20);
            return label;
        }

        private void AddChoice(GroupBox group, RadioButton button, string key, int top)
        {
            button.Text = key;
            button.SetBounds(10, top, 130, 22);
            group.Controls.Add(button);
            // The description label's key is the choice key plus "_DESCR", for example
            // DLG_ENCOPT_PHOTO_DESCR.
            group.Controls.Add(Caption(key + "_DESCR", 145, top + 3, 250));
        }

        /// <summary>
        /// Registers every control whose text is a key of the string resources.
        /// </summary>
        private void AddTexts(LocalizationManager localizationManager, Control parent)
        {
            // The walk recurses through every level. A control whose text GetString does not know,
            // such as the slider, is skipped, but its children are still visited.
            foreach (Control control in parent.Controls)
            {
                if (GxText.GetString(control.Text) != null)
                {
                    localizationManager.AddText(this, control);
                }
                AddTexts(localizationManager, control);
            }
        }

        #endregion

        public int Quality { get; set; }
        public EngineEnums.Profiles Profile { get; set; }
        public EngineEnums.Compats Compatibility { get; set; }
        public EngineEnums.OCRLanguages OCR { get; set; }

        public void DialogWriteData()
        {
            trackBarQuality.Value = Math.Max(trackBarQuality.Minimum, Math.Min(trackBarQuality.Maximum, Quality));
            // A Profile that matches none of the three leaves every button unchecked, and
            // DialogReadData then turns that state into Standard.
            radioButtonStandard.Checked = Profile == EngineEnums.Profiles.Standard;
            radioButtonPhoto.Checked = Profile == EngineEnums.Profiles.Photo;
            radioButtonBW.Checked = Profile == EngineEnums.Profiles.BW;
            radioButtonPDF.Checked = Compatibility == EngineEnums.Compats.PDF;
            radioButtonPDFA.Checked = Compatibility == EngineEnums.Compats.PDF_A;
            // Only values 0 through 7 match an item. A larger OCR, such as 9, clears the
            // selection, and DialogReadData then keeps the old OCR value.
            comboBoxOCR.SelectedIndex = (int)OCR < comboBoxOCR.Items.Count ? (int)OCR : -1;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogReadData();
        }

        private void DialogReadData()
        {
            Quality = trackBarQuality.Value;
            // Photo wins over BW, and Standard is the fallback when neither of them is checked.
            Profile = radioButtonPhoto.Checked ? EngineEnums.Profiles.Photo
                : radioButtonBW.Checked ? EngineEnums.Profiles.BW : EngineEnums.Profiles.Standard;
            // If neither button is checked, as after an unknown Compatibility value, the result is
            // PDF_A.
            Compatibility = radioButtonPDF.Checked ? EngineEnums.Compats.PDF : EngineEnums.Compats.PDF_A;
            if (comboBoxOCR.SelectedIndex >= 0)
            {
                // The cast depends on the item order above matching the enum values one to one.
                OCR = (EngineEnums.OCRLanguages)comboBoxOCR.SelectedIndex;
            }
        }
    }
}
