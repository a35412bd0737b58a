using SolbeRia.PdfDt.Controls;

namespace SolbeRia.PdfDt
{
    public class GUIErrorLog
    {
        private GxText _lastText;

        // ********************************************************************
        // Constants
        // ********************************************************************
        public enum IconIndex
        {
            Icon_Error = 0, // gui.gif
            Icon_Warning = 1,  // gui.gif
            Icon_Output = 2,  // gui.gif
            Icon_Message = 3,  // gui.gif
            Icon_Smiley = 4,  // gui.gif
            Icon_Help = 5,  // gui.gif
            Icon_Empty = 6, // no icon
        };

        public OfficeStatusStrip OutputLabel { get; set; }

        private IconIndex _lastIcon = IconIndex.Icon_Empty;


        // ********************************************************************
        // Methods
        // ********************************************************************

        public GUIErrorLog()
        {

            OutputLabel = null;
        }

        public GUIErrorLog(OfficeStatusStrip label)
        {

            OutputLabel = label;
        }

        /// <summary>
        /// Method to display an error text.
        /// To clear the error text call ClearErrorText().
        /// </summary>
        /// <param name="errorText"></param>
        /// <param name="imageIndex"></param>
        private void ShowErrorTextIntern(GxText errorText, IconIndex imageIndex, bool saveLastText)
        {
            if (errorText == null)
            {
                return;
            }

            if (OutputLabel == null)
            {
                return;
            }

            OutputLabel.Message = errorText.ToText();
            OutputLabel.ImageIndex = (int)imageIndex;

            OutputLabel.ShowMessage();

            if (saveLastText)
            {
                _lastText = errorText;
                _lastIcon = imageIndex;
            }
        }

        public void ShowErrorText(GxText errorText, IconIndex imageIndex)
        {
            ShowErrorTextIntern(errorText, imageIndex, true);
        }

        /// <summary>
        /// Display error text and icon but do not save as last error.
        /// </summary>
        /// <param name="errorText"></param>
        /// <param name="imageIndex"></param>
        public void ShowErrorTextNonPermanent(GxText errorText, IconIndex imageIndex)
        {
            ShowErrorTextIntern(errorText, imageIndex, false);
        }
        

        /// <summary>
        /// Re-display the last known error text and icon. Used by GUI to re-display after mouse-over-event.
        /// </summary>
        public void ShowLastErrorText()
        {
            ShowErrorTextIntern(_lastText, _lastIcon, false);
        }


        /// <summary>
        /// Clears an error text (removes all decoration).
        /// </summary>
        public void ClearErrorText()
        {
            if (OutputLabel == null)
            {
                return;
            }

            OutputLabel.Message = "";
            OutputLabel.ImageIndex = (int)IconIndex.Icon_Empty;

            OutputLabel.ShowMessage();
            _lastText = null;
            _lastIcon = IconIndex.Icon_Empty;


        }
    }
}
