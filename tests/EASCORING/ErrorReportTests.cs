using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EASCORING;
using MelvoVik;
using Xunit;
using static Tests.MainWindow;

namespace Tests.EASCORINGTests
{
    [Collection(ScoringProgram.Windows)]
    public class ErrorReportTests
    {
        static string Log()
        {
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "#186", ExceptionCollector.LogFilename);
            return File.Exists(log) ? File.ReadAllText(log) : string.Empty;
        }

        [Fact]
        public void AnExceptionWhileScoring_IsShownAndLogged_AndTheHiddenDsnIsSkipped()
        {
            string broken = Path.Combine(TempFolder.Create(), "sample1.#5307");
            File.WriteAllText(broken, "not a workbook");
            int before = Log().Length;
            using (MainForm form = Open())
            {
                Func<string> caption = CloseMessageBox();

                Drop(form, broken);

                Assert.Equal("#1082", caption());
                string entry = Log().Substring(before);
                Assert.Contains(broken, entry);
                Assert.Contains("COMException", entry);
                Assert.Contains("Sentry:", entry);
                Assert.Equal("#5191", Field<Label>(form, "lblWarning").Text);
            }
        }

        [Fact]
        public void WithADsnOfALocalReceiver_TheReportReachesIt()
        {
            using (var receiver = new LocalHttpServer())
            {
                var collector = new ExceptionCollector(new ExceptionCollector.SentryParam
                {
                    sentryUri = receiver.Url.Replace("http://", "http://publickey@") + "42",
                    title = "EAS",
                    version = "1.0",
                });
                Func<string> caption = CloseMessageBox();

                collector.ShowException("user", "채점 중 오류", new InvalidOperationException("boom"), "a.xlsx", Path.Combine(TempFolder.Create(), "log"), "extra");

                Assert.Equal("EAS", caption());
                var until = DateTime.Now.AddSeconds(20);
                while (!receiver.Requests.Contains("api/42/envelope/") && DateTime.Now < until)
                    Thread.Sleep(100);
                Assert.Contains("api/42/envelope/", receiver.Requests);
            }
        }
    }
}
