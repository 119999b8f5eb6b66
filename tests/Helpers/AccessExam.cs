using System.IO;
using System.Linq;
using Ionic.Zip;
using Mono.Data.Sqlite;

namespace Tests
{
    /// <summary>
    /// A small Access exam on the stand-in's SQLite layout: a form with a list and a button whose click writes a
    /// record, a parameter query and a report; check data that uses all five check functions.
    /// </summary>
    static class AccessExam
    {
        public const string Name = "액세스 연습 1";
        public const string Query = "SELECT 이름, 점수 FROM 학생 WHERE 점수 >= [최소점수] ORDER BY 번호";
        public const string Module = "Option Compare Database\r\n\r\nPrivate Sub cmdSave_Click()\r\n    DoCmd.RunSQL \"INSERT INTO 기록 VALUES ('저장')\"\r\nEnd Sub\r\n";

        public static string CheckData
        {
            get
            {
                string reportFlags = string.Join("|", Enumerable.Range(0, 66).Select(i => i == 0 || i == 39 ? "True" : "False"));
                return "<CheckData name=\"" + Name + "\" exam=\"access1.accdb\" answer=\"access1_answer.accdb\">" +
                    "<Category name=\"폼\">" +
                    "<Item name=\"폼 열기\" score=\"20\"><Condition function=\"ActionFormOpen\" args=\"학생관리|Caption=학생 관리\" /></Item>" +
                    "<Item name=\"목록 선택\" score=\"20\"><Condition function=\"ActionSelectList\" args=\"학생관리|lstStudent|이\" /></Item>" +
                    "<Item name=\"저장 단추\" score=\"20\"><Condition function=\"ActionRunControlEvent\" args=\"학생관리|cmdSave|OnClick\" /></Item>" +
                    "</Category><Category name=\"쿼리와 보고서\">" +
                    "<Item name=\"점수 조회\" score=\"20\"><Condition function=\"IsEqualQueryWithParam\" args=\"점수조회|[최소점수]:80\" /></Item>" +
                    "<Item name=\"성적표\" score=\"20\"><Condition function=\"IsEqualReport\" args=\"성적표|" + reportFlags + "\" /></Item>" +
                    "</Category></CheckData>";
            }
        }

        /// <summary>Writes the check data, the exam and the model answer into the folder.</summary>
        public static void WriteTo(string folder)
        {
            File.WriteAllText(Path.Combine(folder, "access1.xml"), CheckData);
            Database(Path.Combine(folder, "access1.accdb"), onClick: "");
            Database(Path.Combine(folder, "access1_answer.accdb"));
        }

        public static string Package(string folder)
        {
            string loose = TempFolder.Create(), package = Path.Combine(folder, "access.esp");
            WriteTo(loose);
            using (var zip = new ZipFile())
            {
                zip.Password = "enc";
                zip.AddFile(Path.Combine(loose, "access1.xml"), "");
                zip.Password = "pkg";
                zip.AddFile(Path.Combine(loose, "access1.accdb"), "");
                zip.AddFile(Path.Combine(loose, "access1_answer.accdb"), "");
                zip.Save(package);
            }
            return package;
        }

        /// <summary>The model answer, or a student's database that differs where an argument says.</summary>
        public static void Database(string path, string query = Query, string caption = "성적표", string onClick = "[Event Procedure]", bool form = true, string module = Module)
        {
            SqliteConnection.CreateFile(path);
            using (var connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                Run(connection, "CREATE TABLE AccessQueries(name TEXT, sql TEXT)");
                Run(connection, "CREATE TABLE AccessObjects(type TEXT, name TEXT, module TEXT)");
                Run(connection, "CREATE TABLE AccessProperties(object TEXT, control TEXT, property TEXT, value TEXT)");
                Run(connection, "CREATE TABLE 학생(번호 INTEGER, 이름 TEXT, 점수 INTEGER)");
                Run(connection, "INSERT INTO 학생 VALUES (1, '김', 90), (2, '이', 80), (3, '박', 70), (4, '최', 85)");
                Run(connection, "CREATE TABLE 기록(내용 TEXT)");
                Run(connection, "INSERT INTO AccessQueries VALUES (@p0, @p1)", "점수조회", query);
                Run(connection, "INSERT INTO AccessObjects VALUES ('report', '성적표', NULL)");
                Run(connection, "INSERT INTO AccessProperties VALUES ('성적표', '', 'Caption', @p0), ('성적표', '', 'RecordSource', '학생')", caption);
                if (!form)
                    return;
                Run(connection, "INSERT INTO AccessObjects VALUES ('form', '학생관리', @p0)", module);
                Run(connection, "INSERT INTO AccessProperties VALUES ('학생관리', '', 'Caption', '학생'), ('학생관리', 'lstStudent', 'RowSourceType', 'Value List'), " +
                                "('학생관리', 'lstStudent', 'RowSource', '김;이;박'), ('학생관리', 'cmdSave', 'OnClick', @p0)", onClick);
            }
        }

        public static void Run(SqliteConnection connection, string sql, params object[] parameters)
        {
            using (var command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; i < parameters.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, parameters[i]);
                command.ExecuteNonQuery();
            }
        }
    }
}
