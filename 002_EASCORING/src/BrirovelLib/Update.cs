using System;
using System.Threading;
using System.Windows.Forms;
using MelvoVik;

namespace BrirovelLib
{
    public static class Update
    {
        /// <summary>Fetches the files that changed at url into path; an error is shown in a message box titled title.</summary>
        public static void DoUpdate(string title, string url, string path)
        {
            Exception failure = null;
            try
            {
                var patch = new Patch(url, path);
                patch.UpdateFailed += (s, e) => failure = e.Exception;
                Cursor.Current = Cursors.WaitCursor;
                patch.UpdateFromServer();
                while (patch.IsUpdating)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            catch (Exception e)
            {
                failure = e;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            if (failure != null)
                MessageBox.Show(failure.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
