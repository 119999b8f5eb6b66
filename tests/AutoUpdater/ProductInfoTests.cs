using System;
using System.IO;
using System.Linq;
using MelvoVik;
using Xunit;

namespace Tests.AutoUpdater
{
    public class ProductInfoTests
    {
        [Fact]
        public void SavedAndLoadedBack_KeepsEveryFileFlagAndChange()
        {
            var product = new ProductInfo("EAS", Guid.NewGuid(), new Version(2, 1, 0, 3));
            product.AddFile(new ProductInfo.FileInfo("a.exe", 10, new DateTime(2020, 1, 2, 3, 4, 5)));
            product.AddFile(new ProductInfo.FileInfo("b.dat", 20, new DateTime(2021, 1, 2, 3, 4, 5), ProductInfo.RootDirectory.MyDocument, true, true));
            product.AddChange(new ProductInfo.ChangeLog(new Version(2, 1, 0, 3), new DateTime(2021, 2, 3), "두 번째"));
            string file = Path.Combine(TempFolder.Create(), "product.xml");

            product.Save(file);
            var loaded = new ProductInfo(file);

            Assert.Equal(product.GUID, loaded.GUID);
            Assert.Equal(product.Version, loaded.Version);
            var files = loaded.Files.ToArray();
            Assert.Equal(new[] { "a.exe", "b.dat" }, files.Select(f => f.Name));
            Assert.Equal(new[] { 10L, 20L }, files.Select(f => f.Size));
            Assert.Equal(new DateTime(2021, 1, 2, 3, 4, 5), files[1].Modified);
            Assert.Equal(new[] { "Local", "MyDocument" }, files.Select(f => f.Root.ToString()));
            Assert.Equal(new[] { false, true }, files.Select(f => f.ForceDownload));
            Assert.Equal(new[] { false, true }, files.Select(f => f.LocalFirst));
            var change = loaded.Changes.Single();
            Assert.Equal("두 번째", change.Log);
            Assert.Equal(new DateTime(2021, 2, 3), change.UpdatedTime);
        }

        [Fact]
        public void MarkupInTextsAndWriteTimesBelowASecond_ReadBackTheSame()
        {
            string folder = TempFolder.Create(), source = Path.Combine(folder, "a & b.txt");
            File.WriteAllText(source, "12345");
            File.SetLastWriteTime(source, new DateTime(2020, 1, 2, 3, 4, 5, 678));
            var product = new ProductInfo("EAS <시험>", Guid.NewGuid(), new Version(1, 0));
            product.AddFile(new Patch.UpdateFileInfo(source, "a & b.txt").GetFileInfo());
            product.AddChange(new ProductInfo.ChangeLog(new Version(1, 0), DateTime.Now, "<표> & 그림"));
            string file = Path.Combine(TempFolder.Create(), "product.xml");

            product.Save(file);
            var loaded = new ProductInfo(file);

            Assert.Equal("EAS <시험>", loaded.Name);
            Assert.Equal("<표> & 그림", loaded.Changes.Single().Log);
            Assert.False(loaded.Files.Single().NeedToUpdate(folder));
        }

        [Fact]
        public void NeedToUpdate_FollowsSizeTimeLocalFirstAndForce()
        {
            string folder = TempFolder.Create();
            string path = Path.Combine(folder, "f.txt");
            File.WriteAllText(path, "12345");
            var time = new DateTime(2020, 1, 2, 3, 4, 5);
            File.SetLastWriteTime(path, time);

            Assert.False(new ProductInfo.FileInfo("f.txt", 5, time).NeedToUpdate(folder));
            Assert.True(new ProductInfo.FileInfo("f.txt", 6, time).NeedToUpdate(folder));
            Assert.True(new ProductInfo.FileInfo("f.txt", 5, time.AddHours(1)).NeedToUpdate(folder));
            Assert.True(new ProductInfo.FileInfo("f.txt", 5, time.AddHours(-1)).NeedToUpdate(folder));
            Assert.False(new ProductInfo.FileInfo("f.txt", 5, time.AddHours(-1), ProductInfo.RootDirectory.Local, false, true).NeedToUpdate(folder));
            Assert.False(new ProductInfo.FileInfo("none.txt", 5, time).NeedToUpdate(folder));
            Assert.True(new ProductInfo.FileInfo("none.txt", 5, time, ProductInfo.RootDirectory.Local, true).NeedToUpdate(folder));
        }

        [Fact]
        public void ANameThatClimbsOutOrIsRooted_IsRefused()
        {
            string folder = TempFolder.Create();
            Assert.Throws<InvalidDataException>(() => new ProductInfo.FileInfo("../outside.txt", 1, DateTime.Now).GetFullPath(folder));
            Assert.Throws<InvalidDataException>(() => new ProductInfo.FileInfo("/etc/passwd", 1, DateTime.Now).GetFullPath(folder));
            Assert.Equal(Path.Combine(folder, "sub/in.txt"), new ProductInfo.FileInfo("sub/in.txt", 1, DateTime.Now).GetFullPath(folder));
        }

        [Fact]
        public void Changes_SortNewestFirst()
        {
            var product = new ProductInfo("EAS", Guid.NewGuid(), new Version(3, 0));
            product.AddChange(new ProductInfo.ChangeLog(new Version(1, 0), DateTime.Now, "1"));
            product.AddChange(new ProductInfo.ChangeLog(new Version(3, 0), DateTime.Now, "3"));
            product.AddChange(new ProductInfo.ChangeLog(new Version(2, 0), DateTime.Now, "2"));

            Assert.Equal(new[] { "3", "2", "1" }, product.Changes.Select(c => c.Log));
        }
    }
}
