using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoVik
{
    public static class Helper
    {
        /// <summary>Opens the help window: one page a picture with its comment, with previous, next and close.</summary>
        public static void ShowHelp(Bitmap[] images, string[] comments)
        {
            if (images.Length == 0 || images.Length != comments.Length)
                throw new ArgumentException("도움말의 그림과 설명의 수가 맞지 않습니다.");
            new HelpForm(images, comments).Show();
        }

        private class HelpForm : Form
        {
            private readonly Bitmap[] images;
            private readonly string[] comments;
            private readonly PictureBox picture = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Fill };
            private readonly Label comment = new Label { Dock = DockStyle.Bottom, Height = 60, Padding = new Padding(8) };
            private readonly Button previous = new Button { Text = "이전" }, next = new Button { Text = "다음" }, close = new Button { Text = "닫기" };
            private int page;

            public HelpForm(Bitmap[] images, string[] comments)
            {
                this.images = images;
                this.comments = comments;
                ClientSize = new Size(480, 440);
                StartPosition = FormStartPosition.CenterScreen;
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                buttons.Controls.AddRange(new Control[] { close, next, previous });
                Controls.AddRange(new Control[] { picture, comment, buttons });
                previous.Click += (s, e) => ShowPage(page - 1);
                next.Click += (s, e) => ShowPage(page + 1);
                close.Click += (s, e) => Close();
                CancelButton = close;
                ShowPage(0);
            }

            private void ShowPage(int index)
            {
                page = index;
                picture.Image = images[page];
                comment.Text = comments[page];
                Text = string.Format("도움말 ({0}/{1})", page + 1, images.Length);
                previous.Enabled = page > 0;
                next.Enabled = page < images.Length - 1;
            }
        }
    }
}
