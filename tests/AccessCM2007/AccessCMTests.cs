using System.Collections.Generic;
using System.IO;
using System.Linq;
using AccessCM2007;
using Check;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests.AccessCM2007Tests
{
    public class AccessCMTests
    {
        readonly string exams = TempFolder.Create();
        readonly string work = TempFolder.Create();

        CheckResultItem Score(string student)
        {
            var cm = new AccessCM();
            cm.AddSourceFromDirectory(exams);
            return cm.Check(student, null);
        }

        static Dictionary<string, CheckResultItem> Items(CheckResultItem root)
        {
            return root.Traversal.Where(i => !i.IsConditionResult).ToDictionary(i => i.Name);
        }

        [Fact]
        public void Score_AStudentDatabaseEqualToTheModel_ScoresFullMarks()
        {
            AccessExam.WriteTo(exams);
            string student = Path.Combine(work, "access1.accdb");
            AccessExam.Database(student);

            CheckResultItem root = Score(student);

            Assert.Equal(AccessExam.Name, root.Name);
            Assert.Equal(100, root.Score);
            Assert.DoesNotContain(root.Traversal, i => !i.IsCorrect);
            using (var file = new ACMFile(student))
                Assert.Equal("내용\r\n저장", file.ExecuteSQL("SELECT 내용 FROM 기록", null));

            // The model's event wrote into a copy, so the next score starts from the same model answer.
            using (var file = new ACMFile(Path.Combine(exams, "access1_answer.accdb")))
                Assert.Equal("수\r\n0", file.ExecuteSQL("SELECT COUNT(*) AS 수 FROM 기록", null));
        }

        [Fact]
        public void FormNamesInTheCheckData_AreFoundWithoutRegardToCase()
        {
            File.WriteAllText(Path.Combine(exams, "access1.xml"), AccessExam.CheckData.Replace("학생관리|", "FRMMAIN|"));
            string model = Path.Combine(exams, "access1_answer.accdb"), student = Path.Combine(work, "access1.accdb");
            foreach (string database in new[] { model, student })
            {
                AccessExam.Database(database);
                using (var connection = new SqliteConnection("Data Source=" + database))
                {
                    connection.Open();
                    AccessExam.Run(connection, "UPDATE AccessObjects SET name = 'frmMain' WHERE name = '학생관리'");
                    AccessExam.Run(connection, "UPDATE AccessProperties SET object = 'frmMain' WHERE object = '학생관리'");
                }
            }

            Assert.Equal(100, Score(student).Score);
        }

        [Fact]
        public void AStudentsEventProcedure_GetsItsArgument_WhereTheModelRunsAnExpression()
        {
            AccessExam.WriteTo(exams);
            File.WriteAllText(Path.Combine(exams, "access1.xml"), AccessExam.CheckData.Replace("cmdSave|OnClick", "cmdSave|BeforeUpdate"));
            string model = Path.Combine(exams, "access1_answer.accdb"), student = Path.Combine(work, "access1.accdb");
            AccessExam.Database(student, module: AccessExam.Module.Replace("cmdSave_Click()", "cmdSave_BeforeUpdate(Cancel As Integer)"));
            using (var connection = new SqliteConnection("Data Source=" + model))
            {
                connection.Open();
                AccessExam.Run(connection, "INSERT INTO AccessProperties VALUES ('학생관리', 'cmdSave', 'BeforeUpdate', '=WriteLog()')");
                AccessExam.Run(connection, "INSERT INTO AccessObjects VALUES ('module', 'Module1', 'Public Function WriteLog()\r\n    CurrentDb.Execute \"INSERT INTO 기록 VALUES (''식'')\"\r\nEnd Function')");
            }
            using (var connection = new SqliteConnection("Data Source=" + student))
            {
                connection.Open();
                AccessExam.Run(connection, "INSERT INTO AccessProperties VALUES ('학생관리', 'cmdSave', 'BeforeUpdate', '[Event Procedure]')");
            }

            CheckResultItem item = Items(Score(student))["저장 단추"];

            Assert.True(item.IsCorrect, item.Children.Single().Description);
        }

        [Fact]
        public void AFileThatIsNoDatabase_EndsInTheAccdbInstallError()
        {
            AccessExam.WriteTo(exams);
            string student = Path.Combine(work, "access1.accdb");
            File.WriteAllText(student, "no database");

            var e = Assert.Throws<InCheckingException>(() => Score(student));

            Assert.IsType<NeedToInstallAccdbException>(e.InnerException);
        }

        [Fact]
        public void Score_OtherRowsOrderCaptionOrAMissingEvent_FailThatItem()
        {
            AccessExam.WriteTo(exams);
            string student = Path.Combine(work, "access1.accdb");
            AccessExam.Database(student, query: AccessExam.Query.Replace("ORDER BY 번호", "ORDER BY 점수 DESC"), caption: "점수표", onClick: "");

            var items = Items(Score(student));

            Assert.Equal(new[] { 20, 20, 0, 0, 0 }, new[] { "폼 열기", "목록 선택", "저장 단추", "점수 조회", "성적표" }.Select(n => items[n].Score));
            Assert.Equal("cmdSave 컨트롤의 OnClick 이벤트가 작성되지 않았습니다.", items["저장 단추"].Description);
            Assert.Equal("캡션 속성의 값(점수표)이 정답(성적표)과 다릅니다.", items["성적표"].Description);
            Assert.Equal("점수조회 쿼리 결과가 정답과 다릅니다.\r\n\r\n<b>사용자</b>\r\n" +
                "<table><tr><th>이름</th><th>점수</th></tr><tr><td>김</td><td>90</td></tr><tr><td><!최!></td><td><!85!></td></tr><tr><td><!이!></td><td><!80!></td></tr></table>" +
                "\r\n<b>정답</b>\r\n" +
                "<table><tr><th>이름</th><th>점수</th></tr><tr><td>김</td><td>90</td></tr><tr><td><!이!></td><td><!80!></td></tr><tr><td><!최!></td><td><!85!></td></tr></table>",
                items["점수 조회"].Description);
        }

        [Fact]
        public void AModelWithoutTheForm_GivesTheCheckDataWarning()
        {
            AccessExam.WriteTo(exams);
            AccessExam.Database(Path.Combine(exams, "access1_answer.accdb"), form: false);
            string student = Path.Combine(work, "access1.accdb");
            AccessExam.Database(student);

            CheckResultItem formOpen = Items(Score(student))["폼 열기"].Children.Single();

            Assert.True(formOpen.IsWarning);
            Assert.Equal("학생관리 폼이 정답 파일에 없습니다. 폼 이름을 제대로 입력했는지 확인해보기 바랍니다.", formOpen.Description);
        }

        [Fact]
        public void AQueryThatStillMissesAParameterAfterTheRetry_IsJudgedByItsSql()
        {
            AccessExam.WriteTo(exams);
            string student = Path.Combine(work, "access1.accdb");
            AccessExam.Database(student, query: AccessExam.Query.Replace(" ORDER", " AND 반 = 학급 ORDER"));

            Assert.Equal("점수조회 쿼리('SELECT 이름, 점수 FROM 학생 WHERE 점수 >= [최소점수] <span>AND 반 = 학급 </span>ORDER BY 번호')가 정답('" + AccessExam.Query + "')과 다릅니다.",
                Items(Score(student))["점수 조회"].Description);
        }

        [Fact]
        public void Manager_FindsTheExamInAPackage_ExportsAndOpensIt()
        {
            string package = AccessExam.Package(exams);
            var cm = new AccessCM();
            cm.AddSourceFromPackage(package, "enc", "pkg");
            int index = cm.FindIndexByName(AccessExam.Name);

            string exam = cm.ExportExamToFile(index, work);
            object dataAccess;
            Assert.Equal(1, cm.OpenDocument(Path.Combine(work, exam), index, out dataAccess));
            Assert.IsType<Microsoft.Office.Interop.Access.Application>(dataAccess);
            cm.OpenFile(Path.Combine(work, exam));

            var result = cm.Check(Path.Combine(work, exam), null);
            Assert.Equal(80, result.Score);
            Assert.Equal("access1.accdb", exam);
        }
    }
}
