using System;
using System.Drawing;
using System.Windows.Forms;

namespace EASCORING
{
    /// <summary>
    /// The exam's timer, shown modal over the main window while the student works in the exam's program. It keeps
    /// the main window's ElapsedTime and IsExamPaused current, and closes with DialogResult.Yes when the student hands
    /// in or the time runs out, with DialogResult.No when the student gives up.
    /// </summary>
    internal class TimerForm : Form
    {
        private readonly TimeSpan limit;
        private readonly Timer timer = new Timer { Interval = 1000 };
        private readonly Label lblRemain = new Label { Font = new Font(SystemFonts.DefaultFont.FontFamily, 20F, FontStyle.Bold), TextAlign = ContentAlignment.MiddleCenter };
        private readonly Button btnPause = new Button { Text = "일시 정지" }, btnSubmit = new Button { Text = "제출" }, btnGiveUp = new Button { Text = "포기" };
        private TimeSpan elapsed = TimeSpan.Zero;

        /// <param name="limit">The exam's length.</param>
        /// <param name="program">The program the exam is taken in.</param>
        /// <param name="openSourceIndex">The exam document's place in that program (the check module's OpenDocument).</param>
        public TimerForm(TimeSpan limit, string program, int openSourceIndex)
        {
            this.limit = limit;
            Text = string.Format("{0} 시험 ({1})", program, openSourceIndex);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 110);
            lblRemain.SetBounds(10, 8, 280, 50);
            btnPause.SetBounds(10, 70, 88, 28);
            btnSubmit.SetBounds(106, 70, 88, 28);
            btnGiveUp.SetBounds(202, 70, 88, 28);
            Controls.AddRange(new Control[] { lblRemain, btnPause, btnSubmit, btnGiveUp });

            btnPause.Click += (s, e) => IsPaused = !IsPaused;
            btnSubmit.Click += (s, e) => End(DialogResult.Yes);
            btnGiveUp.Click += (s, e) => End(DialogResult.No);
            timer.Tick += (s, e) => Tick();
            Shown += (s, e) => { ShowTime(elapsed); timer.Start(); };
            FormClosed += (s, e) => timer.Dispose();
        }

        public bool IsPaused
        {
            get { return !timer.Enabled; }
            set
            {
                timer.Enabled = !value;
                btnPause.Text = value ? "계속" : "일시 정지";
                var main = Owner as MainForm;
                if (main != null)
                    main.IsExamPaused = value;
                if (!value)
                    ShowTime(elapsed);
            }
        }

        private void Tick()
        {
            elapsed += TimeSpan.FromMilliseconds(timer.Interval);
            ShowTime(elapsed);
            if (elapsed >= limit)
                End(DialogResult.Yes);
        }

        private void ShowTime(TimeSpan time)
        {
            TimeSpan remain = limit - time < TimeSpan.Zero ? TimeSpan.Zero : limit - time;
            lblRemain.Text = string.Format("{0:00}:{1:00}", (int)remain.TotalMinutes, remain.Seconds);
            var main = Owner as MainForm;
            if (main != null)
                main.ElapsedTime = string.Format("{0:00}:{1:00}", (int)time.TotalMinutes, time.Seconds);
        }

        private void End(DialogResult result)
        {
            timer.Stop();
            DialogResult = result;
        }
    }
}
