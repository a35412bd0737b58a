using System;
using System.Windows.Forms;
using System.Drawing;

namespace SolbeRia.Utilities.UI
{
    /// <summary>
    /// Serves for dialog formatting and placements.
    /// </summary>
    public abstract class DialogHelper
    {
        /// <summary>
        /// Shows the specified dialog under the mouse-pointer.
        /// All the mouse pointers are remembered to set next position for a dialog.
        /// </summary>
        /// <param name="dialog">Dialog to show.</param>
        /// <param name="owner">Owner window of the dialog.</param>
        public static DialogResult ShowDialogUnderCursor(Form dialog, IWin32Window owner)
        {
            // Explicitly set start position as manual
            dialog.StartPosition = FormStartPosition.Manual;
            // Get the current working area, such that not to navigate OD screens
            Rectangle workingArea = Screen.GetWorkingArea(Cursor.Position);
            // Get the center of the form
            int dialogCenterX = dialog.Width / 2;
            int dialogCenterY = dialog.Height / 2;

            // Compute new location
            int maxX = Math.Min(workingArea.Right, Cursor.Position.X + dialogCenterX);
            int x = Math.Max(workingArea.Left, maxX - dialog.Width);

            int maxY = Math.Min(workingArea.Bottom, Cursor.Position.Y + dialogCenterY);
            int y = Math.Max(workingArea.Top, maxY - dialog.Height);

            // Set the new location
            dialog.Location = new Point(x, y);
            // Show the dialog
            return dialog.ShowDialog(owner);
        }

        /// <summary>
        /// Places the specified dialog bo that it is centered on the host form.
        /// </summary>
        /// <param name="dialog">Dialog to show.</param>
        /// <param name="owner">Owner window of the dialog.</param>
        /// <param name="centerForm">Host form to place dialog for.</param>
        public static void ShowCenterForm(Form dialog, IWin32Window owner, Control centerForm)
        {
            // Explicitly set start position as manual
            dialog.StartPosition = FormStartPosition.Manual;
            // Get the host form's working area, such that not to navigate OD screen
            Rectangle workingArea = Screen.GetWorkingArea(centerForm);
            // Compute Border
            int borderWidth = centerForm.Width - dialog.Width;
            int borderHeight = centerForm.Height - dialog.Height;
            // Compute new location (center position)
            int dialogX = Math.Max(workingArea.Left, Math.Min(workingArea.Right - dialog.Width, centerForm.Location.X + (borderWidth / 2)));
            int dialogY = Math.Max(workingArea.Top, Math.Min(workingArea.Bottom - dialog.Height, centerForm.Location.Y + (borderHeight / 2)));
            // Set the new location
            dialog.Location = new Point(dialogX, dialogY);
            // Show the dialog
            dialog.Show(owner);
        }
    }
}
