using System.IO;
using Evtavo.Public.Zip;
using Xunit;

namespace Evtavo.Tests.P001
{
    public class ZipFileTests
    {
        /// <summary>
        /// A folder of files zipped and unzipped at once (Direct) comes back with the same files and content.
        /// </summary>
        [Fact]
        public void FolderSurvivesZipAndUnzip()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var source = Path.Combine(root, "program");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "playlist0.json"), "{\"pages\":[]}");
            File.WriteAllBytes(Path.Combine(source, "a.bin"), new byte[] { 1, 2, 3, 250 });
            var zip = Path.Combine(root, "out", "program.zip");
            var target = Path.Combine(root, "unpacked");

            var zipFile = new ZipFile();
            Assert.True(zipFile.ZipFiles(source, zip, OperateType.Direct, true));
            Assert.True(zipFile.UnZipFiles(zip, target, OperateType.Direct, true));

            var files = Directory.GetFiles(target, "*", SearchOption.AllDirectories);
            Assert.Equal(2, files.Length);
            Assert.Equal("{\"pages\":[]}", File.ReadAllText(Directory.GetFiles(target, "playlist0.json", SearchOption.AllDirectories)[0]));
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, File.ReadAllBytes(Directory.GetFiles(target, "a.bin", SearchOption.AllDirectories)[0]));
            Directory.Delete(root, true);
        }

        /// <summary>
        /// A folder with a subfolder packs the subfolder's files into the same archive, under the subfolder.
        /// </summary>
        [Fact]
        public void SubfolderFilesAreInTheZip()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var source = Path.Combine(root, "program");
            Directory.CreateDirectory(Path.Combine(source, "media"));
            File.WriteAllText(Path.Combine(source, "playlist0.json"), "{}");
            File.WriteAllText(Path.Combine(source, "media", "a.txt"), "abc");
            var zip = Path.Combine(root, "program.zip");
            var target = Path.Combine(root, "unpacked");

            var zipFile = new ZipFile();
            Assert.True(zipFile.ZipFiles(source, zip, OperateType.Direct, true));
            Assert.True(zipFile.UnZipFiles(zip, target, OperateType.Direct, true));

            var found = Directory.GetFiles(target, "a.txt", SearchOption.AllDirectories);
            Assert.Single(found);
            Assert.Equal("media", Path.GetFileName(Path.GetDirectoryName(found[0])));
            Assert.Equal("abc", File.ReadAllText(found[0]));
            Directory.Delete(root, true);
        }
    }
}
