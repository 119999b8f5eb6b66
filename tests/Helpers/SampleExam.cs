using System;
using System.IO;
using ClosedXML.Excel;
using Ionic.Zip;

namespace Tests
{
    /// <summary>The sample Excel exam that the build lays beside the scoring program (#1326, a hidden name's token).</summary>
    static class SampleExam
    {
        public const string Name = "Step1 : 엑셀 기본 연습";
        public static readonly string Package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "#1326");

        /// <summary>The sample's model answer under another name; with a wrong average, E4 holds another value (70 points).</summary>
        public static string Answer(string name, bool wrongAverage = false)
        {
            string folder = TempFolder.Create(), path = Path.Combine(folder, "answer.xlsx");
            using (var zip = ZipFile.Read(Package))
            using (var file = File.Create(path))
                zip["sample1_answer.xlsx"].Extract(file);
            if (wrongAverage)
            {
                using (var book = new XLWorkbook(path))
                {
                    book.Worksheet("성적").Cell("E4").SetValue(81);
                    book.Save();
                }
            }
            File.Move(path, Path.Combine(folder, name));
            return Path.Combine(folder, name);
        }
    }
}
