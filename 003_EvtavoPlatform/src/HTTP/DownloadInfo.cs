namespace Evtavo.Platform.HTTP
{
    /// <summary>
    /// Progress of a download, the UserState of DownloadManager's ProgressChanged: Message is
    /// "Cancel", "Failed" or empty while running; Persent is 0-100.
    /// </summary>
    public class DownloadInfo
    {
        public string Url { get; set; }
        public string Message { get; set; }
        public int Persent { get; set; }
    }
}
