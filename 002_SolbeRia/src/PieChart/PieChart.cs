/*
 * Draws a two-slice pie in a square as tall as the control, starting at the top. The Percent share
 * is shown in ColorPie2 and the rest in ColorPie1. A two-entry legend to the right is labelled by
 * Text1 and Text2. All state lives in the properties, and a resize or ImmediateUpdate triggers a
 * repaint that redraws everything from them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace PieChart
{
    class PieChart : Control
    {

        #region Designer Code

        private void InitializeComponent()
        {
            this.DoubleBuffered = true;
            this.Percent = 0;
            
            this.ColorPie1 = Color.FromArgb(229, 229, 229);
            this.ColorPie2 = Color.FromArgb(193, 227, 255);
            this.BorderColor = Color.FromArgb(105, 105, 105);
        }
        public PieChart()
        {
            InitializeComponent();
        }


        #endregion


        protected override void OnResize(EventArgs e) { base.OnResize(e); Invalidate(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphPie = e.Graphics;

            // Create pen
            Pen borderPen = new Pen(this.BorderColor, 2);


            Rectangle rPie = this.ClientRectangle;
            // The pie is square, with its width taken from the client height, and the legend is
            // placed just right of it at widthPie + 5.
            int widthPie = rPie.Height; 

            // Create rectangle for ellipse
            Rectangle rPie1 = new Rectangle(rPie.Left, rPie.Top, widthPie, rPie.Height);


            int innerMargin = 2;
            // Shrinks the square by 2 px on each side so the 2 px border pen is not clipped at the
            // control edge; a 60 px tall control gives a 56x56 ellipse at (2,2).
            Rectangle rPie1Inflate = new Rectangle(rPie1.Left + innerMargin, rPie1.Top + innerMargin, rPie1.Width - 2 * innerMargin, rPie1.Height - 2 * innerMargin);


            Brush blueBrush = new SolidBrush(this.ColorPie2);
            Brush yellowBrush = new SolidBrush(this.ColorPie1); 


            int percent1 = this.Percent;
            int percent2 = 100 - percent1;
            
            // sum is always 100, so each sweep is its percent times 3.6 degrees; Percent 25 gives
            // 90 degrees for the first slice and 270 for the second.
            float sum = percent1 + percent2;

            float persentAndel = ((float)percent1 / sum) * 360.0F;
            float persentAndel2 = ((float)percent2 / sum) * 360.0F;



            graphPie.SmoothingMode = SmoothingMode.AntiAlias;

            
            // Draw pie to screen.
            graphPie.DrawPie(borderPen, rPie1Inflate, 270.0F, persentAndel);
            // GDI+ angles run clockwise from the x axis, so 270 starts at twelve o'clock. Filling
            // after drawing paints over the inner half of the border.
            graphPie.FillPie(blueBrush, rPie1Inflate, 270.0F, persentAndel);

            graphPie.DrawPie(borderPen, rPie1Inflate, 270.0F + persentAndel, persentAndel2);
            graphPie.FillPie(yellowBrush, rPie1Inflate, 270.0F + persentAndel, persentAndel2);


            // TEXT TO PIE
            StringFormat stringFormat1 = new StringFormat();
            stringFormat1.LineAlignment = StringAlignment.Center;
            stringFormat1.Alignment = StringAlignment.Near;

            Font font1 = new Font("Arial", 8, FontStyle.Regular);
            // Legend boxes are 10 px squares at fixed heights 15 and 35, so they do not move when
            // the control is resized vertically.
            Rectangle rectInfo1 = new Rectangle(widthPie + 5, 15, 10, 10);
            Rectangle rectInfo2 = new Rectangle(widthPie + 5, 35, 10, 10);

            // Box
            graphPie.DrawRectangle(borderPen, rectInfo1);
            graphPie.DrawRectangle(borderPen, rectInfo2);
            graphPie.FillRectangle(yellowBrush, rectInfo1);
            graphPie.FillRectangle(blueBrush, rectInfo2);


            // Text1 labels the ColorPie1 box, which is the remaining share, and Text2 labels the
            // ColorPie2 box, which is the Percent share; y is box top + 4, and the text is
            // vertically centred on that point.
            graphPie.DrawString(this.Text1, font1, Brushes.Black, new PointF(rectInfo1.Right + 2, rectInfo1.Top + 4), stringFormat1);
            graphPie.DrawString(this.Text2, font1, Brushes.Black, new PointF(rectInfo2.Right + 2, rectInfo2.Top + 4), stringFormat1);
            borderPen.Dispose();
            blueBrush.Dispose();
            yellowBrush.Dispose();
            font1.Dispose();
            stringFormat1.Dispose();

        }

        public void ImmediateUpdate()
        {
            this.Invalidate();
            // Invalidate only queues a paint; Update runs the pending paint at once, so the chart
            // refreshes even while the UI thread is busy.
            this.Update();
        }

        

        #region PROPERTIES ////////////////////////////////////////////////////////////////

        public int Percent { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }


        public Color BorderColor { get; set; }
        public Color ColorPie1 { get; set; }
        public Color ColorPie2 { get; set; }

        #endregion ///





    }
}
