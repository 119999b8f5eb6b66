using System.IO;
using ClosedXML.Excel;
using Ionic.Zip;

namespace Tests
{
    /// <summary>A small Excel exam: check data with two categories and three scored items (one with a condition group).</summary>
    static class ExcelExam
    {
        public const string Name = "엑셀 연습 1";
        public const string CheckData =
            "<CheckData name=\"" + Name + "\" exam=\"practice1.xlsx\" answer=\"practice1_answer.xlsx\">" +
            "<Category name=\"계산\">" +
            "<Item name=\"합계\" score=\"40\"><Condition function=\"IsEqualRangeValue\" args=\"Sheet1|D2:D3\" /></Item>" +
            "<Item name=\"평균\" score=\"30\"><Condition name=\"평균 두 칸\">" +
            "<Condition function=\"IsEqualRangeValue\" args=\"Sheet1|E2\" /><Condition function=\"IsEqualRangeValue\" args=\"Sheet1|E3\" />" +
            "</Condition></Item></Category>" +
            "<Category name=\"입력\"><Item name=\"이름\" score=\"30\"><Condition function=\"IsEqualRangeValue\" args=\"Sheet1|A2:A3\" /></Item></Category>" +
            "</CheckData>";

        /// <summary>Writes the check data, the exam and the model answer into the folder.</summary>
        public static void WriteTo(string folder)
        {
            File.WriteAllText(Path.Combine(folder, "practice1.xml"), CheckData);
            Workbook(Path.Combine(folder, "practice1.xlsx"), false);
            Workbook(Path.Combine(folder, "practice1_answer.xlsx"), true);
        }

        /// <summary>The same files in a package: check data behind the encryption password, documents behind the package password.</summary>
        public static string Package(string folder, string encryptionPassword, string packagePassword)
        {
            string loose = TempFolder.Create(), package = Path.Combine(folder, "excel.esp");
            WriteTo(loose);
            using (var zip = new ZipFile())
            {
                zip.Password = encryptionPassword;
                zip.AddFile(Path.Combine(loose, "practice1.xml"), "");
                zip.Password = packagePassword;
                zip.AddFile(Path.Combine(loose, "practice1.xlsx"), "");
                zip.AddFile(Path.Combine(loose, "practice1_answer.xlsx"), "");
                zip.Save(package);
            }
            return package;
        }

        /// <summary>The exam's workbook; answered, the model answer; wrongAverage puts a wrong value in E3.</summary>
        public static void Workbook(string path, bool answered, double wrongAverage = 0)
        {
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Sheet1");
                sheet.Cell("A1").Value = "이름";
                sheet.Cell("B2").Value = 80;
                sheet.Cell("C2").Value = 90;
                sheet.Cell("B3").Value = 70;
                sheet.Cell("C3").Value = 60;
                if (answered)
                {
                    sheet.Cell("A2").Value = "김";
                    sheet.Cell("A3").Value = "이";
                    sheet.Cell("D2").Value = 170;
                    sheet.Cell("D3").Value = 130;
                    sheet.Cell("E2").Value = 85;
                    sheet.Cell("E3").Value = wrongAverage == 0 ? 65 : wrongAverage;
                }
                book.SaveAs(path);
            }
        }
    }
}
