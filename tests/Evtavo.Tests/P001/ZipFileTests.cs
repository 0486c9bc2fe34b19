/*
 * Exercises ZipFile by packing temporary folders and files, unpacking them and comparing names and
 * bytes with what was written. Direct calls give their result at once. BackGround calls hand the
 * job to a worker, which the tests follow through the CallBackZipThreadStart,
 * CallBackZipThreadStop and OneEntryEndZipEvent callbacks, kept in step with ManualResetEvents.
 * Each test works under its own random folder in the temp directory and deletes it at the end.
 */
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
            // The out folder is never created here, so a successful pack means ZipFiles makes the
            // archive's folder itself.
            var zip = Path.Combine(root, "out", "program.zip");
            var target = Path.Combine(root, "unpacked");

            var zipFile = new ZipFile();
            Assert.True(zipFile.ZipFiles(source, zip, OperateType.Direct, true));
            Assert.True(zipFile.UnZipFiles(zip, target, OperateType.Direct, true));

            // Searching all subfolders checks the files without fixing whether they land directly
            // in target or under a folder named after the source.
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
            // The file's parent folder must be named media, so the subfolder's relative path is
            // kept in the entry.
            Assert.Equal("media", Path.GetFileName(Path.GetDirectoryName(found[0])));
            Assert.Equal("abc", File.ReadAllText(found[0]));
            Directory.Delete(root, true);
        }

        /// <summary>
        /// A folder with a flag beside Directory (here Hidden) packs as a folder, and unpacks into such a folder.
        /// </summary>
        [Fact]
        public void FolderWithAnAttributeFlagPacksAndUnpacks()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // On Unix, .NET reports a name that starts with a dot as Hidden, so this folder's
            // attributes are Directory plus Hidden rather than Directory alone; the target is made
            // the same way beforehand.
            var source = Path.Combine(root, ".program");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "playlist0.json"), "{}");
            var zip = Path.Combine(root, "program.zip");
            var target = Path.Combine(root, ".unpacked");
            Directory.CreateDirectory(target);

            var zipFile = new ZipFile();
            Assert.True(zipFile.ZipFiles(source, zip, OperateType.Direct, true));
            Assert.True(zipFile.UnZipFiles(zip, target, OperateType.Direct, true));
            Assert.Equal("{}", File.ReadAllText(Directory.GetFiles(target, "playlist0.json", SearchOption.AllDirectories)[0]));
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Unpacking returns false when an entry cannot be written (a folder holds its name) or its data is damaged.
        /// </summary>
        [Fact]
        public void EntryNotWrittenOrDamagedUnpacksWithFalse()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            // 64 KiB of seeded random bytes barely compress, so most of the archive is this
            // entry's data.
            var data = new byte[64 << 10];
            new System.Random(2).NextBytes(data);
            File.WriteAllBytes(Path.Combine(root, "a.bin"), data);
            var zipFile = new ZipFile();
            Assert.True(zipFile.ZipFiles(Path.Combine(root, "a.bin"), Path.Combine(root, "a.zip"), OperateType.Direct, true));
            var zip = File.ReadAllBytes(Path.Combine(root, "a.zip"));
            // A folder named a.bin stands where the entry's file would be written, so writing it
            // fails and UnZipBytes must return false.
            Directory.CreateDirectory(Path.Combine(root, "out", "a.bin"));
            Assert.False(zipFile.UnZipBytes(zip, Path.Combine(root, "out"), OperateType.Direct, true));

            // Flipping every bit of the middle byte lands inside the entry's data, since the
            // headers are small beside 64 KiB; the in-memory unpack must then return false and
            // leave content null.
            zip[zip.Length / 2] ^= 0xFF;
            Assert.False(zipFile.UnZipBytes(zip, out byte[] content));
            Assert.Null(content);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// A file packed at once (Direct) while the worker packs another (BackGround): both archives hold their own file's bytes.
        /// </summary>
        [Fact]
        public void DirectPackWhileWorkerPacksKeepsBothFiles()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            var random = new System.Random(1);
            // Two different files of 8 MiB each (8 << 20 bytes): any mix-up between the archives
            // shows in the byte comparison, and their size gives the background pack time to
            // overlap the direct one.
            var first = new byte[8 << 20];
            var second = new byte[8 << 20];
            random.NextBytes(first);
            random.NextBytes(second);
            File.WriteAllBytes(Path.Combine(root, "first.bin"), first);
            File.WriteAllBytes(Path.Combine(root, "second.bin"), second);

            var zipFile = new ZipFile();
            var started = new System.Threading.ManualResetEvent(false);
            var ended = new System.Threading.ManualResetEvent(false);
            zipFile.CallBackZipThreadStart += () => started.Set();
            zipFile.OneEntryEndZipEvent += (list, zip, result) => ended.Set();
            try
            {
                Assert.True(zipFile.ZipFiles(Path.Combine(root, "first.bin"), Path.Combine(root, "first.zip"), OperateType.BackGround, true));
                // Waiting for the worker's start callback makes sure the background job is under
                // way before the direct pack begins.
                Assert.True(started.WaitOne(10000));
                Assert.True(zipFile.ZipFiles(Path.Combine(root, "second.bin"), Path.Combine(root, "second.zip"), OperateType.Direct, true));
                Assert.True(ended.WaitOne(30000));
            }
            finally
            {
                // _isDisposedDispose is in finally, so it runs even when an assertion throws; the
                // Direct unpacks below still work on the same instance after it.
                zipFile._isDisposedDispose();
            }

            Assert.True(zipFile.UnZipFiles(Path.Combine(root, "first.zip"), Path.Combine(root, "a"), OperateType.Direct, true));
            Assert.True(zipFile.UnZipFiles(Path.Combine(root, "second.zip"), Path.Combine(root, "b"), OperateType.Direct, true));
            // A single-file archive unpacks with the file directly under the target folder.
            Assert.Equal(first, File.ReadAllBytes(Path.Combine(root, "a", "first.bin")));
            Assert.Equal(second, File.ReadAllBytes(Path.Combine(root, "b", "second.bin")));
            Directory.Delete(root, true);
        }

        /// <summary>
        /// A pack job queued (BackGround) just as the worker ends its pass, after its last queue check, still runs.
        /// </summary>
        [Fact]
        public void JobQueuedAsTheWorkerStopsRuns()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            var source = Path.Combine(root, "a.txt");
            File.WriteAllText(source, "abc");
            var second = Path.Combine(root, "second.zip");

            var zipFile = new ZipFile();
            var stopping = new System.Threading.ManualResetEvent(false);
            var queued = new System.Threading.ManualResetEvent(false);
            var done = new System.Threading.ManualResetEvent(false);
            // The first stop callback only marks that the worker is stopping, then holds the
            // worker for up to 5 s until the test has queued the second job. WaitOne(0) tests the
            // flag without blocking, so later stops pass straight through.
            zipFile.CallBackZipThreadStop += () => { if (!stopping.WaitOne(0)) { stopping.Set(); queued.WaitOne(5000); } };
            // done reacts only to the second archive's path, so the end of the first job cannot
            // satisfy the wait.
            zipFile.OneEntryEndZipEvent += (list, zip, result) => { if (zip == second) done.Set(); };
            try
            {
                Assert.True(zipFile.ZipFiles(source, Path.Combine(root, "first.zip"), OperateType.BackGround, true));
                Assert.True(stopping.WaitOne(10000));
                // This job is queued while the worker is held in its stop path; queued.Set then
                // releases the worker, and the job must still be packed within 10 s.
                Assert.True(zipFile.ZipFiles(source, second, OperateType.BackGround, true));
                queued.Set();
                Assert.True(done.WaitOne(10000));
            }
            finally
            {
                zipFile._isDisposedDispose();
            }
            Assert.True(File.Exists(second));
            Directory.Delete(root, true);
        }
    }
}
