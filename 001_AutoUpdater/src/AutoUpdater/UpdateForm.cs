using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using MelvoVik;

namespace AutoUpdater
{
    /// <summary>
    /// The update program's window: fetches what changed at the update URL (appSettings "UpdateUrl")
    /// into the program's folder with <see cref="Patch"/>, shows each file and its progress, and closes when done.
    /// </summary>
    class UpdateForm : Form
    {
        private readonly Label lblFile = new Label();
        private readonly ProgressBar progress = new ProgressBar();
        private readonly Button btnCancel = new Button();
        private readonly Patch patch;

        public UpdateForm()
        {
            Text = UpdateLauncher.Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 100);
            lblFile.SetBounds(12, 12, 336, 20);
            progress.SetBounds(12, 36, 336, 20);
            btnCancel.SetBounds(273, 66, 75, 25);
            btnCancel.Text = "취소";
            btnCancel.Click += (s, e) => patch.Cancel();
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblFile, progress, btnCancel });

            patch = new Patch(ConfigurationManager.AppSettings["UpdateUrl"], UpdateLauncher.AppDirectory);
            patch.UpdateBegin += (s, e) => UpdateLauncher.Product = e.Product;
            patch.UpdateFileStart += (s, e) =>
            {
                lblFile.Text = String.Format("{0} ({1}/{2})", e.Filename, e.Downloaded + 1, e.Total);
                progress.Value = 0;
            };
            patch.UpdateFileProgress += (s, e) => progress.Value = Math.Max(0, Math.Min(100, e.Percent));
            patch.UpdateFailed += (s, e) =>
            {
                MessageBox.Show(this, e.Exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeginInvoke(new Action(Close));
            };
            patch.UpdateCanceled += (s, e) =>
            {
                UpdateLauncher.IsCanceled = true;
                BeginInvoke(new Action(Close));
            };
            patch.UpdateCompleted += (s, e) => BeginInvoke(new Action(Close));
            Shown += (s, e) => patch.UpdateFromServer();
            FormClosing += (s, e) =>
            {
                // Closing the window while files are coming asks for a cancel; the window closes once it is done.
                if (patch.IsUpdating)
                {
                    patch.Cancel();
                    e.Cancel = true;
                }
            };
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == UpdateLauncher.ACTIVATE_MESSAGE)
            {
                Show();
                WindowState = FormWindowState.Normal;
                Activate();
            }
            base.WndProc(ref m);
        }
    }
}
