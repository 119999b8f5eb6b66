using System;
using System.IO;
using Xunit;

namespace Tests.EASCORINGTests
{
    /// <summary>The scoring program started as its users start it (mono EASCORING.exe), its title the token #1082.</summary>
    [Collection(ScoringProgram.Windows)]
    public class StartTests
    {
        const string Title = "#1082";
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void WithTheStartArgument_TheMainWindowOpens()
        {
            var program = Desktop.StartProgram(Bin, "EASCORING.exe", "'#974'");
            try
            {
                Desktop.WaitForWindow(Title, program, minWidth: 600);
                Assert.False(program.HasExited);
            }
            finally
            {
                Desktop.Kill(program);
            }
        }

        [Fact]
        public void AtTheFirstStart_TheHelpOpensInFrontOfTheMainWindow()
        {
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("#1202", false);
            var program = Desktop.StartProgram(Bin, "EASCORING.exe", "'#974'");
            try
            {
                string main = Desktop.WaitForWindow(Title, program, minWidth: 600), help = Desktop.WaitForWindow(".* \\(1/[0-9]+\\)", program);

                string[] stacking = Desktop.Stacking();
                Assert.True(Array.IndexOf(stacking, help) > Array.IndexOf(stacking, main), "the help is behind the main window");
            }
            finally
            {
                Desktop.Kill(program);
            }
        }

        [Fact]
        public void WithoutIt_TheProgramWarnsThatItCannotStartTheHiddenUpdateProgram()
        {
            var program = Desktop.StartProgram(Bin, "EASCORING.exe");

            Desktop.PressKey(Desktop.WaitForWindow(Title, program), "Return");

            Assert.True(Desktop.WaitForExit(program), "the program did not end");
        }

        [Fact]
        public void WithoutTheSamplePackage_TheProgramShowsItsOwnError()
        {
            string folder = TempFolder.Create();
            foreach (string file in Directory.GetFiles(Bin))
                if (!file.EndsWith("#1326"))
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            var program = Desktop.StartProgram(folder, "EASCORING.exe", "'#974'");

            Desktop.PressKey(Desktop.WaitForWindow(Title, program), "Return");

            Assert.True(Desktop.WaitForExit(program), "the program did not end");
        }
    }
}
