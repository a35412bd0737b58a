/*
 * Draws a clickable card for a path string: a square outline, the label "Folder:", the last path
 * segment in bold, the rest of the path shortened with "..." to fit, and a colored bar beneath.
 * While the mouse hovers over an active card, the square fills with ControlColor and the CheckMark
 * image. Three mouse flags decide whether that fill is drawn, and each handler forces an immediate
 * repaint with Invalidate and Update. A click passes ControlText to ClickCallback; an empty
 * ControlText makes the card inactive, so it neither highlights nor reports clicks.
 */
using System;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ExplorerControl
{
	public class ExplorerControl : Control
	{
		public ExplorerControl()
		{
			InitializeComponent();

			this.MouseEnter += new EventHandler(explorerControl_MouseEnter);
			this.MouseLeave += new EventHandler(explorerControl_MouseLeave);
			this.Click += new EventHandler(explorerControl_MouseClick);

			ToolTip1.SetToolTip(this, ControlText);

			ControlBorderstyle = BorderStyle.FixedSingle;
			ControlColor = Color.Gray;
			Backcolor = Color.White;
			ControlText = "";
			CheckMark = null;
			ClickCallback = null;
		}

		private void InitializeComponent()
		{
			this.DoubleBuffered = true;
		}

		private ToolTip ToolTip1 = new ToolTip();
		private string _controlText = "";

		/// <summary>
		/// Returns the path unchanged if it fits the drawable width. Otherwise it keeps the first
		/// segment and grows outward from both ends, adding a trailing folder and then a leading
		/// folder around "...", and keeps the last candidate that fits. The path is expected to end
		/// in a backslash, so the final split element is empty and the right-hand scan starts at
		/// Length - 2. Example: "C:\a\b\c\d\" tries "C:\...\d\", "C:\a\...\d\", "C:\a\...\c\d\" and
		/// "C:\a\b\...\c\d\".
		/// </summary>
		private string ComputeEllipsis(string path, Font font)
		{
			string ellipsisPath = "";
			// Same 10 px margin on each side as the bar drawn in OnPaint.
			int paintedWith = this.ClientRectangle.Width - 20;
			Size textSize = TextRenderer.MeasureText(path, font);

			if (textSize.Width < paintedWith) // Do I have a chance?
			{
				ellipsisPath = path; // No need to compress
			}
			else // Ok, I'll try to compress it
			{
				// Split the string in the symbol seens, so I'll get all folders
				char[] paths = { '\\' };
				string[] split = path.Split(paths, 100); // Max 100 folders

				string tempString = "";
				int actualTextWidth = 0;

				string firstFolders = split[0] + "\\";
				string lastFolders = "\\";
				// Result when even the shortest candidate is too wide: only the first segment and
				// a backslash.
				ellipsisPath = firstFolders;

				// Let's iterate throught all folders
				for (int index = 1, rIndex = split.Length - 2;
					index < rIndex && actualTextWidth < paintedWith;
					index++, rIndex--)
				{
					// The loop ends when the indices meet, so the middle folder is never shown, or
					// once a candidate is too wide; fewer than four split elements skip it
					// entirely.
					lastFolders = "\\" + split[rIndex] + lastFolders;
					tempString = firstFolders + "..." + lastFolders;
					textSize = TextRenderer.MeasureText(tempString, font);
					actualTextWidth = textSize.Width;

					// If I can tyle a couple of folders in the beggining and in then end, not
					// in the middle, it would be more descriptive for the user
					if (actualTextWidth < paintedWith)
					{
						ellipsisPath = tempString;
					}

					// Add both extremity alternatively
					firstFolders = firstFolders + split[index] + "\\";
					tempString = firstFolders + "..." + lastFolders;
					textSize = TextRenderer.MeasureText(tempString, font);
					actualTextWidth = textSize.Width;

					if (actualTextWidth < paintedWith)
					{
						ellipsisPath = tempString;
					}
				}
			}
			return ellipsisPath;
		}

		/// <summary>
		/// Uses fixed pixel positions: the 30x30 square at (10,10), text lines centered on y = 60,
		/// 75 and 95, and an 8 px bar at y = 110.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			float iBorderWidth = 1f;
			Pen pen = new Pen(Color.FromArgb(0, 0, 0), iBorderWidth);

			using (SolidBrush back = new SolidBrush(this.Backcolor))
				pe.Graphics.FillRectangle(
					back,
					this.ClientRectangle);

			Rectangle r1 = new Rectangle(new Point(10, 10), new Size(30, 30));
			pe.Graphics.DrawRectangle(pen, r1);

			if (!IsInactive() && this._mouseInControl)
			{
				Point p1 = new Point(11, 11);
				Rectangle r2 = new Rectangle(p1, new Size(29, 29));
				using (SolidBrush fill = new SolidBrush(this.ControlColor))
					pe.Graphics.FillRectangle(
						fill, r2);

				if (this.CheckMark != null)
				{
					Bitmap o2 = this.CheckMark;
					// MakeTransparent changes the assigned bitmap itself, so the caller's
					// CheckMark image is altered.
					o2.MakeTransparent(Color.White);
					pe.Graphics.DrawImage(o2, p1.X, p1.Y);
				}
			}

			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Near;

			Font fontItalic = new Font("Arial", 10.0f, FontStyle.Italic);
			Font fontFile = new Font("Arial", 8.0f, FontStyle.Regular);
			Font fontFolderName = new Font("Arial", 10.0f, FontStyle.Bold);

			int iTextLength = this.ControlText.Length;

			// Split the path
			int iIndex = this.ControlText.LastIndexOf("\\");
			// Example: "C:\Docs\Report" gives sPath "C:\Docs\" and sName "Report"; text without a
			// backslash gives an empty sPath and the whole text as sName.
			string sPath = this.ControlText.Substring(0, iIndex + 1);
			int iEnd = sPath.Length;

			string sName = "";
			if (iEnd < iTextLength)
			{
				sName = this.ControlText.Substring(iIndex + 1, iTextLength - iEnd);
			}

			sPath = ComputeEllipsis(sPath, fontFile);

			pe.Graphics.DrawString("Folder:", fontItalic, Brushes.Black, new PointF(10, 60), format);
			pe.Graphics.DrawString(sName, fontFolderName, Brushes.Black, new PointF(10, 75), format);
			pe.Graphics.DrawString(sPath, fontFile, Brushes.Black, new PointF(10, 95), format);

			Rectangle r3 = new Rectangle(
				new Point(10, 110),
				new Size(this.ClientRectangle.Width - 20, 8));

			using (SolidBrush bar = new SolidBrush(this.ControlColor))
				pe.Graphics.FillRectangle(
					bar, r3);
			pen.Dispose();
			format.Dispose();
			fontItalic.Dispose();
			fontFile.Dispose();
			fontFolderName.Dispose();
		}

		public bool IsInactive()
		{
			return (this._controlText.Length == 0);
		}

		[Category("Borderstyle")]
		[Description("Type of border")]
		public BorderStyle ControlBorderstyle { get; set; }

		[Category("Color")]
		[Description("Color of line and rectangle")]
		public System.Drawing.Color ControlColor { get; set; }

		[Category("Backcolor")]
		[Description("Background color")]
		public System.Drawing.Color Backcolor { get; set; }

		public System.Drawing.Bitmap CheckMark { get; set; }

		public delegate void ExplorerControlClick(string controlText);
		public ExplorerControlClick ClickCallback { get; set; }

		[Category("Text")]
		[Description("shown text")]
		public string ControlText
		{
			get { return _controlText; }
			// Only the tooltip and field change; nothing is invalidated, so new text appears at
			// the next repaint.
			set
			{
				ToolTip1.SetToolTip(this, value);
				_controlText = value;
			}
		}

		/// <summary>
		/// _mouseInControl selects the hover fill; _mouseInTooltip records a MouseLeave raised
		/// while the cursor was still inside; _mouseClicked marks that a click cleared the hover
		/// state.
		/// </summary>
		bool _mouseInControl = false;
		bool _mouseInTooltip = false;
		bool _mouseClicked = false;

		private void explorerControl_MouseEnter(object sender, EventArgs e)
		{
			Console.WriteLine("myControl1_MouseEnter");

			if (!this._mouseInTooltip)
			{
				this._mouseInControl = true;
				this.Cursor = System.Windows.Forms.Cursors.Hand;
				this.Invalidate();
				this.Update();
			}
		}

		private void explorerControl_MouseLeave(object sender, EventArgs e)
		{
			Console.WriteLine("myControl1_MouseLeave");

			// Unless a click just happened, a MouseLeave with the cursor still inside the client
			// rectangle keeps the hover fill and only sets the flag.
			if (this._mouseClicked == false)
			{
				Point p = this.PointToClient(System.Windows.Forms.Cursor.Position);
				if (ClientRectangle.Contains(p))
				{
					this._mouseInTooltip = true;
					return;
				}
			}

			this._mouseInTooltip = false;
			this._mouseInControl = false;
			this._mouseClicked = false;

			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Invalidate();
			this.Update();
		}

		private void explorerControl_MouseClick(object sender, EventArgs e)
		{
			if (IsInactive())
			{
				return;
			}

			if (ClickCallback != null)
			{
				ClickCallback(ControlText);
			}

			// The hover fill is cleared even though the cursor may still be over the control; the
			// next MouseLeave then resets all flags without the inside check.
			this._mouseClicked = true;
			this._mouseInControl = false;
			this._mouseInTooltip = false;
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Invalidate();
			this.Update();
		}
	}
}
