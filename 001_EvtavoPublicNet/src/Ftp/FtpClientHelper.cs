/*
 * Wraps FtpWebRequest for one terminal. Every call builds a fresh request through Create from the
 * stored address, credentials and SSL flag, with keep-alive off so no connection is reused.
 * Transfer paths go straight to Create, so they resolve from the FTP root. ChangeDirectory
 * resolves against currentDirectory, and only ListDetailInfos reads that. Synchronous transfers
 * return a byte count or -1, and UploadFileAsync runs the shared Upload loop on a pool thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Nova.LCT.GigabitSystem.Log;

namespace Evtavo.Public.Net.Ftp
{
    /// <summary>
    /// FTP client of a terminal over FtpWebRequest (FTPS when the terminal is private). Transfers take
    /// full paths from the FTP root (the leading "/" may be left out, as LogManager does); ChangeDirectory
    /// (relative to the current directory, "/" at first) sets the folder that ListDetailInfos lists.
    /// </summary>
    public class FtpClientHelper
    {
        private readonly string ip;
        private readonly string port;
        private readonly NetworkCredential credential;
        private readonly bool isPrivacy;
        /// <summary>
        /// Always starts with "/", because it begins as "/" and FullPath keeps that; it changes
        /// only through ChangeDirectory.
        /// </summary>
        private string currentDirectory = "/";

        public FtpClientHelper(string ip, string port, string userName, string password, bool isPrivacy = false)
        {
            this.ip = ip;
            this.port = port;
            this.credential = new NetworkCredential(userName, password);
            this.isPrivacy = isPrivacy;
        }

        private string FullPath(string path)
        {
            path = path.Replace("\\", "/");
            // A relative path is joined to the current directory with a single slash:
            // currentDirectory "/logs/" and "a\b.txt" give "/logs" + "/" + "a/b.txt" =
            // "/logs/a/b.txt".
            return path.StartsWith("/") ? path : currentDirectory.TrimEnd('/') + "/" + path;
        }

        private FtpWebRequest Create(string path, string method)
        {
            var request = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + ip + ":" + port + "/" + path.Replace("\\", "/").TrimStart('/')));
            request.Method = method;
            request.Credentials = credential;
            request.EnableSsl = isPrivacy;
            request.UseBinary = true;
            request.KeepAlive = false;
            return request;
        }

        public void ChangeDirectory(string newDir)
        {
            currentDirectory = FullPath(newDir);
        }

        public FtpFile[] ListDetailInfos()
        {
            var files = new List<FtpFile>();
            using (var response = Create(currentDirectory, WebRequestMethods.Ftp.ListDirectoryDetails).GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Unix listing: "drwxr-xr-x 1 owner group 4096 Jan 01 12:00 name"
                    var parts = line.Split(new[] { ' ' }, 9, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 9) continue;
                    // A size that doesn't parse is left at 0. Only a leading 'd' marks a
                    // directory, so every other entry counts as a file.
                    long.TryParse(parts[4], out long size);
                    files.Add(new FtpFile { Name = parts[8], Size = size, IsDirectory = line.StartsWith("d") });
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Downloads to desAbsPath, a local folder (the remote name is kept) or a file path. Returns the
        /// size written, or -1 on failure.
        /// </summary>
        public long DownloadFile(string srcAbsPath, string desAbsPath)
        {
            try
            {
                // An existing folder receives the file under its remote name. Any other path is
                // taken as the target file, which File.Create creates or overwrites.
                string target = Directory.Exists(desAbsPath) ? Path.Combine(desAbsPath, Path.GetFileName(srcAbsPath)) : desAbsPath;
                using (var response = Create(srcAbsPath, WebRequestMethods.Ftp.DownloadFile).GetResponse())
                using (var stream = response.GetResponseStream())
                using (var file = File.Create(target))
                {
                    stream.CopyTo(file);
                    return file.Length;
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("FtpClientHelper.DownloadFile:" + ex);
                return -1;
            }
        }

        public long UploadFile(string srcAbsPath)
        {
            // The destination is the bare file name, which Create places at the FTP root, not in
            // currentDirectory.
            return UploadFile(srcAbsPath, Path.GetFileName(srcAbsPath));
        }

        /// <summary>
        /// Returns the size sent, or -1 on failure.
        /// </summary>
        public long UploadFile(string srcAbsPath, string desAbsPath)
        {
            try
            {
                return Upload(Create(desAbsPath, WebRequestMethods.Ftp.UploadFile), srcAbsPath, null);
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("FtpClientHelper.UploadFile:" + ex);
                return -1;
            }
        }

        public IFileRequest UploadFileAsync(string srcAbsPath, FileTransferListener tranfserListener)
        {
            return UploadFileAsync(srcAbsPath, Path.GetFileName(srcAbsPath), tranfserListener);
        }

        /// <summary>
        /// Sends on a pool thread and reports Started, Transferred, then Completed, Aborted or Failed.
        /// </summary>
        public IFileRequest UploadFileAsync(string srcAbsPath, string desAbsPath, FileTransferListener tranfserListener)
        {
            var request = Create(desAbsPath, WebRequestMethods.Ftp.UploadFile);
            // The returned FileRequest wraps the same FtpWebRequest that the task uploads through.
            var fileRequest = new FileRequest(request);
            Task.Run(() =>
            {
                try
                {
                    tranfserListener?.Started?.Invoke();
                    Upload(request, srcAbsPath, tranfserListener);
                    tranfserListener?.Completed?.Invoke();
                }
                catch (Exception ex)
                {
                    // An exception raised once the handle reports IsRequestAbort goes to Aborted,
                    // and any other goes to Failed with its message and -1. All listener callbacks
                    // run on the pool thread, not on the caller's thread.
                    if (fileRequest.IsRequestAbort)
                        tranfserListener?.Aborted?.Invoke();
                    else
                        tranfserListener?.Failed?.Invoke(ex.Message, -1);
                }
            });
            return fileRequest;
        }

        private static long Upload(FtpWebRequest request, string srcAbsPath, FileTransferListener listener)
        {
            long sent = 0;
            var buffer = new byte[64 * 1024];
            using (var file = File.OpenRead(srcAbsPath))
            using (var stream = request.GetRequestStream())
            {
                int read;
                // Transferred gets the running total: a 150 KB file read in full 64 KB chunks
                // reports 65536, then 131072, then 153600.
                while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
                {
                    stream.Write(buffer, 0, read);
                    sent += read;
                    listener?.Transferred?.Invoke(sent);
                }
            }
            // The request stream is already disposed here, which ends the upload. GetResponse then
            // waits for the server's reply, so a rejected transfer throws instead of returning the
            // count.
            request.GetResponse().Close();
            return sent;
        }
    }
}
