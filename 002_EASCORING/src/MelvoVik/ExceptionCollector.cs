using System;
using System.IO;
using System.Windows.Forms;
using Sentry;

namespace MelvoVik
{
    /// <summary>
    /// Shows an error to the user, appends it to the log in the log folder, and reports it to Sentry.
    /// A DSN that Sentry refuses is logged and the report is skipped.
    /// </summary>
    public class ExceptionCollector
    {
        public const string LogFilename = "error.log";

        public class SentryParam
        {
            public string sentryUri;
            public string title;
            public string version;
        }

        private readonly SentryParam param;

        public ExceptionCollector(SentryParam param)
        {
            this.param = param;
        }

        public void ShowException(string userId, string message, Exception exception, string filename, string logFolder, string extra)
        {
            MessageBox.Show(message, param.title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Log(logFolder, string.Format("[{0:yyyy-MM-dd HH:mm:ss}] {1} {2} ({3}, {4})\r\n{5}\r\n{6}", DateTime.Now, param.title, param.version, userId, filename, message, exception));
            try
            {
                using (SentrySdk.Init(options =>
                {
                    options.Dsn = param.sentryUri;
                    options.Release = param.version;
                    options.AutoSessionTracking = false;
                }))
                {
                    SentrySdk.ConfigureScope(scope =>
                    {
                        scope.User = new SentryUser { Id = userId };
                        scope.SetTag("program", param.title);
                        scope.SetExtra("message", message);
                        scope.SetExtra("file", filename);
                        scope.SetExtra("extra", extra);
                    });
                    SentrySdk.CaptureException(exception);
                    SentrySdk.Flush(TimeSpan.FromSeconds(10));
                }
            }
            catch (Exception e)
            {
                Log(logFolder, string.Format("[{0:yyyy-MM-dd HH:mm:ss}] Sentry: {1}", DateTime.Now, e.Message));
            }
        }

        private static void Log(string logFolder, string entry)
        {
            Directory.CreateDirectory(logFolder);
            File.AppendAllText(Path.Combine(logFolder, LogFilename), entry + "\r\n");
        }
    }
}
