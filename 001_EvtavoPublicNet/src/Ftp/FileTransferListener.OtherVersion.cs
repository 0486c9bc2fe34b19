/*
 * Bundles the callbacks for one file transfer (start, bytes transferred, abort, completion, and
 * failure with a string and an int) plus a free Tag object. Pass all five callbacks to the
 * constructor or set the properties later; nothing checks them for null.
 */
using System;

namespace Evtavo.Public.Net.Ftp
{
    public class FileTransferListener
    {
        public object Tag { get; set; }

        public Action Completed { get; set; }

        public Action Started { get; set; }

        public Action Aborted { get; set; }

        public Action<string, int> Failed { get; set; }

        public Action<long> Transferred { get; set; }

        public FileTransferListener(Action didStarted, Action<long> transferred, Action aborted, Action completed,Action<string, int> didFailed)
        {
            this.Started = didStarted;
            this.Transferred = transferred;
            this.Aborted = aborted;
            this.Completed = completed;
            this.Failed = didFailed;
        }

        public FileTransferListener()
        {
        }
    }
}
