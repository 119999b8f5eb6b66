using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EASCORING;
using Xunit;
using static Tests.MainWindow;

namespace Tests.EASCORINGTests
{
    /// <summary>Update latest files. The update folder is the working directory's path, #232 and #2753 (hidden strings' tokens).</summary>
    [Collection(ScoringProgram.Windows)]
    public class UpdateTests : IDisposable
    {
        readonly string before = Environment.CurrentDirectory;
        readonly string work = TempFolder.Create();

        public UpdateTests()
        {
            Environment.CurrentDirectory = work;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = before;
        }

        [Fact]
        public void DoUpdate_FetchesWhatChanged_AndTheNextStartOffersItsUpdatePackages()
        {
            string folder = work + "#232" + "#2753";
            Directory.CreateDirectory(folder);
            byte[] package = File.ReadAllBytes(ExcelExam.Package(TempFolder.Create(), "#1527", "#1405"));
            using (var server = new LocalHttpServer())
            {
                // An update package matches the hidden pattern #4513, so its name is that token; what follows '#' in a
                // URL is a fragment, so the file is asked for at the folder's own URL.
                server.Files[""] = package;
                server.Files["product.xml"] = Encoding.UTF8.GetBytes("<ProductInfo><Name>EAS</Name><GUID>ba283033-da5e-47ba-b2c3-a6d8278a45d1</GUID><Version>1.1</Version><FileList>" +
                    "<File Bytes=\"" + package.Length + "\" Modified=\"2024-01-02 03:04:05\" Force=\"True\">#4513</File></FileList></ProductInfo>");

                BrirovelLib.Update.DoUpdate("업데이트", server.Url, folder);
            }
            Assert.Equal(package, File.ReadAllBytes(Path.Combine(folder, "#4513")));

            using (MainForm form = Open())
            {
                Field<ToolStripMenuItem>(form, "menuDoTest").PerformClick();
                Assert.Equal(new[] { SampleExam.Name, ExcelExam.Name }, Field<ListBox>(form, "lstExam").Items.Cast<string>());
            }
        }

        [Fact]
        public void TheMenusHiddenUrl_EndsInAMessageTitledWithTheTitle()
        {
            using (MainForm form = Open())
            {
                Func<string> caption = CloseMessageBox();

                Field<ToolStripMenuItem>(form, "menuUpdate").PerformClick();

                Assert.Equal("#1082#5081", caption());
            }
        }
    }
}
