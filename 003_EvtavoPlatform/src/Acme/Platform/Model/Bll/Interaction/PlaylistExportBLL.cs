/*
 * Exports playlists into a folder layout made of a base64-encoded command.json, a flat media
 * folder and one program folder per playlist, and reads that command file back to list programs or
 * to choose which one plays. An export first checks free space, missing picture, video and GIF
 * sources, and names already listed in the command file, and asks through a dialog before
 * overwriting duplicates. Each playlist then runs on its own background task: program JSON files
 * are written, media is copied, and an entry is added to the shared CommandFileJson under
 * commandFileLock. When the completion callback has counted every playlist, the command file is
 * written and the listener receives Complete. The export root is static and so shared by all
 * instances, and InitData must run again after it changes so the derived paths follow.
 */
using Newtonsoft.Json;
using Evtavo.Platform;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Bll;
using Evtavo.Platform.Model.Bll.Interaction;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.Platform.Model.Bll.ScreenControl;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Model.JsonModel.ColorfulText;
using Evtavo.Platform.Model.JsonModel.USBProgram;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;
using Evtavo.Platform.Source.Bll.Convert;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.Platform.Model.Bll.Interaction
{
    public class PlaylistExportBLL
    {
        /// <summary>
        /// Receives begin, progress, done, error and complete notifications. The first constructor
        /// never sets it, so every call goes through the null-conditional operator and an instance
        /// without a listener exports silently.
        /// </summary>
        private InteractionListener<FileTransfered> _interactionListener;
        /// <summary>
        /// Derived by InitData from the shared export root; it is the single command file that the
        /// import, listing and play-selection methods read and write.
        /// </summary>
        private string _jsonPath;
        /// <summary>
        /// Flat folder under the export root that takes every copied media, audio, border, office
        /// and texture file. Its file names come from each widget's dataSource or from an MD5 of
        /// the source file.
        /// </summary>
        private string _mediaPath;
        /// <summary>
        /// Root for per-playlist folders; each playlist writes its JSON files and thumbnails into
        /// program\&lt;playlist name&gt;.
        /// </summary>
        private string _programPath;
        /// <summary>
        /// Static, so it is shared by all instances: any constructor or ReStartExport call changes
        /// it for every other instance as well. Another instance's _jsonPath, _mediaPath and
        /// _programPath keep their old values until its own InitData runs, while IsStart reads this
        /// field directly for the drive check.
        /// </summary>
        private static string _exportPath { get; set; }
        private readonly string Base64Key = "nova";
        /// <summary>
        /// In-memory model of the command file for the batch being exported. Worker tasks add and
        /// remove ProgramInfo entries under commandFileLock, and the completion callback in
        /// StartRunAsyn serializes it once every playlist has finished.
        /// </summary>
        private USBProgramJsonModel CommandFileJson = new USBProgramJsonModel();
        /// <summary>
        /// Credentials of the target screen, set only by the three-argument constructor.
        /// StartRunAsyn re-adds this entry after clearing AuthenticUserInfos, so it is the only
        /// credential written with each batch.
        /// </summary>
        private AuthenticUserInfo _screenUserInfo;
        /// <summary>
        /// Number of playlist tasks whose completion callback has run in the current batch.
        /// StartRunAsyn resets it to 0 and compares it with the playlist count to detect the end of
        /// the batch; RemoveProgramInfo lowers it when it removes an entry.
        /// </summary>
        private int CompleteCount = 0;
        /// <summary>
        /// Chunk size in bytes for both copy loops: a file of 25,000 bytes is copied in three reads
        /// of 10,240, 10,240 and 4,520 bytes.
        /// </summary>
        private int transferSize = 10240;
        /// <summary>
        /// Serializes the three-argument copy overload, which has no progress reporting.
        /// </summary>
        private readonly object lockobj1 = new object();
        /// <summary>
        /// Serializes the progress-reporting copy overload. The two overloads hold different locks,
        /// so one call of each can run at the same time.
        /// </summary>
        private readonly object lockobj = new object();
        /// <summary>
        /// Guards CommandFileJson and CompleteCount, which are touched both by worker tasks (adding
        /// or removing ProgramInfo entries) and by the completion callbacks in StartRunAsyn.
        /// </summary>
        private readonly object commandFileLock = new object();

        /// <summary>
        /// Appends a backslash and the fixed export folder name unless the path already ends with
        /// it, then derives the command, media and program paths. For example "E:" becomes "E:\"
        /// followed by that name.
        /// </summary>
        public PlaylistExportBLL(string exportPath)
        {
            // The check is a plain suffix test: a path whose last segment merely ends with those
            // letters is used unchanged, whereas the three-argument constructor compares the whole
            // last segment and ignores case.
            if (!exportPath.EndsWith("nova"))
            {
                _exportPath = exportPath + "\\nova";
            }
            else
            {
                _exportPath = exportPath;
            }
            // Must follow the assignment above, because the three derived paths are plain string
            // concatenations of _exportPath taken at this moment.
            InitData();
        }

        public PlaylistExportBLL(InteractionListener<FileTransfered> interactionListener, string exportPath)
        {
            // Same path rule as the single-argument constructor, with a listener added so progress
            // and results are reported.
            _interactionListener = interactionListener;
            if (!exportPath.EndsWith("nova"))
            {
                _exportPath = exportPath + "\\nova";
            }
            else
            {
                _exportPath = exportPath;
            }
            InitData();
        }

        //初始化数据
        private void InitData()
        {
            // All three paths are fixed names under the export root: command.json, media and
            // program, each joined with a backslash.
            _jsonPath = _exportPath + "\\command.json";
            _mediaPath = _exportPath + "\\media";
            _programPath = _exportPath + "\\program";
        }

        /// <summary>
        /// A null exportPath leaves the shared static path unchanged.
        /// </summary>
        public PlaylistExportBLL(InteractionListener<FileTransfered> interactionListener, string exportPath, ScreenProtoModel screenModel)
        {
            _interactionListener = interactionListener;
            // With a null path the shared static root keeps whatever an earlier instance or
            // ReStartExport set, and InitData below derives this instance's paths from it.
            if (exportPath != null)
            {
                // Splits on backslashes and looks at the last segment only, so "E:\Export\<folder
                // name>" in any letter case is kept while "E:\Export" gets the folder name
                // appended.
                var exportPathAppend = exportPath.Split('\\');
                var appandString = exportPathAppend[exportPathAppend.Count() - 1];
                if (appandString.ToLower() == "nova")
                {
                    _exportPath = exportPath ?? "";
                }
                else
                {
                    _exportPath = exportPath + "\\nova";
                }
            }
            // Runs whether or not a path was given, so this instance always gets its own copies of
            // the derived paths.
            InitData();
            // Adds the screen's credentials, in the field order shown, to the command file.
            CommandFileJson.AuthenticUserInfos.Add(_screenUserInfo = new AuthenticUserInfo()     //添加节目备份权限
            {
                Identifier = screenModel.Sn,
                PassWord = screenModel.Passwd,
                UserName = screenModel.User
            });
        }

        //验证是否可以导出，返回错误代码类型
        private PathErrorType IsStart(ObservableCollection<PlayListData> playListDataList, ref List<string> repeatPlaylistName)
        {   
            //判断文件是否存在
            var pathAppend = _exportPath.Split('\\');
            // The first backslash segment of the export root is taken as the drive, e.g. "E:" from
            // "E:\folder". When the returned value is not positive, the size and missing-file
            // checks below are skipped entirely and only the duplicate-name check runs.
            var space = GlobalAction.GetHardDiskSpace(pathAppend[0]);
            if (space > 0)
            {
                //计算本次需要导出的节目大小 单位:MB
                foreach (var playlist in playListDataList)
                {
                    // A size of "0" is treated as not yet computed. It is recalculated and written
                    // back onto the playlist object, so the cached value also reaches later steps
                    // such as AddToExportCommandFile.
                    if (playlist.OwnFileSize == "0")
                    {
                        playlist.OwnFileSize = WidgetDataOperationBLL.GetInstance().GetOwnFileSize(playlist).ToString();
                    }
                    foreach (var scene in playlist.sceneItems)
                    {
                        foreach (var widget in scene.page.widgets)
                        {
                            // Only picture, video and GIF widgets placed directly on a page are
                            // checked; widgets inside containers and other widget types are not.
                            // The first missing source stops the scan and is reported as "playlist
                            // : widget".
                            switch (widget.type)
                            {
                                case "PICTURE":   //图片
                                case "VIDEO":     //视频
                                case "GIF":       //GIF视频
                                    if (!File.Exists(widget.originalDataSource))
                                    {
                                        repeatPlaylistName.Add(playlist.name + " : " + widget.name);
                                        return PathErrorType.IS_NOT_EXIST_FILE;
                                    }          
                                    break;
                            }
                        }
                    }
                }

                // Sizes are summed in bytes and divided by 1,048,576 with integer division, so
                // 1,572,864 bytes counts as 1 and anything under 1,048,576 bytes counts as 0. A
                // size that is not a number makes Convert.ToInt64 throw, which StartExport's catch
                // turns into an ERROR callback.
                long needSpace = playListDataList.Sum(x => Convert.ToInt64(x.OwnFileSize)) / 1048576L;
                if (needSpace > space)
                {
                    return PathErrorType.HARD_DISK_HAVE_NOT_ENOUGH_SPACE;
                }
            }


            //判断节目是否存在
            if (File.Exists(_jsonPath))
            {
                // An existing command file is read back through the same base64 decoding that
                // SaveJsonFile uses. Playlists whose name matches an entry already on disk are
                // collected so the user can be asked before they are overwritten.
                USBProgramJsonModel jsonModel = FileManager.ObjectFromFileByBase64<USBProgramJsonModel>(_jsonPath);
                if (jsonModel != null && jsonModel.ProgramInfos != null)
                {
                    foreach (var item in jsonModel.ProgramInfos)
                    {
                        PlayListData playListData = playListDataList.FirstOrDefault(x => x.name == item.Name);
                        if (playListData != null)
                        {
                            repeatPlaylistName.Add(playListData.name);
                        }
                    }

                    // Only reached when at least one name matched. Distinct removes repeats that
                    // appear when several entries on disk share the name, and the list is
                    // reassigned through the ref parameter so the caller sees the reduced list.
                    if (repeatPlaylistName.Count > 0)
                    {
                        repeatPlaylistName = repeatPlaylistName?.Distinct()?.ToList();
                        return PathErrorType.PLAYLIST_IS_EXIST;
                    }
                }
            }
            return PathErrorType.Success;
        }

        /// <summary>
        /// 导出播放列表
        /// </summary>
        public void StartExport(List<ScheduleData> scheduleDataList)
        {
            // The Select is lazy: each schedule's playlists are looked up only when SelectMany is
            // enumerated by the ObservableCollection constructor below, and all playlists of all
            // schedules are flattened into one batch.
            IEnumerable<List<PlayListData>> playlistList = scheduleDataList?.Select(x =>
            {
                List<PlayListData> playListData = ModelBLL.ScheduleBLL.GetInstance().GetPlayListDataListByName(x.Name);
                return playListData;
            });
            // Only a null schedule list ends here; it returns without any callback. An empty list
            // continues with an empty batch.
            if (playlistList == null)
            {
                return;
            }
            StartExport(new ObservableCollection<PlayListData>(playlistList.SelectMany(item => item)), true);
        }

        /// <summary>
        /// 导出播放列表
        /// </summary>
        public void ReStartExport(ObservableCollection<PlayListData> playListDataList, string exportPath, bool isExport = true)
        {
            // Replaces the shared static root for every instance, then applies the same suffix
            // rule as the first two constructors and refreshes this instance's derived paths
            // before exporting.
            _exportPath = exportPath;
            if (!exportPath.EndsWith("nova"))
            {
                _exportPath = exportPath + "\\nova";
            }
            InitData();
            StartExport(playListDataList, isExport);
        }

        public void StopExport()
        {
            
        }

        /// <summary>
        /// 导出播放列表
        /// </summary>
        public void StartExport(ObservableCollection<PlayListData> playListDataList, bool isExport = true)
        {
            try
            {
                // Stored on the instance because the per-playlist tasks read it later: it is
                // passed negated to CheckTextToImage and as-is to WritePlaylist.
                _isExport = isExport;
                var filesName = new List<string>();
                // The dialog is created up front but shown only on the non-success branches below;
                // the success path never displays it.
                var dialogWindow = new DialogWindow();
                var viewModel = (DialogBoxViewModel) dialogWindow.DataContext;
                // IsStart fills filesName with either duplicate playlist names or "playlist :
                // widget" pairs for missing files, depending on the error it returns.
                var errorType = IsStart(playListDataList, ref filesName);
                switch (errorType)
                {
                    case PathErrorType.Success:
                        break;

                    case PathErrorType.PLAYLIST_IS_EXIST:
                        // Builds the question text as resource text, a line break, the names
                        // joined by "/", a line break and the confirmation text; for names A and B
                        // the middle line reads "A/B" once the trailing slash is trimmed.
                        string content = ResourceDictionaryManager.GetResource("ProgramIsExist") + "\r\n";
                        if (filesName != null)
                        {
                            foreach (var str in filesName)
                            {
                                content = content + str + "/";
                            }
                        }
                        if (content.EndsWith("/"))
                        {
                            content = content.Substring(0, content.Length - 1);
                        }
                        content = content + "\r\n" + ResourceDictionaryManager.GetResource("SureCover");
                        //弹出覆盖框
                        viewModel.SetDialogType(DialogTypeEnum.QUESTION, content);
                        // The dialog answers with strings: "0" closes it without exporting, "-1"
                        // does nothing, and "1" sends BEGIN_EXPORT and exports the whole list,
                        // including the playlists that already exist.
                        viewModel.Callback = res =>
                        {
                            if (res == "0")
                            {
                                dialogWindow.Close();
                            }
                            else if (res == "-1")
                            {
                                return;
                            }
                            else if (res == "1")
                            {
                                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                                {
                                    Type = CallBackTypeEnum.BEGIN_EXPORT
                                });
                                StartRunAsyn(playListDataList);
                            }
                        };
                        // ShowDialog blocks until the window closes, and the return keeps the
                        // success path below from starting a second export of the same list.
                        dialogWindow.ShowDialog();
                        return;

                    case PathErrorType.HARD_DISK_HAVE_NOT_ENOUGH_SPACE:
                        // Not enough space fails the whole export before any file is written; the
                        // listener gets EXPORT_FAIL and the user sees the resource error text, or
                        // an empty message if the resource lookup returns null.
                        string errorInfo20 = ResourceDictionaryManager.GetResource("ErrorCodeInfo20") ?? "";
                        viewModel.SetDialogType(DialogTypeEnum.ERROR, errorInfo20);
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>
                        {
                            Type = CallBackTypeEnum.EXPORT_FAIL,
                        });
                        dialogWindow.ShowDialog();
                        return;
                    case PathErrorType.IS_NOT_EXIST_FILE:
                        // Starts as null, and concatenating null with strings yields the text, so
                        // one entry "P : W" gives " P : W" followed by a space and the tip text.
                        string errInfo34 = null;
                        if (filesName.Count > 0)
                        {
                            foreach (var name in filesName)
                            {
                                errInfo34 = errInfo34 + " " + name;
                            }
                        }
                        errInfo34 = errInfo34 + " " + ResourceDictionaryManager.GetResource("PublishView_NotExistsFileTip");
                        viewModel.SetDialogType(DialogTypeEnum.ERROR, errInfo34);
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>
                        {
                            Type = CallBackTypeEnum.EXPORT_FAIL,
                        });
                        dialogWindow.ShowDialog();
                        return;
                }
 
                // The method returns right after scheduling the per-playlist tasks, so
                // BEGIN_EXPORT arrives before any copying and completion is reported later through
                // the Complete callback.
                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                {
                    Type = CallBackTypeEnum.BEGIN_EXPORT
                });
                StartRunAsyn(playListDataList);
            }
            catch (Exception exception)
            {
                // Any exception during validation or scheduling, for example a non-numeric size in
                // IsStart, is reported as ERROR with OTHER_ERROR and no key, and nothing is
                // exported.
                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                {
                    Type = CallBackTypeEnum.ERROR,
                    Value = PathErrorType.OTHER_ERROR.ToString(),
                });
            }
        }

        /// <summary>
        /// 通过制定导出文件夹解析JSON文件
        /// </summary>
        public List<ProgramData> GetProgramDataListByJsonFile()
        {
            // Maps each command-file entry to a ProgramData: IsPlay becomes the selection,
            // progress starts at "0" and the identifier becomes the UUID. It returns null rather
            // than an empty list when the file yields no programs.
            var programDataList = new List<ProgramData>();
            var usbProgramJsonModel = GetJsonFileData();
            if (usbProgramJsonModel != null && usbProgramJsonModel.ProgramInfos != null && usbProgramJsonModel.ProgramInfos.Count > 0)
            {
                foreach (var programInfo in usbProgramJsonModel.ProgramInfos)
                {
                    programDataList.Add(new ProgramData
                    {
                        IsSelected = programInfo.IsPlay,
                        Percent = "0",
                        ProgramName = programInfo.Name,
                        UUID = programInfo.Identifier
                    });
                }
                return programDataList;
            }
            return null;
        }

        //制定播放的节目
        public bool SetPlayingProgram(string uuid, ExportOprKey oprKey, string password = null, string sn = null)
        {
            // Needs an existing command file; without one nothing is written and false is
            // returned.
            if (!File.Exists(_jsonPath))
            {
                return false;
            }
            var jsonModel = GetJsonFileData();
            if (jsonModel == null)
            {
                return false;
            }
            var result = false;
            // Clears IsPlay on every entry and sets it on each entry whose identifier equals uuid.
            // The result is true when at least one entry matched, even if a "just copy" key below
            // clears the flag again.
            foreach (var programInfoJson in jsonModel.ProgramInfos)
            {
                programInfoJson.IsPlay = false;
                if (programInfoJson.Identifier == uuid)
                {
                    programInfoJson.IsPlay = true;
                    result = true;
                }
            }
            // Each call with a password appends another "admin" entry to the existing credentials;
            // entries already in the file are neither checked nor replaced.
            if (password != null)
            {
                var authenticUserInfo = new AuthenticUserInfo
                {
                    PassWord = password,
                    UserName = "admin"
                };
                jsonModel.AuthenticUserInfos.Add(authenticUserInfo);
            }
            // The key sets the import and override flags on every entry. Both "just copy" keys
            // also clear IsPlay, so after them no entry is marked to play. Keys not listed leave
            // the flags unchanged.
            switch (oprKey)
            {
                case ExportOprKey.PlayUSB:
                    foreach (var programInfoJson in jsonModel.ProgramInfos)
                    {
                        programInfoJson.IsImport = false;
                        programInfoJson.IsOverride = false;
                    }
                    break;

                case ExportOprKey.PlayCopyAndCover:
                    foreach (var programInfoJson in jsonModel.ProgramInfos)
                    {
                        programInfoJson.IsImport = true;
                        programInfoJson.IsOverride = true;
                    }
                    break;

                case ExportOprKey.PlayCopyAndNotCover:
                    foreach (ProgramInfo programInfoJson in jsonModel.ProgramInfos)
                    {
                        programInfoJson.IsImport = true;
                        programInfoJson.IsOverride = false;
                    }
                    break;

                case ExportOprKey.JustCopyAndCover:
                    foreach (var programInfoJson in jsonModel.ProgramInfos)
                    {
                        programInfoJson.IsPlay = false;
                        programInfoJson.IsImport = true;
                        programInfoJson.IsOverride = true;
                    }
                    break;

                case ExportOprKey.JustCopyAndNotCover:
                    foreach (var programInfoJson in jsonModel.ProgramInfos)
                    {
                        programInfoJson.IsPlay = false;
                        programInfoJson.IsImport = true;
                        programInfoJson.IsOverride = false;
                    }
                    break;
            }
            // Saved with isDefault false, so SaveJsonFile does not pick a default program and the
            // play flags set above are written exactly as they are.
            SaveJsonFile(jsonModel, false);
            return result;
        }

        /// <summary>
        /// Reads command.json from this instance's derived path, decoding it from base64 back into
        /// the model.
        /// </summary>
        private USBProgramJsonModel GetJsonFileData()
        {
            return FileManager.ObjectFromFileByBase64<USBProgramJsonModel>(_jsonPath);
        }

        /// <summary>
        /// Writes the model as indented JSON, UTF-8 encoded and then base64 encoded, which is the
        /// form GetJsonFileData and IsStart decode. The result is whatever FileManager.WriteToFile
        /// reports.
        /// </summary>
        private bool SaveJsonFile(USBProgramJsonModel jsonModel, bool isDefault = true)
        {
            // With isDefault, exactly one identifier ends up playing: the first flagged entry wins
            // and the others are cleared, so flags [false, true, true] become [false, true,
            // false]. With no flagged entry the first program is marked, which requires
            // ProgramInfos to hold at least one entry; StartRunAsyn checks that before calling.
            if (isDefault)
            {
                var programInfo = jsonModel.ProgramInfos.FirstOrDefault(x => x.IsPlay);
                if (programInfo != null)
                {
                    foreach (var setJson in jsonModel.ProgramInfos)
                    {
                        setJson.IsPlay = false;
                        if (setJson.Identifier == programInfo.Identifier)
                        {
                            setJson.IsPlay = true;
                        }
                    }
                }
                else
                {
                    jsonModel.ProgramInfos[0].IsPlay = true;
                }
            }
            var json = "";
            try
            {
                //第二个参数：是否格式化
                json = iJsonConvert.SerializeObject(jsonModel, Newtonsoft.Json.Formatting.Indented);
            }
            catch (Exception e)
            {
            }
            // Base64 is applied to the UTF-8 bytes of the JSON text, so the file on disk holds a
            // single base64 string rather than readable JSON.
            var str = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
            var result = FileManager.WriteToFile(_jsonPath, str);
            return result;
        }

        private void StartRunAsyn(ObservableCollection<PlayListData> playListDataList)
        {
            // Resets per-batch state before any task starts, so the count compared in the
            // callbacks refers to this batch only.
            CompleteCount = 0;
            // Clearing here means only this batch's programs and the screen's own credentials reach
            // the command file. The file is overwritten, not merged with what is already on disk.
            CommandFileJson.ProgramInfos.Clear();
            CommandFileJson.AuthenticUserInfos.Clear();
            if (_screenUserInfo != null)
            {
                CommandFileJson.AuthenticUserInfos.Add(_screenUserInfo);
            }

            foreach (var playListData in playListDataList)
            {
                // Each playlist gets its own background task; the second lambda receives the
                // task's result (1 for success, -1 for failure) once that playlist has finished.
                TaskAsyncHelper.RunAsync(() =>
                    {
                        if (playListData == null)
                        {
                            return -1;
                        }
                        return StartExport(playListData);
                    },
                    (res) =>
                    {
                        // Callbacks from different tasks can overlap, so counting, failure
                        // reporting and the final save all run under the same lock the workers use
                        // for the command model.
                        lock (commandFileLock)
                        {
                            // Every finished playlist is counted, successful or not. A failure
                            // also sends an ERROR keyed by playlist name with IS_NOT_EXIST_FILE,
                            // in addition to the OTHER_ERROR that StartExport sends for the same
                            // playlist.
                            if (res > 0)
                            {
                                CompleteCount++;
                            }
                            else
                            {
                                CompleteCount++;
                                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                                {
                                    Type = CallBackTypeEnum.ERROR,
                                    Key = playListData.name,
                                    Value = PathErrorType.IS_NOT_EXIST_FILE.ToString(),
                                });
                            }
                            // The batch is complete when the count equals the number of playlists.
                            // The command file is written only if at least one program succeeded,
                            // which also keeps SaveJsonFile's default-selection step away from an
                            // empty list. Complete is sent either way.
                            if (CompleteCount == playListDataList.Count)
                            {
                                if (CommandFileJson.ProgramInfos.Count > 0)
                                {
                                    SaveJsonFile(CommandFileJson);
                                }
                                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                                {
                                    Type = CallBackTypeEnum.Complete,
                                });
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Runs on a worker task. It converts text to images, writes the program JSON files, copies
        /// the media and only then records the playlist in the command model. It returns 1 on
        /// success and -1 on any failure, after removing the playlist's entry and sending ERROR
        /// with OTHER_ERROR.
        /// </summary>
        public int StartExport(PlayListData playListData)
        {
            try
            {
                string playlistJsonFileMd5 = null;
                // The result of CheckTextToImage replaces the argument, so every later step (JSON
                // files, media copy, command entry) works on the converted playlist.
                PlayListData model = ModelBLL.PublishBLL.GetInstance().CheckTextToImage(playListData, null, PlaylistEditViewType.Playlist, false, !_isExport);
                playListData = model;
                // The playlist JSON's MD5 comes out through the ref parameter and becomes the
                // program identifier in the command file.
                if (CreatePlaylistJsonFile(playListData, ref playlistJsonFileMd5))
                {
                    if (CopyMediaFile(playListData))
                    {
                        AddToExportCommandFile(playListData, playlistJsonFileMd5);
                        // Success is keyed by the playlist UUID, while the error callbacks in this
                        // method are keyed by the playlist name.
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>
                        {
                            Type = CallBackTypeEnum.OPERATION_DONE,
                            Key = playListData.uuid.ToString()
                        });
                        return 1;
                    }
                    RemoveProgramInfo(playListData.name);
                    _interactionListener?._callBack(new CallBackResult<FileTransfered>
                    {
                        Type = CallBackTypeEnum.ERROR,
                        Key = playListData.name,
                        Value = PathErrorType.OTHER_ERROR.ToString()
                    });
                    return -1;
                }
                RemoveProgramInfo(playListData.name);
                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                {
                    Type = CallBackTypeEnum.ERROR,
                    Key = playListData.name,
                    Value = PathErrorType.OTHER_ERROR.ToString()
                });
                return -1;
            }
            catch (Exception exception)
            {
                RemoveProgramInfo(playListData.name);
                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                {
                    Type = CallBackTypeEnum.ERROR,
                    Key = playListData.name,
                    Value = PathErrorType.OTHER_ERROR.ToString()
                });
                return -1;
            }
        }

        /// <summary>
        /// Removes the first entry with the given name, under the command lock. Breaking right
        /// after Remove is required, because continuing a foreach over a list that has just changed
        /// would throw InvalidOperationException. A successful removal also lowers CompleteCount.
        /// </summary>
        private void RemoveProgramInfo(string name)
        {
            lock (commandFileLock)
            {
                if (CommandFileJson != null && CommandFileJson.ProgramInfos != null && CommandFileJson.ProgramInfos.Count > 0)
                {
                    foreach (var programInfo in CommandFileJson.ProgramInfos)
                    {
                        if (programInfo.Name == name)
                        {
                            if (CommandFileJson.ProgramInfos.Remove(programInfo))
                            {
                                CompleteCount--;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one ProgramInfo per exported playlist. Any earlier entry with the same name is
        /// replaced, so a name exported twice in one batch keeps only the last entry. Url equals
        /// the playlist name, the same name used for the program\&lt;name&gt; folder.
        /// </summary>
        private void AddToExportCommandFile(PlayListData palylistData, string identifier)
        {
            // The thumbnail's file name is computed before taking the lock since it only reads the
            // playlist; CopyMediaFile copies that file into the program folder under the same
            // name.
            string thumbnailName = null;
            if (palylistData.thumbpath != null)
            {
                thumbnailName = Path.GetFileName(palylistData.thumbpath);
            }
            lock (commandFileLock)
            {
                var programInfo = CommandFileJson.ProgramInfos?.FirstOrDefault(x => x.Name == palylistData.name);
                if (programInfo != null)
                {
                    CommandFileJson.ProgramInfos.Remove(programInfo);
                }
                // The identifier is the MD5 of the playlist JSON when one was produced, otherwise
                // the playlist UUID. Both branches are otherwise identical, and the size comes
                // from OwnFileSize, which must hold a number.
                if (string.IsNullOrWhiteSpace(identifier))
                {
                    var program = new ProgramInfo
                    {
                        Name = palylistData.name,
                        Identifier = palylistData.uuid.ToString(),
                        IsImport = true,
                        IsPlay = false,
                        Size = Convert.ToInt64(palylistData.OwnFileSize),
                        Url = palylistData.name,
                        ThumbnailName = thumbnailName,
                        Version = "1.0"
                    };
                    CommandFileJson.ProgramInfos.Add(program);
                }
                else
                {
                    var program = new ProgramInfo
                    {
                        Name = palylistData.name,
                        Identifier = identifier,
                        IsImport = true,
                        IsPlay = false,
                        Size = Convert.ToInt64(palylistData.OwnFileSize),
                        Url = palylistData.name,
                        ThumbnailName = thumbnailName,
                        Version = "1.0"
                    };
                    CommandFileJson.ProgramInfos.Add(program);
                }
            }
        }

        /// <summary>
        /// Copies a file into path\fileName in 10,240-byte chunks without progress reporting,
        /// creating the folder on demand. A destination file that already exists counts as success
        /// and is neither compared nor overwritten. Any exception yields false.
        /// </summary>
        private bool CopyFileToDesPath(string str, string path, string fileName)
        {
            try
            {
                // Held for the whole copy, so this overload copies only one file at a time per
                // instance even when several playlist tasks call it.
                lock (lockobj1)
                {
                    if (File.Exists(path + "\\" + fileName))
                    {
                        return true;
                    }
                    if (!Directory.Exists(path))
                    {
                        //创建uuid缓存中需要的目录
                        Directory.CreateDirectory(path);
                    }

                    FileStream fileStreamIn = new FileStream(str, FileMode.Open, FileAccess.Read);
                    FileStream fileStreamOut = new FileStream(path + "\\" + fileName, FileMode.Create, FileAccess.Write);

                    long totalLength = fileStreamIn.Length;

                    byte[] buffer = new byte[transferSize];
                    int bytesRead = fileStreamIn.Read(buffer, 0, buffer.Length);
                    long progress = 0;

                    while (bytesRead != 0)
                    {
                        fileStreamOut.Write(buffer, 0, bytesRead);
                        fileStreamOut.Flush();

                        bytesRead = fileStreamIn.Read(buffer, 0, buffer.Length);
                        progress += bytesRead;
                        progress = 0;
                    }
                    fileStreamIn.Close();
                    fileStreamOut.Close();
                    return true;
                }

            }
            catch (Exception exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Progress-reporting copy. totalLength is the whole playlist size used as the progress
        /// scale, totalCount is the widget count of the scene, and key identifies the playlist in
        /// the callbacks.
        /// </summary>
        private bool CopyFileToDesPath(string str, string path, string fileName, long totalLength, int totalCount, string key)
        {
            try
            {
                lock (lockobj)
                {
                    // An already existing file is reported as one widget's share of 80 progress
                    // units using integer division, so with 3 widgets the value is "26", and then
                    // counts as success.
                    if (File.Exists(path + "\\" + fileName))
                    {
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>
                        {
                            Type = CallBackTypeEnum.PROGRESS_CHANGED,
                            Value = (80 / totalCount).ToString(),
                            Key = key
                        });
                        return true;
                    }
                    if (!Directory.Exists(path))
                    {
                        //创建uuid缓存中需要的目录
                        Directory.CreateDirectory(path);
                    }

                    FileStream fileStreamIn = new FileStream(str, FileMode.Open, FileAccess.Read);
                    FileStream fileStreamOut = new FileStream(path + "\\" + fileName, FileMode.Create, FileAccess.Write);

                    byte[] buffer = new byte[transferSize];
                    int bytesRead = fileStreamIn.Read(buffer, 0, buffer.Length);
                    long progress = 0;

                    while (bytesRead != 0)
                    {
                        fileStreamOut.Write(buffer, 0, bytesRead);
                        fileStreamOut.Flush();

                        bytesRead = fileStreamIn.Read(buffer, 0, buffer.Length);
                        progress += bytesRead;
                        // Integer arithmetic in long before the conversion: "0.1" is sent each
                        // time the bytes since the last report reach 1/500 of totalLength. With a
                        // 5,000,000-byte playlist the step is 10,000 bytes, so every 10,240-byte
                        // chunk reports. A totalLength of 0 makes the long division throw, which
                        // the catch turns into false.
                        double result = progress * 500L / totalLength;
                        if (result >= 1d)
                        {
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>
                            {
                                Type = CallBackTypeEnum.PROGRESS_CHANGED,
                                Value = "0.1",
                                Key = key
                            });
                            progress = 0;
                        }
                    }
                    fileStreamIn.Close();
                    fileStreamOut.Close();
                    return true;
                }

            }
            catch (Exception exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies everything a playlist needs into the export folders: scene and playlist
        /// thumbnails into program\&lt;name&gt;, and media, office, audio, texture and border files
        /// into the media folder. It returns false at the first required copy that fails.
        /// </summary>
        private bool CopyMediaFile(PlayListData playListData)
        {
            if (!Directory.Exists(_mediaPath))
            {
                DirectoryInfo info = new DirectoryInfo(_mediaPath);
                info.Create();
            }
            // Scene thumbnails are looked up in a per-playlist folder under the configured
            // thumbnail path, using each scene's thumbnail file name.
            string screenPic = ConfigFileManager.ScenePageThumbnailPicPath + "\\" + playListData.name;

            foreach (var scene in playListData.sceneItems)
            {
                if (Directory.Exists(screenPic) && !string.IsNullOrEmpty(scene.thumbnail))
                {
                    string thumbnailScreenSource = Path.Combine(screenPic, scene.thumbnail);
                    if (thumbnailScreenSource != null && File.Exists(thumbnailScreenSource))
                    {
                        string DesFileDir = Path.Combine(_programPath, playListData.name);
                        if (!Directory.Exists(DesFileDir))
                        {
                            Directory.CreateDirectory(DesFileDir);
                        }
                        var thumbFileName = Path.GetFileName(thumbnailScreenSource);
                        // Overwrites any thumbnail already in the program folder, unlike the media
                        // copies, which keep an existing file.
                        File.Copy(thumbnailScreenSource, Path.Combine(DesFileDir, thumbFileName), true);
                    }
                }

                // The count covers page widgets plus all widgets inside containers and is used as
                // the divisor of each progress share. Skipping scenes with zero widgets keeps 80 /
                // widgetCount from dividing by zero, but it also skips that scene's container
                // borders and audio.
                int widgetCount = scene.page.widgets.Count;
                foreach (var widgetContainer in scene.page.widgetContainers)
                {
                    widgetCount += widgetContainer.contents.Widgets.Count;
                }

                if (widgetCount <= 0)
                {
                    continue;
                }

                foreach (var widget in scene.page.widgets)
                {
                    if (!string.IsNullOrWhiteSpace(widget.originalDataSource))
                    {
                        if (File.Exists(widget.originalDataSource))
                        {
                            // The playlist size is the progress scale of the copy below, so a
                            // missing or "0" value is computed and cached on the playlist first.
                            if (playListData.OwnFileSize == "0" || string.IsNullOrWhiteSpace(playListData.OwnFileSize))
                            {
                                playListData.OwnFileSize = WidgetDataOperationBLL.GetInstance().GetOwnFileSize(playListData).ToString();
                            }

                            // The source is stored in the media folder under its dataSource name,
                            // the same name WidgetConvertToDesUnit records. Inside the copy
                            // progress is keyed by UUID, while the per-widget share sent here is
                            // keyed by playlist name.
                            if (CopyFileToDesPath(widget.originalDataSource, _mediaPath, widget.dataSource, Convert.ToInt64(playListData.OwnFileSize), widgetCount, playListData.uuid.ToString()))
                            {
                                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                                {
                                    Type = CallBackTypeEnum.PROGRESS_CHANGED,
                                    Value = (80 / widgetCount).ToString(),
                                    Key = playListData.name
                                });
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    // Office widgets carry extra files described by their metadata, so they are
                    // copied separately even when the widget's own source was already copied
                    // above.
                    if (widget.type == "OfficeControl")      //如果是office文件
                    {
                        if (!CopyOfficeMedia(widget, playListData.name))
                        {
                            return false;
                        }
                    }
                    // Audio attached to text and image-text widgets lives under the config path. A
                    // missing audio file or a failed copy is skipped without failing the export,
                    // unlike widget media.
                    if (widget.type == MediaTypeEnum.IMAGETEXT.ToString() || widget.type == MediaTypeEnum.TEXT.ToString())      //图文或文字控件
                    {
                        var list = widget.border.AudioListData.audioList;
                        if (list != null && list.Count > 0)
                        {
                            foreach (var item in list)
                            {
                                var audioPath = ConfigFileManager.ConfigPath + "\\" + item.dataSource;
                                if (File.Exists(audioPath))
                                {
                                    if (CopyFileToDesPath(audioPath, _mediaPath, item.dataSource))
                                    {
                                        _interactionListener?._callBack(new CallBackResult<FileTransfered>
                                        {
                                            Type = CallBackTypeEnum.PROGRESS_CHANGED,
                                            Value = (80 / widgetCount).ToString()
                                        });
                                    }
                                }
                            }
                        }
                    }
                    // Colored text widgets may use a texture image, which CopyColorfulTextPic
                    // copies under the name recorded in the playlist manifest.
                    if (widget.type == MediaTypeEnum.COLORCHINESETEXT.ToString())      //如果是异形字控件
                    {
                        if (!CopyColorfulTextPic(widget, widgetCount))
                        {
                            return false;
                        }
                    }
                }
                foreach (var widgetContainer in scene.page.widgetContainers)
                {
                    if (widgetContainer.border != null)
                    {
                        string borderSource = widgetContainer.border.BorderSource;
                        if (File.Exists(borderSource))
                        {
                            // Border images are stored as MD5 plus extension, the same name
                            // CreatePlaylistJsonFile records for borders, so the manifest and the
                            // media folder agree.
                            if (CopyFileToDesPath(borderSource, _mediaPath, FileManager.GetMD5WithFilePath(borderSource) + Path.GetExtension(borderSource)))
                            {
                                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                                {
                                    Type = CallBackTypeEnum.PROGRESS_CHANGED,
                                    Value = (80 / widgetCount).ToString(),
                                    Key = playListData.name
                                });
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    // Widgets inside containers get the same media, office and colored text
                    // handling as page widgets; only the audio handling differs, done per
                    // container below.
                    foreach (var widget in widgetContainer.contents.Widgets)
                    {
                        if (!string.IsNullOrWhiteSpace(widget.originalDataSource))
                        {
                            if (File.Exists(widget.originalDataSource))
                            {
                                if (playListData.OwnFileSize == "0" || string.IsNullOrWhiteSpace(playListData.OwnFileSize))
                                {
                                    playListData.OwnFileSize = WidgetDataOperationBLL.GetInstance().GetOwnFileSize(playListData).ToString();
                                }
                                if (CopyFileToDesPath(widget.originalDataSource, _mediaPath, widget.dataSource, Convert.ToInt64(playListData.OwnFileSize), widgetCount, playListData.uuid.ToString()))
                                {
                                    _interactionListener?._callBack(new CallBackResult<FileTransfered>
                                    {
                                        Type = CallBackTypeEnum.PROGRESS_CHANGED,
                                        Value = (80 / widgetCount).ToString(),
                                        Key = playListData.name
                                    });
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        if (widget.type == "OfficeControl")      //如果是office文件
                        {
                            if (!CopyOfficeMedia(widget, playListData.name))
                            {
                                return false;
                            }
                        }
                        if (widget.type == MediaTypeEnum.COLORCHINESETEXT.ToString())      //如果是异形字控件
                        {
                            if (!CopyColorfulTextPic(widget, widgetCount))
                            {
                                return false;
                            }
                        }
                    }

                    // Container audio comes from the container border; with no border the
                    // null-conditional gives null and nothing is copied.
                    var list = widgetContainer.border?.AudioListData.audioList;
                    if (list != null && list.Count > 0)
                    {
                        foreach (var item in list)
                        {
                            var audioPath = ConfigFileManager.ConfigPath + "\\" + item.dataSource;
                            if (File.Exists(audioPath))
                            {
                                if (CopyFileToDesPath(audioPath, _mediaPath, item.dataSource))
                                {
                                    _interactionListener?._callBack(new CallBackResult<FileTransfered>
                                    {
                                        Type = CallBackTypeEnum.PROGRESS_CHANGED,
                                        Value = (80 / widgetCount).ToString()
                                    });
                                }
                            }
                        }
                    }
                }
            }

            try
            {
                // The playlist thumbnail goes to program\<name> and overwrites an existing copy.
                // Any error here fails the whole playlist even though all media were already
                // copied.
                if (playListData.thumbpath != null && File.Exists(playListData.thumbpath))
                {
                    string DesFileDir = Path.Combine(_programPath, playListData.name);
                    if (!Directory.Exists(DesFileDir))
                    {
                        Directory.CreateDirectory(DesFileDir);
                    }
                    var thumbFileName = Path.GetFileName(playListData.thumbpath);
                    File.Copy(playListData.thumbpath, Path.Combine(DesFileDir, thumbFileName), true);
                }
            }
            catch (Exception exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies an office widget's files into the media folder. The head image and the source
        /// document are copied without checking the result; each page image is stored twice, as MD5
        /// plus extension in the media folder and under its own name in
        /// media\OfficeFile\&lt;Guid&gt;. It returns false when a page image copy fails.
        /// </summary>
        private bool CopyOfficeMedia(WidgetData WidgetItem, string playListDataName)
        {
            if (WidgetItem.dataSource != null)
            {
                // Rewrites the widget's source path to its location inside the export media
                // folder; the change stays on the widget object passed in.
                WidgetItem.originalDataSource = Path.Combine(_mediaPath, WidgetItem.dataSource);
            }
            var officeData = new OfficeData();
            // Metadata arrives either as a typed OfficeData or as another object whose ToString
            // gives JSON, which is then deserialized.
            if (!(WidgetItem.metadata is OfficeData))
            {
                officeData = iJsonConvert.DeserializeObject<OfficeData>(WidgetItem.metadata.ToString());
            }
            else
            {
                officeData = (OfficeData)WidgetItem.metadata;
            }
            if (File.Exists(officeData.HeadImagePath))
            {
                var imageName = FileManager.GetMD5WithFilePath(officeData.HeadImagePath) + Path.GetExtension(officeData.HeadImagePath);
                CopyFileToDesPath(officeData.HeadImagePath, _mediaPath, imageName);
            }
            CopyFileToDesPath(officeData.OfficeOrgPath, _mediaPath, FileManager.GetMD5WithFilePath(officeData.OfficeOrgPath) + Path.GetExtension(officeData.OfficeOrgPath));
            foreach (var imagePath in officeData.ImagePaths)
            {
                if (CopyFileToDesPath(imagePath, _mediaPath, FileManager.GetMD5WithFilePath(imagePath) + Path.GetExtension(imagePath)))
                {
                    if (CopyFileToDesPath(imagePath, Path.Combine(_mediaPath, "OfficeFile", officeData.Guid), Path.GetFileName(imagePath)))
                    {
                        // Each page image copied adds one progress unit keyed by playlist name,
                        // independent of the widget count used elsewhere.
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>
                        {
                            Type = CallBackTypeEnum.PROGRESS_CHANGED,
                            Value = 1.ToString(),
                            Key = playListDataName
                        });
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
            return true;
        }

        /// <summary>
        /// Only texture effects need a file: the temporary texture is copied into the media folder
        /// under the name in TexturePath. A missing temporary file, or any other effect type,
        /// returns true without copying.
        /// </summary>
        private bool CopyColorfulTextPic(WidgetData WidgetItem, int widgetCount)
        {
            var metaData = new ColorfulTextMediaInfo();
            if (!(WidgetItem.metadata is ColorfulTextMediaInfo))
            {
                metaData = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(WidgetItem.metadata.ToString());
            }
            else
            {
                metaData = (ColorfulTextMediaInfo)WidgetItem.metadata;
            }
            var effectTypeInfo = metaData.ContentInfo.TextProperty.EffectTypeInfo;
            if (effectTypeInfo.EffectType == ColorfulTextEffectType.TEXTURE)             //需要拷贝异形字对应的图片源
            {
                var orgPath = effectTypeInfo.TempTexturePath;
                var texturePath = effectTypeInfo.TexturePath;
                if (File.Exists(orgPath))
                {
                    if (CopyFileToDesPath(orgPath, _mediaPath, texturePath))
                    {
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>
                        {
                            Type = CallBackTypeEnum.PROGRESS_CHANGED,
                            Value = (80 / widgetCount).ToString()
                        });
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the manifest of every file the playlist uses, then writes constraints, playlist,
        /// play solution, relation and planlist files into program\&lt;name&gt; in that order. Each
        /// step needs the previous one to succeed and adds 4 progress units, 20 in all. It returns
        /// true only when all five succeed, with the playlist file's MD5 set through the ref
        /// parameter.
        /// </summary>
        private bool CreatePlaylistJsonFile(PlayListData playListModel, ref string playlistJsonFileMd5)
        {
            string planlistXmlMd5 = null;

            ConvertToJSONFile jsConvert = new ConvertToJSONFile();
            jsConvert.FolderPath = _programPath + "\\" + playListModel.name;
            var programUnits = new List<DesUnit>();

            foreach (var scene in playListModel.sceneItems)
            {
                foreach (var widget in scene.page.widgets)
                {
                    // Page widgets receive the converter so their text audio lists are written and
                    // the group id lands on the widget; container widgets below are converted
                    // without it.
                    programUnits.AddRange(WidgetConvertToDesUnit(widget, jsConvert));                 
                }
                foreach (var container in scene.page.widgetContainers)
                {
                    if (container.border != null)
                    {
                        string BorderSource = container.border.BorderSource;
                        if (File.Exists(BorderSource))
                        {
                            FileInfo info = new FileInfo(BorderSource);
                            // Border entries use MD5 plus extension as the file name, matching the
                            // name CopyMediaFile gives the copied border.
                            string md5 = FileManager.GetMD5WithFilePath(BorderSource);
                            programUnits.Add(new DesUnit()
                            {
                                fileName = md5 + Path.GetExtension(BorderSource),
                                md5 = md5,
                                size = info.Length,
                                type = "PICTURE"
                            });
                        }
                        
                    }
                    
                    foreach (var widget in container.contents.Widgets)
                    {                      
                        programUnits.AddRange(WidgetConvertToDesUnit(widget));
                    }
                    var audioList = container.border?.AudioListData.audioList;
                    if (audioList != null && audioList.Count > 0)
                    {
                        foreach (var item in audioList)
                        {
                            var audioPath = ConfigFileManager.ConfigPath + "\\" + item.dataSource;
                            if (File.Exists(audioPath))
                            {
                                // For audio the MD5 is taken from the file name rather than
                                // computed from the contents.
                                var md5 = Path.GetFileNameWithoutExtension(audioPath);
                                long size = FileManager.GetFileSizeByFilePath(audioPath);
                                programUnits.Add(new DesUnit()
                                {
                                    fileName = item.dataSource,
                                    md5 = md5,
                                    size = size,
                                    type = MediaTypeEnum.AUDIO.ToString()
                                });
                            }
                        }
                    }
                    string contentFileName = "";
                    // Writes the container's audio list, possibly null when there is no border.
                    // The returned group id is stored on the container before WritePlaylist
                    // receives the playlist.
                    string audioGroupId = jsConvert.WriteAudioList(out contentFileName, container.border?.AudioListData);

                    container.audioGroup = audioGroupId;
                }
            }

            string constraintsFilePath;
            if (jsConvert.WriteConstraints(out constraintsFilePath, null, null))
            {
                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                {
                    Type = CallBackTypeEnum.PROGRESS_CHANGED,
                    Value = "4",
                    Key = playListModel.name
                });

                // The playlist is written with Id 0; this also changes the object passed in.
                playListModel.Id = 0;

                string playlistFilePath;
                
                if(jsConvert.WritePlaylist(out playlistFilePath, playListModel, _isExport, true))
                {
                    // This MD5 is the playlist file's fingerprint and becomes the program
                    // identifier in the command file.
                    playlistJsonFileMd5 = FileManager.GetMD5WithFilePath(playlistFilePath);
                    _interactionListener?._callBack(new CallBackResult<FileTransfered>
                    {
                        Type = CallBackTypeEnum.PROGRESS_CHANGED,
                        Value = "4",
                        Key = playListModel.name
                    });

                    string playSolutionFilePath;
                    if (jsConvert.WritePlaySolution(out playSolutionFilePath, null, null))
                    {
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>
                        {
                            Type = CallBackTypeEnum.PROGRESS_CHANGED,
                            Value = "4",
                            Key = playListModel.name
                        });
                        string playSolutionRelationFilePath;
                        if (jsConvert.WritePlaySolutionRelation(out playSolutionRelationFilePath, null, null, null))
                        {
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>
                            {
                                Type = CallBackTypeEnum.PROGRESS_CHANGED,
                                Value = "4",
                                Key = playListModel.name
                            });
                            // The planlist ties the four written files together with the media
                            // manifest. Each path is wrapped in a one-element list because one
                            // export holds exactly one playlist.
                            if (jsConvert.WritePlanlist
                                (out planlistXmlMd5,
                                new List<string>() { playSolutionRelationFilePath },
                                new List<string>() { playSolutionFilePath },
                                new List<string>() { playlistFilePath },
                                new List<string>() { constraintsFilePath },
                                programUnits, playListModel.name, playListModel))
                            {
                                _interactionListener?._callBack(new CallBackResult<FileTransfered>
                                {
                                    Type = CallBackTypeEnum.PROGRESS_CHANGED,
                                    Value = "4"
                                });
                                return true;
                            }
                        }
                    }
                }
                
            }
            return false;
        }

        /// <summary>
        /// Set by StartExport for the whole batch and read by every worker task of that batch.
        /// </summary>
        private bool _isExport { get; set; }

        /// <summary>
        /// Turns one widget into manifest entries (file name, MD5, size, type). Office widgets list
        /// the head image and page images under MD5 names; other widgets with a source list their
        /// dataSource, and texture text and, with a converter, text audio add further entries.
        /// </summary>
        private List<DesUnit> WidgetConvertToDesUnit(WidgetData WidgetItem, ConvertToJSONFile jsConvert = null)
        {
            var JsonResults = new List<DesUnit>();
            if (WidgetItem.type == "OfficeControl")
            {
                var officeData = new OfficeData();
                if (!(WidgetItem.metadata is OfficeData))
                {
                    officeData = iJsonConvert.DeserializeObject<OfficeData>(WidgetItem.metadata.ToString());
                }
                else
                {
                    officeData = (OfficeData)WidgetItem.metadata;
                }
                if (File.Exists(officeData.HeadImagePath))
                {
                    var md5 = FileManager.GetMD5WithFilePath(officeData.HeadImagePath);
                    var officeHeadImageName = md5 + Path.GetExtension(officeData.HeadImagePath);
                    JsonResults.Add(new DesUnit()
                    {
                        fileName = officeHeadImageName,
                        md5 = md5,
                        size = FileManager.GetFileSizeByFilePath(officeData.HeadImagePath),
                        type = "PICTURE"
                    });
                }
                foreach (var ImagePath in officeData.ImagePaths)
                {
                    var md5 = FileManager.GetMD5WithFilePath(ImagePath);
                    var cacheImageName = md5 + Path.GetExtension(ImagePath);
                    var imageSize = FileManager.GetFileSizeByFilePath(ImagePath);
                    JsonResults.Add(new DesUnit()
                    {
                        fileName = cacheImageName,
                        md5 = md5,
                        size = imageSize,
                        type = "PICTURE"
                    });
                }
            }
            else if (WidgetItem.originalDataSource != null)
            {
                DesUnit desUnit = new DesUnit();
                desUnit.fileName = WidgetItem.dataSource;
                if (WidgetItem.dataSource != null)
                {
                    // The MD5 is the part of dataSource before the first dot, so "abc.def.mp4"
                    // gives "abc"; a name without a dot is used whole.
                    if (WidgetItem.dataSource.Contains("."))
                    {
                        desUnit.md5 = WidgetItem.dataSource.Split('.')[0];
                    }
                    else
                    {
                        desUnit.md5 = WidgetItem.dataSource;
                    }
                    desUnit.fileName = WidgetItem.dataSource;
                }
                desUnit.type = WidgetItem.type;
                desUnit.name = WidgetItem.name;
                // A null filesize leaves size at the DesUnit default.
                if (WidgetItem.filesize != null) desUnit.size = (long)WidgetItem.filesize;
                JsonResults.Add(desUnit);
            }

            if (WidgetItem.type == MediaTypeEnum.COLORCHINESETEXT.ToString())
            {
                var metaData = new ColorfulTextMediaInfo();
                if (!(WidgetItem.metadata is ColorfulTextMediaInfo))
                {
                    metaData = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(WidgetItem.metadata.ToString());
                }
                else
                {
                    metaData = (ColorfulTextMediaInfo)WidgetItem.metadata;
                }
                var effectTypeInfo = metaData.ContentInfo.TextProperty.EffectTypeInfo;
                if (effectTypeInfo.EffectType == ColorfulTextEffectType.TEXTURE)             //需要拷贝异形字对应的图片源
                {
                    var orgPath = effectTypeInfo.TempTexturePath;
                    var texturePath = effectTypeInfo.TexturePath;
                    if (File.Exists(orgPath))
                    {
                        // The texture's MD5 comes from the TexturePath file name, while the size
                        // is read from the temporary source file that CopyColorfulTextPic copies.
                        var md5 = Path.GetFileNameWithoutExtension(texturePath);
                        long size = FileManager.GetFileSizeByFilePath(orgPath);
                        
                        JsonResults.Add(new DesUnit
                        {
                            fileName = texturePath,
                            md5 = md5,
                            size = size,
                            type = MediaTypeEnum.COLORCHINESETEXT.ToString()
                        });
                    }
                }
            }


            // Only calls that pass a converter, which are the page widgets in
            // CreatePlaylistJsonFile, add text audio entries and write the audio list; the group
            // id is stored on the widget so the playlist JSON written later receives it.
            if (jsConvert != null)
            {
                if (WidgetItem.type == MediaTypeEnum.IMAGETEXT.ToString() || WidgetItem.type == MediaTypeEnum.TEXT.ToString())
                {
                    foreach (var item in WidgetItem.border.AudioListData.audioList)
                    {
                        var audioPath = ConfigFileManager.ConfigPath + "\\" + item.dataSource;
                        if (File.Exists(audioPath))
                        {
                            var md5 = Path.GetFileNameWithoutExtension(audioPath);
                            long size = FileManager.GetFileSizeByFilePath(audioPath);
                            JsonResults.Add(new DesUnit
                            {
                                fileName = item.dataSource,
                                md5 = md5,
                                size = size,
                                type = MediaTypeEnum.AUDIO.ToString()
                            });
                        }                      
                    }
                    string contentFileName = "";
                    string audioGroupId = jsConvert.WriteAudioList(out contentFileName, WidgetItem.border.AudioListData);

                    WidgetItem.AudioGroup = audioGroupId;
                }
               
            }

            return JsonResults;
        }
    }
}
