/*
 * Checks the FTP helper against a real pyftpdlib server started on a free loopback port with a
 * temporary folder as its root. Each helper goes through InitCurl, then ConnectCurl, then
 * transfers whose results come back through a callback, then CloseCurl. The callback gets a code,
 * where 0 is success, and a text. A ManualResetEventSlim lets the test block until the callback
 * fires, and it is Reset before each reuse. Each test kills the server and deletes its temporary
 * tree in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Evtavo.Public.Net.Ftp;
using Xunit;

namespace Evtavo.Tests.P001
{
    public class CurlHelperTests
    {
        /// <summary>
        /// A file goes up to an FTP server on loopback (Debian's python3-pyftpdlib) through libcurl
        /// and comes back the same; a wrong password fails the login.
        /// </summary>
        [Fact]
        public void FileGoesUpAndComesBackThroughLibcurl()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var served = Directory.CreateDirectory(Path.Combine(root, "ftp")).FullName;
            // The server's root is the ftp subfolder, so files that uploads write there can be
            // read back straight from disk.
            var server = StartFtpServer(served, out int port);
            try
            {
                var local = Path.Combine(root, "logo.bin");
                var content = new byte[300000];
                // A fixed seed gives the same 300000 bytes on every run, so a failure repeats.
                new Random(1).NextBytes(content);
                File.WriteAllBytes(local, content);

                // A wrong password must make ConnectCurl return false; the helper is still closed
                // afterwards.
                var wrong = new CurlHelper("127.0.0.1", port, "admin", "wrong");
                wrong.InitCurl();
                Assert.False(wrong.ConnectCurl(5, 30));
                wrong.CloseCurl();

                var curl = new CurlHelper("127.0.0.1", port, "admin", "12345678@key");
                curl.InitCurl();
                Assert.True(curl.ConnectCurl(5, 30));
                int result = -1;
                var done = new ManualResetEventSlim();
                // The served folder has no media subfolder, so a passing upload that shows up
                // under served/media means the helper creates the remote folder.
                curl.UploadFileForCurl(local, "media/logo.bin", null, (code, text) => { result = code; done.Set(); });
                // Wait returns false after 20 s without a callback, so a stalled transfer fails
                // the test instead of hanging it.
                Assert.True(done.Wait(20000));
                Assert.Equal(0, result);
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(served, "media", "logo.bin")));
                // The existence check takes the path from the server root, with a leading slash.
                Assert.True(curl.IsFileExsistForCurl("/media/logo.bin"));
                curl.CloseCurl();

                var back = Path.Combine(root, "back.bin");
                var download = new CurlHelper("127.0.0.1", port, "admin", "12345678@key");
                download.InitCurl();
                Assert.True(download.ConnectCurl(5, 30));
                done.Reset();
                download.DownloadFileForCurl(back, "media/logo.bin", null, (code, text) => { result = code; done.Set(); });
                Assert.True(done.Wait(20000));
                Assert.Equal(0, result);
                Assert.Equal(content, File.ReadAllBytes(back));
                download.CloseCurl();
            }
            finally
            {
                server.Kill();
                Directory.Delete(root, true);
            }
        }

        static Process StartFtpServer(string served, out int port)
        {
            // Binding to port 0 lets the OS choose a free port; the listener is stopped again so
            // the server can bind that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // -w gives the user write access, which uploads need; -d sets the served folder and
            // -u/-P the only login. Standard error is redirected and read asynchronously, so its
            // pipe keeps being drained.
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"-m pyftpdlib -i 127.0.0.1 -p {port} -w -d {served} -u admin -P 12345678@key") { UseShellExecute = false, RedirectStandardError = true });
            server.BeginErrorReadLine();
            // Polls up to 50 times at 100 ms, about 5 s, until the server accepts a connection; if
            // it never does, the method still returns and the later assertions fail.
            for (int i = 0; i < 50; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
            }
            return server;
        }

        /// <summary>
        /// One handle checks that a file exists, downloads it, uploads a file and downloads that:
        /// each call does its own transfer.
        /// </summary>
        [Fact]
        public void CallsOnOneHandleEachDoTheirOwnTransfer()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var served = Directory.CreateDirectory(Path.Combine(root, "ftp")).FullName;
            File.WriteAllText(Path.Combine(served, "a.txt"), "logo a");
            var server = StartFtpServer(served, out int port);
            try
            {
                var curl = new CurlHelper("127.0.0.1", port, "admin", "12345678@key");
                curl.InitCurl();
                Assert.True(curl.ConnectCurl(5, 30));
                Assert.True(curl.IsFileExsistForCurl("/a.txt"));
                int result = -1;
                var done = new ManualResetEventSlim();
                var back = Path.Combine(root, "a.txt");
                curl.DownloadFileForCurl(back, "a.txt", null, (code, text) => { result = code; done.Set(); });
                Assert.True(done.Wait(20000));
                Assert.Equal(0, result);
                Assert.Equal("logo a", File.ReadAllText(back));
                var local = Path.Combine(root, "b.txt");
                File.WriteAllText(local, "logo b");
                done.Reset();
                curl.UploadFileForCurl(local, "b.txt", null, (code, text) => { result = code; done.Set(); });
                Assert.True(done.Wait(20000));
                Assert.Equal(0, result);
                Assert.Equal("logo b", File.ReadAllText(Path.Combine(served, "b.txt")));
                done.Reset();
                // Downloading b.txt to the path a.txt was fetched to must replace that file's
                // content, not append to it or keep the old text.
                curl.DownloadFileForCurl(back, "b.txt", null, (code, text) => { result = code; done.Set(); });
                Assert.True(done.Wait(20000));
                Assert.Equal(0, result);
                Assert.Equal("logo b", File.ReadAllText(back));
                curl.CloseCurl();
            }
            finally
            {
                server.Kill();
                Directory.Delete(root, true);
            }
        }
    }
}
