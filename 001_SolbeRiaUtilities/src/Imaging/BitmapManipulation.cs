using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace SolbeRia.Utilities.Imaging
{
	/// <summary>
	/// Static class for generally useful image processing functions.
	/// </summary>
	public abstract class BitmapManipulation
	{
		private static Color _backgroundColor = Color.White;
		/// <summary>
		/// Background color for empty areas in rotated images.
		/// </summary>
		public static Color BackgroundColor
		{
			get
			{
				return _backgroundColor;
			}
			set
			{
				_backgroundColor = value;
			}
		}

		/// <summary>
		/// Rotates a bitmap by the specified angle in degrees.
		/// </summary>
		public static Bitmap RotateBitmap(Bitmap bitmap, float angle)
		{
			RectangleF rect = new RectangleF(0, 0, bitmap.Width, bitmap.Height);
			RectangleF bounds = RectangleF.Empty;
			using (Matrix m = new Matrix())
			{
				m.RotateAt(angle, new PointF(rect.Width / 2, rect.Height / 2));
				using (GraphicsPath p = new GraphicsPath())
				{
					p.AddRectangle(rect);
					bounds = p.GetBounds(m);
				}
			}

			Bitmap result = new Bitmap((int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height));
			result.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);

			using (Graphics g = Graphics.FromImage(result))
			{
				// Fill the background color for the areas not covered by the rotated image
				using (Brush b = new SolidBrush(_backgroundColor))
				{
					g.FillRectangle(b, 0, 0, result.Width, result.Height);
				}
				using (Matrix m = g.Transform)
				{
					m.RotateAt(angle, new PointF(bounds.Width / 2, bounds.Height / 2));
					g.Transform = m;
				}
				g.DrawImage(bitmap, -bounds.X, -bounds.Y);
			}
			return result;
		}
	}
}
