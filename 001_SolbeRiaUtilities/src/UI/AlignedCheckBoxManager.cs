/*
 * Hooks the Paint event of every given checkbox. Each paint measures every box's text with a
 * Graphics from the parent and picks the box with the widest text. Every other box then gets that
 * box's width as its minimum width, and any box wider than it is cut back to it.
 */
using System.Windows.Forms;

namespace SolbeRia.Utilities.UI
{
	/// <summary>
	/// Aligns a group of checkboxes to each other by giving them the width
	/// of the checkbox with the widest text.
	/// </summary>
	public class AlignedCheckBoxManager
	{
		private Control _parent;
		private CheckBox[] _alignedCheckBoxes;
		private PaintEventHandler _paintHandler;

		public AlignedCheckBoxManager(Control parent, CheckBox[] alignedCheckBoxes)
		{
			_parent = parent;
			_alignedCheckBoxes = alignedCheckBoxes;

			_paintHandler = new PaintEventHandler(AlignedCheckBoxes_Paint);

			foreach (CheckBox box in _alignedCheckBoxes)
			{
				box.Paint += _paintHandler;
			}
		}

		private void AlignedCheckBoxes_Paint(object sender, PaintEventArgs e)
		{
			CheckBox widest = null;
			System.Drawing.SizeF widestStringSize = System.Drawing.SizeF.Empty;
			// Every text is measured on the parent's surface, so the widths can be compared with
			// each other.
			using (System.Drawing.Graphics g = _parent.CreateGraphics())
			{
				foreach (CheckBox box in _alignedCheckBoxes)
				{
					System.Drawing.SizeF size = g.MeasureString(box.Text, box.Font);
					if (size.Width > widestStringSize.Width)
					{
						widest = box;
						widestStringSize = size;
					}
				}
			}

			// When every text measures zero width, no box becomes widest and nothing is resized.
			if (widest == null)
			{
				return;
			}

			// Clearing the widest box's minimum drops any minimum width set by an earlier paint,
			// when another box was the widest.
			widest.MinimumSize = System.Drawing.Size.Empty;
			foreach (CheckBox box in _alignedCheckBoxes)
			{
				if (box != widest)
				{
					box.MinimumSize = new System.Drawing.Size(widest.Width, 0);
					if (box.Width > widest.Width)
					{
						box.Width = widest.Width;
					}
				}
			}
		}
	}
}
