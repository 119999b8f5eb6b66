using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MelvoVik;

namespace AutoUpdater
{
    static class UpdateLauncher
    {
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        internal const int ACTIVATE_MESSAGE = 0x0401;

        private const string LauncherArgument = "-launchByAutoUpdate";

        internal const string SelfUpdateKey = "self.update";

        internal static string Caption = StringTable.Get(281);

        private static ProductInfo product = null;
        internal static ProductInfo Product
        {
            get { return product; }
            set { product = value; }
        }

        private static bool _isCanceled = false;
        internal static bool IsCanceled
        {
            get { return _isCanceled; }
            set { _isCanceled = value; }
        }
        internal static string AppDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'); }
        }
        internal static string MutexName = StringTable.Get(338);
        private static string BuildArguments(params string[] args)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(StringTable.Get(1));
            if (args != null)
            {
                foreach (string arg in args)
                    builder.Append(StringTable.Get(40) + arg);
            }
            return builder.ToString();
        }
        internal static string ReservedText = StringTable.Get(411);
        internal static string ExecutableName = StringTable.Get(418);
        internal static string FallbackText = StringTable.Get(443);

        [STAThread]
        private static void Main(string[] args)
        {
            bool createdNew;
            Mutex m = new Mutex(true, MutexName, out createdNew);
            if (!createdNew)
            {
                SendMessage((int)FindWindow(null, Caption), ACTIVATE_MESSAGE, 0, 0);
                return;
            }
            IsCanceled = false;
            if (Patch.IsConnectedToInternet())
            {
                foreach (string file in Directory.EnumerateFiles(AppDirectory, StringTable.Get(43)))
                {
                    try { File.Delete(file); }
                    catch (Exception) { continue; }
                }
                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new UpdateForm());
                }
                catch (Exception e)
                {
                    MessageBox.Show(String.Format(StringTable.Get(62), e.Message, e.StackTrace), Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            m.ReleaseMutex();
            if (!IsCanceled)
            {
                try
                {
                    ClearEmptyFile();
                    string arguments = BuildArguments(args);
                    if (Product != null)
                        arguments += String.Format(StringTable.Get(137), Product.Version);
                    Process.Start(Path.Combine(AppDirectory, ExecutableName), arguments);
                }
                catch { MessageBox.Show(StringTable.Get(164), Caption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
        }

        /// <summary>
        /// 删除没有内容的文件
        /// </summary>
        static void ClearEmptyFile()
        {
            try
            {
                foreach (string file in Directory.EnumerateFiles(AppDirectory))
                {
                    FileInfo fileInfo = new FileInfo(file);
                    if (fileInfo.Length == 0)
                        File.Delete(file);
                }
            }
            catch (Exception)
            {
                return;
            }
        }
    }


    class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(String str) { }
    }
}
