/*
 * Packs files or folders into zip archives and unpacks archives from disk or from memory, using
 * SharpZipLib streams. Each public method checks its paths first. In Direct mode it then does the
 * work at once and returns the result. In BackGround mode it queues a job into one of three lists,
 * starts the single worker thread if needed, signals the ManualResetEvent and returns true. The
 * worker drains the compress queue, then the file-unzip queue, then the byte-unzip queue, and
 * raises OneEntryEndZipEvent with each result. It resets the event once all three are empty. The
 * queues are shared between callers and the worker.
 */
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using Nova.LCT.GigabitSystem.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Evtavo.Public.Zip
{
    /// <summary>
    /// Packs and unpacks zip archives either at once (Direct) or by queuing the job for one
    /// background worker thread (BackGround). The 4096-byte buffer and the _bResult field are kept
    /// per thread, so a synchronous call made while the worker is running does not share them with
    /// it.
    /// </summary>
    public class ZipFile
    {
        /// 压缩、解压线程
        private Thread _zipEntryThread; 

        /// <summary>
        /// Guards the three job lists. Callers add jobs under this lock, and the worker reads index
        /// 0 and removes jobs under it.
        /// </summary>
        private object LockZipFileObj = new object();
        public delegate void OneEntryEndZipHandle(List<string> filePathList, string dirFilePath, bool bResult);
        /// <summary>
        /// Raised on the worker thread after each queued job, with the job's path list (null for
        /// byte jobs), its target path and its result.
        /// </summary>
        public event OneEntryEndZipHandle OneEntryEndZipEvent;

        /// 待压缩的线性列表
        private List<ZipInfo> _zipfile = new List<ZipInfo>();

        /// 需解压文件路径
        private List<ZipInfo> _unZipFile = new List<ZipInfo>();

        /// 需解压文件数据
        private List<UnZipByteList> _unZipByteList = new List<UnZipByteList>();

        /// <summary>
        /// One queued job. For compression it holds the source paths and the archive path. For file
        /// unzipping the archive path is the only list item and DirFilePath is the target folder.
        /// IsConvert tells unzipping to overwrite existing files.
        /// </summary>
        public class ZipInfo
        {
            public ZipInfo(List<string> filePathList, string DirFilePath, bool isconvert)
            {
                _filePathList = filePathList;
                _dirFilePath = DirFilePath;
                _isConvert = isconvert;
            }
            /// 源文件路径
            private List<string> _filePathList;
            public List<string> FilePathList
            {
                get { return _filePathList; }
            }
            /// 文件夹路径
            private String _dirFilePath;
            public String DirFilePath
            {
                get { return _dirFilePath; }
            }
            private bool _isConvert;
            public bool IsConvert 
            {
                get { return _isConvert; }
                set { _isConvert = value; }
            }
        }

        /// <summary>
        /// A queued in-memory unzip job holding the archive bytes, the target folder and the
        /// overwrite flag. The array reference is stored as given, so changes made to it before the
        /// worker runs change what is unzipped.
        /// </summary>
        public class UnZipByteList
        {
            /// 源数据
            private Byte[] _byteArr;
            public Byte[] ByteArr
            {
                get { return _byteArr; }
            }
            /// 文件夹路径
            private String _dirFilePath;
            public String DirfilePath
            {
                get { return _dirFilePath; }
            }
            private bool _isconVert;
            public bool IsconVert
            {
                get { return _isconVert; }
            }

            public UnZipByteList(Byte[] byteArr, String dirFilePath, bool isconVert)
            {
                _byteArr = byteArr;
                _dirFilePath = dirFilePath;
                _isconVert = isconVert;
            }
        }

        /// 线程启动时候，触发的事件
        public delegate void ZipThreadStartHandle();
        /// <summary>
        /// Raised on the worker each time it wakes, before the queues are drained.
        /// </summary>
        public event ZipThreadStartHandle CallBackZipThreadStart;
       
        /// 停止时，触发的事件
        public delegate void ZipThreadStopHandle();
        /// <summary>
        /// Raised after one pass has drained all three queues, just before the event may be reset.
        /// </summary>
        public event ZipThreadStopHandle CallBackZipThreadStop;

        /// 手动重置对象
        private ManualResetEvent _zipFileEvent = new ManualResetEvent(true);

        /// 缓存空间大小
        private const int BUFSIZE = 4096;
        /// <summary>
        /// Storage behind _buffer. Each thread gets its own 4096-byte array, created on first use
        /// and shared by every ZipFile instance on that thread.
        /// </summary>
        [ThreadStatic]
        private static byte[] _threadBuffer;
        private byte[] _buffer { get { return _threadBuffer ?? (_threadBuffer = new byte[BUFSIZE]); } }

        /// 同步操作方法函数返回值
        [ThreadStatic]
        static bool _bResult;

        #region 压缩功能
        /// <summary>
        /// 压缩单层单个文件
        /// </summary>
        /// <param name="srcFilePath">原文件路径</param>
        /// <param name="zipFilePath">压缩文件路径</param>
        private bool Zipfile(string srcFilePath, string zipFilePath)
        {
            #region 压缩文件
            try
            {
                // Writes one entry named by the source file's name alone, so folder parts of
                // srcFilePath are dropped. File.Create replaces any file already at zipFilePath.
                using (ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(zipFilePath)))
                {
                    ZipEntry entry = new ZipEntry(Path.GetFileName(srcFilePath));
                    entry.DateTime = DateTime.Now;
                    zipOutputStream.PutNextEntry(entry);
                    FileStream fs = File.OpenRead(srcFilePath);
                    int readCount;
                    // Copies in 4096-byte chunks. The final Read returns 0, and the zero-length
                    // Write that follows ends the loop.
                    do
                    {
                        readCount = fs.Read(_buffer, 0, BUFSIZE);
                        zipOutputStream.Write(_buffer, 0, readCount);
                    } while (readCount > 0);

                    zipOutputStream.Finish();
                    zipOutputStream.Close();
                    fs.Close();
                }
                SystemLogCtrl.Debug("压缩文件完成！");
                return true;
            }
            catch (Exception ex)
            {
                // Any I/O or zip error is logged and reported as false; the archive file created
                // above may remain partly written.
                SystemLogCtrl.Debug("压缩文件出错！" + ex.Message);
                return false;
            }
            #endregion
        }
        /// <summary>
        /// 压缩多层文件
        /// </summary>
        /// <param name="strFile">原文件路径</param>
        /// <param name="zipFilePath">压缩文件路径</param>
        private bool ZipFolder(string strFile, String zipFilePath)
        {
            #region 压缩文件
            // A trailing separator is added so the entry-name substring below starts just after
            // the folder name.
            if (strFile[strFile.Length - 1] != Path.DirectorySeparatorChar)
                strFile += Path.DirectorySeparatorChar;
            try
            {
                Crc32 crc32 = new Crc32();
                // All files in every subfolder are listed, so the loop below only copies files.
                string[] filenames = Directory.GetFiles(strFile, "*", SearchOption.AllDirectories);
                using (ZipOutputStream s = new ZipOutputStream(File.Create(zipFilePath)))
                {
                    s.SetLevel(6); // 压缩质量和压缩速度的平衡点
                    foreach (string file in filenames)
                    {
                        // The list holds the files of every subfolder too, so no entry here is a
                        // folder: a subfolder's files go into this stream under their relative
                        // path, and an empty subfolder gets no entry.
                        if (Directory.Exists(file))
                        {
                            ZipFolder(file, zipFilePath);
                        }
                        else
                        {
                            using (FileStream fs = File.OpenRead(file))
                            {
                                // The checksum is reset for each file and fed every chunk, then
                                // stored on the entry after that file has been copied.
                                crc32.Reset();
                                // Entry names are relative to the folder: with strFile "C:\data\"
                                // and file "C:\data\sub\a.txt" the last backslash is the trailing
                                // one, giving "sub\a.txt".
                                ZipEntry entry = new ZipEntry(file.Substring(strFile.LastIndexOf("\\") + 1));
                                entry.DateTime = DateTime.Now;
                                s.PutNextEntry(entry);

                                int sourceBytes;
                                do
                                {
                                    sourceBytes = fs.Read(_buffer, 0, BUFSIZE);
                                    crc32.Update(new ArraySegment<byte>(_buffer, 0, sourceBytes));
                                    s.Write(_buffer, 0, sourceBytes);

                                }
                                while (sourceBytes > 0);
                                entry.Crc = crc32.Value;
                            }
                        }
                    }
                    s.Finish();
                    s.Close();
                }
                SystemLogCtrl.Debug("压缩文件完成！");
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Debug("压缩文件出错！" + ex.Message);
                return false;
            }
            #endregion
        }

        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="filePathList">原文件路径链表</param>
        /// <param name="zipFilePath">压缩文件路径</param>
        private bool ZipMoreFiles(List<string> filePathList, string zipFilePath)
        {
            #region 压缩多层文件
            //检查原文件是否存在
            foreach (var item in filePathList)
            {
                // Empty strings pass and are skipped later. Any other path that is not an existing
                // file, a folder included, fails the whole job.
                if ((item != "") && !File.Exists(item))
                {
                    SystemLogCtrl.Debug("源文件不存在！");
                    return false;
                }
            }
            //检查压缩文件路径是否存在,不存在就创建文件夹,如果压缩文件已经存在直接返回
            string sDB = Directory.GetParent(zipFilePath).FullName;
            // sDB is the archive's parent folder. Create is called whenever no file has that path,
            // and it leaves an existing folder as it is.
            if (!File.Exists(sDB))
            {
                DirectoryInfo dDB = new DirectoryInfo(sDB);
                dDB.Create();
            }
            FileInfo dfile = new FileInfo(zipFilePath);
            // This method never overwrites: an existing archive fails the job. The public
            // overloads therefore delete the archive first when isCover is set.
            if (dfile.Exists)
            {
                SystemLogCtrl.Debug("该文件已存在！需要重新选择路径");
                return false;
            }
            //重新删选文件路径,略掉空字符的路径
            int num = 0;
            List<string> lt = new List<string>();
            // Keeps only the non-empty paths, in their original order.
            for (int i = 0; i < filePathList.Count; i++)
            {
                if (filePathList[i] != "")
                {
                    lt.Add(filePathList[i]);
                    num++;
                }
            }
            try
            {
                using (ZipOutputStream s = new ZipOutputStream(File.Create(zipFilePath)))
                {
                    // Level 9 favours size over speed, unlike ZipFolder's level 6.
                    s.SetLevel(9);
                    foreach (string file in lt)
                    {
                        // Entries are named by file name only, so two sources with the same name
                        // in different folders give two entries with the same name.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                        entry.DateTime = DateTime.Now;
                        s.PutNextEntry(entry);
                        using (FileStream fs = File.OpenRead(file))
                        {
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fs.Read(_buffer, 0, BUFSIZE);
                                s.Write(_buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }
                    s.Finish();
                    s.Close(); 
                }
                SystemLogCtrl.Debug("压缩文件完成！");
                // On success the caller's list is emptied. For a queued job this is the same list
                // later passed to OneEntryEndZipEvent, which then sees it empty.
                filePathList.Clear();
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Debug("压缩文件出错！" + ex.Message);
                return false;
            }
            #endregion
        }
        #endregion

        #region 解压功能
        /// <summary>
        /// 解压功能
        /// </summary>
        /// <param name="zipFilePath">需解压Zip源文件路径</param>
        /// <param name="entryPath">解压后文件目标路径</param>
        private bool UnZipFiles(string zipFilePath, string entryPath, bool isconvert)
        {
            #region 解压文件
            try
            {
                // Reads entries one by one from the archive file; the path is trimmed of
                // surrounding whitespace first.
                ZipInputStream s = new ZipInputStream(File.OpenRead(zipFilePath.Trim()));
                ZipEntry theEntry;
                string dirPath = entryPath; //解压文件的目标路径
                string writeDirName = " ";
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    //条目路径不在目标文件夹内则跳过
                    if (!IsInsideFolder(entryPath, theEntry.Name))
                    {
                        // Entries whose resolved path would leave entryPath, such as "..\x.txt",
                        // are skipped without error.
                        continue;
                    }
                    //获取当前文件的文件夹
                    writeDirName = Path.GetDirectoryName(theEntry.Name);
                    // writeDirName keeps the top-level folder with a trailing backslash when the
                    // entry sits deeper. "a\b\c.txt" gives "a\", while "sub\x.txt" gives "sub".
                    if (writeDirName.IndexOf("\\") >= 0)
                        writeDirName = writeDirName.Substring(0, writeDirName.IndexOf("\\") + 1);
                    //文件夹名
                    string dirName = Path.GetDirectoryName(theEntry.Name); 
                    string fileName = Path.GetFileName(theEntry.Name);//文件名
                    //文件夹不存在则创建文件夹
                    if (dirName != " ")
                    {
                        // For "a\b\c.txt" this builds and creates entryPath\a\b. For a top-level
                        // "x.txt", dirName is empty and dirPath becomes entryPath followed by a
                        // backslash.
                        dirPath = entryPath + "\\" + dirName;
                        if (!Directory.Exists(dirPath))
                        {
                            Directory.CreateDirectory(dirPath);
                        }
                    }
                    else //除去zip压缩包里第一层的文件夹
                    {
                        if (dirName == " " && fileName != "")
                        {
                            dirPath = entryPath;
                        }
                        else if (dirName != " " && fileName != "" && dirName.IndexOf("\\") > 0)
                        {
                            dirPath = entryPath + "\\" + dirName;
                        }
                    }
                    //第二种方式
                    if (dirName == writeDirName)
                    {
                        // When the entry is one level deep or at the top, dirName equals
                        // writeDirName and dirPath is rebuilt from it. "sub\x.txt" gives
                        // entryPath\sub, and "x.txt" gives entryPath\.
                        dirPath = entryPath + "\\" + writeDirName;
                    }
                    //解压文件
                    if (fileName != String.Empty)
                    {
                        //判断当前文件是否存在
                        if (File.Exists(dirPath + "\\" + fileName))
                        {
                            // Folder entries such as "sub\" have no file name and only create the
                            // folder. If a target file exists and overwriting is off, the whole
                            // extraction ends with false, and entries already written stay on
                            // disk.
                            if (!isconvert)
                            {
                                return false;
                            }
                            else
                            {
                                File.Delete(dirPath + "\\" + fileName);
                            }
                        }
                        // Copies the current entry's decompressed bytes until Read returns 0 at
                        // the entry's end.
                        FileStream streamWriter = File.Create(dirPath + "\\" + fileName);
                        int size;
                        while (true)
                        {
                            size = s.Read(_buffer, 0, BUFSIZE);
                            if (size > 0)
                                streamWriter.Write(_buffer, 0, size);
                            else
                                break;
                        }
                        streamWriter.Close();
                    }
                }
                s.Close();
                SystemLogCtrl.Debug("解压文件完成！"); 
                return true;
            }
            catch (Exception ex)
            {
                // Any error, such as a corrupt archive or a locked target file, is logged and
                // reported as false.
                SystemLogCtrl.Debug("解压文件出错！" + ex.Message);
                return false;
            }
            #endregion
        }
        /// <summary>
        /// 解压功能
        /// </summary>
        /// <param name="buffer">需解压Zip源数据</param>
        /// <param name="entryPath">解压后文件目标路径</param>
        private bool UnZipBytes(Byte[] buffer, string entryPath, bool isconvert)
        {
            #region 解压文件
            // This has the same path logic as UnZipFiles, but a failure while writing one entry is
            // logged and the loop moves on to the next entry; the method then returns false.
            bool bAllWritten = true;
            try
            {
                // The archive is read from the given bytes through a MemoryStream, so no source
                // file is opened.
                ZipInputStream s = new ZipInputStream(new MemoryStream(buffer));
                ZipEntry theEntry;
                string dirPath = entryPath; //解压文件的目标路径
                string writeDirName = " ";
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    //条目路径不在目标文件夹内则跳过
                    if (!IsInsideFolder(entryPath, theEntry.Name))
                    {
                        continue;
                    }
                    //获取当前文件的文件夹
                    writeDirName = Path.GetDirectoryName(theEntry.Name);
                    if (writeDirName.IndexOf("\\") >= 0)
                        writeDirName = writeDirName.Substring(0, writeDirName.IndexOf("\\") + 1);
                    //文件夹名
                    string dirName = Path.GetDirectoryName(theEntry.Name); 
                    string fileName = Path.GetFileName(theEntry.Name);//文件名
                    //文件夹不存在则创建文件夹
                    if (dirName != " ")
                    {
                        dirPath = entryPath + "\\" + dirName;
                        if (!Directory.Exists(dirPath))
                        {
                            Directory.CreateDirectory(dirPath);
                        }
                    }
                    else //除去zip压缩包里第一层的文件夹
                    {
                        if (dirName == " " && fileName != "")
                        {
                            dirPath = entryPath;
                        }
                        else if (dirName != " " && fileName != "" && dirName.IndexOf("\\") > 0)
                        {
                            dirPath = entryPath + "\\" + dirName;
                        }
                    }
                    //第二种方式
                    if (dirName == writeDirName)
                    {
                        dirPath = entryPath + "\\" + writeDirName;
                    }
                    //解压文件
                    try
                    {
                        if (fileName != String.Empty)
                        {
                            //判断当前文件是否存在
                            if (File.Exists(dirPath + "\\" + fileName))
                            {
                                if (!isconvert)
                                {
                                    // An existing file with overwriting off still ends the whole
                                    // call with false. This return is not a write failure, so the
                                    // catch below does not handle it.
                                    return false;
                                }
                                else
                                {
                                    File.Delete(dirPath + "\\" + fileName);
                                }
                            }
                            using (FileStream streamWriter = File.Create(dirPath + "\\" + fileName))
                            {
                                while (true)
                                {
                                    int size = s.Read(_buffer, 0, BUFSIZE);
                                    if (size > 0)
                                        streamWriter.Write(_buffer, 0, size);
                                    else
                                        break;
                                } 
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        SystemLogCtrl.Error("ZipFile>>>>UnZipBytes:" + ex.Message);
                        // Marks the call as failed, and extraction continues with the next entry.
                        bAllWritten = false;
                    }

                }
                s.Close();
                SystemLogCtrl.Debug("解压文件完成！");
                return bAllWritten;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Debug("解压文件出错！" + ex.Message);
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Extracts only the archive's first entry into entryFilePath under the entry's own name,
        /// or does nothing if that path would leave the folder. An empty archive leaves ze null, so
        /// reading ze.Name throws. No exception is caught here.
        /// </summary>
        private void UnZipfile(string zipFilePath, string entryFilePath)
        {
            FileStream file = new FileStream(zipFilePath, FileMode.Open, FileAccess.Read);
            ZipInputStream zipFile = new ZipInputStream(file);
            ZipEntry ze = zipFile.GetNextEntry();
            if (!IsInsideFolder(entryFilePath, ze.Name))
            {
                zipFile.Close();
                file.Close();
                return;
            }
            FileStream stream = new FileStream(entryFilePath + "\\" + ze.Name, FileMode.Create, FileAccess.Write);
            int count;
            do
            {
                count = zipFile.Read(_buffer, 0, BUFSIZE);
                stream.Write(_buffer, 0, count);
            }while (count > 0);
            zipFile.Close();
            stream.Close();
            file.Close();
        }

        /// 判断条目解压后的路径是否位于目标文件夹内
        private static bool IsInsideFolder(string baseDir, string entryName)
        {
            try
            {
                // An empty base means the current directory. The trailing separator stops a
                // sibling folder such as C:\out2 passing as inside C:\out.
                string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    basePath += Path.DirectorySeparatorChar;
                // Leading slashes are trimmed so a rooted entry name resolves under basePath.
                // Example: base C:\out\ and entry ..\x.txt resolve to C:\x.txt, which fails the
                // prefix check.
                string fullPath = Path.GetFullPath(basePath + entryName.TrimStart('\\', '/'));
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Names that GetFullPath rejects count as outside, so the entry is skipped.
                return false;
            }
        }

        #endregion

        /// 线程需要的方法
        //线程函数
        private void zipFileThread()
        {   
            // WaitOne without a timeout blocks until a job is queued or Dispose sets the event,
            // then returns true, so the loop repeats for the life of the thread.
            while (_zipFileEvent.WaitOne())
            {
                //正式线程执行体！
                if (CallBackZipThreadStart != null)
                    CallBackZipThreadStart();

                // Each job is read at index 0 under the lock and processed outside it, so callers
                // can keep queueing. It is removed only after the event has been raised.
                while (_zipfile.Count >= 1)  //压缩文件
                {
                    ZipInfo zip;
                    lock (LockZipFileObj) { zip = _zipfile[0]; }
      
                    //判断写入的文件是否是夹子还是文件!
                    if (zip.FilePathList.Count == 1)
                    {
                        // A one-path job goes to ZipFolder or Zipfile depending on whether the
                        // path is a folder, even if it came from the list overload. Longer lists
                        // go to ZipMoreFiles.
                        FileInfo fileinfo = new FileInfo(zip.FilePathList[0]);
                        if ((fileinfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            // Because the field is [ThreadStatic], this sets the worker thread's
                            // own copy of _bResult.
                            _bResult = false;
                            _bResult = ZipFolder(zip.FilePathList[0], zip.DirFilePath);
                        }
                        else
                        {
                            _bResult = false;
                            _bResult = Zipfile(zip.FilePathList[0], zip.DirFilePath);
                        }
                    }
                    else
                    {
                        _bResult = false;
                        _bResult = ZipMoreFiles(zip.FilePathList, zip.DirFilePath);
                    }
                    if (OneEntryEndZipEvent != null)
                    {
                        OneEntryEndZipEvent(zip.FilePathList, zip.DirFilePath, _bResult);
                    }
                    lock (LockZipFileObj) { _zipfile.Remove(zip); }
                }
                while (_unZipFile.Count >= 1)    //解压文件
                {
                    ZipInfo unzip;
                    lock (LockZipFileObj)  {unzip = _unZipFile[0];}
                    _bResult = false;
                    // The archive path is the list's only item, and IsConvert carries the caller's
                    // isCover.
                    _bResult = UnZipFiles(unzip.FilePathList[0], unzip.DirFilePath, unzip.IsConvert );
                    if (OneEntryEndZipEvent != null) { OneEntryEndZipEvent(unzip.FilePathList, unzip.DirFilePath, _bResult); }
                    lock (LockZipFileObj) { _unZipFile.Remove(unzip); }
                }
                while (_unZipByteList.Count >= 1)    //解压数据
                {
                    UnZipByteList unZipByte;
                    lock (LockZipFileObj) { unZipByte = _unZipByteList[0]; }
                    _bResult = false;
                    _bResult = UnZipBytes(unZipByte.ByteArr, unZipByte.DirfilePath,unZipByte.IsconVert);
                    // Byte jobs have no path list, so the event gets null as its first argument.
                    if (OneEntryEndZipEvent != null) { OneEntryEndZipEvent(null, unZipByte.DirfilePath, _bResult); }
                    lock (LockZipFileObj) { _unZipByteList.Remove(unZipByte); }
                }
                //线程停止时，调用的事件
                if (CallBackZipThreadStop != null)
                    CallBackZipThreadStop();
                //重置，线程停止直到有消息激活！
                // Reset only with every queue empty, under the lock that adding takes, so a job
                // queued after the checks above keeps its Set.
                lock (LockZipFileObj) { if (_zipfile.Count == 0 && _unZipFile.Count == 0 && _unZipByteList.Count == 0) _zipFileEvent.Reset(); }
                SystemLogCtrl.Debug("线程挂起！");
            }
        }
        #region  声明周期管理
        private bool IsDisposed = false;
        // Public implementation of Dispose pattern callable by consumers.
        public void _isDisposedDispose()
        {
            // Stops the worker and suppresses finalization for this instance.
            _disposingDispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected void _disposingDispose(bool disposing)
        {
            // Only the first call does any work; the flag is set afterwards even when disposing is
            // false.
            if (!IsDisposed)
            {
                if (disposing)
                {
                    if (_zipEntryThread != null)
                    {
                        // Setting the event wakes a waiting worker. Join gives it three seconds
                        // before Abort, and the thread reference is cleared only in the abort
                        // case.
                        _zipFileEvent.Set();    //停止线程
                        if (!_zipEntryThread.Join(3000))
                        {
                            _zipEntryThread.Abort();
                            _zipEntryThread = null;
                        }
                    }
                }
            }
            IsDisposed = true;
        }
        #endregion

        /// 压缩单层单个文件
        public bool ZipFiles(string strFile, string strZip, OperateType operateType, bool isCover)
        {
            #region 文件路径定义
            //判断文件是否存在
            FileInfo fileinfo = new FileInfo(strFile);
            // FileInfo on a missing path reports the attribute value -1, which has the Directory
            // flag, so a missing path is then caught by Directory.Exists.
            if ((fileinfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
            {
                if (!Directory.Exists(strFile))
                {
                    SystemLogCtrl.Debug("源文件不存在！");
                    return false;
                }
            }
            else
            {
                if (!File.Exists(strFile))
                {
                    SystemLogCtrl.Debug("源文件不存在！");
                    return false;
                }
            }
            //压缩文件路径是否存在
            string _sDirectoryZip = Directory.GetParent(strZip).FullName;
            // A missing parent folder is created. If the parent exists, an existing archive is
            // refused unless isCover is set, in which case it is deleted first.
            if (!Directory.Exists(_sDirectoryZip))
                Directory.CreateDirectory(_sDirectoryZip);
            else
            {
                if (File.Exists(strZip))//如果压缩文件名存在，压缩文件覆盖，不存在创建文件））
                {
                    if (!isCover)
                    {
                        SystemLogCtrl.Debug("输入的压缩文件名已存在，且不可以将其覆盖，返回！");
                        return false;
                    }
                    else
                    {
                        File.Delete(strZip);
                        // The parent folder already exists here, so this call leaves it unchanged.
                        Directory.CreateDirectory(_sDirectoryZip);
                    }
                } 
            }
            #endregion

            #region 操作类型
            switch (operateType)
            {
                case OperateType.BackGround://后台执行压缩
                    // The worker is created once per instance. The event is reset before Start so
                    // the new thread blocks until the Set below, which comes after the job is
                    // queued.
                    if (_zipEntryThread == null)
                    {
                        _zipEntryThread = new System.Threading.Thread(new System.Threading.ThreadStart(zipFileThread));
                        _zipFileEvent.Reset();
                    }
                    // Only an Unstarted thread is started; a started thread is already waiting or
                    // running.
                    if (_zipEntryThread.ThreadState == System.Threading.ThreadState.Unstarted)
                    {
                        _zipEntryThread.Start();
                    }
                    lock (LockZipFileObj)
                    {
                        ZipInfo choseZipInfo = new ZipInfo(new List<string>() { strFile }, strZip, false);
                        _zipfile.Add(choseZipInfo);
                    }
                    _zipFileEvent.Set();
                    SystemLogCtrl.Debug("压缩文件线程启用！");
                    // True here only means the job was queued; the outcome arrives through
                    // OneEntryEndZipEvent.
                    return true;

                case OperateType.Direct:
                    // Direct mode uses the attributes read above to choose ZipFolder or Zipfile
                    // and returns its result.
                    if ((fileinfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        _bResult = false;
                        _bResult = ZipFolder(strFile, strZip);
                    }
                    else
                    {
                        _bResult = false;
                        _bResult = Zipfile(strFile, strZip);
                    }
                    return _bResult;
                // Any other OperateType value falls through to return false.
                default:
                    break;
            }
            #endregion
            return false;
        }

        /// 压缩单层多个文件
        public bool ZipFiles(List<string> filePathList, string strZip, OperateType operateType, bool isCover)
        {
            #region  定义
            //检查原文件是否存在
            foreach (var item in filePathList)
            {
                // Same check as ZipMoreFiles: empty strings pass, and folders fail.
                if ((item != "") && !File.Exists(item))
                {
                    SystemLogCtrl.Debug("源文件不存在！");
                    return false;
                }
            }
            //压缩文件路径是否存在
            string _sDirectoryZip = Directory.GetParent(strZip).FullName;
            if (!Directory.Exists(_sDirectoryZip))
                Directory.CreateDirectory(_sDirectoryZip);
            else
            {
                if (File.Exists(strZip))//如果压缩文件名存在，压缩文件覆盖，不存在创建文件））
                {
                    if (!isCover)
                    {
                        SystemLogCtrl.Debug("输入的压缩文件名已存在，且不可以将其覆盖，返回！");
                        return false;
                    }
                    else
                    {
                        File.Delete(strZip);
                        Directory.CreateDirectory(_sDirectoryZip);
                    }
                }
            }
            #endregion

            #region 操作类型
            switch (operateType)
            {
                case OperateType.BackGround:
                    if (_zipEntryThread == null)
                    {
                        _zipEntryThread = new System.Threading.Thread(new System.Threading.ThreadStart(zipFileThread));
                        _zipFileEvent.Reset();
                    }
                    if (_zipEntryThread.ThreadState == System.Threading.ThreadState.Unstarted)
                    {
                        _zipEntryThread.Start();
                    }
                    lock (LockZipFileObj)
                    {
                        // The caller's list object itself is queued, so changes made to it before
                        // the worker runs reach the job.
                        ZipInfo choseZipInfo = new ZipInfo(filePathList, strZip, false);
                        _zipfile.Add(choseZipInfo);
                    }
                    _zipFileEvent.Set();
                    SystemLogCtrl.Debug("压缩文件线程启用！");
                    return true;

                case OperateType.Direct:
                    _bResult = false;
                    // Direct mode always uses ZipMoreFiles, even for a single path, and on success
                    // empties the caller's list.
                    _bResult = ZipMoreFiles(filePathList, strZip);
                    return _bResult;
                default:
                    break;
            }
            #endregion
            return false;
        }

        /// 解压单层文件
        public bool UnZipFiles(string zipFile, string fileDir, OperateType operateType, bool isCover)
        {
            #region  定义
            //检查原文件是否存在
            if (!File.Exists(zipFile))
            {
                SystemLogCtrl.Debug("源文件不存在！");
                return false;
            }
            //解压文件路径是否存在
            FileInfo fileinfo = new FileInfo(fileDir);
            // A missing fileDir is created here. An existing file makes the method return false.
            if ((fileinfo.Attributes & FileAttributes.Directory) != FileAttributes.Directory || !Directory.Exists(fileDir))
            {
                if (!Directory.Exists(fileDir))
                {
                    if (!File.Exists(fileDir))
                    {
                        Directory.CreateDirectory(fileDir);
                    }
                    else
                    {
                        // fileDir names an existing file, so nothing is extracted.
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            #endregion

            #region 操作类型
            switch (operateType)
            {
                case OperateType.BackGround: 
                    if (_zipEntryThread == null)
                    {
                        _zipEntryThread = new System.Threading.Thread(new System.Threading.ThreadStart(zipFileThread));
                        _zipFileEvent.Reset();
                    }
                    if (_zipEntryThread.ThreadState == System.Threading.ThreadState.Unstarted)
                    {
                        _zipEntryThread.Start();
                    }
                    lock (LockZipFileObj)
                    {
                        // isCover is stored as the job's IsConvert, so the worker overwrites
                        // existing files when it is set.
                        ZipInfo choseZipInfo = new ZipInfo(new List<string>() { zipFile }, fileDir, isCover);
                        _unZipFile.Add(choseZipInfo);
                    }
                    _zipFileEvent.Set();
                    SystemLogCtrl.Debug("解压文件线程启用！");
                    return true;
                case OperateType.Direct: 
                    _bResult = false;
                    // Calls the private three-argument overload, which does the extraction and
                    // returns its result.
                    _bResult = UnZipFiles(zipFile, fileDir, isCover);
                    return _bResult;
                default:
                    break;
            }
            #endregion
            return false;
        }
        public bool UnZipBytes(Byte[] bytes, string fileDir, OperateType operateType, bool isCover)
        {
            #region  定义
            //检查原数据是否为空
            if (bytes == null || bytes.Length == 0)
            {
                // Null or empty input is refused before any folder is created.
                SystemLogCtrl.Debug("源数据为空！");
                return false;
            }
            //解压文件路径是否存在
            FileInfo fileinfo = new FileInfo(fileDir);
            // Same folder handling as UnZipFiles: a missing folder is created, and a path naming
            // an existing file returns false.
            if ((fileinfo.Attributes & FileAttributes.Directory) != FileAttributes.Directory || !Directory.Exists(fileDir))
            {
                if (!Directory.Exists(fileDir))
                {
                    if (!File.Exists(fileDir))
                    {
                        Directory.CreateDirectory(fileDir);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            #endregion

            #region 操作类型
            switch (operateType)
            {
                case OperateType.BackGround:
                    if (_zipEntryThread == null)
                    {
                        _zipEntryThread = new System.Threading.Thread(new System.Threading.ThreadStart(zipFileThread));
                        _zipFileEvent.Reset();
                    }
                    if (_zipEntryThread.ThreadState == System.Threading.ThreadState.Unstarted)
                    {
                        _zipEntryThread.Start();
                    }
                    lock (LockZipFileObj)
                    {
                        // The array is queued by reference, so changes made to it before the
                        // worker reaches the job are seen by the extraction.
                        UnZipByteList unZipByte = new UnZipByteList(bytes, fileDir, isCover);
                        _unZipByteList.Add(unZipByte);
                    }
                    _zipFileEvent.Set();
                    SystemLogCtrl.Debug("解压文件线程启用！");
                    return true;
                case OperateType.Direct: 
                    _bResult = false;
                    _bResult = UnZipBytes(bytes, fileDir, isCover);
                    return _bResult;
                default:
                    break;
            }
            #endregion
            return false;
        }

         /// <summary>
         /// Returns the content of the first entry only. A read error midway returns false. An
         /// archive with no entries returns true with an empty array.
         /// </summary>
         public bool UnZipBytes(Byte[] buffer, out Byte[] desByteArray)
         {
             #region  定义
             // desByteArray is null on every false return, because it is assigned only after the
             // whole first entry has been read.
             desByteArray = null;
             //检查原数据是否为空
             if (buffer == null || buffer.Length == 0)
             {
                 return false;
             }

             desByteArray = null;
             #endregion

             #region
             try
             {
                 ZipInputStream s = new ZipInputStream(new MemoryStream(buffer));
                 MemoryStream DesStream = new MemoryStream();
                 int size = 0;
                 if (s.GetNextEntry() != null)
                 {
                     while (true)
                     {
                         try
                         {
                             // Read returns 0 at the end of the first entry. An error is rethrown
                             // to the outer catch, which logs it and returns false.
                             size = s.Read(_buffer, 0, BUFSIZE);
                             if (size > 0)
                                 DesStream.Write(_buffer, 0, size);
                             else
                                 break;
                         }
                         catch (Exception ex)
                         {
                             ex.ToString();
                             throw;
                         }
                     }
                 }
                 desByteArray = DesStream.ToArray();
                 DesStream.Close();
                 s.Close();
                 SystemLogCtrl.Debug("解压文件完成！");
                 return true;
             }
             catch (Exception ex)
             {
                 SystemLogCtrl.Debug("解压文件出错！" + ex.Message);
                 return false;
             }
             #endregion
         }
    }
}
