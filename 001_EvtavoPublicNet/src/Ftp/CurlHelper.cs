/*
 * Runs FTP downloads, uploads and existence checks through one native libcurl easy handle. The
 * constructor stores the server and credentials and pins the callback delegates. InitCurl creates
 * the handle, ConnectCurl sets the session options and performs one request against the server
 * root, and CloseCurl frees the handle. Each transfer sets its URL and callbacks on the same
 * handle and then performs, so options from earlier calls carry over and transfers must run one at
 * a time. Downloads and uploads run on a pool thread and report through the caller's callback with
 * the libcurl result code, where 0 is success, and failures are also appended to a log file.
 */
using FluentFTP;
using Evtavo.Platform.Global;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Evtavo.Public.Net.Ftp
{
    public class CurlHelper
    {
        #region Curl
        /// <summary>
        /// Native easy handle created by InitCurl and IntPtr.Zero until then; every setopt and
        /// perform below targets it.
        /// </summary>
        IntPtr curl;
        string ip;
        int port;
        string username;
        string password;
        /// <summary>
        /// Per-transfer state set by DownloadFileForCurl or UploadFileForCurl and read by
        /// CurlProgressCallback on the transfer thread; each later transfer overwrites it.
        /// </summary>
        Action<Int64, Int64> sentProgressCallback;
        Action<Int64, Int64> receivedProgressCallback;
        Action<int, object> curlCallback;
        CancellationTokenSource cancelSource;

        /// <summary>
        /// The delegates are kept in fields so they live as long as this object; a delegate created
        /// on the fly for setopt could be garbage-collected while libcurl still calls its native
        /// pointer.
        /// </summary>
        CurlForDll._CurlProgressCallback _CurlProgressCallback;
        CurlForDll._CurlDataCallback _CurlWriteDataCallback;
        CurlForDll._CurlDataCallback _CurlReadDataCallback;

        /// <summary>
        /// Returning size times nmemb tells libcurl the whole chunk was handled; any other count
        /// makes libcurl abort the transfer.
        /// </summary>
        int CurlHeaderCallback(IntPtr ptr, Int32 size, Int32 nmemb, IntPtr stream)
        {
            return size * nmemb;
        }

        /// <summary>
        /// libcurl aborts the transfer on any nonzero return, so 0 keeps it going and a cancelled
        /// ct of the transfer stops it. A total can be 0 while the size is still unknown.
        /// </summary>
        int CurlProgressCallback(IntPtr extraData, Int64 dlTotal, Int64 dlNow, Int64 ulTotal, Int64 ulNow)
        {
            if (receivedProgressCallback != null)
            {
                receivedProgressCallback(dlNow, dlTotal);
            }
            if (sentProgressCallback != null)
            {
                sentProgressCallback(ulNow, ulTotal);
            }
            return cancelSource != null && cancelSource.IsCancellationRequested ? 1 : 0;
        }

        int CurlGenericCallback(IntPtr ptr, Int32 sz, Int32 nmemb, IntPtr userdata)
        {
            return sz * nmemb;
        }

        /// <summary>
        /// Writes the received chunk to the file given as WriteData and reports the whole chunk as
        /// consumed, so a chunk of size 1 and nmemb 1460 returns 1460.
        /// </summary>
        Int64 CurlWriteDataCallback(IntPtr ptr, Int32 sz, Int32 nmemb, IntPtr userdata)
        {
            FileUtil.fwrite(ptr, sz, nmemb, userdata);
            return sz * nmemb;
        }

        /// <summary>
        /// libcurl sends as many bytes from the buffer as this returns, and it ends the upload when
        /// the return is 0.
        /// </summary>
        Int64 CurlReadDataCallback(IntPtr ptr, Int32 sz, Int32 nmemb, IntPtr userdata)
        {
            return FileUtil.fread(ptr, sz, nmemb, userdata);
        }

        /// <summary>
        /// Failure and exception messages from the methods below are appended to this file under
        /// the configured log directory.
        /// </summary>
        string curlHelperLogPath = Path.Combine(ConfigFileManager.LogFilePath, "CurlHelperLog.txt");

        /// <summary>
        /// Stores the target and credentials only; no native call happens until InitCurl.
        /// </summary>
        public CurlHelper(string ip, int port, string username, string password)
        {
            this.ip = ip;
            this.port = port;
            this.username = username;
            this.password = password;
            _CurlProgressCallback = CurlProgressCallback;
            _CurlWriteDataCallback = CurlWriteDataCallback;
            _CurlReadDataCallback = CurlReadDataCallback;
        }

        /// <summary>
        /// Must run before ConnectCurl or any transfer, since they all pass curl to libcurl.
        /// </summary>
        public bool InitCurl()
        {
            curl = CurlForDll.curl_easy_init();
            return true;
        }

        /// <summary>
        /// The options set here stay on the handle for every later transfer. The method then
        /// performs once, so a bad address or login shows up before any transfer. Timeouts are in
        /// seconds: the defaults allow 20 seconds to connect and 6000 seconds, which is 100
        /// minutes, for a whole transfer.
        /// </summary>
        public bool ConnectCurl(long connectTimeout = 20, long transferTimeout = 6000)
        {
            string url = string.Format("ftp://{0}:{1}", ip, port);
            string userPwd = username + ":" + password;
            CurlCode cc;
            // libcurl reads C strings, so each byte array carries its terminating zero.
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.UserPwd, Encoding.UTF8.GetBytes(userPwd + "\0"));
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.Url, Encoding.UTF8.GetBytes(url + "\0"));
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.Verbose, 1L);
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.ConnectTimeout, connectTimeout);
            // With LowSpeedLimit, this aborts any transfer that averages under 5 bytes per second
            // for 10 seconds, even long before the overall Timeout.
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.LowSpeedTime, 10L);
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.LowSpeedLimit, 5L);
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.Timeout, transferTimeout);

            // NoProgress 0 turns the progress callback on; without it, CurlProgressCallback never
            // runs and ct cannot stop a transfer.
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.NoProgress, 0L);
            // NoSignal keeps libcurl from using signals for its timeouts, which matters because
            // the transfers run on pool threads.
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.NoSignal, 1L);
            // Uploads create missing remote directories, and FtpAppend 0 overwrites an existing
            // remote file instead of appending to it.
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.FtpCreateMissingDirs, 1L);
            cc = CurlForDll.curl_easy_setopt(curl, CurlOption.FtpAppend, 0L);
            cc = CurlForDll.curl_easy_perform(curl);

            if (cc != CurlCode.Ok)
            {
                FileManager.WriteToFileAppend(curlHelperLogPath, "ConnectCurl fail " + url + " " + username + " " + cc.ToString());
                return false;
            }
            return true;
        }
        
        public void CloseCurl()
        {
            CurlForDll.curl_easy_cleanup(curl);
        }

        /// <summary>
        /// Returns at once. The download runs on a pool thread, and its outcome arrives only
        /// through curlCallback: either the libcurl code (0 on success), or 1 with a message when
        /// the local file cannot be opened or an exception occurs.
        /// </summary>
        public void DownloadFileForCurl(string localPath, string romatePath, Action<Int64, Int64> progressCallback, Action<int, object> curlCallback, CancellationTokenSource ct = null)
        {
            Task.Run(() =>
            {
                IntPtr pFile = FileUtil.fopen(localPath, "wb");
                if (pFile == IntPtr.Zero)
                {
                    FileManager.WriteToFileAppend(curlHelperLogPath, "DownloadFileForCurl open fail " + localPath);
                    if (curlCallback != null)
                    {
                        curlCallback(1, "File open fail");
                    }
                    return;
                }
                string url = string.Format("ftp://{0}:{1}/{2}", ip, port, romatePath).Replace("\\", "/");
                try
                {
                    // These are set before perform because CurlProgressCallback reads them while
                    // the transfer runs.
                    receivedProgressCallback = progressCallback;
                    this.curlCallback = curlCallback;
                    cancelSource = ct;
                    CurlCode cc;
                    cc = CurlForDll.curl_easy_setopt(curl, CurlOption.Url, Encoding.UTF8.GetBytes(url + "\0"));
                    // libcurl passes WriteData to CurlWriteDataCallback as userdata, which is how
                    // the received chunks land in pFile.
                    cc = CurlForDll.curl_easy_setopt(curl, CurlOption.WriteData, pFile);

                    cc = CurlForDll.curl_easy_setopt(curl, CurlOption.WriteFunction, _CurlWriteDataCallback);

                    cc = CurlForDll.curl_easy_setopt(curl, CurlOption.CURLOPT_XFERINFOFUNCTION, _CurlProgressCallback);
                    cc = CurlForDll.curl_easy_perform(curl);
                    // Closed before the callback, so the file holds all its bytes when the caller reads it.
                    FileUtil.fclose(pFile);
                    // Zeroed so the finally block does not close the file a second time.
                    pFile = IntPtr.Zero;

                    if (curlCallback != null)
                    {
                        curlCallback((int)cc, cc.ToString());
                    }
                    if (cc != CurlCode.Ok)
                    {
                        FileManager.WriteToFileAppend(curlHelperLogPath, "DownloadFileForCurl error " + url + " " + cc.ToString());
                    }
                }
                catch (Exception ex)
                {
                    FileManager.WriteToFileAppend(curlHelperLogPath, "DownloadFileForCurl Exception " + url + " " + ex.Message + "\n" + ex.StackTrace);
                    if (curlCallback != null)
                    {
                        curlCallback(1, "Download fail");
                    }
                }
                finally
                {
                    // Closes the file if the transfer threw before it was closed.
                    if (pFile != IntPtr.Zero)
                    {
                        FileUtil.fclose(pFile);
                    }
                }
            });
        }

        /// <summary>
        /// Uses the same threading and reporting as the download, reading localPath and sending it
        /// to romatePath; because of FtpCreateMissingDirs from ConnectCurl, the remote path may
        /// name new directories.
        /// </summary>
        public void UploadFileForCurl(string localPath, string romatePath, Action<Int64, Int64> progressCallback, Action<int, object> curlCallback, CancellationTokenSource ct = null)
        {
            Task.Run(() =>
            {
                IntPtr pFile = FileUtil.fopen(localPath, "rb");
                if (pFile == IntPtr.Zero)
                {
                    FileManager.WriteToFileAppend(curlHelperLogPath, "UploadFileForCurl open fail " + localPath);
                    if (curlCallback != null)
                    {
                        curlCallback(1, "File open fail");
                    }
                    return;
                }
                try
                {
                    sentProgressCallback = progressCallback;
                    this.curlCallback = curlCallback;
                    cancelSource = ct;
                    string url = string.Format("ftp://{0}:{1}/{2}", ip, port, romatePath).Replace("\\", "/");
                    CurlCode cc;
                    cc = CurlForDll.curl_easy_setopt(curl, CurlOption.Url, Encoding.UTF8.GetBytes(url + "\0"));
                    // Upload 1 switches perform from fetching to sending, so data is pulled
                    // through ReadFunction from ReadData.
                    cc = CurlForDll.curl_easy_setopt(curl, CurlOption.Upload, 1L);
                    cc = CurlForDll.curl_easy_setopt(curl, CurlOption.ReadFunction, _CurlReadDataCallback);
                    cc = CurlForDll.curl_easy_setopt(curl, CurlOption.ReadData, pFile);
                    cc = CurlForDll.curl_easy_setopt(curl, CurlOption.CURLOPT_XFERINFOFUNCTION, _CurlProgressCallback);
                    cc = CurlForDll.curl_easy_perform(curl);
                    // Cleared again, or the next download on this handle would upload instead.
                    CurlForDll.curl_easy_setopt(curl, CurlOption.Upload, 0L);

                    if (curlCallback != null)
                    {
                        curlCallback((int)cc, cc.ToString());
                    }
                    if (cc != CurlCode.Ok)
                    {
                        FileManager.WriteToFileAppend(curlHelperLogPath, "UploadFileForCurl error " + url + " " + cc.ToString());
                    }
                }
                catch (Exception ex)
                {
                    FileManager.WriteToFileAppend(curlHelperLogPath, "UploadFileForCurl Exception " + ex.Message + "\n" + ex.StackTrace);
                    if (curlCallback != null)
                    {
                        curlCallback(1, "Upload fail");
                    }
                }
                finally
                {
                    // Once the open has succeeded, the file is closed on every path, including
                    // exceptions.
                    FileUtil.fclose(pFile);
                }
            });
        }

        public bool IsFileExsistForCurl(string romatePath, long romateSize = 0)
        {
            string url = string.Format("ftp://{0}:{1}{2}", ip, port, romatePath);
            try
            {
                CurlCode cc;
                cc = CurlForDll.curl_easy_setopt(curl, CurlOption.Url, Encoding.UTF8.GetBytes(url + "\0"));
                // NoBody asks for the file's details without fetching its content, so a missing
                // remote file makes perform return an error code.
                cc = CurlForDll.curl_easy_setopt(curl, CurlOption.NoBody, 1L);

                cc = CurlForDll.curl_easy_perform(curl);
                // Cleared again, or the next download on this handle would fetch no content.
                CurlForDll.curl_easy_setopt(curl, CurlOption.NoBody, 0L);
                if (cc == CurlCode.Ok)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                FileManager.WriteToFileAppend(curlHelperLogPath, "IsFileExsistForCurl Exception " + ex.Message + "\n" + ex.StackTrace);
                return false;
            }
        }
        #endregion
    }
}
