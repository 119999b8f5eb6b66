using System;
using System.IO;
using System.Net;
using System.Threading;
using MelvoVik;
using Xunit;

namespace Tests.AutoUpdater
{
    /// <summary>Publish: Patch.UpdateToServer against the local FTP server that .ci/run starts (.ci/vsftpd.conf).</summary>
    public class PublishTests
    {
        const string FtpRoot = "ftp://localhost:2121/";
        const string User = "easftp";
        const string Password = "easftp-pass";

        [Fact]
        public void UpdateToServer_PutsTheFilesAndAProductFileNamingThemAndTheChange()
        {
            string folder = "publish-" + Guid.NewGuid().ToString("N");
            string url = FtpRoot + folder + "/";
            Ftp(FtpRoot + folder, WebRequestMethods.Ftp.MakeDirectory);
            string local = TempFolder.Create();
            File.WriteAllText(Path.Combine(local, "a.txt"), "first file");
            File.WriteAllText(Path.Combine(local, "b.txt"), "second");

            var patch = new Patch("http://localhost/unused/", url, User, Password);
            var done = new ManualResetEventSlim();
            Exception failure = null;
            patch.UpdateCompleted += (s, e) => done.Set();
            patch.UpdateFailed += (s, e) => { failure = e.Exception; done.Set(); };
            patch.UpdateToServer(new Version(1, 2, 0, 0), new[]
            {
                new Patch.UpdateFileInfo(Path.Combine(local, "a.txt"), "a.txt"),
                new Patch.UpdateFileInfo(Path.Combine(local, "b.txt"), "b.txt", ProductInfo.RootDirectory.Local, true),
            }, "새 기능");

            Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "the upload did not end");
            Assert.Null(failure);
            Assert.Equal("first file", Ftp(url + "a.txt", WebRequestMethods.Ftp.DownloadFile));
            Assert.Equal("second", Ftp(url + "b.txt", WebRequestMethods.Ftp.DownloadFile));
            var product = new ProductInfo(url + "product.xml", User, Password);
            Assert.Equal(new Version(1, 2, 0, 0), product.Version);
            Assert.Collection(product.Files,
                f => Assert.Equal("a.txt", f.Name),
                f => { Assert.Equal("b.txt", f.Name); Assert.True(f.ForceDownload); Assert.Equal(6, f.Size); });
            Assert.Equal("새 기능", Assert.Single(product.Changes).Log);
        }

        [Fact]
        public void AFileTheServerRefuses_FailsTheUploadAndNoProductFileListsIt()
        {
            string url = FtpRoot + "publish-" + Guid.NewGuid().ToString("N") + "/";
            Ftp(url, WebRequestMethods.Ftp.MakeDirectory);
            Ftp(url + "taken", WebRequestMethods.Ftp.MakeDirectory);
            string local = Path.Combine(TempFolder.Create(), "a.txt");
            File.WriteAllText(local, "first file");

            var patch = new Patch("http://localhost/unused/", url, User, Password);
            var done = new ManualResetEventSlim();
            Exception failure = null;
            patch.UpdateCompleted += (s, e) => done.Set();
            patch.UpdateFailed += (s, e) => { failure = e.Exception; done.Set(); };
            // A folder stands where the file would go, so the server refuses to store it.
            patch.UpdateToServer(new Version(1, 0, 0, 0), new[] { new Patch.UpdateFileInfo(local, "taken") }, "새 기능");

            Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "the upload did not end");
            Assert.IsType<WebException>(failure);
            Assert.Throws<ProductInfo.ProductFileNotFoundException>(() => new ProductInfo(url + "product.xml", User, Password));
        }

        [Fact]
        public void AWrongPasswordRaisesInvalidAccountException()
        {
            Assert.Throws<Patch.InvalidAccountException>(() => new Patch("http://localhost/unused/", FtpRoot, User, "wrong"));
        }

        static string Ftp(string url, string method)
        {
            var request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Credentials = new NetworkCredential(User, Password);
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
    }
}
