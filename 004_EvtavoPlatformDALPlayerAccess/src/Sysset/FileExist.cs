namespace Evtavo.Platform.DAL.Player.Access.Sysset
{
    /// <summary>
    /// 文件是否存在
    /// </summary>
    public class FileExist
    {
        /// <summary>
        /// 文件存在
        /// </summary>
        public bool result;

        /// <summary>
        /// The result is set only here; the field stays public, so callers can still overwrite it.
        /// </summary>
        public FileExist(bool result)
        {
            this.result = result;
        }
    }
}
