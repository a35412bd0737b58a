/*
 * Paints a status bar control with a blue top line and a vertical gray gradient, or a plain
 * window-color fill on Windows XP. Over that it draws an optional icon from StatusIcons, one
 * Message line and a dotted sizing grip in the bottom-right corner. Callers set Message and
 * ImageIndex and then call ShowMessage, which repaints at once. WndProc invalidates on WM_SIZE and
 * reports the bottom-right corner as a sizing corner while ShowGrip is true. OnPaint uses the
 * OnPaintOffice2010 style; OnPaintOffice2007 is a two-band blue variant.
 */
using System;
using System.Linq;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace SolbeRia.PdfDt.Controls
{
	/// Office 2003 Status Strip
	public class OfficeStatusStrip : Control
	{
		/// <summary>
		/// Not assigned elsewhere in the class; the grip is painted only when both this and
		/// ShowGrip are true, while the WndProc hit test checks ShowGrip alone.
		/// </summary>
		private bool SizingGrip = true;

		private const int WM_SIZE = 0x0005;
		private const int WM_NCHITTEST = 0x0084;
		private const int HTBOTTOMRIGHT = 17;

		/// <summary>
		/// True only on Win32NT with major.minor exactly 5.1; any earlier or later version gets the
		/// gradient fill.
		/// </summary>
		public static bool WinXP()
		{
			Version winxp = new Version(5, 1);
			return (Environment.OSVersion.Platform == PlatformID.Win32NT &&
			        new Version(Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor) == winxp);
		}

		public OfficeStatusStrip()
		{
			ShowGrip = true;
			StatusIcons = null;
			InitializeComponent();
			DoubleBuffered = true;
		}


		private void InitializeComponent()
		{}

		public string Message { set; get; }
		public int ImageIndex { set; get; }
		public bool ShowGrip { set; get; }
		/// <summary>
		/// Setting Message or ImageIndex does not repaint; this forces a synchronous repaint.
		/// </summary>
		public void ShowMessage()
		{
			Invalidate();
			Update();
		}

		public ImageList StatusIcons { set; get; }

		protected override void OnPaint(PaintEventArgs e)
		{
			OnPaintOffice2010(e);
		}

		/// <summary>
		/// Later steps overwrite earlier ones: white clear, border lines at y=0 and y=1, background
		/// from y=2, icon, text, then grip; base.OnPaint comes last so Paint handlers draw on top.
		/// </summary>
		protected void OnPaintOffice2010(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			g.Clear(Color.White);

			using (Pen top = new Pen(Color.FromArgb(86, 125, 176)))
			{
				g.DrawLine(top, 0, 0, Width - 1, 0);
			}

			g.DrawLine(Pens.White, 0, 1, Width - 1, 1);

			int end = Height - 1;
			{
				Rectangle middle = new Rectangle(0, 2, Width, end);

				if (!WinXP())
				{
					using (Brush br = new LinearGradientBrush(middle,
						Color.FromArgb(230, 234, 238), Color.FromArgb(183, 188, 193), LinearGradientMode.Vertical))
					{
						g.FillRectangle(br, middle);
					}
				}
				else
				{
					using (Brush br = new SolidBrush(SystemColors.Window))
					{
						g.FillRectangle(br, middle);
					}

				}

				// Only the upper bound is checked; an ImageIndex at or past the image count skips
				// the icon.
				if (StatusIcons != null && ImageIndex < StatusIcons.Images.Count)
				{
					StatusIcons.Draw(g, new Point(2, 8), ImageIndex);
				}

				{
					// Text starts at x=18, past the icon drawn at x=2, and DrawText adds 2 px
					// more.
					Rectangle rectText = new Rectangle(18, middle.Top, middle.Width, middle.Height);
					DrawText(e, rectText, Message);
				}

				middle.Y = middle.Y + end;
				middle.Height = Height - middle.Y;
			}

			if (ShowGrip)
			{
				DrawSizingGrip(e);
			}

			base.OnPaint(e);
		}

		/// <summary>
		/// Draws a 3 px wide vertical separator: a darker 1 px gradient column at ptop.X between
		/// two lighter columns at X-1 and X+1 that share one gradient. The height is pbottom.Y -
		/// ptop.Y, so pbottom must lie below ptop.
		/// </summary>
		private void DrawBar(PaintEventArgs pe, Point ptop, Point pbottom)
		{
			Graphics g = pe.Graphics;
			Color left = Color.FromArgb(234, 237, 241);
			Color right = Color.FromArgb(197, 200, 205);

			Color h_start = Color.FromArgb(193, 197, 201);
			Color h_stop = Color.FromArgb(144, 148, 152);

			Color bot_start = left;
			Color bot_stop = right;

			int height = pbottom.Y - ptop.Y;
			int width = 1;

			Rectangle left_rect = new Rectangle(ptop.X - 1, ptop.Y, width, height);
			Rectangle mid_rect = new Rectangle(ptop.X, ptop.Y, width, height);
			Rectangle right_rect = new Rectangle(ptop.X + 1, ptop.Y, width, height);

			using (Brush left_brush = new LinearGradientBrush(left_rect, left, right, LinearGradientMode.Vertical))
			{
				g.FillRectangle(left_brush, left_rect);
			}

			using (Brush middle_brush = new LinearGradientBrush(mid_rect, h_start, h_stop, LinearGradientMode.Vertical))
			{
				g.FillRectangle(middle_brush, mid_rect);
			}

			using (Brush right_brush = new LinearGradientBrush(right_rect, bot_start, bot_stop, LinearGradientMode.Vertical))
			{
				g.FillRectangle(right_brush, right_rect);
			}
		}

		private void DrawText(PaintEventArgs pe, Rectangle lrect, string text)
		{
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Near;

			Font font = new Font("Arial", 8.0f, FontStyle.Regular);

			// With vertical centering the point is the line's middle; for the strip's text rect at
			// y=2 the line centers on y=16 at x=20.
			pe.Graphics.DrawString(text, font, Brushes.Black, new PointF(lrect.Left + 2, lrect.Top + 14), format);
			font.Dispose();
			format.Dispose();
		}

		private void DrawProgress(PaintEventArgs pe, Rectangle space)
		{
			Graphics g = pe.Graphics;
			Color c = Color.FromArgb(0, 102, 204);
			// Insets 5 px at the top and 6 px at the bottom; a 22 px high space gives a bar 11 px
			// high.
			Rectangle prect = new Rectangle(space.Left, space.Top + 5, space.Width, space.Height - 10 - 1);
			using (Brush vi = new SolidBrush(c))
			{
				g.FillRectangle(vi, prect);
			}
		}

		protected void OnPaintOffice2007(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			using (Pen top = new Pen(Color.FromArgb(86, 125, 176)))
			{
				g.DrawLine(top, 0, 0, Width - 1, 0);
			}

			g.DrawLine(Pens.White, 0, 1, Width - 1, 1);

			// Top third and remainder: Height 22 gives end 7, an upper band of 7 px from y=2 and a
			// lower band of 13 px from y=9.
			int end = (Height - 1) / 3;
			{
				Rectangle upper_rect = new Rectangle(0, 2, Width, end);

				using (Brush bur = new LinearGradientBrush(upper_rect,
					Color.FromArgb(215, 230, 249), Color.FromArgb(199, 220, 248), LinearGradientMode.Vertical))
				{
					g.FillRectangle(bur, upper_rect);
				}

				upper_rect.Y = upper_rect.Y + end;
				upper_rect.Height = Height - upper_rect.Y;

				using (Brush bul = new LinearGradientBrush(upper_rect,
					Color.FromArgb(179, 208, 245), Color.FromArgb(205, 224, 247), LinearGradientMode.Vertical))
				{
					g.FillRectangle(bul, upper_rect);
				}

				if (SizingGrip == true)
				{
					// This grip box sits at fixed x=200 at the top, not at the control's corner as
					// in DrawSizingGrip.
					Rectangle grip = new Rectangle(200, 0, 16, 16);

					using (Brush br1 = new SolidBrush(Color.FromArgb(69, 93, 128)))
					{
						using (Brush br2 = new SolidBrush(Color.FromArgb(177, 201, 232)))
						{
							g.FillRectangle(br2,
								new Rectangle(
									grip.X + grip.Width - 3, grip.Height + grip.Y - 13, 2, 2));
							g.FillRectangle(br1,
								new Rectangle(
									grip.X + grip.Width - 4, grip.Y + grip.Height - 14, 2, 2));

							g.FillRectangle(br2,
								new Rectangle(
									grip.X + grip.Width - 3, grip.Height + grip.Y - 9, 2, 2));
							g.FillRectangle(br1,
								new Rectangle(
									grip.X + grip.Width - 4, grip.Y + grip.Height - 10, 2, 2));

							g.FillRectangle(br2,
								new Rectangle(
									grip.X + grip.Width - 3, grip.Height + grip.Y - 5, 2, 2));
							g.FillRectangle(br1,
								new Rectangle(
									grip.X + grip.Width - 4, grip.Y + grip.Height - 6, 2, 2));

							g.FillRectangle(br2,
								new Rectangle(
									grip.X + grip.Width - 7, grip.Height + grip.Y - 9, 2, 2));
							g.FillRectangle(br1,
								new Rectangle(
									grip.X + grip.Width - 8, grip.Y + grip.Height - 10, 2, 2));

							g.FillRectangle(br2,
								new Rectangle(
									grip.X + grip.Width - 7, grip.Height + grip.Y - 5, 2, 2));
							g.FillRectangle(br1,
								new Rectangle(
									grip.X + grip.Width - 8, grip.Y + grip.Height - 6, 2, 2));

							g.FillRectangle(br2,
								new Rectangle(
									grip.X + grip.Width - 11, grip.Height + grip.Y - 5, 2, 2));
							g.FillRectangle(br1,
								new Rectangle(
									grip.X + grip.Width - 12, grip.Y + grip.Height - 6, 2, 2));
						}
					}
				}

				base.OnPaint(e);
			}
		}

		/// <summary>
		/// Draws six 2x2 dots as a staircase in the bottom-right 16x16 box: three in the right
		/// column, two in the middle, one at the left. Each dot is a light square overlaid by a
		/// dark one 1 px up and left, leaving a highlight at its lower right. Example: Width 300
		/// and Height 22 put the box at (284, 6) and the right column's dark dots at x=296, y=8, 12
		/// and 16.
		/// </summary>
		protected void DrawSizingGrip(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			if (SizingGrip == true)
			{
				Rectangle grip = new Rectangle(this.Width - 16, this.Height - 16, 16, 16);

				using (Brush br1 = new SolidBrush(Color.FromArgb(69, 93, 128)))
				{
					using (Brush br2 = new SolidBrush(Color.FromArgb(177, 201, 232)))
					{
						g.FillRectangle(br2,
							new Rectangle(
								grip.X + grip.Width - 3, grip.Height + grip.Y - 13, 2, 2));
						g.FillRectangle(br1,
							new Rectangle(
								grip.X + grip.Width - 4, grip.Y + grip.Height - 14, 2, 2));

						g.FillRectangle(br2,
							new Rectangle(
								grip.X + grip.Width - 3, grip.Height + grip.Y - 9, 2, 2));
						g.FillRectangle(br1,
							new Rectangle(
								grip.X + grip.Width - 4, grip.Y + grip.Height - 10, 2, 2));

						g.FillRectangle(br2,
							new Rectangle(
								grip.X + grip.Width - 3, grip.Height + grip.Y - 5, 2, 2));
						g.FillRectangle(br1,
							new Rectangle(
								grip.X + grip.Width - 4, grip.Y + grip.Height - 6, 2, 2));

						g.FillRectangle(br2,
							new Rectangle(
								grip.X + grip.Width - 7, grip.Height + grip.Y - 9, 2, 2));
						g.FillRectangle(br1,
							new Rectangle(
								grip.X + grip.Width - 8, grip.Y + grip.Height - 10, 2, 2));

						g.FillRectangle(br2,
							new Rectangle(
								grip.X + grip.Width - 7, grip.Height + grip.Y - 5, 2, 2));
						g.FillRectangle(br1,
							new Rectangle(
								grip.X + grip.Width - 8, grip.Y + grip.Height - 6, 2, 2));

						g.FillRectangle(br2,
							new Rectangle(
								grip.X + grip.Width - 11, grip.Height + grip.Y - 5, 2, 2));
						g.FillRectangle(br1,
							new Rectangle(
								grip.X + grip.Width - 12, grip.Y + grip.Height - 6, 2, 2));
					}
				}
			}
		}

		/// <summary>
		/// Gradient, text and grip all depend on size, so the whole control is invalidated, not
		/// only the newly exposed area.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Invalidate();
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch (m.Msg)
			{
				case WM_SIZE:
					{
						Invalidate();
						break;
					}

				case WM_NCHITTEST:
					{
						// LParam holds screen coordinates with x in the low 16 bits and y in the
						// high 16 bits, which the Point(int) constructor unpacks.
						Point p = PointToClient(new Point((int)m.LParam));
						int x = p.X;
						int y = p.Y;
						// Only Width and Height of Bounds are used, so the hot area is x from
						// Width-12 to Width and y from Height-12 to Height, inclusive.
						Rectangle grip = this.Bounds;

						if (x >= grip.Width - 12 && x <= grip.Width
							&& y >= grip.Height - 12 && y <= grip.Height
							&& ShowGrip == true)
						{
							// Returning skips base.WndProc so the default hit test cannot replace
							// this result; other points fall through to it.
							m.Result = new IntPtr(HTBOTTOMRIGHT);
							return;
						}
						break;
					}
			}

			base.WndProc(ref m);
		}
	}
}
