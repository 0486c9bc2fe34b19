/*
 * Fetches play-log and log-path information from screens and prepares it for display and export.
 * The running-log and system-log methods ask a screen for an FTP path and map the callback outcome
 * to a URL, "-1" or null. GetLogFtpUrl gets the media-log folder description and passes it to
 * GetDetailsLogFileInfo. That method builds the FTP client, lists date-named files and stores the
 * folder model in _modelMediaLog. GetLogFileOtherDetail and GetLogFileDetail(string) depend on
 * _ftpHelper and _modelMediaLog, so a file listing must come before any download. Downloaded files
 * are parsed line by line into per-play rows. Those rows can be grouped per media or written to
 * CSV.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.ScreenProperties;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Public.Net.Ftp;
using System.IO;
using Evtavo.Platform.Helper;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Global;
using Evtavo.Platform.Gateway;
using Evtavo.Play;

namespace Evtavo.Platform.Model.Bll.ScreenControl
{
    /// <summary>
    /// 日志管理
    /// </summary>
    public class LogManager
    {
        /// <summary>
        /// 媒体 日志文件管理
        /// </summary>
        private MediaLog _mediaLogNet;

        /// <summary>
        /// 媒体日志文件_ftp对象
        /// </summary>
        private FtpClientHelper _ftpHelper;

        /// <summary>
        /// The media-log folder model last passed to GetDetailsLogFileInfo. Its Value gives the
        /// remote folder used when building download paths.
        /// </summary>
        private ModelMediaLog _modelMediaLog;
        /// <summary>
        /// 私有构造
        /// </summary>
        private LogManager()
        {
            _mediaLogNet = new MediaLog();
        }
        /// <summary>
        /// Created on the first GetInstance call. The FTP client and folder model it holds are
        /// shared by every caller.
        /// </summary>
        private static LogManager _instance;
        /// <summary>
        /// 单例模式 获取 LogManager
        /// </summary>
        public static LogManager GetInstance(string tableName = null)
        {
            if (_instance == null) _instance = new LogManager();
            return _instance;
        }

        /// <summary>
        /// 获取 SUS 日志FftpServerPath
        /// </summary>
        public string GetSusLogFtpUrl(string sn)
        {
            string Url = "";

            return Url;
        }

        /// <summary>
        /// 获取 运行状态 日志FftpServerPath
        /// </summary>
        /// <param name="scModel"></param>
        /// <returns>
        ///    null ->表示失败
        ///      -1 ->表示无数据
        /// </returns>
        public string GetRunningLogFtpUrl(ScreenProtoModel scModel)
        {
            // Stays 0 while pending. Success adds 1, error code 36 sets 99 and any other error
            // sets 100.
            int CallBackFlag = 0;

            string ResUrl = "";

            new AdvanceFeatureManager().GetRunningLogFtpPath(scModel.Sn,
                                 res =>
                                 {
                                     ResUrl = res.t;
                                     CallBackFlag += 1;
                                 },
                                 fres =>
                                 {
                                     if (fres.ErrorCode == 36) CallBackFlag = 99;
                                     else CallBackFlag = 100;

                                 }, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
            // Waits for the flag to reach 1. A returned URL counts only if it is not blank.
            if (WaitForFlag.WaitForSomeFlag(1, ref CallBackFlag, 100, 1000 * 120))
            {
                if (!string.IsNullOrWhiteSpace(ResUrl))
                    return ResUrl;
            }
            // Error code 36 gives "-1", which the summary calls no data. Every other failed, blank
            // or unanswered case gives null.
            if (CallBackFlag == 99) return "-1";
            else return null;
        }

        /// <summary>
        /// 获取 系统日志 日志FftpServerPath
        /// </summary>
        /// <param name="scModel"></param>
        /// <returns>
        ///    null ->表示失败
        ///      -1 ->表示无数据
        /// </returns>
        public string GetSysLogFtpUrl(ScreenProtoModel scModel)
        {
            // Uses the same flag values as the running-log request: 1 for success, 99 for error
            // code 36 and 100 for other errors.
            int CallBackFlag = 0;

            string ResUrl = "";

            new AdvanceFeatureManager().GetSysLogFtpPath(scModel.Sn,
                                 res =>
                                 {
                                     ResUrl = res.t;
                                     CallBackFlag += 1;
                                 },
                                 fres =>
                                 {
                                     if (fres.ErrorCode == 36) CallBackFlag = 99;
                                     else CallBackFlag = 100;

                                 }, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
            if (WaitForFlag.WaitForSomeFlag(1, ref CallBackFlag, 100, 1000 * 120))
            {
                if (!string.IsNullOrWhiteSpace(ResUrl))
                    return ResUrl;
            }
            // Error code 36 gives "-1". Other errors, timeouts and blank paths give null.
            if (CallBackFlag == 99) return "-1";
            else return null;
        }

        /// <summary>
        /// 获取单机模式下所有的日志文件
        /// </summary>
        public string GetStandAlonePlayLog(out List<MediaLogData> resModel)
        {
            //单机下获取所有播放日志
            string filepath = string.Empty;
            // Stays empty if the log index file cannot be read or lists nothing.
            resModel = new List<MediaLogData>();
            // Asks the play agent for its log index file, whose ItemList names the daily log files
            // stored in the same folder.
            string LogFile= PlayFactory.getAgent(EnPlayType.Camyu).GetPlayLog();
            ModelMediaLog mediaLog = FileManager.ObjectFromFile<ModelMediaLog>(LogFile);
            if (mediaLog != null)
            {
                foreach (var item in mediaLog.ItemList)
                {
                    // Both the size lookup and the return value use this folder. The method
                    // returns an empty string when the index is null or ItemList is empty.
                    filepath = System.IO.Path.GetDirectoryName(LogFile);
                    var fi = new FileInfo(System.IO.Path.Combine(filepath, item));
                    DateTime OutTIme;
                    // Only entries whose name, without ".json", parses as a DateTime are kept.
                    // Their Date is that text and their size comes from the local file.
                    if (DateTime.TryParse(fi.Name.Replace(".json", string.Empty), out OutTIme))
                    {
                        resModel.Add(new MediaLogData()
                        {
                            Date = fi.Name.Replace(".json", string.Empty),
                            FileSize = fi.Length.ToString()
                        });
                    }
                }
            }
            return filepath;
        }
        /// <summary>
        /// 运行日志文件交互 获取ftp地址
        /// </summary>
        /// <param name="screenProtoModel"></param>
        /// <param name="resModel">获取的日志文件列表 失败时为 null</param>
        /// <returns>成功 1 ,失败 -1</returns>
        public int GetLogFtpUrl(ScreenProtoModel screenProtoModel, out List<MediaLogData> resModel)
        {
            // Stays 0 while pending, becomes 1 on success and becomes 100 on failure.
            int CallBackFlag = 0;
            ModelMediaLog TempModel = null;
            //重新确认端口等信息
            var temp = ScreenProtoStore.GetInstance().GetScreen(screenProtoModel.Sn);
            var modelTerminalPort = temp.TerminalEntrancePortHttps;
            var modelToken = temp.token;
            resModel = new List<MediaLogData>();
            _mediaLogNet.GetLogFtpUrl(screenProtoModel.Sn,
                                    res =>
                                    {
                                        TempModel = res.t;
                                        CallBackFlag = CallBackFlag + 1;
                                    },
                                    fres =>
                                    {
                                        TempModel = null;
                                        CallBackFlag = 100;

                                    }, null, temp.Ip, modelTerminalPort, modelToken);

            // A listing is attempted only when the wait succeeds and the reply carried a folder
            // model.
            if (WaitForFlag.WaitForSomeFlag(1, ref CallBackFlag, 1000, 120))
            {
                if (TempModel != null)
                {
                    resModel = GetDetailsLogFileInfo(screenProtoModel, TempModel);
                    return 1;
                }

            }
            // Both failure and timeout give the caller null and -1, not an empty list.
            resModel = null;
            return -1;
        }

        /// <summary>
        /// 获取 日志的详细信息
        /// </summary>
        /// <param name="screenProtoModel"></param>
        /// <param name="modelMediaLog"></param>
        public List<MediaLogData> GetDetailsLogFileInfo(ScreenProtoModel screenProtoModel, ModelMediaLog modelMediaLog)
        {
            // Receives only the FTP entries whose name, without ".json", parses as a DateTime.
            // Their size comes from the FTP listing.
            List<MediaLogData> temp = new List<MediaLogData>();
            MediaLogData model = new MediaLogData();
            //更改ftp访问对象  
            GetFtpClientHelper(screenProtoModel);
            // Only "/mnt" is removed here. For example, a Value of "/mnt/a/b" changes the
            // directory to "/a/b".
            _ftpHelper.ChangeDirectory(modelMediaLog.Value.Replace("/mnt", string.Empty));
            // Stored for GetLogFileOtherDetail, which builds remote download paths from it.
            _modelMediaLog = modelMediaLog;
            FtpFile[] files = _ftpHelper.ListDetailInfos();
            if (files != null && files.Count() > 0)
            {
                foreach (FtpFile item in files)
                {
                    DateTime OutTIme;
                    if (DateTime.TryParse(item.Name.Replace(".json", string.Empty), out OutTIme))
                    {
                        temp.Add(new MediaLogData()
                        {
                            Date = item.Name.Replace(".json", string.Empty),
                            FileSize = item.Size.ToString()
                        });
                    }

                }
            }
            foreach (var item in modelMediaLog.ItemList)
            {
                if (item.Contains("."))
                    model.Date = item.Split('.')[0];
            }
            return temp;
        }

        /// <summary>
        /// 获取 播放日志 其他信息 (ftp服务器)
        /// </summary>
        /// <param name="filePath"></param>
        public List<MediaLogDetailsOtherData> GetLogFileOtherDetail(string filePath, ScreenProtoModel selectScreenList, bool isCancel = false)
        {
            // Looks up the stored screen to decide how to download and which IP, port and token to
            // use.
            var temp = ScreenProtoStore.GetInstance().GetScreen(selectScreenList.Sn);
            var modelTerminalPort = temp.TerminalEntrancePortHttps;
            List<MediaLogDetailsOtherData> temp2 = new List<MediaLogDetailsOtherData>();
            //异步下载
            if (modelTerminalPort == 16674)
            {
                var cst = new System.Threading.CancellationTokenSource();
                if (isCancel == true) cst.Cancel();


                bool getFlag = false;

                // Downloads into ConfigPath\filePath. The remote path is Value with "/mnt/"
                // removed, a slash and then filePath, so "/mnt/a/b" and "x.json" give
                // "a/b/x.json".
                GatewayHttpRequest.HttpDownloadFileAsync("/terminal/tools/v1/file/download", temp.Ip, temp.TerminalEntrancePortHttps, temp.token, Evtavo.Platform.Global.ConfigFileManager.ConfigPath + "\\" + filePath, _modelMediaLog.Value.Replace("/mnt/", string.Empty) + "/" + filePath, (o, d) =>
                  {
                      // The progress callback ends the wait only at 100 with non-empty text. The
                      // error callback ends it in every case.
                      if (d == 100 && o != "")
                          getFlag = true;
                  }, (description, errorCode) =>
                  {
                      ResultInfo<object> resultInfo = new ResultInfo<object> { t = null, obj = null, Sn = temp.Sn, ErrorCode = errorCode };


                      if (description != null)
                      {
                          resultInfo.Description = description.ToString();
                      }
                      getFlag = true;
                  }, new System.Threading.CancellationTokenSource());
                // Polls every 100 ms for at most 1200 rounds, about two minutes, before parsing
                // whatever is on disk.
                int i = 0;
                while (getFlag == false)
                {
                    if (i == 10 * 120) break;
                    System.Threading.Thread.Sleep(100);
                    i++;
                }
            }
            else
            {
                //ftp下载
                if (_ftpHelper == null) return null;
                _ftpHelper.DownloadFile(_modelMediaLog.Value.Replace("/mnt/", string.Empty) + "/" + filePath, Evtavo.Platform.Global.ConfigFileManager.ConfigPath + "\\" + filePath);
            }
            // Both branches end by parsing the local copy at the same path they downloaded to.
            GetLogFileDetailList(Evtavo.Platform.Global.ConfigFileManager.ConfigPath + "\\" + filePath, out temp2);
            return temp2;
        }

        /// <summary>
        /// 获取 播放日志 其他信息 (本地)
        /// </summary>
        /// <param name="filePaht"></param>
        public void GetLogFileDetailList(string filePaht, out List<MediaLogDetailsOtherData> resultList)
        {
            resultList = new List<MediaLogDetailsOtherData>();
            // Each line of the file is read as one JSON play record. A null or empty result leaves
            // the output list empty.
            List<MediaLogJsonData> TempList = FileManager.ObjectFromFileByLine<MediaLogJsonData>(filePaht);
            if (TempList == null || TempList.Count == 0) return;
            // SerialNumber follows each record's position in the file, so a null line leaves a gap
            // in the numbering.
            for (int i = 0; i < TempList.Count; i++)
            {
                // Duration is in milliseconds and is turned into whole seconds by integer
                // division, so 2500 becomes 2. Every row is marked as played successfully.
                if (TempList[i] != null)
                    resultList.Add(new MediaLogDetailsOtherData()
                    {
                        SerialNumber = (i + 1).ToString(),
                        EndTime = TempList[i].EndTime,
                        StartTime = TempList[i].StartTime,
                        MediaName = TempList[i].MediaName,
                        OnlyDuration = TempList[i].Duration / 1000,
                        PlayResult = 1
                    }
                    );
            }
        }

        /// <summary>
        /// 获取 日志详细信息
        /// </summary>
        /// <param name="MediaLogList">解析出的log日志 ，返回 媒体名字 播放总次数 播放总时长 失败次数</param>
        public List<MediaLogDetailsData> GetLogFileDetail(List<MediaLogDetailsOtherData> MediaLogList)
        {
            //根据媒体名字 分组   进行计数  和求 时间和
            if (MediaLogList == null) return null;
            // Groups rows by MediaName in order of first appearance. Rows A(5), B(3), A(7) give A
            // with 2 plays and 12 seconds, then B with 1 play and 3 seconds. The failure count is
            // always "0".
            var Result = MediaLogList.GroupBy(a => a.MediaName).Select(g =>
                         new MediaLogDetailsData
                         {
                             MediaName = g.Key,
                             TotalFrequency = g.Count().ToString(),
                             TotalLength = g.Sum(item => item.OnlyDuration).ToString(),
                             NumberOfFailures = "0"
                         })
                     .ToList()
                   ;

            // Numbers the groups from 1 in the order produced by the grouping.
            for (int i = 0; i < Result.Count(); i++)
            {
                Result[i].SerialNumber = (i + 1).ToString();
            }
            return Result;
        }

        /// <summary>
        /// 获取 日志详细信息
        /// </summary>
        /// <param name="filePath"></param>
        public List<MediaLogDetailsData> GetLogFileDetail(string filePath)
        {
            // Returns null before any listing has created the FTP client, even though it reads
            // only the local file.
            if (_ftpHelper == null) return null;
            List<MediaLogJsonData> TempList = FileManager.ObjectFromFileByLine<MediaLogJsonData>(ConfigFileManager.ConfigPath + "\\" + filePath);
            // TotalLength here sums the raw Duration in milliseconds, unlike the list overload,
            // which sums whole seconds.
            var Result = from a in TempList
                         group a by a.MediaName into g
                         select new MediaLogDetailsData
                         {
                             MediaName = g.Key,
                             TotalFrequency = g.Count().ToString(),
                             TotalLength = g.Sum(item => item.Duration).ToString(),
                             NumberOfFailures = "0"
                         }
                     ;
            var ResultList = Result.ToList();
            for (int i = 0; i < ResultList.Count; i++)
            {
                // SerialNumber here starts at 0, unlike the list overload, which starts at 1.
                ResultList[i].SerialNumber = i.ToString();
            }
            return ResultList;
        }

        /// <summary>
        /// 获取  Ftp Client
        /// </summary>
        private FtpClientHelper GetFtpClientHelper(ScreenProtoModel screenProtoModel)
        {
            // Logs in as "admin" with a password DataUtil derives from the screen's SN and key. It
            // also passes the screen's IsPrivacy flag.
            _ftpHelper = new FtpClientHelper(screenProtoModel.Ip,
                screenProtoModel.FtpPort.ToString(),
                "admin",
                Evtavo.Platform.Global.DataUtil.GetFTPPassword(screenProtoModel.Sn, screenProtoModel.Key)
                , screenProtoModel.IsPrivacy);

            return _ftpHelper;
        }

        /// <summary>
        /// 导出csv 文件
        /// </summary>
        /// <param name="MediaLogList"></param>
        /// <param name="fileName"></param>
        public bool ExportCSVFile(List<MediaLogDetailsOtherData> MediaLogList, string fileName)//检测是否存在驱动器上的空闲磁盘空间
        {
            // The drive is the first part of the path before a backslash. For example,
            // "D:\logs\a.csv" checks "D:".
            var dicArray = fileName.Split('\\');
            long hardDiskSpace = Evtavo.Platform.Global.GlobalAction.GetHardDiskSpace(dicArray[0]);
            string headerString = Evtavo.Platform.Global.ResourceDictionaryManager.GetResource("ExportLogToCSVHeader", null) + "\r\n";
            StringBuilder stringBuilder = new StringBuilder();
            foreach (var item in MediaLogList)
            {
                // Writes one CRLF-terminated line per row in the order serial, name, start, end
                // and duration. Convert.ToDateTime throws if a time string cannot be parsed.
                stringBuilder.Append(string.Format("{0},{1},{2},{3},{4}\r\n",
                    item.SerialNumber,
                    item.MediaName,
                    string.Format("{0:yyyy-MM-dd|HH:mm:ss.ffff}", Convert.ToDateTime(item.StartTime)),
                    string.Format("{0:yyyy-MM-dd|HH:mm:ss.ffff}", Convert.ToDateTime(item.EndTime)),
                    item.OnlyDuration
                    ));
            }

            //检查文件空间大小是否足够写入文件
            var fileSize = (headerString.Length + stringBuilder?.ToString().Length + 5 * 1024 * 1024) / 1024 / 1024;
            // Throws when GetHardDiskSpace reports less than that estimate. In that case nothing
            // is written.
            if (hardDiskSpace < fileSize) throw new Exception();
            return FileManager.WriteToFile(fileName, headerString + stringBuilder?.ToString());
        }
    }

}
