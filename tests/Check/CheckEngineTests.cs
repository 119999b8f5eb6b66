using System;
using System.IO;
using System.Linq;
using Check;
using Xunit;

namespace Tests.CheckTests
{
    /// <summary>The engine that both modules share, run by a module whose check functions are named after what they do.</summary>
    public class CheckEngineTests
    {
        internal class Module : CheckModule
        {
            protected override Exception InChecking(Exception inner) { return new AggregateException(inner); }
            protected override CheckSession Open(string sourceFile, string targetFile) { return new Session(); }
        }

        class Session : CheckSession
        {
            public override bool Run(string function, string[] args, out string comment)
            {
                comment = function + " " + string.Join(",", args);
                if (function == "warn") throw new InvalidCheckDataException("정답 파일이 잘못되었습니다.");
                if (function == "fail") throw new ApplicationException("예상하지 못한 오류");
                return function == "pass";
            }
            public override void Dispose() { }
        }

        [Fact]
        public void AConditionsFault_GivesAWarningOrAnErrorItem_AndScoresAddUpPerCategoryAndAtTheRoot()
        {
            string file = Path.Combine(TempFolder.Create(), "data.xml");
            File.WriteAllText(file, "<CheckData name=\"x\"><Category name=\"A\">" +
                "<Item name=\"a1\" score=\"10\"><Condition function=\"pass\" /></Item>" +
                "<Item name=\"a2\" score=\"20\"><Condition function=\"warn\" /><Condition function=\"pass\" /></Item>" +
                "</Category><Category name=\"B\">" +
                "<Item name=\"b1\" score=\"30\"><Condition function=\"pass\" args=\"1|2\" /></Item>" +
                "<Item name=\"b2\" score=\"40\"><Condition function=\"fail\" /></Item>" +
                "<Item name=\"b3\" score=\"5\"><Condition function=\"no\" args=\"c\" /></Item>" +
                "</Category></CheckData>");

            CheckResultItem root = new Module().Check("x", "model", "student", new CheckData(file), null);

            var items = root.Traversal.ToDictionary(i => i.Name + (i.IsConditionResult ? "/" + i.Parent.Name : ""));
            Assert.True(items["warn()/a2"].IsWarning);
            Assert.False(items["warn()/a2"].IsCorrect);
            Assert.Equal("정답 파일이 잘못되었습니다.", items["a2"].Description);
            Assert.True(items["fail()/b2"].IsError);
            Assert.Equal("예상하지 못한 오류", items["fail()/b2"].Description);
            Assert.Equal("no c", items["b3"].Description);
            Assert.Equal(new[] { 10, 0, 30, 0, 0 }, new[] { "a1", "a2", "b1", "b2", "b3" }.Select(n => items[n].Score));
            Assert.Equal(new[] { 10, 30 }, new[] { "A", "B" }.Select(n => items[n].Score));
            Assert.Equal(new[] { 30, 75 }, new[] { "A", "B" }.Select(n => items[n].MaxScore));
            Assert.Equal(40, root.Score);
            Assert.Equal(105, root.MaxScore);
            Assert.False(root.IsCorrect);
        }

        [Fact]
        public void AFailureOutsideTheConditions_IsWrappedWithItsStep()
        {
            string folder = TempFolder.Create(), missing = Path.Combine(folder, "missing.xlsx");
            ExcelExam.WriteTo(folder);

            var e = Assert.Throws<ExcelCM2007.InCheckingException>(() => new ExcelCM2007.ExcelCM().Check("x", missing, missing, new CheckData(Path.Combine(folder, "practice1.xml")), null));

            Assert.IsType<FileNotFoundException>(e.InnerException);
            Assert.Equal("정답 파일과 채점할 파일을 여는 중", e.InnerException.Data[CheckModule.StepKey]);
        }
    }
}
