using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EASCORING;
using Xunit;
using static Tests.MainWindow;

namespace Tests.EASCORINGTests
{
    /// <summary>An exam taken from the exam panel: the exam workbook written and opened, the timer, then hand-in or give-up.</summary>
    [Collection(ScoringProgram.Windows)]
    public class ExamTests
    {
        static TimerForm Timer()
        {
            return Application.OpenForms.OfType<TimerForm>().FirstOrDefault();
        }

        static MainForm StartExam()
        {
            MainForm form = Open();
            Field<ToolStripMenuItem>(form, "menuDoTest").PerformClick();
            Field<ListBox>(form, "lstExam").SelectedIndex = 0;
            return form;
        }

        [Fact]
        public void HandIn_AfterTheTimeRanAndWasPaused_GoesToScoring()
        {
            using (MainForm form = StartExam())
            {
                Label time = Field<Label>(form, "lblTimeComment");
                string running = null, paused = null;
                Every(() =>
                {
                    TimerForm timer = Timer();
                    if (timer == null || !time.Text.StartsWith("#3460") || time.Text.EndsWith("00:00")) return false;
                    running = time.Text;
                    Field<Button>(timer, "btnPause").PerformClick();
                    paused = time.Text;
                    Field<Button>(timer, "btnPause").PerformClick();
                    Field<Button>(timer, "btnSubmit").PerformClick();
                    return true;
                });

                Field<Button>(form, "btnExamStart").PerformClick();
                WaitWhileChecking(form);

                Assert.Matches("^#346000:0[1-9]$", running);
                Assert.Equal("#3511", paused);
                string exam = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "#1082", "sample1.xlsx");
                Assert.True(File.Exists(exam));
                var excel = Field<Microsoft.Office.Interop.Excel.Application>(Field<ExcelCM2007.ExcelCM>(form, "ExcelCM"), "excel");
                Assert.Equal(exam, excel.Workbooks[1].FullName);
                // The handed-in workbook is a .xlsx; the hidden extension check (#5307) sends it to the warning panel.
                Assert.True(Field<Panel>(form, "panelWarning").Visible);
                Assert.Equal("#3315", Field<Label>(form, "lblWarning").Text);
            }
        }

        [Fact]
        public void GivingUp_EndsTheExamWithoutScoring()
        {
            using (MainForm form = StartExam())
            {
                Every(() =>
                {
                    TimerForm timer = Timer();
                    if (timer != null) Field<Button>(timer, "btnGiveUp").PerformClick();
                    return timer != null;
                });

                Field<Button>(form, "btnExamStart").PerformClick();

                Assert.False(form.IsChecking);
                Assert.False(Field<Panel>(form, "panelWarning").Visible);
                Assert.True(form.IsEnable);
            }
        }

        [Fact]
        public void TheTimeRunningOut_HandsIn()
        {
            using (var timer = new TimerForm(TimeSpan.FromSeconds(2), "#2971", 1))
                Assert.Equal(DialogResult.Yes, timer.ShowDialog());
        }
    }
}
