using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests.AutoUpdater
{
    /// <summary>The update program started as its users start it (mono AutoUpdater.exe) against a local HTTP server.</summary>
    public class UpdateProgramTests : IDisposable
    {
        const string Caption = "#281"; // StringTable.Get(281): the update program's title, a hidden string
        const int MessageBoxWidth = 300; // the update window is 360 wide, its message boxes narrower
        readonly LocalHttpServer server = new LocalHttpServer();
        readonly string app = TempFolder.Create();
        static readonly DateTime Equal = new DateTime(2020, 1, 2, 3, 4, 5), Changed = new DateTime(2021, 5, 6, 7, 8, 9), Missing = new DateTime(2022, 1, 1, 10, 0, 0);

        public UpdateProgramTests()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "AutoUpdater.exe"), Path.Combine(app, "AutoUpdater.exe"));
            File.Copy(Path.Combine(bin, "libwininet.so"), Path.Combine(app, "libwininet.so"));
            File.WriteAllText(Path.Combine(app, "AutoUpdater.exe.config"),
                "<configuration><appSettings><add key=\"UpdateUrl\" value=\"" + server.Url + "\" /></appSettings></configuration>");
            File.WriteAllText(Path.Combine(app, "same.txt"), "same!");
            File.SetLastWriteTime(Path.Combine(app, "same.txt"), Equal);
            File.WriteAllText(Path.Combine(app, "changed.txt"), "old");

            server.Files["same.txt"] = Encoding.ASCII.GetBytes("SAME!");
            server.Files["changed.txt"] = Encoding.ASCII.GetBytes("new content");
            server.Files["missing.txt"] = Encoding.ASCII.GetBytes("was missing");
            server.Files["product.xml"] = Encoding.UTF8.GetBytes(
                "<ProductInfo><Name>EAS</Name><GUID>ba283033-da5e-47ba-b2c3-a6d8278a45d1</GUID><Version>1.2.3.4</Version><FileList>" +
                "<File Bytes=\"5\" Modified=\"2020-01-02 03:04:05\">same.txt</File>" +
                "<File Bytes=\"11\" Modified=\"2021-05-06 07:08:09\">changed.txt</File>" +
                "<File Bytes=\"11\" Modified=\"2022-01-01 10:00:00\" Force=\"True\">missing.txt</File>" +
                "</FileList><ChangeList /></ProductInfo>");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void Update_WritesWhatChangedWithTheListedTimes_ThenEndsInItsOwnMessageForTheHiddenProgramName()
        {
            var updater = Desktop.StartProgram(app, "AutoUpdater.exe");
            WaitFor(() => File.Exists(Path.Combine(app, "missing.txt")) && File.GetLastWriteTime(Path.Combine(app, "missing.txt")) == Missing);

            Assert.Equal("new content", File.ReadAllText(Path.Combine(app, "changed.txt")));
            Assert.Equal(Changed, File.GetLastWriteTime(Path.Combine(app, "changed.txt")));
            Assert.Equal("was missing", File.ReadAllText(Path.Combine(app, "missing.txt")));
            Assert.Equal("same!", File.ReadAllText(Path.Combine(app, "same.txt")));
            Assert.DoesNotContain("same.txt", server.Requests);

            // The main program's file name is hidden (#418): starting it fails into the updater's message box (#164).
            Desktop.Dismiss(Desktop.WaitForWindow(Caption, updater, maxWidth: MessageBoxWidth), "Return");
            Assert.True(Desktop.WaitForExit(updater), "the update program did not end");
            Assert.Equal(0, updater.ExitCode);
        }

        [Fact]
        public void AServerWithoutTheProductFile_EndsInTheUpdatersMessage()
        {
            server.Files.Remove("product.xml");
            var updater = Desktop.StartProgram(app, "AutoUpdater.exe");

            Desktop.Dismiss(Desktop.WaitForWindow(Caption, updater, maxWidth: MessageBoxWidth), "Return");

            Assert.True(Desktop.WaitForExit(updater), "the update program did not end");
            Assert.Equal(0, updater.ExitCode);
            Assert.Equal(new[] { "product.xml" }, server.Requests.ToArray());
            Assert.Equal("old", File.ReadAllText(Path.Combine(app, "changed.txt")));
        }

        [Fact]
        public void AFileTheServerFailsToSend_EndsInTheUpdatersErrorAndIsNotStampedAsCurrent()
        {
            server.Files.Remove("changed.txt");
            var updater = Desktop.StartProgram(app, "AutoUpdater.exe");

            // The update's error, whose box the server's answer makes wider than the update window (360), then the
            // updater's own message for the hidden program name (#164).
            Desktop.Dismiss(Desktop.WaitForWindow(Caption, updater, minWidth: 361), "Return");
            Desktop.Dismiss(Desktop.WaitForWindow(Caption, updater, maxWidth: MessageBoxWidth), "Return");

            Assert.True(Desktop.WaitForExit(updater), "the update program did not end");
            Assert.NotEqual(Changed, File.GetLastWriteTime(Path.Combine(app, "changed.txt")));
            Assert.DoesNotContain("missing.txt", server.Requests);
        }

        [Fact]
        public void Cancel_StopsAfterTheCurrentFileAndStartsNothing()
        {
            var fileAsked = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            server.BeforeAnswer = path =>
            {
                if (path == "changed.txt") { fileAsked.Set(); release.Wait(TimeSpan.FromSeconds(30)); }
            };
            var updater = Desktop.StartProgram(app, "AutoUpdater.exe");
            Assert.True(fileAsked.Wait(TimeSpan.FromSeconds(30)), "the first file was not asked for");

            Desktop.PressKey(Desktop.WaitForWindow(Caption, updater), "Escape");
            Thread.Sleep(500);
            release.Set();

            Assert.True(Desktop.WaitForExit(updater), "the update program did not end by itself");
            Assert.Equal(0, updater.ExitCode);
            Assert.False(File.Exists(Path.Combine(app, "missing.txt")));
            Assert.DoesNotContain("missing.txt", server.Requests);
        }

        static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, "timed out");
                Thread.Sleep(200);
            }
        }
    }
}
