using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Check;
using ExcelCM2007;
using Xunit;

namespace Tests.ExcelCM2007Tests
{
    public class ExcelCMTests
    {
        readonly string exams = TempFolder.Create();
        readonly string work = TempFolder.Create();
        readonly List<string> steps = new List<string>();
        readonly List<double> percents = new List<double>();

        void Progress(ProgressItem item, int depth, string message, double percent)
        {
            if (item == null) steps.Add(message);
            else percents.Add(percent);
        }

        [Fact]
        public void Score_AWorkbookWithOneWrongCell_ScoresTheOtherItems()
        {
            ExcelExam.WriteTo(exams);
            var cm = new ExcelCM();
            cm.AddSourceFromDirectory(exams);
            string student = Path.Combine(work, "PRACTICE1.xlsx");
            ExcelExam.Workbook(student, true, 66);

            CheckResultItem root = cm.Check(student, Progress);

            Assert.Equal(ExcelExam.Name, root.Name);
            Assert.Equal(70, root.Score);
            Assert.Equal(100, root.MaxScore);
            Assert.Equal(new[] { "계산", "입력" }, root.Children.Select(c => c.Name));
            Assert.Equal(new[] { 40, 30 }, root.Children.Select(c => c.Score));
            var all = root.Traversal.ToList();
            Assert.Equal(new[] { ExcelExam.Name, "계산", "합계", "IsEqualRangeValue(Sheet1, D2:D3)", "평균", "평균 두 칸", "IsEqualRangeValue(Sheet1, E2)", "IsEqualRangeValue(Sheet1, E3)", "입력", "이름", "IsEqualRangeValue(Sheet1, A2:A3)" },
                all.Select(i => i.Name));
            Assert.Equal(new[] { 1, 2, 3, 4, 3, 4, 5, 5, 2, 3, 4 }, all.Select(i => i.Depth));

            CheckResultItem average = all[4], group = all[5];
            Assert.False(average.IsCorrect);
            Assert.Equal(0, average.Score);
            Assert.True(average.IsChildOnlyCondition);
            Assert.True(group.IsConditionGroup);
            Assert.True(group.IsConditionResult);
            Assert.True(all[6].IsCorrect);
            Assert.Equal("Sheet1!E3 셀의 값(66)이 정답(65)과 다릅니다.", average.Description);
            Assert.True(all[2].IsCorrect && all[2].IsChildOnlyCondition && !all[2].IsConditionGroup);
            Assert.False(all[1].IsChildOnlyCondition || all[1].IsConditionResult);
            Assert.DoesNotContain(all, i => i.IsError || i.IsWarning);

            Assert.Equal(new[] { "정답 파일을 꺼내는 중", "정답 파일과 채점할 파일을 여는 중", "채점하는 중" }, steps);
            Assert.Equal(new[] { 1 / 3.0, 2 / 3.0, 1.0 }, percents);
        }

        [Fact]
        public void ARangeExcelCannotRead_GivesTheCheckDataWarning()
        {
            ExcelExam.WriteTo(exams);
            File.WriteAllText(Path.Combine(exams, "practice1.xml"), ExcelExam.CheckData.Replace("Sheet1|E2", "Sheet1|B2:C"));
            var cm = new ExcelCM();
            cm.AddSourceFromDirectory(exams);
            string student = Path.Combine(work, "practice1.xlsx");
            ExcelExam.Workbook(student, true);

            CheckResultItem condition = cm.Check(student, null).Traversal.Single(i => i.Name == "IsEqualRangeValue(Sheet1, B2:C)");

            Assert.True(condition.IsWarning);
            Assert.Equal("정답 파일에 'Sheet1' 시트의 B2:C 범위가 없습니다. 시트 이름과 범위를 제대로 입력했는지 확인하기 바랍니다.", condition.Description);
        }

        [Fact]
        public void Check_FindsTheExamInAPasswordProtectedPackage_AndWrongPasswordOrNameEndInTheErrorMainFormExpects()
        {
            string package = ExcelExam.Package(exams, "enc", "pkg");
            string student = Path.Combine(work, "practice1.xlsx");
            ExcelExam.Workbook(student, true);

            var cm = new ExcelCM();
            cm.AddSourceFromPackage(package, "enc", "pkg");
            Assert.Equal(new[] { ExcelExam.Name }, cm.SourceNames);
            Assert.True(cm.GetSourceInfo(cm.FindIndexByName(ExcelExam.Name)).IsInPackage);
            Assert.Equal(100, cm.Check(student, Progress).Score);
            Assert.Contains("정답 파일을 꺼내는 중", steps);

            var other = Path.Combine(work, "other.xlsx");
            File.Copy(student, other);
            var e = Assert.Throws<InCheckingException>(() => cm.Check(other, null));
            Assert.Equal(typeof(InvalidDataException), e.InnerException.GetType());

            var wrong = new ExcelCM();
            wrong.AddSourceFromPackage(package, "enc", "not the password");
            e = Assert.Throws<InCheckingException>(() => wrong.Check(student, null));
            Assert.Equal(typeof(InvalidDataException), e.InnerException.GetType());

            Assert.Throws<InvalidDataException>(() => new ExcelCM().AddSourceFromPackage(package, "wrong", "pkg"));
        }

        [Fact]
        public void ForceCheck_ScoresAgainstAModelAnswerAndCheckDataGivenDirectly()
        {
            ExcelExam.WriteTo(exams);
            var cm = new ExcelCM();
            cm.AddSourceFromDirectory(exams);
            var info = cm.GetSourceInfo(cm.FindIndexByName(ExcelExam.Name));
            Assert.False(info.IsInPackage);
            string student = Path.Combine(work, "any name.xlsx");
            ExcelExam.Workbook(student, false);

            CheckResultItem root = cm.Check(ExcelExam.Name, info.SourceFilename, student, new CheckData(info.CheckFilename), Progress);

            Assert.Equal(0, root.Score);
            Assert.Equal(ExcelExam.Name, root.Name);
            Assert.Contains("Sheet1!D2 셀의 값(빈 셀)이 정답(170)과 다릅니다.", root.Traversal.ElementAt(2).Description);
        }

        [Fact]
        public void Exam_IsExportedIntoAFolder_AndOpenedInExcel()
        {
            string package = ExcelExam.Package(exams, "enc", "pkg");
            var cm = new ExcelCM();
            cm.AddSourceFromPackage(package, "enc", "pkg");

            string name = cm.ExportExamToFile(0, work);

            Assert.Equal("practice1.xlsx", name);
            Assert.True(File.Exists(Path.Combine(work, name)));
            Assert.Equal(1, cm.OpenDocument(Path.Combine(work, name), 0));
            cm.OpenFile(Path.Combine(work, name));
            Assert.Throws<System.Runtime.InteropServices.COMException>(() => cm.OpenFile(Path.Combine(exams, "excel.esp")));
        }
    }
}
