/*
 * Downloads upgrade files into the ug folder under the application's startup directory, with at
 * most one running download per file name. StartDownLoad reduces the URL to its last path segment
 * without the query string. If that file is already on disk it calls the callback; otherwise it
 * either joins a running download by adding the progress listener to its worker, or creates a
 * worker and DownloadManager pair and runs the download on a thread-pool task. Both dictionaries
 * are keyed by that file name and changed under the lock on taskDic, and Cancel stops the manager
 * and drops both entries.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.HTTP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Evtavo.Platform.BLL.OnlineUG
{
    public class DownLoadBLL
    {
        /// <summary>
        /// Keyed by the bare file name, so two URLs that differ only in host, path or query share
        /// one entry and one download.
        /// </summary>
        private Dictionary<string, BackgroundWorker> taskDic = new Dictionary<string, BackgroundWorker>();
        private Dictionary<string, DownloadManager> managerDic = new Dictionary<string, DownloadManager>();

        public void StartDownLoad(string url, ProgressChangedEventHandler percentListener, Action fileExistCallBack)
        {

            string filepath = url;
            if (url.Contains("?"))
            {
                filepath = url.Split('?')[0];
            }
            FileManager.checkDir(System.Windows.Forms.Application.StartupPath + "\\ug\\");
            string fileName = filepath.Substring(filepath.LastIndexOf("/") + 1);
           
            if (FileHelper.IsExistFile(System.Windows.Forms.Application.StartupPath + "\\ug\\" + fileName))
            {
                fileExistCallBack?.Invoke();
            }
            else
            {
                BackgroundWorker bgWorker = null;
                lock (taskDic)
                {
                    if (!taskDic.TryGetValue(fileName, out bgWorker))
                    {
                        bgWorker = new BackgroundWorker();
                        taskDic.Add(fileName, bgWorker);
                        DownloadManager manager = new DownloadManager(bgWorker);
                        managerDic.Add(fileName, manager);
                        // A later caller for the same file name reaches the else branch and only
                        // adds its listener, so every caller sees the progress of the one
                        // download.
                        bgWorker.ProgressChanged += percentListener;
                        bgWorker.WorkerReportsProgress = true;
                        bgWorker.WorkerSupportsCancellation = true;
                        Task.Run(() =>
                        {
                            try
                            {
                                FileManager.WriteToFileAppend(DataUtil.UpgradeLogPath, "DownLoadBLL StartDownLoad " + fileName);
                                manager.DownloadFile(url, System.Windows.Forms.Application.StartupPath + "\\ug\\" + fileName);
                            }
                            finally
                            {
                                // Entries are removed only if they still hold this worker. Cancel
                                // may already have removed them, and a later StartDownLoad may
                                // have added a new worker under the same name that must survive
                                // the end of this task.
                                lock (taskDic)
                                {
                                    BackgroundWorker current;
                                    if (taskDic.TryGetValue(fileName, out current) && current == bgWorker)
                                    {
                                        taskDic.Remove(fileName);
                                        managerDic.Remove(fileName);
                                    }
                                }
                            }
                        });

                    }
                    else
                    {
                        bgWorker.ProgressChanged += percentListener;

                    }
                }
            }



        }

        public void Cancel(string url)
        {
            try
            {
                string filepath = url;
                if (url.Contains("?"))
                {
                    filepath = url.Split('?')[0];
                }

                string fileName = filepath.Substring(filepath.LastIndexOf("/") + 1);


                // A name with no entry throws KeyNotFoundException, which the catch below logs, so
                // cancelling an unknown or finished download only writes a log line.
                DownloadManager manager = managerDic[fileName];

                if (manager != null)
                {
                    manager.Cancel();
                }
                lock (taskDic)
                {
                    taskDic.Remove(fileName);
                    managerDic.Remove(fileName);
                }
            }
            catch (Exception e) {

                FileManager.WriteToFileAppend(DataUtil.UpgradeLogPath, "DownLoadBLL Cancel Exception " +url +" "+ e.Message + "\n" + e.StackTrace);
            }

        }


    }
}
