// Stand-in for BrirovelLib's sign-in (WebLoginForm and CertificationCancel). Sign-in is an outside service and
// is not rebuilt: a plain dialog asks for an id and hands it back, checked against nothing; cancel throws
// CertificationCancel as the real sign-in does.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrirovelLib
{
    /// <summary>The user cancelled the sign-in.</summary>
    public class CertificationCancel : Exception
    {
    }

    public static class WebLoginForm
    {
        /// <summary>Asks for the user's id; returns it, or throws CertificationCancel.</summary>
        public static string Certify(string bookName, string loginUrl, string logUrl, string[] programCodes, IWin32Window owner, bool flag)
        {
            using (var form = new Form())
            {
                var id = new TextBox { Location = new Point(12, 36), Width = 260 };
                var ok = new Button { Text = "확인", DialogResult = DialogResult.OK, Location = new Point(116, 66) };
                var cancel = new Button { Text = "취소", DialogResult = DialogResult.Cancel, Location = new Point(197, 66) };
                form.Text = bookName;
                form.ClientSize = new Size(284, 100);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Controls.AddRange(new Control[] { new Label { Text = "아이디", Location = new Point(12, 12), AutoSize = true }, id, ok, cancel });
                if (form.ShowDialog(owner) != DialogResult.OK || id.Text.Trim().Length == 0)
                    throw new CertificationCancel();
                return id.Text.Trim();
            }
        }
    }
}
