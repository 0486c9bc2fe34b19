/*
 * Runs the upgrade check, download and unpack against an HttpListener on a free loopback port,
 * whose Serve loop answers ProductUpgradeDescription.json with a description of version 1.5.2 and
 * every other path with a zip holding setup.exe. The work itself runs in parameterless static
 * methods passed to LocalDatabaseRun.Run, so the host reaches them through
 * File\UG\OnlineUpgradeURL.json or the environment variable P003_UG_HOST. Download progress
 * arrives as DownloadInfo in each ProgressChanged UserState; a non-empty Message or Persent of 100
 * ends the wait. Each fact stops the listener and deletes the ug folder afterwards.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Evtavo.Platform.BLL.OnlineUG;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.JsonModel.OnlineUG;
using Evtavo.Tests.P022;
using Xunit;

namespace Evtavo.Tests.P003
{
    // The upgrade host named in File\UG\OnlineUpgradeURL.json (here a listener on
    // 127.0.0.1) describes a newer Express; the package is downloaded into ug\ and unpacked.
    [Collection("P022 local database")]
    public class OnlineUpgradeTests
    {
        [Fact]
        public void NewerVersionFoundDownloadedAndUnpacked()
        {
            string startup = System.Windows.Forms.Application.StartupPath;
            string urlFile = Path.Combine(startup, "File", "UG", "OnlineUpgradeURL.json");
            Directory.CreateDirectory(Path.GetDirectoryName(urlFile));
            // Binding to port 0 lets the system pick a free port; the probe is stopped so the
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string host = "http://127.0.0.1:" + port + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(host);
            listener.Start();
            // Serve runs on a pool thread until the listener is stopped, which makes GetContext
            // throw and ends the loop.
            Task.Run(() => Serve(listener, host));
            // The upgrade check finds its host in this JSON array of productName and url entries.
            File.WriteAllText(urlFile, "[{\"productName\":\"ViPlex Express\",\"url\":\"" + host + "\"}]");
            Environment.SetEnvironmentVariable("P003_UG_HOST", host);
            try
            {
                // "True" is CheckIsNeedUG on versionCode 150002, then productVersion and the "en"
                // text of upgradeDescription; "100" is the last progress with an empty Message,
                // and setup.exe is the file UnpackZip returned.
                Assert.Equal("True 1.5.2 notes|100 setup.exe", LocalDatabaseRun.Run(CheckAndDownload));
            }
            finally
            {
                listener.Stop();
                File.Delete(urlFile);
                if (Directory.Exists(Path.Combine(startup, "ug")))
                    Directory.Delete(Path.Combine(startup, "ug"), true);
            }
        }

        // A download that failed (host not answering) starts again when the user retries.
        [Fact]
        public void FailedDownloadStartsAgainOnRetry()
        {
            var listener = new HttpListener();
            string host = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(host);
            listener.Start();
            Task.Run(() => Serve(listener, host));
            Environment.SetEnvironmentVariable("P003_UG_HOST", host);
            try
            {
                // The first attempt ends with Message "Failed"; the retry ends with an empty
                // Message and Persent 100.
                Assert.Equal("Failed|100", LocalDatabaseRun.Run(FailThenRetry));
            }
            finally
            {
                listener.Stop();
                if (Directory.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "ug")))
                    Directory.Delete(Path.Combine(System.Windows.Forms.Application.StartupPath, "ug"), true);
            }
        }

        private static void FailThenRetry()
        {
            var bll = new DownLoadBLL();
            // An AutoResetEvent clears itself after each WaitOne, so one event serves both
            // attempts.
            var done = new AutoResetEvent(false);
            DownloadInfo last = null;
            System.ComponentModel.ProgressChangedEventHandler percent = (s, e) =>
            {
                last = e.UserState as DownloadInfo;
                if (last.Message != "" || last.Persent == 100) done.Set();
            };
            // A freshly probed port with nothing listening, so the first download cannot connect.
            bll.StartDownLoad("http://127.0.0.1:" + FreePort() + "/pkg/Express.zip", percent, null);
            // The timeout result is not checked; a download that never finishes shows up as a
            // wrong string instead.
            done.WaitOne(10000);
            string first = last?.Message;
            Thread.Sleep(500);
            // The retry uses the same DownLoadBLL instance, which is the case under test.
            bll.StartDownLoad(Environment.GetEnvironmentVariable("P003_UG_HOST") + "pkg/Express.zip", percent, null);
            done.WaitOne(10000);
            LocalDatabaseRun.Result(first + "|" + last?.Message + last?.Persent);
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void CheckAndDownload()
        {
            ProductInfo info = SelfUpgradeBLL.GetOnlineUGInfoSync();
            // annexesDescription is parsed as its own JSON to reach versionCode.
            var express = iJsonConvert.DeserializeObject<ExpressUGInfo>(info.annexesDescription.ToString());
            string found = SelfUpgradeBLL.CheckIsNeedUG(express.versionCode) + " " + info.productVersion + " " + info.upgradeDescription;

            var done = new ManualResetEventSlim();
            DownloadInfo last = null;
            new DownLoadBLL().StartDownLoad(info.downloadAddress, (s, e) =>
            {
                last = e.UserState as DownloadInfo;
                if (last.Message != "" || last.Persent == 100) done.Set();
            }, () => done.Set());
            done.Wait(20000);
            string pkg = Path.Combine(System.Windows.Forms.Application.StartupPath, "ug", "Express.zip");
            string exe = new SelfUpgradeBLL().UnpackZip(pkg);
            LocalDatabaseRun.Result(found + "|" + last?.Message + last?.Persent + " " + Path.GetFileName(exe));
        }

        private static void Serve(HttpListener listener, string host)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                byte[] body;
                // Matching on the end of the path lets any prefix before the file name work.
                if (context.Request.Url.AbsolutePath.EndsWith("/ProductUpgradeDescription.json"))
                {
                    body = Encoding.UTF8.GetBytes("{\"productVersion\":\"1.5.2\",\"downloadAddress\":\"" + host + "pkg/Express.zip\",\"size\":\"100\"," +
                        "\"upgradeDescription\":{\"en\":\"notes\"},\"annexesDescription\":{\"versionCode\":\"150002\"}}");
                }
                else
                {
                    var zip = new MemoryStream();
                    // leaveOpen is true so that disposing the archive writes the zip's directory
                    // yet leaves the MemoryStream readable for ToArray.
                    using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                    using (var writer = new StreamWriter(archive.CreateEntry("setup.exe").Open()))
                        writer.Write("installer");
                    body = zip.ToArray();
                }
                // The length is set before the body is written, then Close ends the response.
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
