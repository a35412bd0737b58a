/*
 * Connects controls to localization. The constructor makes CaptionManager look texts up through
 * GxText.GetString, AddText registers a control with its current Text, and Update reapplies every
 * registered caption. AddHelpText attaches a help-icon StatusInfoControl that shares the error
 * log.
 */
using System.Windows.Forms;
using SolbeRia.Utilities.UI;



namespace SolbeRia.PdfDt
{
    public class LocalizationManager
    {
        private StatusInfoControl _infoControl;
        private GUIErrorLog _guiErrorLog;

        public LocalizationManager(GUIErrorLog guiErrorLog)
        {
            this._guiErrorLog = guiErrorLog;

            // Let the CaptionManager use the GxText object as Localization
            CaptionManager.LocalizationHandler = GxText.GetString;


        }

        public void AddHelpText(Control control, GxText gxText)
        {
            this._infoControl = new StatusInfoControl(control, gxText, _guiErrorLog, GUIErrorLog.IconIndex.Icon_Help);
        }

        // Caption
        public void AddText(object parent, System.Windows.Forms.Control control)
        {
            CaptionManager.AddCaption(parent, control, control.Text);
        }

        public void Update()
        {
            CaptionManager.UpdateCaptions();
        }




    }
}
