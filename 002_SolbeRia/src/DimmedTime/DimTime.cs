/*
 * Draws a time value as HH:MM:SS in one bold font, with the leading zero groups that carry no
 * value shown in a lighter color and a small unit label under each group. The whole string is
 * painted in DarkColor first, then the prefix from GetLightString is painted again at the same
 * origin in LightColor, so only those leading characters look dimmed. The time is changed through
 * SetTime, TickTime or Clear, and each of them repaints at once through Invalidate plus Update.
 */
using System;
using System.Windows.Forms;
using log4net;

namespace DimmedTime
{
    class DimTime : Control
    {
        /// <summary>
        /// The shown time; the setters store values as given with no range checks, and TickTime
        /// lets the hour grow past 23.
        /// </summary>
        private int _hour;
        private int _minute;
        private int _second;

        /// <summary>
        /// Double buffering avoids flicker on the immediate repaints; the label texts and both
        /// colors get their defaults here, before the first paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.DoubleBuffered = true;
            this.HourInfo = "hrs";
            this.MinuteInfo = "min";
            this.SecondInfo = "sec";
            this.LightColor = System.Drawing.Color.FromArgb(190, 190, 190);
            this.DarkColor = System.Drawing.Color.FromArgb(0, 82, 149);
        }

        public DimTime()
        {
            InitializeComponent();
        }
 
        /// <summary>
        /// The whole layout is computed in OnPaint, so a size change only needs a repaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Invalidate();
        }

        public String HourInfo { get; set; }

        public String MinuteInfo { get; set; }

        public String SecondInfo { get; set; }
        
        public System.Drawing.Color LightColor { get; set; }
        
        public System.Drawing.Color DarkColor { get; set; }
 
        /// <summary>
        /// Each group is zero-padded to at least two digits, e.g. 1, 5, 7 gives "01:05:07".
        /// </summary>
        private string GetDarkString()
        {
            return string.Format("{0:00}:{1:00}:{2:00}", _hour, _minute, _second);
        }

        /// <summary>
        /// Returns the part of the dark string up to the first nonzero digit, which is then
        /// overdrawn light. Example: 0 h 5 min 30 s gives "00:0", so "00:0" is dimmed and "5:30"
        /// stays dark; 12 h gives "" and nothing is overdrawn; all zero gives the full "00:00:00".
        /// </summary>
        private string GetLightString()
        {
            string tmp;

            if (_hour == 0 && _minute == 0)
            {
                if (_second == 0)
                {
                    tmp = "00:00:00";
                }
                else if (_second < 10)
                {
                    tmp = "00:00:0";
                }
                else
                {
                    tmp = "00:00:";
                }
            }
            else if (_hour == 0)
            {
                if (_minute < 10)
                {
                    tmp = "00:0";
                }
                else
                {
                    tmp = "00:";
                }
            }
            else if (_hour < 10)
            {
                tmp = "0";
            }
            else
            {
                tmp = "";
            }
            return tmp;
        }

        /// <summary>
        /// Both fonts are created on each paint and disposed at its end.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Graphics G = e.Graphics;
            String s;

            TextFormatFlags flags = TextFormatFlags.NoPadding;

            int sz = 16;
            System.Drawing.Font f1 = new System.Drawing.Font("Arial Black", sz, System.Drawing.FontStyle.Regular);
            System.Drawing.Font f2 = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular);

            int x = 0;
            int y = 5;
            System.Drawing.Size proposedSize = new System.Drawing.Size(int.MaxValue, int.MaxValue);

            s = GetDarkString();
            // The dark text goes first; the light prefix, drawn next at the same point in the same
            // font, covers its matching characters.
            TextRenderer.DrawText(e.Graphics, s, f1, new System.Drawing.Point(x, y), DarkColor, flags);
            s = GetLightString();
            if (s.Length > 0)
            {
                TextRenderer.DrawText(e.Graphics, s, f1, new System.Drawing.Point(x, y), LightColor, flags);
            };

            // Vertical offset for the labels, chosen by font size; with sz fixed at 16 the middle
            // branch applies, so Sz2 = 5 - 8 = -3 and each label's top sits at -3 plus the height
            // of the big text.
            int Sz2 = y;
            if (sz < 16) Sz2 += -4;
            else if (sz < 24) Sz2 += -8;
            else Sz2 += -10;

            s = HourInfo;
            // A label is dimmed when its group and every group before it are zero, matching the
            // light prefix; e.g. 0:00:30 dims "hrs" and "min" but not "sec".
            System.Drawing.Color C = (_hour == 0) ? LightColor : DarkColor;
            // Each label is right-aligned under its group by measuring the big text up to that
            // group's end ("00", "00:00", "00:00:00") and subtracting the label's own width.
            System.Drawing.Size S1 = TextRenderer.MeasureText(e.Graphics, "00", f1, proposedSize, flags);
            System.Drawing.Size S2 = TextRenderer.MeasureText(e.Graphics, s, f2, proposedSize, flags);
            System.Drawing.Point O = new System.Drawing.Point(x + S1.Width - S2.Width, Sz2 + S1.Height);
            TextRenderer.DrawText(e.Graphics, s, f2, O, C, flags);

            s = MinuteInfo;
            C = (_hour == 0 && _minute == 0) ? LightColor : DarkColor;
            S1 = TextRenderer.MeasureText(e.Graphics, "00:00", f1, proposedSize, flags);
            S2 = TextRenderer.MeasureText(e.Graphics, s, f2, proposedSize, flags);
            O = new System.Drawing.Point(x + S1.Width - S2.Width, Sz2 + S1.Height);
            TextRenderer.DrawText(e.Graphics, s, f2, O, C, flags);

            s = SecondInfo;
            C = (_hour == 0 && _minute == 0 && _second == 0) ? LightColor : DarkColor;
            S1 = TextRenderer.MeasureText(e.Graphics, "00:00:00", f1, proposedSize, flags);
            S2 = TextRenderer.MeasureText(e.Graphics, s, f2, proposedSize, flags);
            O = new System.Drawing.Point(x + S1.Width - S2.Width, Sz2 + S1.Height);
            TextRenderer.DrawText(e.Graphics, s, f2, O, C, flags);
            f1.Dispose();
            f2.Dispose();
        }

        /// <summary>
        /// Invalidate marks the control for repainting and Update forces that paint to run now
        /// instead of waiting in the message queue.
        /// </summary>
        public void ImmediateUpdate()
        {
            Invalidate();
            Update();
        }

        public void Clear()
        {
            _hour = 0;
            _minute = 0;
            _second = 0;
            Invalidate();
            Update();
        }

        public void SetTime(int hrs, int min, int sec)
        {
            _hour = hrs;
            _minute = min;
            _second = sec;

            ImmediateUpdate();
        }

        /// <summary>
        /// Adds one second with carry: 59 s rolls to 0 and bumps the minute, 59 min rolls to 0 and
        /// bumps the hour, so 0:59:59 becomes 1:00:00. Hours have no upper wrap.
        /// </summary>
        public void TickTime()
        {
            if (_second == 59)
            {
                _second = 0;
                if (_minute == 59)
                {
                    _minute = 0;
                    _hour++;
                }
                else
                {
                    _minute++;
                }
            }
            else
            {
                _second++;
            }
            ImmediateUpdate();
        }
    }
}
