using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Check;
using EASCORING;
using MelvoVik;
using Microsoft.Win32;
using Xunit;
using static Tests.MainWindow;

namespace Tests.EASCORINGTests
{
    /// <summary>The main window in this process, worked through its own handlers; hidden strings are their tokens.</summary>
    [Collection(ScoringProgram.Windows)]
    public class MainFormTests
    {
        [Fact]
        public void DroppingAWorkbookNamedAfterTheSampleExam_ShowsItsScoreTagsAndTree_AndATagShowsItsCategory()
        {
            using (MainForm form = Open())
            {
                // The hidden extension check (#5307) lets only a name ending with its token reach ExcelCM.
                Drop(form, SampleExam.Answer("sample1.#5307", wrongAverage: true));

                Assert.Equal("70#5265", Field<Label>(form, "lblScore").Text);
                Assert.Equal(SampleExam.Name + "#5252", Field<Label>(form, "lblSourceName").Text);
                Assert.Equal(EASCORING.Properties.Resources.succeed.GetPixel(1, 1), ((Bitmap)Field<PictureBox>(form, "resultPicture").Image).GetPixel(1, 1));

                var tags = Field<FlowLayoutPanel>(form, "NameTagFlowPanel").Controls.Cast<NameTag>().ToList();
                Assert.Equal(new[] { "", "계산", "입력" }, tags.Select(t => t.TagName));
                Assert.True(tags[0].Selected);
                TreeView tree = Field<BufferedTreeView>(form, "resultView");
                TreeNode root = tree.Nodes[0];
                Assert.Equal(new[] { 0, 2, 11, 5, 12, 10, 6, 5, 2, 11, 5 }, All(root).Select(n => n.ImageIndex));

                Call(form, "NameTagClick", tags[1], EventArgs.Empty);

                Assert.True(tags[1].Selected);
                Assert.False(tags[0].Selected);
                Assert.Equal("계산", ((CheckResultItem)tree.Nodes[0].Tag).Name);
                Assert.Single(tree.Nodes);

                // The menu opens the scored file in (the stand-in) Excel.
                Field<ToolStripMenuItem>(form, "menuOpenFile").PerformClick();
                var excel = Field<Microsoft.Office.Interop.Excel.Application>(Field<ExcelCM2007.ExcelCM>(form, "ExcelCM"), "excel");
                Assert.True(excel.Visible);
                Assert.EndsWith("sample1.#5307", excel.Workbooks[1].FullName);
            }
        }

        [Fact]
        public void AForceCheck_NamesItsTargetFile_AndOneThatThrowsEndsInTheWarning()
        {
            using (MainForm form = Open())
            {
                ForceCheck(form, SampleExam.Answer("학생.xlsx"));

                Assert.Equal("학생.xlsx", Field<Label>(form, "lblFilename").Text);
                Assert.Equal("100#5265", Field<Label>(form, "lblScore").Text);

                string broken = Path.Combine(TempFolder.Create(), "broken.xlsx");
                File.WriteAllText(broken, "no workbook");
                ForceCheck(form, broken);

                Assert.True(Field<Panel>(form, "panelWarning").Visible);
                Assert.False(form.IsShowResult);
            }
        }

        /// <summary>Scores the file against the sample exam's check data and model answer, as the force-check panel does.</summary>
        static void ForceCheck(MainForm form, string target)
        {
            string data = Path.Combine(TempFolder.Create(), "sample1.xml");
            using (var zip = Ionic.Zip.ZipFile.Read(SampleExam.Package))
            using (var file = File.Create(data))
                zip["sample1.xml"].Extract(file);
            Type type = typeof(MainForm).GetNestedType("ForceCheckParam", BindingFlags.NonPublic);
            object param = Activator.CreateInstance(type);
            type.GetProperty("Name").SetValue(param, SampleExam.Name);
            type.GetProperty("SourceFilePath").SetValue(param, SampleExam.Answer("model.xlsx"));
            type.GetProperty("TargetFilePath").SetValue(param, target);
            type.GetProperty("CheckData").SetValue(param, new CheckData(data));
            Call(form, "BeginForceCheck", param);
            WaitWhileChecking(form);
        }

        static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNode node)
        {
            return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(All));
        }

        [Fact]
        public void AnyOtherFile_ShowsTheWarningPanel()
        {
            using (MainForm form = Open())
            {
                Drop(form, SampleExam.Answer("sample1.xlsx"));

                Assert.True(Field<Panel>(form, "panelWarning").Visible);
                Assert.Equal("#3315", Field<Label>(form, "lblWarning").Text);
                Assert.False(form.IsShowResult);
            }
        }

        [Fact]
        public void TheExamPanelWithExcel_ListsTheSampleExam()
        {
            using (MainForm form = Open())
            {
                Field<ToolStripMenuItem>(form, "menuDoTest").PerformClick();

                Assert.True(Field<Panel>(form, "panelDoTest").Visible);
                Assert.Equal(new[] { SampleExam.Name }, Field<ListBox>(form, "lstExam").Items.Cast<string>());
            }
        }

        [Fact]
        public void About_OpensFromTheMenuAndClosesWithItsButton()
        {
            using (MainForm form = Open())
            {
                Form seen = null;
                Every(() =>
                {
                    seen = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "About");
                    if (seen != null) Field<Button>(seen, "btnOK").PerformClick();
                    return seen != null;
                });

                Field<ToolStripMenuItem>(form, "menuAbout").PerformClick();

                Assert.NotNull(seen);
                Assert.False(seen.Visible);
            }
        }

        [Fact]
        public void TheFirstRun_ShowsTheHelpOnce()
        {
            Registry.CurrentUser.DeleteSubKeyTree("#1202", false);
            using (MainForm form = Open())
            {
                form.FirstRunHelp();
                Form help = Application.OpenForms.Cast<Form>().Single(f => f.Text.StartsWith("도움말"));
                help.Close();

                form.FirstRunHelp();

                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text.StartsWith("도움말"));
                Assert.Equal("False", Registry.CurrentUser.OpenSubKey("#1202").GetValue("#1803"));
            }
        }
    }
}
