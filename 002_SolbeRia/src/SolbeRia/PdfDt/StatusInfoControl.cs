/*
 * Shows a help text while the mouse is over a control: entering shows InfoText with MessageIcon as
 * a temporary message in the GUIErrorLog, leaving restores the last error text there.
 */
using System;
using System.Windows.Forms;

namespace SolbeRia.PdfDt
{
    public class StatusInfoControl
    {
        public GxText InfoText { get; set; }
        public GUIErrorLog GUIErrorLog { get; set; }

        public GUIErrorLog.IconIndex MessageIcon { get; set; }

        /// <summary>
        /// Hooks only the control itself and leaves GUIErrorLog unset, so entering shows nothing
        /// until InfoText and GUIErrorLog are assigned; a null control hooks nothing.
        /// </summary>
        public StatusInfoControl(Control control)
        {
            if (control == null)
            {
                return;
            }

            InfoText = null;

            control.MouseEnter += control_MouseEnter;
            control.MouseLeave += control_MouseLeave;
        }

        public StatusInfoControl(Control control, GxText infoText, GUIErrorLog guiErrorLog, GUIErrorLog.IconIndex messageIcon = GUIErrorLog.IconIndex.Icon_Help)
        {
            if (control == null)
            {
                return;
            }

            MessageIcon = messageIcon;
            GUIErrorLog = guiErrorLog;

            InfoText = infoText;

            control.MouseEnter += control_MouseEnter;
            control.MouseLeave += control_MouseLeave;

            // Direct children are hooked too, so the text also shows while the pointer is over one
            // of them; grandchildren get no handlers.
            if (control.Controls.Count > 0)
            {
                foreach (Control c in control.Controls)
                {
                    c.MouseEnter += control_MouseEnter;
                    c.MouseLeave += control_MouseLeave;
                }
            }
        }

        /// <summary>
        /// Nothing happens unless both InfoText and GUIErrorLog are set.
        /// </summary>
        void control_MouseEnter(object sender, EventArgs e)
        {
            if (InfoText != null && GUIErrorLog != null)
            {
                GUIErrorLog.ShowErrorTextNonPermanent(InfoText, MessageIcon);
            }
        }

        void control_MouseLeave(object sender, EventArgs e)
        {
            if (GUIErrorLog != null)
            {
                GUIErrorLog.ShowLastErrorText();
            }
        }
    }
}
