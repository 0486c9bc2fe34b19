/*
 * Wraps a single url string, which FtpUpdateHelper sends as the payload for its file checks.
 */
namespace Evtavo.Platform.DAL.Player.Access.Common
{
    public class UrlPath
    {
        /// <summary>
        /// 升级包名称或者MD5XML文件
        /// </summary>
        public string url { get; set; }
    }
}
