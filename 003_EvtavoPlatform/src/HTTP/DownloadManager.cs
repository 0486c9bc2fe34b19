using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.HTTP
{
    /// <summary>
    /// Downloads one file over HTTP(S) and reports through the given worker: DownloadInfo with the
    /// percentage while running, then "Cancel" or "Failed". The file is written under a .tmp name
    /// and moved to its place when whole, so a broken download leaves nothing behind.
    /// </summary>
    public class DownloadManager
    {
        private readonly BackgroundWorker _worker;
        /// <summary>
        /// volatile because Cancel is called from a thread other than the one running the read
        /// loop.
        /// </summary>
        private volatile bool _cancel;

        public DownloadManager(BackgroundWorker worker)
        {
            _worker = worker;
        }

        public void Cancel()
        {
            _cancel = true;
        }

        public void DownloadFile(string url, string path)
        {
            string tmp = path + ".tmp";
            string message = "";
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
                using (var response = request.GetResponse())
                using (var input = response.GetResponseStream())
                using (var output = File.Create(tmp))
                {
                    // ContentLength is -1 when the server sends no length. The percentage then
                    // stays 0 until the file is in place.
                    long total = response.ContentLength, done = 0;
                    int last = -1;
                    var buffer = new byte[81920];
                    int n;
                    while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Cancel is checked after a read, so the chunk just read is not written.
                        if (_cancel)
                        {
                            message = "Cancel";
                            break;
                        }
                        output.Write(buffer, 0, n);
                        done += n;
                        // For example, 5,000,000 of 20,000,000 bytes gives 25.
                        int persent = total > 0 ? (int)(done * 100 / total) : 0;
                        // 100 is reported only once the file is in place.
                        if (persent != last && persent < 100)
                        {
                            last = persent;
                            Report(url, "", persent);
                        }
                    }
                }
                if (message == "")
                {
                    // File.Move does not overwrite, so an existing file is deleted first. Deleting
                    // a missing file does not throw.
                    File.Delete(path);
                    File.Move(tmp, path);
                    Report(url, "", 100);
                    return;
                }
            }
            catch (Exception e)
            {
                // An exception raised after Cancel is reported as "Cancel", not "Failed".
                message = _cancel ? "Cancel" : "Failed";
                FileManager.WriteToFileAppend(DataUtil.UpgradeLogPath, "DownloadManager " + url + " " + e.Message);
            }
            // The partial .tmp file is removed after both a cancel and a failure.
            if (File.Exists(tmp))
            {
                File.Delete(tmp);
            }
            // Cancel and failure are both reported with 0 percent.
            Report(url, message, 0);
        }

        private void Report(string url, string message, int persent)
        {
            _worker.ReportProgress(persent, new DownloadInfo { Url = url, Message = message, Persent = persent });
        }
    }
}
