/*
 * Starts the application as a single instance and holds its shared settings, mostly strings looked
 * up by number at type initialization. Main takes a named mutex; a second launch finds the first
 * window by title, sends it ACTIVATE_MESSAGE and exits. The first instance needs an internet
 * connection. Without the expected argument it starts the executable named by ProcessName instead.
 * With it, a waiting replacement of that executable is swapped in and started, and only when there
 * is none does MainForm run. ApplicationException shows a warning, and other failures show a
 * file-missing box or go to the ExceptionCollector. The finally block then releases the mutex and
 * kills the process.
 */
using MelvoVik;
using GoogleAnalyticsTracker.Core;
using GoogleAnalyticsTracker.Simple;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace EASCORING
{
    public static class Program
    {
        /// <summary>
        /// Static initializers run in textual order, so Title and Version must stay declared above
        /// ExamDirectory and ExceptionCollector, which read them during initialization and would
        /// otherwise see null.
        /// </summary>
        internal static string Title = ObnoMex.DialogContext.CheckQueue(1082);
        internal static string BlockName = ObnoMex.DialogContext.CheckQueue(1139);
        internal static string RegistryKey = ObnoMex.DialogContext.CheckQueue(1202);
        /// <summary>
        /// An auto-property with no initializer, so it is null until set, and that null is what
        /// Main passes to ShowException.
        /// </summary>
        internal static string USER_ID
        {
            get;
            set;
        }
        internal static bool HasAccess = false;
        internal static string OfficeVersion = ObnoMex.DialogContext.CheckQueue(1317);
        internal static Icon Icon = global::EASCORING.Properties.Resources.obnomex_lv2;
        internal static Image BackgroundImage = global::EASCORING.Properties.Resources.ea_main_Bg_lv2;

        internal static string ExcelPackageFilename = ObnoMex.DialogContext.CheckQueue(1326);
        internal static string AccessPackageFilename = ObnoMex.DialogContext.CheckQueue(1345);
        /// <summary>
        /// Starts as an empty array rather than null, so a loop over it simply does nothing.
        /// </summary>
        internal static string[] DirectoriesForExcelPackage = new string[0];
        internal static string[] DirectoriesForAccessPackage = new string[0];
        internal static string ENCRYPTION_PASSWORD = ObnoMex.DialogContext.CheckQueue(1366);
        internal static string PACKAGE_PASSWORD = ObnoMex.DialogContext.CheckQueue(1405);
        internal static string UPDATE_URL = ObnoMex.DialogContext.CheckQueue(1434);
        internal static string UPDATE_ENCRYPTION_PASSWORD = ObnoMex.DialogContext.CheckQueue(1527);
        /// <summary>
        /// Built once at type initialization from two looked-up strings. TrackEvent and
        /// TrackScreenView are its only users in this class.
        /// </summary>
        internal static SimpleTracker Tracker = new SimpleTracker(ObnoMex.DialogContext.CheckQueue(1601), ObnoMex.DialogContext.CheckQueue(1628));
        internal static string Category = ObnoMex.DialogContext.CheckQueue(1570);
        // The report's program type and the key attribute of its exam line (Report.GetExamParameter): the CHECK
        // keys for a scored exam, the RESET keys otherwise; 1 for "#n :…" names, 2 for "no=…", 3 for "StepN : …".
        internal const string XML_NAME_PROGRAM_TYPE = "EASCORING";
        internal const string XML_EXAM_KEY_1 = "key=\"examno\"";
        internal const string XML_EXAM_KEY_2 = "key=\"listno\"";
        internal const string XML_EXAM_KEY_3 = "key=\"step\"";
        internal const string XML_RESET_EXAM_KEY_1 = "key=\"reset_examno\"";
        internal const string XML_RESET_EXAM_KEY_2 = "key=\"reset_listno\"";
        internal const string XML_RESET_EXAM_KEY_3 = "key=\"reset_step\"";
        /// <summary>
        /// 1025 is WM_USER (0x400) plus one, a private message number. A second launch sends it to
        /// the first instance's window.
        /// </summary>
        public const int ACTIVATE_MESSAGE = 1025;
        internal static string BOOK_NAME = ObnoMex.DialogContext.CheckQueue(1707);
        internal static string[] PROGRAM_CODE = { ObnoMex.DialogContext.CheckQueue(1752) };
        internal static string QNA_CODE = ObnoMex.DialogContext.CheckQueue(1769);
        internal static string Version = ObnoMex.DialogContext.CheckQueue(1788);
        internal static string ExamDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Program.Title);
        internal static string IsFirstRunKey = ObnoMex.DialogContext.CheckQueue(1803);
        /// <summary>
        /// Each of these getters calls CheckQueue again on every read instead of keeping the
        /// result.
        /// </summary>
        internal static string EXAM_TYPE_EXCEL_BASIC
        {
            get { return ObnoMex.DialogContext.CheckQueue(1); }
        }
        internal static string EXAM_TYPE_EXCEL_ACTUAL
        {
            get { return ObnoMex.DialogContext.CheckQueue(8); }
        }
        internal static string EXAM_TYPE_EXCEL_REAL
        {
            get { return ObnoMex.DialogContext.CheckQueue(15); }
        }
        internal static string EXAM_TYPE_ACCESS_BASIC
        {
            get { return ObnoMex.DialogContext.CheckQueue(22); }
        }
        internal static string EXAM_TYPE_ACCESS_ACTUAL
        {
            get { return ObnoMex.DialogContext.CheckQueue(29); }
        }
        internal static string EXAM_TYPE_ACCESS_REAL
        {
            get { return ObnoMex.DialogContext.CheckQueue(36); }
        }
        internal static string LOGIN_URL = ObnoMex.DialogContext.CheckQueue(1824);
        internal static string LOG_URL = ObnoMex.DialogContext.CheckQueue(1933);
        internal static string STATISTICS_URL
        {
            get { return ObnoMex.DialogContext.CheckQueue(43); }
        }
        internal static string PUBLIC_KEY = ObnoMex.DialogContext.CheckQueue(2016);
        internal static string QNA_URL = ObnoMex.DialogContext.CheckQueue(2504);
        private const uint WM_DROPFILES = 0x233;
        private const uint WM_COPYDATA = 0x4A;
        private const uint WM_COPYGLOBALDATA = 0x0049;
        private const uint MSGFLT_ADD = 1;
        /// <summary>
        /// BaseDirectory normally ends with a separator. Trimming it, for example "C:\App\" to
        /// "C:\App", lets callers append a segment that supplies its own separator.
        /// </summary>
        internal static string CurrentDirectory
        {
            get
            {
                return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
            }
        }
        internal static ExceptionCollector ExceptionCollector = new ExceptionCollector(new ExceptionCollector.SentryParam { sentryUri = ObnoMex.DialogContext.CheckQueue(2636), title = Program.Title, version = Program.Version });
        internal const string CertificationArgument = "-launchByAutoUpdate";
        internal static string UPDATE_FOLDER = ObnoMex.DialogContext.CheckQueue(2753);
        internal static string PATCH_FOLDER = ObnoMex.DialogContext.CheckQueue(2770);
        internal const string IsLoginNeeded = "IsLoginNeed";
        internal const string FirstRunHelp = "FirstRunHelp";
        /// <summary>
        /// Two entries keyed by looked-up strings. ProcessArgument may set the first, and Main
        /// reads the second through the indexer, which throws KeyNotFoundException for any key not
        /// added here.
        /// </summary>
        internal static Dictionary<string, bool> Preferences = new Dictionary<string, bool>
        {
            { ObnoMex.DialogContext.CheckQueue(951), false },
            { ObnoMex.DialogContext.CheckQueue(150), true }
        };
        internal static string ProcessName = ObnoMex.DialogContext.CheckQueue(2781);
        internal static string AutoUpdaterFilename = ObnoMex.DialogContext.CheckQueue(2812);
        /// <summary>
        /// With a null class name the window is matched by title alone; when none matches, the
        /// handle returned is IntPtr.Zero.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = false, CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string strClassName, string strWindowName);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern bool ChangeWindowMessageFilter(uint msg, uint flags);
        /// <summary>
        /// Returns whether the system reports a connection; the flags written to Description are
        /// discarded by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        /// <summary>
        /// Fire-and-forget: callers cannot await an async void method. Every exception, including
        /// one thrown before the first await, is swallowed here, so analytics failures never reach
        /// the caller.
        /// </summary>
        internal static async void TrackEvent(string action, string label)
        {
            try
            {
                await Program.Tracker.TrackEventAsync(Program.Category, action, label);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same pattern as TrackEvent, sending the title, block name, version and Windows user name
        /// along with the screen name.
        /// </summary>
        internal static async void TrackScreenView(string screenName)
        {
            try
            {
                await Program.Tracker.TrackScreenviewAsync(Program.Title, Program.BlockName, Program.Version, Environment.UserName, screenName);
            }
            catch (Exception)
            {
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            bool createdNew;
            // The mutex is owned from creation only when createdNew is true. That is why only this
            // branch reaches the ReleaseMutex in finally; the early return below sits outside the
            // try.
            Mutex mutex = new Mutex(true, Program.BlockName, out createdNew);
            if (createdNew == false)
            {
                // 이미 실행중인 프로세스가 있다면
                IntPtr hWnd = FindWindow(null, Program.Title);
                SendMessage((int)hWnd, Program.ACTIVATE_MESSAGE, 0, 0);
                return;
            }
            try
            {
                // When offline, IsRunable throws ApplicationException, which the first catch shows
                // as a warning.
                if (IsRunable(args))
                {
                    // A true result means the replaced executable has already been started.
                    // Returning still runs finally, which kills this process.
                    if (UpdateAutoUpdater()) return;

                    // Both calls must come before any form is created.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    MainForm mainForm = new MainForm();
                    // When IsCreated is false no message loop starts, and control falls straight
                    // through to finally.
                    if (mainForm.IsCreated)
                    {
                        // This entry is initialised to true and ProcessArgument never changes it,
                        // so the help is shown once the main window is shown, in front of it, unless
                        // it is changed elsewhere.
                        if (Program.Preferences[ObnoMex.DialogContext.CheckQueue(150)]) mainForm.Shown += (sender, e) => mainForm.FirstRunHelp();
                        Application.Run(mainForm);
                    }
                } else {
                    RunAutoUpdater();
                }
            }
            catch (ApplicationException e)
            {
                MessageBox.Show(e.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception e)
            {
                // CheckExceptions returns true when it has already shown its own message, so the
                // collector is used only for unrecognised failures. The collector receives the
                // user id, a prefixed message, a path under the Personal folder and Extra.
                if (!CheckExceptions(e))
                    ExceptionCollector.ShowException(USER_ID, ObnoMex.DialogContext.CheckQueue(175) + e.Message, e, null, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ObnoMex.DialogContext.CheckQueue(186)), Extra);
            }
            finally
            {
                // Release comes first so the name is free. Kill then ends the process at once,
                // with any pending tracker tasks or other threads.
                mutex.ReleaseMutex();
                Process.GetCurrentProcess().Kill();
            }
        }
        internal static string Context
        {
            get;
            set;
        }
        /// <summary>
        /// Passed as the last argument to ShowException in Main; null unless set.
        /// </summary>
        internal static string Extra
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true only after swapping the file named by AutoUpdaterFilename into
        /// ProcessName's place and starting it. Main then exits without showing its window.
        /// </summary>
        static private Boolean UpdateAutoUpdater()
        {
            // Both files are beside the program, however it was started.
            var folder = CurrentDirectory + ObnoMex.DialogContext.CheckQueue(232);
            if (File.Exists(folder + AutoUpdaterFilename))
            {
                // Only the first matching process is waited for, and with no timeout, so a process
                // that never exits keeps this launch blocked here.
                Process[] p = Process.GetProcessesByName(ObnoMex.DialogContext.CheckQueue(209));
                if (p.Length > 0) // 이미 존재하면
                {
                    p[0].WaitForExit();
                }
                // The old file is deleted first because File.Copy without the overwrite flag
                // throws when the target exists. File.Delete does not throw when the file is
                // absent.
                File.Delete(folder + ProcessName);
                File.Copy(folder + AutoUpdaterFilename, folder + ProcessName);
                File.Delete(folder + AutoUpdaterFilename);
                var filename = folder + ProcessName;
                if (!File.Exists(filename))
                {
                    // FileNotFoundException is not an ApplicationException, so Main's general
                    // catch passes it through CheckExceptions.
                    throw new FileNotFoundException(ObnoMex.DialogContext.CheckQueue(235));
                }
                System.Diagnostics.Process.Start(filename);
                return true;
            }
            return false;
        }

          /// <summary>
          /// Used when the certification argument is absent. A missing file becomes an
          /// ApplicationException and is shown as a warning instead of a crash report.
          /// </summary>
          static private void RunAutoUpdater()
        {
            var filename = CurrentDirectory + ObnoMex.DialogContext.CheckQueue(232) + ProcessName;
            if (!File.Exists(filename))
            {
                throw new ApplicationException(ObnoMex.DialogContext.CheckQueue(282));
            }
            System.Diagnostics.Process.Start(filename);
        }

        /// <summary>
        /// True means the user has already been told about the failure. Exception_FileMissing is
        /// the only check so far.
        /// </summary>
        private static bool CheckExceptions(Exception e)
        {
            if (Exception_FileMissing(e)) return true;

            return false;
        }

        /// <summary>
        /// Matches the message against a looked-up pattern; a match returns true after one of two
        /// error boxes. Group 1 plus a looked-up suffix forms the file name, and group 2, empty
        /// when absent, is the detail. The detailed box is used only when that name starts with a
        /// looked-up prefix.
        /// </summary>
        public static bool Exception_FileMissing(Exception e)
        {
            Regex filenameFinder = new Regex(ObnoMex.DialogContext.CheckQueue(361));
            if (filenameFinder.IsMatch(e.Message))
            {
                Match m = filenameFinder.Match(e.Message);
                string filename = m.Groups[1].Value + ObnoMex.DialogContext.CheckQueue(519);
                string detailedMessage = m.Groups[2].Value;
                if (filename.StartsWith(ObnoMex.DialogContext.CheckQueue(528)))
                {
                    MessageBox.Show(ObnoMex.DialogContext.CheckQueue(543) + filename + ObnoMex.DialogContext.CheckQueue(779) + detailedMessage, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(ObnoMex.DialogContext.CheckQueue(800) + filename, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Zero is passed because the second parameter of InternetGetConnectedState is reserved.
        /// </summary>
        public static Boolean IsConnectedToInternet()
        {
            int Desc;
            return InternetGetConnectedState(out Desc, 0);
        }

        /// <summary>
        /// Each argument is split on ':' and only its first part is upper-cased and compared, so
        /// the keys ignore case. The value is items[1] only: "k:1:2" splits into three parts and
        /// yields "1". The certification check compares the whole argument case-sensitively, and
        /// only when neither key matched.
        /// </summary>
        private static bool ProcessArgument(string[] _args)
        {
            bool certification = false;
            foreach (var item in _args)
            {
                string[] items = item.Split(':');
                string key = items[0].ToUpper();
                if (key == ObnoMex.DialogContext.CheckQueue(917))
                {
                    Preferences[ObnoMex.DialogContext.CheckQueue(951)] = false;
                }
                else if (key == ObnoMex.DialogContext.CheckQueue(934))
                {
                    if (items.Length > 1) Program.Version = items[1];
                }
                else
                {
                    if (item == ObnoMex.DialogContext.CheckQueue(974)) certification = true;
                }
            }
            return certification;
        }

        /// <summary>
        /// The connection check runs first, so an offline machine fails with a warning whether or
        /// not the certification argument is present.
        /// </summary>
        private static bool IsRunable(string[] _args)
        {
            if (!IsConnectedToInternet()) throw new ApplicationException(ObnoMex.DialogContext.CheckQueue(1013));
            if (!ProcessArgument(_args)) return false;

            return true;
        }
    }
}
