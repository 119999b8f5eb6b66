using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using AccessCM2007;
using Mono.Data.Sqlite;
using Xunit;
using Access = Microsoft.Office.Interop.Access;

namespace Tests.AccessCM2007Tests
{
    /// <summary>The statics the check objects run events with, on a database open in the Access stand-in.</summary>
    public class AccessCMStaticsTests : IDisposable
    {
        const string Code = "Option Compare Database\r\n\r\nPrivate Sub txtScore_BeforeUpdate(Cancel As Integer)\r\n    DoCmd.RunSQL \"INSERT INTO 기록 VALUES ('before')\"\r\nEnd Sub\r\n";
        readonly string path = Path.Combine(TempFolder.Create(), "events.accdb");
        readonly ACMFile file;
        readonly Access.Module module;

        public AccessCMStaticsTests()
        {
            AccessExam.Database(path, module: Code);
            using (var connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                AccessExam.Run(connection, "INSERT INTO AccessObjects VALUES ('module', 'Module1', 'Public Function WriteLog()\r\n    CurrentDb.Execute \"INSERT INTO 기록 VALUES (''expression'')\"\r\nEnd Function')");
            }
            file = new ACMFile(path);
            file.Application.DoCmd.OpenForm("학생관리");
            module = file.GetForm("학생관리").GetForm().Module;
        }

        public void Dispose()
        {
            file.Dispose();
        }

        string Log()
        {
            return file.ExecuteSQL("SELECT 내용 FROM 기록", null);
        }

        [Fact]
        public void RunEvent_RunsAnExpressionAndAnEventProcedure_AndReportsAMissingProcedure()
        {
            string err;
            Assert.True(AccessCM.IsNotEventProcedure("=WriteLog()"));
            Assert.False(AccessCM.RunEvent(file.Application, null, "=WriteLog()", out err), err);
            Assert.False(AccessCM.RunEvent(file.Application, module, "txtScore_BeforeUpdate(0)", out err), err);
            Assert.Equal("내용\r\nexpression\r\nbefore", Log());

            Assert.True(AccessCM.RunEvent(file.Application, module, "txtScore_AfterUpdate", out err));
            Assert.Equal("Microsoft Access에서 'Form_학생관리.txtScore_AfterUpdate' 프로시저를 찾을 수 없습니다.", err);
        }

        [Fact]
        public void RunEventWithCodeChange_RunsTheChangedCodeAndPutsTheLinesBack()
        {
            string err;
            Assert.False(AccessCM.RunEventWithCodeChange(file.Application, module, "txtScore_BeforeUpdate(0)", new Regex("'before'"), "'after'", out err), err);

            Assert.Equal("내용\r\nafter", Log());
            Assert.Equal(Code.TrimEnd(), module.get_Lines(1, module.CountOfLines).TrimEnd());
        }

        [Fact]
        public void RunBlockOnThread_ReportsAnExceptionAndATimeOut()
        {
            string err;
            Assert.True(AccessCM.RunBlockOnThread(file.Application, out err, () => { throw new InvalidOperationException("실패"); }));
            Assert.Equal("실패", err);
            Assert.True(AccessCM.RunBlockOnThread(file.Application, out err, () => Thread.Sleep(AccessCM.RunTimeout + TimeSpan.FromSeconds(1))));
            Assert.Equal("Access가 응답하지 않아 실행을 멈췄습니다.", err);
            Assert.False(AccessCM.RunBlockOnThread(file.Application, out err, () => { }));
        }
    }
}
