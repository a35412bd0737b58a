/*
 * A flat progress bar: the part of the width that Value takes between Minimum and Maximum is
 * filled in ProgressBarColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XPProgress
{
    public class XPProgressBar : Control
    {
        private int _minimum;
        private int _maximum = 100;
        private int _value;

        public XPProgressBar()
        {
            // Each Value change repaints the bar, and double buffering keeps these repaints from
            // flickering.
            DoubleBuffered = true;
            ProgressBarColor = Color.SteelBlue;
            BorderStyle = BorderStyle.FixedSingle;
        }

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; Invalidate(); }
        }

        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Invalidate(); }
        }

        public int Value
        {
            get { return _value; }
            // Values are not clamped, so Value outside Minimum..Maximum widens the fill or makes
            // its width negative.
            set { _value = value; Invalidate(); }
        }

        public Color ProgressBarColor { get; set; }

        public BorderStyle BorderStyle { get; set; }

        public Bitmap BmCheck { get; set; }

        public bool ShowEllipsis { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            e.Graphics.Clear(BackColor);
            // With Maximum equal to or below Minimum there is no fill, which also keeps the
            // division below from dividing by zero.
            int range = _maximum - _minimum;
            if (range > 0)
            {
                using (Brush brush = new SolidBrush(ProgressBarColor))
                {
                    // Widening to long keeps Width * (Value - Minimum) from overflowing; for
                    // example, a width of 200 with a range of 0..100 and Value 25 gives 200 * 25 /
                    // 100 = 50 pixels.
                    e.Graphics.FillRectangle(brush, 0, 0, (int)((long)bounds.Width * (_value - _minimum) / range), bounds.Height);
                }
            }
            // Any style other than None draws the same one-pixel gray border.
            if (BorderStyle != BorderStyle.None)
            {
                ControlPaint.DrawBorder(e.Graphics, bounds, Color.Gray, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }
    }
}
