/*
 * Wraps an FtpWebRequest so a caller can cancel the transfer and later ask whether cancellation
 * was attempted; Abort records the attempt before forwarding it to FtpWebRequest.Abort.
 */
using System.Net;

namespace Evtavo.Public.Net.Ftp
{
    /// <summary>
    /// 文件请求对象
    /// </summary>
    public class FileRequest : IFileRequest
    {
        /// <summary>
        /// 文件请求对象
        /// </summary>
        private readonly FtpWebRequest ftpRequest;

        /// <summary>
        /// 请求是否走失败的Abort分支
        /// </summary>
        private bool bAbort = false;

        /// <summary>
        /// 文件请求对象
        /// </summary>
        /// <param name="ftpRequest">FTP请求对象</param>
        public FileRequest(FtpWebRequest ftpRequest)
        {
            this.ftpRequest = ftpRequest;
        }

        /// <summary>
        /// Becomes true on the first Abort call with a non-null request and stays true even when
        /// that abort throws.
        /// </summary>
        public bool IsRequestAbort
        {
            get { return this.bAbort; }
        }

        /// <summary>
        /// 终止请求
        /// </summary>
        /// <returns>true - 成功；false - 失败</returns>
        public bool Abort()
        {
            if (ftpRequest != null)
            {
                try
                {
                    this.bAbort = true;

                    ftpRequest.Abort();

                    return true;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }

            // Reached only when no request was wrapped; the flag stays false.
            return false;
        }
    }
}
