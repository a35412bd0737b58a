using System;
using System.Windows.Forms;

namespace SolbeRia.PdfDt
{
    public class StatusInfoControl
    {
        public GxText InfoText { get; set; }
        public GUIErrorLog GUIErorLog { get; set; }

        public GUIErrorLog.IconIndex MessageIcon { get; set; }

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

        public StatusInfoControl(Control control, GxText infoText, GUIErrorLog guiErorLog, GUIErrorLog.IconIndex messageIcon = GUIErrorLog.IconIndex.Icon_Help)
        {
            if (control == null)
            {
                return;
            }

            MessageIcon = messageIcon;
            GUIErorLog = guiErorLog;

            InfoText = infoText;

            control.MouseEnter += control_MouseEnter;
            control.MouseLeave += control_MouseLeave;

            if (control.Controls.Count > 0)
            {
                foreach (Control c in control.Controls)
                {
                    c.MouseEnter += control_MouseEnter;
                    c.MouseLeave += control_MouseLeave;
                }
            }
        }

        void control_MouseEnter(object sender, EventArgs e)
        {
            if (InfoText != null && GUIErorLog != null)
            {
                GUIErorLog.ShowErrorTextNonPermanent(InfoText, MessageIcon);
            }
        }

        void control_MouseLeave(object sender, EventArgs e)
        {
            if (GUIErorLog != null)
            {
                GUIErorLog.ShowLastErrorText();
            }
        }
    }
}
