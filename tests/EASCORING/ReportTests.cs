using System.IO;
using System.Linq;
using Check;
using EASCORING;
using Xunit;

namespace Tests.EASCORINGTests
{
    public class ReportTests
    {
        static CheckResultItem Result(string name, object tag)
        {
            string data = Path.Combine(TempFolder.Create(), "data.xml");
            File.WriteAllText(data, "<CheckData><Category name=\"A\"><Item name=\"a1\" score=\"10\"><Condition function=\"pass\" /></Item></Category></CheckData>");
            CheckResultItem root = new CheckTests.CheckEngineTests.Module().Check(name, "model", "student", new CheckData(data), null);
            root.Tag = tag;
            return root;
        }

        static string ExamLine(string xml)
        {
            return xml.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.None).Single(l => l.Contains("<exam"));
        }

        [Fact]
        public void TheReport_HasOneExamLineWithKeyAndValue_ForEachNamePattern()
        {
            Assert.Equal("\t<exam key=\"examno\" value=\"12\"/>", ExamLine(Report.ToXMLString(Result("#12 :엑셀", "CHECK"))));
            Assert.Equal("\t<exam key=\"reset_listno\" value=\"27\"/>", ExamLine(Report.ToXMLString(Result("no=27 목록 시험", "#3291"))));
            Assert.Equal("\t<exam key=\"reset_step\" value=\"1\" name=\"엑셀 기본 연습\"/>", ExamLine(Report.ToXMLString(Result(SampleExam.Name, "#3291"))));

            string file = Path.Combine(TempFolder.Create(), "report.xml");
            Report.ToXMLFile(file, Result("#3 :x", "CHECK"));
            string written = File.ReadAllText(file);
            Assert.Contains("\t<score value=\"10\"/>", written);
            Assert.Contains("\t\t<item no=\"1\" name=\"A\" value=\"True\"/>", written);
            Assert.Contains("\t\t<item no=\"1-1\" name=\"A-a1\" value=\"True\"/>", written);
        }

        [Fact]
        public void AnotherName_CannotBeReported()
        {
            Assert.Throws<InvalidDataException>(() => Report.ToXMLString(Result("엑셀 연습", "CHECK")));
        }
    }
}
