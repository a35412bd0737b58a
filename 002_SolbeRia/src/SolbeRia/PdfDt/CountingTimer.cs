/*
 * The clock of a conversion: a Windows Forms timer that calls its handler every Interval and
 * splits the time from Start to the last Tick into hours, minutes and seconds.
 */
using System;
using System.Windows.Forms;

namespace SolbeRia.PdfDt
{
    public class CountingTimer
    {
        public delegate void timer_TickFunc(object sender, EventArgs e);

        private Timer _timer = new Timer();
        private DateTime _start;
        private DateTime _lastTick;

        public void SetEventHandler(timer_TickFunc handler)
        {
            _timer.Tick += new EventHandler(handler);
        }

        public int Interval
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }

        public void Start()
        {
            _start = _lastTick = DateTime.Now;
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        /// <summary>
        /// Takes the current time as the time reached.
        /// </summary>
        public void Tick()
        {
            _lastTick = DateTime.Now;
        }

        /// <summary>
        /// Splits the time reached into Hour, Minute and Second.
        /// </summary>
        public void GetTime()
        {
            TimeSpan elapsed = _lastTick - _start;
            Hour = (int)elapsed.TotalHours;
            Minute = elapsed.Minutes;
            Second = elapsed.Seconds;
        }

        public int Hour { get; private set; }
        public int Minute { get; private set; }
        public int Second { get; private set; }
    }
}
