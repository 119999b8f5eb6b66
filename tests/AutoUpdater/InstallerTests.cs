using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests.AutoUpdater
{
    /// <summary>
    /// The installer as installutil drives it. Mono's installutil.exe hands an installer no context (so no parameter)
    /// and Mono's Installer.Commit/Uninstall raise no events, so this does what installutil does on Windows:
    /// the context parsed from the command line, then the installer's Committing and BeforeUninstall steps.
    /// </summary>
    public class InstallerTests
    {
        // The parameter's name (#534), the product file (#559) and the folder uninstall removes (#609) are hidden strings.
        static MelvoVik.Installer Installer(string exe)
        {
            var installer = new MelvoVik.Installer();
            installer.Context = new InstallContext(null, new[] { "#534=" + exe });
            return installer;
        }

        static void Raise(Installer installer, string step)
        {
            typeof(Installer).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { new Hashtable() });
        }

        [Fact]
        public void Install_SetsTheWriteTimesTheProductFileLists_UninstallRemovesTheNamedFolder()
        {
            string app = TempFolder.Create();
            File.WriteAllText(Path.Combine(app, "a.txt"), "a");
            File.WriteAllText(Path.Combine(app, "#559"),
                "<ProductInfo><Name>EAS</Name><GUID>ba283033-da5e-47ba-b2c3-a6d8278a45d1</GUID><Version>1.0</Version><FileList>" +
                "<File Bytes=\"1\" Modified=\"2019-03-04 05:06:07\">a.txt</File><File Bytes=\"1\" Modified=\"2019-03-04 05:06:07\">gone.txt</File>" +
                "</FileList></ProductInfo>");
            Directory.CreateDirectory(Path.Combine(app, "#609", "inner"));

            Raise(Installer(Path.Combine(app, "AutoUpdater.exe")), "OnCommitting");
            Assert.Equal(new DateTime(2019, 3, 4, 5, 6, 7), File.GetLastWriteTime(Path.Combine(app, "a.txt")));
            Assert.False(File.Exists(Path.Combine(app, "gone.txt")));

            Raise(Installer(Path.Combine(app, "AutoUpdater.exe")), "OnBeforeUninstall");
            Assert.False(Directory.Exists(Path.Combine(app, "#609")));
            Assert.True(File.Exists(Path.Combine(app, "a.txt")));
        }
    }
}
