/*
 * Wraps an FtpWebRequest so a transfer can be cancelled. Abort sets the flag exposed by
 * IsRequestAbort before aborting the request, so the flag reads true even when that abort throws.
 * Abort returns false when no request was given or the abort failed.
 */
namespace Evtavo.Public.Net.Ftp
{
    using System.Net;

    public class FileRequest : IFileRequest
    {
        private readonly FtpWebRequest ftpRequest;

        public FileRequest(FtpWebRequest ftpRequest)
        {
            this.ftpRequest = ftpRequest;
        }

        private bool bAbort = false;
        public bool IsRequestAbort
        {
            get { return bAbort; }
        }

        public bool Abort()
        {
            if (ftpRequest != null)
            {
                try
                {
                    
                    bAbort = true;
                    ftpRequest.Abort();
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            return false;
        }
    }

}
