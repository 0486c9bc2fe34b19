namespace Evtavo.Public.Net.Ftp
{
    public interface IFileRequest
    {
        /// <summary>
        /// Returns whether the transfer was stopped.
        /// </summary>
        bool Abort();
    }

    interface IFtpClientHelper
    {
        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="srcAbsPath">本地文件完整路径</param>
        /// <returns>上传文件的大小(超时返回0)</returns>
        long UploadFile(string srcAbsPath);

        /// <summary>
        /// Overload that also names the remote destination path; the single-argument form lets the
        /// implementation choose it.
        /// </summary>
        long UploadFile(string srcAbsPath, string desAbsPath);

        /// <summary>
        /// Returns at once; progress and completion go through the listener, and the returned
        /// handle can abort.
        /// </summary>
        IFileRequest UploadFileAsync(string srcAbsPath, FileTransferListener tranfserListener);

        IFileRequest UploadFileAsync(string srcAbsPath, string desAbsPath, FileTransferListener tranfserListener);
        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="srcAbsPath">远程服务器上的完整路径</param>
        /// <param name="desAbsPath">本地目录路径(服务器上的当前目录下的文件),不包含文件名</param>
        /// <returns>文件大小(超时返回0)</returns>
        long DownloadFile(string srcAbsPath, string desAbsPath);

        /// <summary>
        /// 异步下载
        /// </summary>
        /// <param name="srcAbsPath">远程服务器上的完整路径</param>
        /// <param name="desAbsPath">本地目录路径(服务器上的当前目录下的文件),不包含文件名 </param>
        /// <param name="transferListener"></param>
        /// <returns></returns>
        IFileRequest DownloadFileAsync(string srcAbsPath, string desAbsPath, FileTransferListener transferListener);
        #region Derectory operate

        /// <summary>
        /// 改变路径(转到目标路径)
        /// </summary>
        /// <param name="newDir"></param>
        void ChangeDirectory(string newDir);

        /// <summary>
        /// 改变路径(转到上一级目录下)
        /// </summary>
        void ChangeDirectoryUp();

        /// <summary>
        /// 获取当前目录
        /// </summary>
        /// <returns></returns>
        string CurrentDirectory();

        /// <summary>
        /// Relative names resolve against the current directory set by ChangeDirectory.
        /// </summary>
        bool MakeDirectory(string dirName);

        bool DelDirectory(string dirName);

        string[] ListDirNames();

        bool RenameFile(string oldFilename, string newFilename);

        bool DeleteFile(string filename);

        /// <summary>
        /// 获取当前目录的文件详细信息
        /// </summary>
        /// <returns></returns>
        FtpFile[] ListDetailInfos();

        /// <summary>
        /// Same source as ListDetailInfos, filtered to directory entries only.
        /// </summary>
        FtpFile[] ListDirInfos();

        /// <summary>
        /// Same as ListDirInfos but keeps only file entries.
        /// </summary>
        FtpFile[] ListFileInfos();

        /// <summary>
        /// 获取当前目录所有的文件，把filename当成目录类型和文件类型再分离
        /// </summary>
        /// <returns></returns>
        string[] ListDetailNames();

        /// <summary>
        /// 获取当前目录的文件类型的文件
        /// </summary>
        /// <returns></returns>
        string[] ListFileNames();

        /// <summary>
        /// 获取文件大小(失败：返回0)
        /// </summary>
        /// <param name="filename"></param>
        long GetFileSize(string filename);

        /// <summary>
        /// Takes its own directory, so it does not depend on the current directory.
        /// </summary>
        bool IsFileExsist(string ftpFileDirPath,string fileName);

        #endregion
    }
}
