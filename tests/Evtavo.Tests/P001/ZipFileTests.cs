using System.IO;
using Evtavo.Public.Zip;
using Xunit;

namespace Evtavo.Tests.P001
{
    public class ZipFileTests
    {
        /// <summary>
        /// A folder of files (ZipFolder packs one level) zipped and unzipped at once (Direct) comes back with the same files and content.
        /// </summary>
        [Fact]
        public void FolderSurvivesZipAndUnzip()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var source = Path.Combine(root, "program");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "playlist0.json"), "{\"pages\":[]}");
            File.WriteAllBytes(Path.Combine(source, "a.bin"), new byte[] { 1, 2, 3, 250 });
            // The "out" folder is not created here, so ZipFiles has to create it for the assertion
            // to hold.
            var zip = Path.Combine(root, "out", "program.zip");
            var target = Path.Combine(root, "unpacked");

            var zipFile = new ZipFile();
            Assert.True(zipFile.ZipFiles(source, zip, OperateType.Direct, true));
            Assert.True(zipFile.UnZipFiles(zip, target, OperateType.Direct, true));

            // The search runs through all subfolders because the unpacked files may sit under a
            // folder. A count of 2 also shows nothing extra was written.
            var files = Directory.GetFiles(target, "*", SearchOption.AllDirectories);
            Assert.Equal(2, files.Length);
            Assert.Equal("{\"pages\":[]}", File.ReadAllText(Directory.GetFiles(target, "playlist0.json", SearchOption.AllDirectories)[0]));
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, File.ReadAllBytes(Directory.GetFiles(target, "a.bin", SearchOption.AllDirectories)[0]));
            // The temp folder is removed only when every assertion passed.
            Directory.Delete(root, true);
        }
    }
}
