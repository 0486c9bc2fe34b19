using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper.Queue;
using Evtavo.Platform.Helper.ThriftHelper;
using Xunit;

namespace Evtavo.Tests.P007
{
    public class SharedHelpersTests
    {
        // The UI texts: a key is looked up in the resource dictionary; a missing one shows as its key.
        [Fact]
        public void ResourceLookupGivesTheTextOrTheKey()
        {
            var resources = new Hashtable { { "DialogTitle_Notice", "Notice" } };
            Assert.Equal("Notice", ResourceDictionaryManager.GetResource("DialogTitle_Notice", resources));
            Assert.Equal("Missing_Key", ResourceDictionaryManager.GetResource("Missing_Key", resources));
        }

        // A time plan built from a time of day and a day range reads back as the same plan.
        [Fact]
        public void CronBuiltFromTimeAndWeekRangeReadsBack()
        {
            string cron = CronExpressionGenerat.GeneratCronExpression(new TimeSpan(8, 5, 0), weekDays: "2-4");
            bool[] days = null;
            Assert.Equal("08:05:00", CronExpressionAnalysis.GetTimeString(cron));
            Assert.True(CronExpressionAnalysis.IsWeekCheck(cron, ref days));
            Assert.Equal(new[] { false, true, true, true, false, false, false }, days);
        }

        // A producer that fetches a queue by its key without a handler leaves the handler in place.
        [Fact]
        public void QueueFetchedWithoutHandlerKeepsIt()
        {
            var handled = new System.Threading.ManualResetEventSlim();
            Good<string>.GetModelByKey("p007", s => handled.Set());
            Good<string>.GetModelByKey("p007").WriteToGoods("item");
            Assert.True(handled.Wait(5000));
        }

        // A terminal's port counts as reachable only while something listens on it.
        [Fact]
        public void PortCheckSeesALoopbackListener()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Assert.True(DataUtil.checkPortEnable("127.0.0.1", port, 3000));
            listener.Stop();
            Assert.False(DataUtil.checkPortEnable("127.0.0.1", port, 3000));
        }

        // Before publishing, each video is probed for its length, size and whether the terminal plays it.
        [Fact]
        public void VideoProbeReadsAFileMadeByFfmpeg()
        {
            string file = Path.Combine(Path.GetTempPath(), "p007-" + Guid.NewGuid().ToString("N") + ".mp4");
            var make = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=duration=2:size=320x240:rate=10 -c:v libx264 -pix_fmt yuv420p \"" + file + "\"") { UseShellExecute = false });
            make.WaitForExit();
            try
            {
                GetVideoDurationResModel probe = new VideoThriftHelper(15500).TryPlayDuration(file);
                Assert.True(probe.Reslut);
                Assert.Equal("320x240", probe.VideoSize);
                Assert.False(probe.IsHD);
                Assert.Equal(2, TimeSpan.Parse(probe.Duration).TotalSeconds, 1);
                Assert.False(new VideoThriftHelper(15500).TryPlayDuration(file + ".missing").Reslut);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
