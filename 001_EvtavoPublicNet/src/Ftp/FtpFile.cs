namespace Evtavo.Public.Net.Ftp
{
    /// <summary>
    /// One entry of an FTP directory listing.
    /// </summary>
    public class FtpFile
    {
        public string Name { get; set; }

        public long Size { get; set; }

        public bool IsDirectory { get; set; }
    }
}
