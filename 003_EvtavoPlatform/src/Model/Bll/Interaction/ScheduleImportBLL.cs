/*
 * Imports an exported program package from a folder into the local playlist and schedule stores.
 * StartImport(List) first checks the package with IsStart: the command file must parse, media
 * files must exist, there must be disk space, and names must not clash. Any problem is shown in a
 * dialog; otherwise StartRunAsyn imports each ProgramInfo on a background task. Each program is
 * imported in two ordered stages. ImportPlaylist converts the playlists, copies their media and
 * stores them, giving them new uuids. ImportScheduleList then builds schedules that point at those
 * stored uuids. CommandFileJson and IsExport carry state from the check stage into the import
 * stage, and progress goes to the optional listener as CallBackResult values.
 */
using Newtonsoft.Json;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Model.JsonModel.ColorfulText;
using Evtavo.Platform.Model.JsonModel.USBProgram;
using Evtavo.Platform.Source.Bll.Convert;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using PlaylistData = Evtavo.Platform.Source.Data.PlayListData;
using PlaySolutionRelationModel = Evtavo.Platform.Source.JsonModel.PlaySolutionRelation;
using SolutionListModel = Evtavo.Platform.Source.JsonModel.planlist;

namespace Evtavo.Platform.Model.Bll.Interaction
{
    /// <summary>
    /// Each instance holds one package's derived paths and parsed command file, while the import
    /// root itself lives in a static property that every instance shares.
    /// </summary>
    public class ScheduleImportBLL
    {

        private string _jsonPath;//导入的节目单文本路径
        private string _mediaPath;//节目单中节目素材路径
        private string _programPath;//节目单路径
        /// <summary>
        /// Chunk size for the stream copies: 10 * 1024 = 10240 bytes per read, so a 25 KB file is
        /// copied as 10240 + 10240 + 5120 bytes.
        /// </summary>
        private int transferSize = 10 * 1024;//单次传输的大小
        /// <summary>
        /// Starts as an empty model and is replaced by IsStart when command.json exists;
        /// StartRunAsyn reloads it from disk only when it is null.
        /// </summary>
        private USBProgramJsonModel CommandFileJson = new USBProgramJsonModel();//json文件
        /// <summary>
        /// Passed by ref into ConverToPlaylistDataList, which sets it to true for each playlist it
        /// reads, and then handed to ConvertToJSONFile.ConverToPlayListData.
        /// </summary>
        private bool IsExport = true;//是否设置了导出权限

        #region 构造

        /// <summary>
        /// Private so that a package can only be opened through a constructor that supplies the
        /// import root.
        /// </summary>
        private ScheduleImportBLL()
        {
            //无参访问禁用 
        }
        /// <summary>
        /// 回调接口
        /// </summary>
        private InteractionListener<FileTransfered> _interactionListener
        {
            get;
            set;
        }
        /// <summary>
        /// Static, so constructing any instance overwrites it for all of them; already built
        /// instances are unaffected because InitData copies the derived paths into instance fields.
        /// </summary>
        private static string _ImportPath { get; set; }
        public ScheduleImportBLL(string importPath)
        {
            // EndsWith here is case-sensitive: "D:\export" becomes "D:\export\nova",
            // "D:\export\nova" stays as is, and "D:\export\NOVA" gets a second "\nova" appended.
            if (!importPath.EndsWith("nova"))
            {
                _ImportPath = importPath + @"\nova";
            }
            else
            {
                _ImportPath = importPath;
            }
            // Must run after _ImportPath is set, because the three package paths are built from
            // it.
            InitData();
        }

        /// <summary>
        /// 标准导入节目单构造
        /// </summary>
        /// <param name="interactionListener"></param>
        public ScheduleImportBLL(InteractionListener<FileTransfered> interactionListener, String ImportPath)
        {
            // The listener may be null; every callback in this class goes through ?., so an
            // instance without a listener imports silently.
            _interactionListener = interactionListener;
            if (!ImportPath.EndsWith("nova"))
            {
                _ImportPath = ImportPath + @"\nova";
            }
            else
            {
                _ImportPath = ImportPath;
            }
            InitData();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Package layout under the root: command.json lists the programs, media holds the
            // source files, and program holds one subfolder per ProgramInfo.Url.
            _jsonPath = _ImportPath + @"\command.json";
            _mediaPath = _ImportPath + @"\media";
            _programPath = _ImportPath + @"\program";
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 根据母版名称获得母版模型
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        private PlaylistData GetBottomByName(String Name)
        {
            // Looks up the bottom playlist schedule entry by name through ScheduleBLL, then loads
            // the full playlist model by that entry's uuid.
            PlaylistData data = PlayListModelBLL.GetInstance().GetModelByGuid(ScheduleBLL.GetInstance().GetBottomPlaylistModel(Name).uuid);
            return data;
        }

        /// <summary>
        /// 验证节目单
        /// 1.新节目单
        /// 2.重命名节目单名称，如果有节目单名称重复，需要用户确认是否覆盖
        /// </summary>
        /// <param name="scheduleDataList"></param>
        /// <returns></returns>
        private PathErrorType IsStart(List<ScheduleData> scheduleDataList, ref List<string> repeatPlaylistName)
        {
            // Takes the drive part of the config path, e.g. "C:" from "C:\App\Config", and queries
            // its free space; the result is compared below with a whole-megabyte total.
            string[] Disk = ConfigFileManager.ConfigPath.Split('\\');
            long frSpace = GlobalAction.GetHardDiskSpace(Disk[0]);

            List<PlaylistData> OwnPlaylistList = PlayListModelBLL.GetInstance().GetPlayModelList();
            ConvertToJSONFile converter = new ConvertToJSONFile();
            // When command.json is absent every check is skipped and NoError is returned.
            if (File.Exists(_jsonPath))
            {
                // GetJsonFileData returns null for an unreadable or empty file, which leads to
                // CommandJsonError. If no program has a version from 2 up to but not including 3,
                // the list comes back empty and the result is ImportSchedulingNull.
                CommandFileJson = GetJsonFileData();
                if (CommandFileJson != null && CommandFileJson.ProgramInfos != null)
                {
                    if (CommandFileJson.ProgramInfos.Count == 0)
                    {
                        return PathErrorType.ImportSchedulingNull;
                    }
                    List<PlaylistData> playlist = new List<PlaylistData>();
                    foreach (var item in CommandFileJson.ProgramInfos)
                    {
                        // A program whose name matches a schedule the caller already has is
                        // recorded as a clash; the list is passed by ref so the caller can show
                        // the names.
                        ScheduleData sch = scheduleDataList?.FirstOrDefault(x => x.Name == item.Name);
                        if (sch != null)
                        {
                            if (!repeatPlaylistName.Contains(sch.Name))
                                repeatPlaylistName.Add(sch.Name);
                        }
                        // Loads every playlist file of the program. Playlist names are checked
                        // against the stored playlists after all programs have been read.
                        playlist.AddRange(ConverToPlaylistDataList(item, ref IsExport));
                    }
                    playlist = playlist.Where(x => x != null).ToList();//预加载playlist
                    foreach (PlaylistData item in playlist)
                    {
                        PlaylistData OwnData = null;
                        OwnData = OwnPlaylistList.FirstOrDefault(x => x.name == item.name);
                        if (OwnData != null)
                        {
                            if (!repeatPlaylistName.Contains(OwnData.name))
                                repeatPlaylistName.Add(OwnData.name);
                        }
                    }
                    // Only page-level widgets are checked here, not those inside widget
                    // containers. The first PICTURE, VIDEO or GIF widget whose dataSource is
                    // missing from the media folder ends the check with MediaFileIsNull.
                    foreach (var data in playlist)
                    {
                        PlaylistData tempdata = converter.ConverToPlayListData(data, IsExport);
                        foreach (SceneData engin in tempdata.sceneItems)
                        {
                            foreach (WidgetData Widget in engin.page.widgets)
                            {
                                switch (Widget.type)
                                {
                                    case "PICTURE":
                                    case "VIDEO":
                                    case "GIF":
                                        if (!File.Exists(Path.Combine(_mediaPath, Widget.dataSource)))
                                        {
                                            return PathErrorType.MediaFileIsNull;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    long Occpy = 0;
                    if (frSpace > 0)
                    {
                        // Sums the playlists' OwnFileSize byte counts and divides with integer
                        // division. For example, 629145600 + 524288000 bytes gives 1153433600 /
                        // 1048576 = 1100 MB, which fails when only 1000 MB are free. A null size
                        // string counts as 0, and when frSpace is 0 or less the space check is
                        // skipped.
                        Occpy = playlist.Sum(x => Convert.ToInt64(x.OwnFileSize)) / (1024 * 1024);
                        if (Occpy > frSpace)
                        {
                            return PathErrorType.NoHardDiskSpace;
                        }
                    }
                    // Name clashes are checked last, so the user is only asked about overwriting
                    // once the package has passed the empty, media and space checks.
                    if (repeatPlaylistName.Count > 0)
                    {
                        // The same name can be added by both the schedule check and the playlist
                        // check, so duplicates are removed before the caller builds its message.
                        repeatPlaylistName = repeatPlaylistName?.Distinct().ToList();
                        return PathErrorType.PlaylistNameIsRelicated;
                    }
                }
                else
                {
                    return PathErrorType.CommandJsonError;
                }
            }
            return PathErrorType.NoError;
        }
        /// <summary>
        /// 获取节目json文件数据
        /// </summary>
        /// <returns></returns>
        public USBProgramJsonModel GetJsonFileData()
        {
            // Returns null when the file cannot be read or lists no programs; otherwise the
            // version filter below may still leave an empty list, which callers treat separately.
            USBProgramJsonModel commandFileJson = FileManager.ObjectFromFileByBase64<USBProgramJsonModel>(_jsonPath);
            if (commandFileJson == null || commandFileJson.ProgramInfos == null || commandFileJson.ProgramInfos.Count < 1)
            {
                return null;
            }
            // Keeps programs whose version is from 2 up to but not including 3: "2.0" and "2.9"
            // stay, while "1.9" and "3.0" are dropped.
            commandFileJson.ProgramInfos = commandFileJson.ProgramInfos.Where(x => CustomConvert.ToDouble(x.Version) < 3 && CustomConvert.ToDouble(x.Version) >= 2).ToList();
            return commandFileJson;
        }
        /// <summary>
        /// 读取节目单获得母版GUID
        /// </summary>
        /// <param name="programInfo"></param>
        /// <returns></returns>
        private Guid GetBottomGuid(ProgramInfo programInfo, List<PlaylistData> playlistDataList)
        {
            List<ScheduleData> TemScheduleDataList = new List<ScheduleData>();
            SolutionListModel TemScheduleListModel = FileManager.ObjectFromFile<SolutionListModel>(_programPath + @"\" + programInfo.Url + @"\planlist.json");
            PlaySolutionRelationModel PlaySolutionRelation = FileManager.ObjectFromFile<PlaySolutionRelationModel>(_programPath + @"\" + programInfo.Url + @"\playSolutionRelation.json");
            if (PlaySolutionRelation == null)
                return Guid.Empty;
            Relation_schedule2playlist BottomPlaylist = null;
            // Each constraint file is paired with every relation in the relation file, and
            // constraints are matched by id inside that file.
            foreach (var item in TemScheduleListModel.scheduleConstraints)
            {
                ScheduleConstraints ScheduleConData = FileManager.ObjectFromFile<ScheduleConstraints>(_programPath + @"\" + programInfo.Url + @"\" + item.fileName);
                foreach (Relation Relation in PlaySolutionRelation.Relations)
                {
                    foreach (ConstraintsRelation SCitem in Relation.ScheduleConstraints)
                    {
                        constraints Constraint = ScheduleConData?.Constraints.FirstOrDefault(xx => xx.id == SCitem.ConstraintId);
                        if (Constraint.priority == (int)ScheduleType.BottomPlaylist)
                        {
                            PlaylistRelation Relation2 = SCitem.PlaylistRelations?.FirstOrDefault();
                            var playlistData = playlistDataList.FirstOrDefault(zz => zz.Id == Relation2.PlaylistId);
                            BottomPlaylist = new Relation_schedule2playlist()
                            {
                                scheduleName = programInfo.Name,
                                playlistuuid = playlistData.uuid,
                                scheduleuuid = "Bottom",
                            };
                        }
                    }
                }
            }
            if (BottomPlaylist != null)
            {
                return BottomPlaylist.playlistuuid;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// 转换节目单数据
        /// </summary>
        /// <param name="programInfo"></param>
        /// <returns></returns>
        private List<ScheduleData> ConverToScheduleDataList(ProgramInfo programInfo, List<PlaylistData> playlistDataList, out Relation_schedule2playlist bottomPlaylist)
        {
            bottomPlaylist = null;
            List<ScheduleData> scheduleDataList = new List<ScheduleData>();
            SolutionListModel TemScheduleListModel = FileManager.ObjectFromFile<SolutionListModel>(_programPath + @"\" + programInfo.Url + @"\planlist.json");
            PlaySolutionRelationModel PlaySolutionRelation = FileManager.ObjectFromFile<PlaySolutionRelationModel>(_programPath + @"\" + programInfo.Url + @"\playSolutionRelation.json");
            if (PlaySolutionRelation == null)
                return null;
            Relation_schedule2playlist TempBottomPlaylist = null;
            foreach (var item in TemScheduleListModel.scheduleConstraints)
            {
                ScheduleConstraints ScheduleConData = FileManager.ObjectFromFile<ScheduleConstraints>(_programPath + @"\" + programInfo.Url + @"\" + item.fileName);
                // The Select index gives GroupID 1, 2, 3… for relations 0, 1, 2…; the same
                // numbering restarts for every constraint file.
                scheduleDataList.AddRange(PlaySolutionRelation.Relations.Select((x, i) =>
                {
                    ScheduleData sd = new ScheduleData()
                    {
                        Id = ScheduleConData.Id,
                        Name = programInfo.Name,
                        GroupID = i + 1
                    };
                    foreach (ConstraintsRelation SCitem in x.ScheduleConstraints)
                    {
                        constraints Constraint = ScheduleConData?.Constraints.FirstOrDefault(xx => xx.id == SCitem.ConstraintId);
                        if (Constraint.priority == (int)ScheduleType.BottomPlaylist)
                        {
                            PlaylistRelation Relation = SCitem.PlaylistRelations?.FirstOrDefault();
                            var playlistData = playlistDataList.FirstOrDefault(zz => zz.Id == Relation.PlaylistId);
                            TempBottomPlaylist = new Relation_schedule2playlist()
                            {
                                scheduleName = programInfo.Name,
                                playlistuuid = playlistData.uuid,
                                scheduleuuid = "Bottom",
                            };
                            // Returning null discards the whole relation group, including any
                            // constraints already added to it, and the Where filter below removes
                            // it from the list.
                            return null;
                        }
                        ScheduleConstraintData tempSD = new ScheduleConstraintData()
                        {
                            Id = SCitem.ConstraintId,
                            name = Constraint.name,
                            startTime = Constraint.startTime,
                            endTime = Constraint.endTime,
                            cron = new System.Collections.ObjectModel.ObservableCollection<string>(Constraint.cron.ToList()),
                        };
                        // Each constraint is appended, but RelationList is reassigned on every
                        // pass, so the playlist links of the group's last constraint are the ones
                        // that remain.
                        sd.Constraints.Add(tempSD);
                        List<Relation_schedule2playlist> relation = new List<Relation_schedule2playlist>();
                        Relation_schedule2playlist tempRe = null;
                        relation = SCitem.PlaylistRelations?.Select(z =>
                        {
                            // A relation whose PlaylistId matches no loaded playlist yields null
                            // and is filtered out, so schedule links only point at playlists that
                            // were actually imported.
                            var playlistData = playlistDataList.FirstOrDefault(zz => zz.Id == z.PlaylistId);
                            tempRe = null;
                            if (playlistData == null)
                            {
                                return tempRe;
                            }
                            // scheduleuuid carries the group number as text, e.g. GroupID 2 gives
                            // "2", which ties each link to its schedule group.
                            tempRe = new Relation_schedule2playlist()
                            {
                                scheduleName = programInfo.Name,
                                scheduleuuid = sd.GroupID.ToString("D"),
                                playlistuuid = playlistData.uuid,
                            };
                            if (Constraint.priority == (int)ScheduleType.BottomPlaylist)
                            {
                                tempRe.scheduleuuid = "Bottom";
                            }
                            return tempRe;
                        }).Where(y => y != null).ToList();
                        sd.RelationList = relation;
                    }
                    return sd;
                }).Where(x => x != null).ToList());
            }
            // Assigned only after every constraint file has been processed, so it reflects the
            // last bottom-playlist match, or null if none was found.
            bottomPlaylist = TempBottomPlaylist;
            return scheduleDataList;
        }
        /// <summary>
        /// 转换节目单为场景数据
        /// </summary>
        /// <param name="programInfo"></param>
        /// <returns></returns>
        private List<PlaylistData> ConverToPlaylistDataList(ProgramInfo programInfo, ref bool IsExport)
        {
            List<PlaylistData> playlistDataList = new List<PlaylistData>();
            SolutionListModel TemScheduleListModel = FileManager.ObjectFromFile<SolutionListModel>(_programPath + @"\" + programInfo.Url + @"\planlist.json");
            foreach (var item in TemScheduleListModel.playlists)
            {
                string path = _programPath + @"\" + programInfo.Url + @"\" + item.fileName;
                string TempJson = FileManager.StringFromFile(path);
                // Each playlist read sets the flag back to true; nothing in this loop sets it to
                // false.
                IsExport = true;//默认可以导出
                PlaylistData tempData = FileManager.ObjectFromFile<PlaylistData>(path);
                foreach (SceneData data in tempData.sceneItems)
                {
                    foreach (WidgetContainerData Wdata in data.page.widgetContainers)
                    {
                        if (Wdata.audioGroup != null)
                        {
                            #region 过渡音乐
                            // audioGroup names a JSON file in the program folder, and its content
                            // becomes the container border's audio list.
                            Wdata.border.AudioListData = FileManager.ObjectFromFile<AudioListData>(_programPath + @"\" + programInfo.Url + @"\" + Wdata.audioGroup);
                            #endregion
                        }
                        foreach (WidgetData x in Wdata.contents.Widgets)
                        {
                            if (x.AudioGroup != null)
                            {
                                #region 短片音乐
                                x.border.AudioListData = FileManager.ObjectFromFile<AudioListData>(_programPath + @"\" + programInfo.Url + @"\" + x.AudioGroup);
                                #endregion
                            }
                            if (x.Fold != null)
                            {
                                // The container and its border both receive the fold so that later
                                // code can find it on either of them.
                                Wdata.Fold = x.Fold;
                                Wdata.border.Fold = x.Fold;
                            }
                        }
                    }
                }
                playlistDataList.Add(tempData);
            }
            return playlistDataList;
        }
        /// <summary>
        /// 导入节目表
        /// </summary>
        private int ImportScheduleList(ProgramInfo programInfo, List<PlaylistData> playlistDataList)
        {
            Relation_schedule2playlist bottomPlaylist;

            List<ScheduleData> sd = ConverToScheduleDataList(programInfo, playlistDataList, out bottomPlaylist);

            if (bottomPlaylist != null)
            {
                ScheduleBLL.GetInstance().AddOrUpdateBottomPlaylist(bottomPlaylist.scheduleName, bottomPlaylist.playlistuuid);
            }
            return ScheduleBLL.GetInstance().AddOrUpdate(sd);
        }
        /// <summary>
        /// 导入节目单
        /// </summary>
        private int ImportPlaylist(ProgramInfo programInfo, out List<PlaylistData> playListDataList)
        {
            List<PlaylistData> playlistList = new List<PlaylistData>();
            playListDataList = ConverToPlaylistDataList(programInfo, ref IsExport);
            if (playListDataList == null || playListDataList?.Count <= 0)
            {
                return -1;
            }
            ConvertToJSONFile converter = new ConvertToJSONFile();
            // Found before conversion and storage, while the playlist uuids still match those in
            // the package relation files.
            Guid GetBottomPlaylistGUID = GetBottomGuid(programInfo, playListDataList);
            bool FalgImport = true;
            foreach (var data in playListDataList)
            {
                PlaylistData OwnData = converter.ConverToPlayListData(data, IsExport);
                // When the package gives no total size, each widget's size is filled in from its
                // media file. A widget without a dataSource counts as 1 * 1024 = 1024 bytes.
                // CopyMediaFile later compares these sizes with existing copies.
                if (OwnData.OwnFileSize == "0" || string.IsNullOrWhiteSpace(OwnData.OwnFileSize))
                {
                    foreach (SceneData engin in OwnData.sceneItems)
                    {
                        foreach (WidgetData Widget in engin.page.widgets)
                        {
                            if (!string.IsNullOrWhiteSpace(Widget.dataSource))
                            {
                                // FileInfo.Length throws FileNotFoundException for a missing media
                                // file; StartImport catches it and reports CommandError.
                                FileInfo info = new FileInfo(_mediaPath + "\\" + Widget.dataSource);
                                Widget.filesize = info.Length;
                            }
                            else
                            {
                                Widget.filesize = 1 * 1024;
                            }
                        }
                        foreach (WidgetContainerData WidgetC in engin.page.widgetContainers)
                        {
                            foreach (WidgetData Widget in WidgetC.contents.Widgets)
                            {
                                if (!string.IsNullOrWhiteSpace(Widget.dataSource))
                                {
                                    FileInfo info = new FileInfo(_mediaPath + "\\" + Widget.dataSource);
                                    Widget.filesize = info.Length;
                                }
                                else
                                {
                                    Widget.filesize = 1 * 1024;
                                }
                            }
                        }
                    }
                }
                if (!CopyMediaFile(OwnData, programInfo.Name))
                {
                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete, Key = programInfo.Name, Value = PathErrorType.CommandError.ToString() });
                    return -1;
                }
                // The bottom playlist is stored without a new playlist uuid, so the Guid recorded
                // for the bottom relation still identifies it. All other playlists get fresh uuids
                // when inserted.
                if (OwnData.uuid == GetBottomPlaylistGUID)
                {
                    if (InsertPlaylistToDataBase1(OwnData))
                    {
                        playlistList.Add(OwnData);
                        // Each stored playlist advances the progress by 5.
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Schedule, Value = "5", Key = programInfo.Name });
                    }
                }
                else
                {
                    if (InsertPlaylistToDataBase(OwnData))
                    {
                        playlistList.Add(OwnData);
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Schedule, Value = "5", Key = programInfo.Name });
                    }
                }
            }
            playListDataList = playlistList;
            return 1;
        }
        /// <summary>
        /// 格式化office类型媒体
        /// </summary>
        /// <returns></returns>
        private bool ConvertMedata(WidgetData WidgetItem)
        {
            if (WidgetItem.type == "PICTURE_GROUP")
            {
                if (WidgetItem.metadata == null)
                {
                    return false;
                }
                WidgetItem.type = "OfficeControl";
                OfficeData OfficeD = new OfficeData();
                if (!(WidgetItem.metadata is OfficeData))
                {
                    // Metadata may arrive either as a typed OfficeData or as raw JSON; raw JSON is
                    // parsed and stored back so later steps see the typed object.
                    OfficeD = iJsonConvert.DeserializeObject<OfficeData>(WidgetItem.metadata.ToString());
                    WidgetItem.metadata = OfficeD;
                }
                else
                {
                    OfficeD = (OfficeData)WidgetItem.metadata;
                }
                string path = System.IO.Path.Combine(_mediaPath, WidgetItem.dataSource);
                // If the source document is missing, the copy and type detection are skipped, but
                // existing page images are still processed.
                if (File.Exists(path))
                {
                    string newpath = System.IO.Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage", WidgetItem.dataSource);
                    // CopyFileToDesPath returns true without copying when the target file already
                    // exists, so a document imported earlier is reused.
                    if (CopyFileToDesPath(path, System.IO.Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage"), WidgetItem.dataSource))
                    {
                        // The extension match is exact, so ".DOCX" or ".Pptx" leaves OfficeType
                        // unchanged.
                        switch (Path.GetExtension(path))
                        {
                            #region office类型
                            case ".doc":
                            case ".docx":
                                OfficeD.OfficeType = OfficeDataType.Word;
                                break;
                            case ".xls":
                            case ".xlsx":
                                OfficeD.OfficeType = OfficeDataType.Excel;
                                break;
                            case ".ppt":
                            case ".pptx":
                                OfficeD.OfficeType = OfficeDataType.Ppt;
                                break;
                                #endregion
                        }
                        OfficeD.OfficeOrgPath = newpath;
                        WidgetItem.originalDataSource = newpath;
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Schedule, Value = "1" });
                    }
                    else
                    {
                        return false;
                    }
                }
                if (OfficeD.OfficeType == OfficeDataType.Ppt || OfficeD.OfficeType == OfficeDataType.Word)
                {
                    string officeImageRoot = System.IO.Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage");
                    // The Guid is used as a folder name, so it must resolve inside
                    // OfficeWidgetImage; a value with ".." segments that climbs out of it fails
                    // the widget.
                    if (!IsPathInFolder(officeImageRoot, System.IO.Path.Combine(officeImageRoot, OfficeD.Guid) + "\\"))
                    {
                        return false;
                    }
                    string SourceImagePath = Path.Combine(_mediaPath, "OfficeFile", OfficeD.Guid);
                    if (System.IO.Directory.Exists(SourceImagePath))
                    {
                        DirectoryInfo SourceImageDir = new DirectoryInfo(SourceImagePath);
                        FileInfo[] fileInfo = SourceImageDir.GetFiles();
                        foreach (var jpgInfo in fileInfo)
                        {
                            // Only files whose extension is exactly ".jpg" count as page images;
                            // ".JPG" and ".jpeg" are ignored.
                            if (jpgInfo.Extension == ".jpg")
                            {
                                if (CopyFileToDesPath(jpgInfo.FullName, System.IO.Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage", OfficeD.Guid), jpgInfo.Name))
                                {
                                    OfficeD.ImagePaths.Add(System.IO.Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage", OfficeD.Guid, jpgInfo.Name));
                                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Schedule, Value = "1" });
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        if (OfficeD.ImagePaths?.Count > 0)
                        {
                            // The first collected image becomes the preview shown for the widget.
                            OfficeD.CenterImageSource = FileManager.GetImage(OfficeD.ImagePaths[0]);
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 格式化彩色文本文件
        /// </summary>
        /// <param name="WidgetItem"></param>
        /// <returns></returns>
        private bool CopyColorfulTextPic(WidgetData WidgetItem)
        {
            if (WidgetItem.type == MediaTypeEnum.COLORFUL_TEXT.ToString())
            {
                //现有的彩色文本的转换 针对彩色文本的字体设置为位图方式，提取位图路径
                ColorfulTextMediaInfo colorData = new ColorfulTextMediaInfo();
                if (!(WidgetItem.metadata is ColorfulTextMediaInfo))
                {
                    colorData = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(WidgetItem.metadata.ToString());
                }
                else
                {
                    colorData = (ColorfulTextMediaInfo)WidgetItem.metadata;
                }
                if (colorData.ContentInfo.TextProperty.EffectTypeInfo.EffectType == ColorfulTextEffectType.TEXTURE)
                {
                    string TempBitmapEffectPicPath = colorData.ContentInfo.TextProperty.EffectTypeInfo.TempTexturePath;
                    string BitmapEffectPicPath = colorData.ContentInfo.TextProperty.EffectTypeInfo.TexturePath;
                    if (File.Exists(_mediaPath + @"\" + BitmapEffectPicPath))
                    {
                        // When the recorded temp path already exists inside the colorful text
                        // folder, it is overwritten only if its file name or length differs from
                        // the packaged texture.
                        if (File.Exists(TempBitmapEffectPicPath) && IsPathInFolder(ConfigFileManager.ColorfulTextImagePath, TempBitmapEffectPicPath))
                        {
                            FileInfo TempFile = new FileInfo(TempBitmapEffectPicPath);
                            FileInfo OwnFile = new FileInfo(_mediaPath + @"\" + BitmapEffectPicPath);
                            if (TempFile.Name != BitmapEffectPicPath||TempFile.Length!=OwnFile.Length)
                                FileManager.CopyFile(_mediaPath + @"\" + BitmapEffectPicPath, TempBitmapEffectPicPath);
                        }
                        else
                        {
                            // Otherwise the texture is copied under its bare name into the
                            // colorful text folder, and an existing file of that name is kept.
                            if (! CopyFileToDesPath(_mediaPath + @"\" + BitmapEffectPicPath, ConfigFileManager.ColorfulTextImagePath, BitmapEffectPicPath))
                                return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="str"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool CopyFileToDesPath(string str, string path, string fileName)
        {
            try
            {
                // Rejects names such as "..\x.mp4" that resolve outside the destination folder.
                if (!IsPathInFolder(path, path + "\\" + fileName))
                {
                    return false;
                }
                // An existing target short-circuits to true, so repeated imports do not copy the
                // same file again.
                if (File.Exists(path + "\\" + fileName))
                {
                    return true;
                }
                else
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }
                FileStream file = new FileStream(str, FileMode.Open, FileAccess.Read);
                FileStream newFile = new FileStream(path + "\\" + fileName, FileMode.Create, FileAccess.Write);
                byte[] buffer = new byte[transferSize];
                int intResult = file.Read(buffer, 0, buffer.Length);
                long intBytesWritten = 0;
                long lngFileSize = file.Length;

                //向新文件中写入字节
                while (intResult != 0)
                {
                    newFile.Write(buffer, 0, intResult);
                    newFile.Flush();

                    intResult = file.Read(buffer, 0, buffer.Length);
                    intBytesWritten += intResult;
                    intBytesWritten = 0;
                }
                //关闭两个文件
                file.Close();
                newFile.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 判断路径是否位于指定目录之内
        /// </summary>
        private static bool IsPathInFolder(string folder, string target)
        {
            string root = Path.GetFullPath(folder + "\\");
            return Path.GetFullPath(target).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 插入节目单
        /// </summary>
        /// <param name="playListModel"></param>
        /// <returns></returns>
        private bool InsertPlaylistToDataBase(PlaylistData playListModel)
        {
            playListModel.uuid = Guid.NewGuid();
            bool IsFold = playListModel.sceneItems.FirstOrDefault().page.border?.Fold == null ? false : true;
            foreach (SceneData Scene in playListModel.sceneItems)
            {
                Scene.uuid = Guid.NewGuid();
                Scene.page.uuid = Guid.NewGuid();
                foreach (WidgetData WidgetItem in Scene.page.widgets)
                {
                    WidgetItem.uuid = Guid.NewGuid();
                }
                foreach (WidgetContainerData WCItem in Scene.page.widgetContainers)
                {
                    WCItem.uuid = Guid.NewGuid();
                    foreach (WidgetData WidgetItem in WCItem.contents.Widgets)
                    {
                        WidgetItem.uuid = Guid.NewGuid();
                    }
                }
            }
            return PlayListModelBLL.GetInstance().UpdateByName(playListModel, IsFold) > 0 ? true : false;
        }
        /// <summary>
        /// Does the same as InsertPlaylistToDataBase but keeps the playlist's own uuid, so that the
        /// bottom schedule's link to it stays valid; only the inner items get new Guids.
        /// </summary>
        private bool InsertPlaylistToDataBase1(PlaylistData playListModel)
        {
            bool IsFold = playListModel.sceneItems.FirstOrDefault().page.border?.Fold == null ? false : true;
            foreach (SceneData Scene in playListModel.sceneItems)
            {
                Scene.uuid = Guid.NewGuid();
                Scene.page.uuid = Guid.NewGuid();
                foreach (WidgetData WidgetItem in Scene.page.widgets)
                {
                    WidgetItem.uuid = Guid.NewGuid();
                }
                foreach (WidgetContainerData WCItem in Scene.page.widgetContainers)
                {
                    WCItem.uuid = Guid.NewGuid();
                    foreach (WidgetData WidgetItem in WCItem.contents.Widgets)
                    {
                        WidgetItem.uuid = Guid.NewGuid();
                    }
                }
            }
            return PlayListModelBLL.GetInstance().UpdateByName(playListModel, IsFold) > 0 ? true : false;
        }
        /// <summary>
        /// 拷贝媒资文件
        /// </summary>
        /// <param name="playListData"></param>
        /// <returns></returns>
        private bool CopyMediaFile(PlaylistData playListData, string Key)
        {
            ConvertToJSONFile converter = new ConvertToJSONFile();
            //临时图片目录
            string tempScenePageThumbnailPicPath = System.IO.Path.Combine(ConfigFileManager.ScenePageThumbnailPicPath, playListData.name);
            // The playlist name becomes a folder name, so it must stay inside the thumbnail
            // folder; a name that climbs out fails the whole copy.
            if (!IsPathInFolder(ConfigFileManager.ScenePageThumbnailPicPath, tempScenePageThumbnailPicPath + "\\"))
            {
                return false;
            }
            if (!Directory.Exists(tempScenePageThumbnailPicPath))
            {
                DirectoryInfo Tempdir = new DirectoryInfo(tempScenePageThumbnailPicPath);
                Tempdir.Create();
            }
            foreach (SceneData SceneItem in playListData.sceneItems)
            {
                if (!string.IsNullOrEmpty(SceneItem.thumbnail))
                {
                    string tempScenePicPath = System.IO.Path.Combine(tempScenePageThumbnailPicPath, SceneItem.thumbnail);
                    //导入的场景图片路径
                    string importSceneFilePath = Path.Combine(_programPath, playListData.name, SceneItem.thumbnail);
                    if (File.Exists(importSceneFilePath) && !File.Exists(tempScenePicPath) && IsPathInFolder(tempScenePageThumbnailPicPath, tempScenePicPath))
                        File.Copy(importSceneFilePath, tempScenePicPath, true);
                }
                // Counts page widgets plus container widgets. A scene with none is skipped after
                // its thumbnail step, so totalCount is at least 1 wherever it is used as a divisor
                // below.
                int totalCount = SceneItem.page.widgets.Count;
                foreach (WidgetContainerData Container in SceneItem.page.widgetContainers)
                {
                    totalCount += Container.contents.Widgets.Count;
                }
                if (totalCount <= 0)
                    continue;
                foreach (WidgetData WidgetItem in SceneItem.page.widgets)
                {
                    if (!ConvertMedata(WidgetItem))
                    {
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete, Key = Key, Value = PathErrorType.MediaFileIsNull.ToString() });
                        return false;
                    }
                    if (!CopyColorfulTextPic(WidgetItem))
                    {
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete, Key = Key, Value = PathErrorType.MediaFileIsNull.ToString() });
                        return false;
                    }
                    if(WidgetItem.dataSource!=null)
                    {
                        if (File.Exists(_mediaPath + @"\" + WidgetItem.dataSource))
                        {
                            string path = ConfigFileManager.ConfigPath + @"\Media\" + WidgetItem.dataSource;
                            if (File.Exists(path))
                            {
                                //文件存在
                                FileInfo fileInfo = new FileInfo(path);
                                // FileInfo.Name has no folder part, so a dataSource such as
                                // "sub\a.mp4" never equals it, and such files are always copied
                                // again.
                                if (fileInfo.Name == WidgetItem.dataSource)
                                {
                                    // An existing copy is reused only when its length equals the
                                    // widget's filesize, which ImportPlaylist fills in from the
                                    // source file when the package has no total size.
                                    if (fileInfo.Length == WidgetItem.filesize)
                                    {
                                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Schedule, Key = Key, Value = "5" });
                                        if (WidgetItem.type == MediaTypeEnum.AUDIO.ToString() || WidgetItem.type == MediaTypeEnum.VIDEO.ToString())
                                        {
                                            if (WidgetItem.border.AudioListData != null)
                                            {
                                                System.Collections.ObjectModel.ObservableCollection<AudioDetail> AudioList = WidgetItem.border.AudioListData.audioList;
                                                foreach (var Item in AudioList)
                                                {
                                                    // Audio files attached to the widget's border are
                                                    // copied into the config folder itself rather than
                                                    // into Media, and an existing copy is kept.
                                                    CopyFileToDesPath(_mediaPath + @"\" + Item.dataSource, ConfigFileManager.ConfigPath??"", Item.dataSource);
                                                }
                                            }
                                        }
                                        continue;
                                    }
                                }
                            }
                            // The playlist's total size is passed as the progress denominator.
                            // When the package size is 0 or missing, it is computed from the
                            // playlist, and a computed 0 fails the playlist instead of dividing by
                            // zero in the copy.
                            if (Convert.ToInt64(playListData.OwnFileSize) > 0)
                            {
                                CopyFileToDesPath(_mediaPath + @"\" + WidgetItem.dataSource, ConfigFileManager.ConfigPath + @"\Media", WidgetItem.dataSource, Convert.ToInt64(playListData.OwnFileSize), totalCount, playListData.name);
                            }
                            else
                            {
                                var OwnFileSize= Evtavo.Platform.Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance().GetOwnFileSize(playListData);
                                if (OwnFileSize> 0)
                                {
                                    CopyFileToDesPath(_mediaPath + @"\" + WidgetItem.dataSource, ConfigFileManager.ConfigPath + @"\Media", WidgetItem.dataSource, OwnFileSize, totalCount, playListData.name);
                                }
                                else
                                {
                                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete, Key = Key, Value = PathErrorType.MediaFileIsNull.ToString() });
                                    return false;
                                }
                            }
                        }
                        // Reached after a fresh copy, or when the source media is missing.
                        // Attached audio is copied here as well; files copied earlier are skipped
                        // because the three-argument copy keeps existing targets.
                        if (WidgetItem.type == MediaTypeEnum.AUDIO.ToString() || WidgetItem.type == MediaTypeEnum.VIDEO.ToString())
                        {
                            if (WidgetItem.border.AudioListData != null)
                            {
                                System.Collections.ObjectModel.ObservableCollection<AudioDetail> AudioList = WidgetItem.border.AudioListData.audioList;
                                foreach (var Item in AudioList)
                                {
                                    CopyFileToDesPath(_mediaPath + @"\" + Item.dataSource, ConfigFileManager.ConfigPath ?? "", Item.dataSource);
                                }
                            }
                        }
                    }
                }

                foreach (WidgetContainerData WCitem in SceneItem.page.widgetContainers)
                {
                    // The container border takes its style from StyleForExpress. The border image
                    // path comes from the matching border type and is set only when that file
                    // exists; a null path fails File.Exists.
                    WCitem.border.Style = WCitem.border.StyleForExpress;
                    string path = new MemberValue().GetBorderType()?.FirstOrDefault(x => x.Mvalue == WCitem.border.StyleForExpress)?.ImagePath;
                    if (File.Exists(path))
                    {
                        WCitem.border.BorderSource = path;
                    }
                    if (WCitem.border.AudioListData != null)
                    {
                        System.Collections.ObjectModel.ObservableCollection<AudioDetail> AudioList = WCitem.border.AudioListData.audioList;
                        foreach (var Item in AudioList)
                        {
                            // Container transition audio goes into the config folder root in the
                            // same way as widget audio.
                            CopyFileToDesPath(_mediaPath + @"\" + Item.dataSource, ConfigFileManager.ConfigPath ?? "", Item.dataSource);
                        }
                    }
                    foreach (WidgetData WidgetItem in WCitem.contents.Widgets)
                    {
                        if (!ConvertMedata(WidgetItem))
                        {
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete, Key = Key, Value = PathErrorType.MediaFileIsNull.ToString() });
                            return false;
                        }
                        if (!CopyColorfulTextPic(WidgetItem))
                        {
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete, Key = Key, Value = PathErrorType.MediaFileIsNull.ToString() });
                            return false; }
                        if(WidgetItem.dataSource!=null)
                        {
                            if (File.Exists(_mediaPath + @"\" + WidgetItem.dataSource))
                            {
                                string mediaFilePath = ConfigFileManager.ConfigPath + @"\Media\" + WidgetItem.dataSource;
                                if (File.Exists(mediaFilePath))
                                {
                                    //文件存在
                                    FileInfo fileInfo = new FileInfo(mediaFilePath);
                                    if (fileInfo.Name == WidgetItem.dataSource)
                                    {
                                        if (fileInfo.Length == WidgetItem.filesize)
                                        {
                                            // A reused file reports 80 / totalCount with integer
                                            // division: for 3 widgets that is "26", and for 4
                                            // widgets it is "20".
                                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Schedule, Key = Key, Value = (80 / totalCount).ToString() });
                                            continue;
                                        }
                                    }
                                }
                                if (Convert.ToInt64(playListData.OwnFileSize) > 0)
                                {
                                    CopyFileToDesPath(_mediaPath + @"\" + WidgetItem.dataSource, ConfigFileManager.ConfigPath + @"\Media", WidgetItem.dataSource, Convert.ToInt64(playListData.OwnFileSize), totalCount, playListData.name);
                                }
                                else
                                {
                                    var TempOwnFileSize = Evtavo.Platform.Model.Bll.PlayListEditBLL.WidgetDataOperationBLL.GetInstance().GetOwnFileSize(playListData);
                                    if (TempOwnFileSize> 0)
                                    {
                                        CopyFileToDesPath(_mediaPath + @"\" + WidgetItem.dataSource, ConfigFileManager.ConfigPath + @"\Media", WidgetItem.dataSource, TempOwnFileSize, totalCount, playListData.name);
                                    }
                                    else
                                    {
                                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete, Key = Key, Value = PathErrorType.MediaFileIsNull.ToString() });
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Always creates or overwrites path\fileName. It reports "0.1" each time the accumulated
        /// bytes reach a tenth of totalLength and "2" when the copy ends. Exceptions are rethrown
        /// to the caller, and CopyMediaFile does not use the returned value. totalLength is the
        /// whole playlist size, so a small file may finish without a single "0.1".
        /// </summary>
        private bool CopyFileToDesPath(string str, string path, string fileName, long totalLength, int totalCount, string key)
        {
            try
            {
                if (!IsPathInFolder(path, path + "\\" + fileName))
                {
                    return false;
                }
                if (Directory.Exists(path))
                {
                }
                else
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    dir.Create();
                }
                FileStream file = new FileStream(str, FileMode.Open, FileAccess.Read);
                FileStream newFile = new FileStream(path + "\\" + fileName, FileMode.Create, FileAccess.Write);
                byte[] buffer = new byte[transferSize];
                int intResult = file.Read(buffer, 0, buffer.Length);
                long intBytesWritten = 0;
                long lngFileSize = file.Length;

                //向新文件中写入字节
                while (intResult != 0)
                {
                    newFile.Write(buffer, 0, intResult);
                    newFile.Flush();

                    intResult = file.Read(buffer, 0, buffer.Length);
                    intBytesWritten += intResult;
                    // Integer division decides when to report. With totalLength 1024000, a tenth
                    // is 102400 bytes, which is ten 10240-byte chunks, so "0.1" is sent after
                    // every tenth chunk and the counter restarts.
                    double prsent = intBytesWritten * 10 / totalLength;
                    if (prsent >= 1)
                    {
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Schedule, Value = "0.1", Key = key });
                        intBytesWritten = 0;
                    }
                }
                _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Schedule, Value = "2", Key = key });

                //关闭两个文件
                file.Close();
                newFile.Close();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

            }
            return false;
        }



        #endregion

        #region 公共方法

        /// <summary>
        /// 开始导入
        /// </summary>
        public int StartImport(ProgramInfo programInfo)
        {
            try
            {
                List<PlaylistData> ListPlaylist = new List<PlaylistData>();
                // ImportPlaylist must run first because it assigns the playlist uuids that
                // ImportScheduleList links to.
                if (ImportPlaylist(programInfo, out ListPlaylist) > 0)
                {
                    if (ImportScheduleList(programInfo, ListPlaylist) > 0)
                    {
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Compress, Key = programInfo.Name });
                    }
                    else
                    {
                        return -1;
                    }
                }
                return 1;
            }
            catch (Exception)
            {
                _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete, Key = programInfo.Name, Value = PathErrorType.CommandError.ToString() });
                return -1;
            }
        }

        /// <summary>
        /// 开始重新导入节目单
        /// </summary>
        /// <param name="scheduleDataList"></param>
        public void ReStartImport(List<ScheduleData> scheduleDataList)
        {
            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Restart });
            StartImport(scheduleDataList);
        }
        /// <summary>
        /// 开始导入节目单
        /// </summary>
        /// <returns></returns>
        public bool StartImport(List<ScheduleData> scheduleDataList)
        {

            try
            {
                List<string> repeatPlaylistName = new List<string>();
                DialogWindow dialogWindow = new DialogWindow();
                DialogBoxViewModel viewmodel = (DialogBoxViewModel)dialogWindow.DataContext;
                switch (IsStart(scheduleDataList, ref repeatPlaylistName))
                {
                    case PathErrorType.CommandJsonError:
                        string str10004 = ResourceDictionaryManager.GetResource("PlaylistImport_ErrorTip1") ?? "";
                        viewmodel.SetDialogType(DialogTypeEnum.HaveOneButton, str10004);
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Reset });
                        dialogWindow.ShowDialog();
                        return false;
                    case PathErrorType.NoError:
                        break;
                    case PathErrorType.PlaylistNameIsRelicated:
                        {
                            // The message lists the clashing names separated by spaces between the
                            // ProgramIsExist and SureCover texts. The user's choice arrives later
                            // through the dialog callback.
                            string str = ResourceDictionaryManager.GetResource("ProgramIsExist") + "\r\n";
                            if (repeatPlaylistName != null)
                            {
                                foreach (string playlist2 in repeatPlaylistName)
                                {
                                    str = str + playlist2 + " ";
                                }
                            }
                            str = str + "\r\n" + ResourceDictionaryManager.GetResource("SureCover");
                            viewmodel.SetDialogType(DialogTypeEnum.HaveTwoButton, str);
                            viewmodel.Callback = delegate (string res)
                            {
                                // "0" cancels and resets the listener, and "1" starts the import.
                                // The method still returns false below because the import
                                // continues from this callback.
                                if (res == "0")
                                {
                                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Reset });
                                }
                                else if (res == "1")
                                {
                                    StartRunAsyn();
                                }
                            };
                            dialogWindow.ShowDialog();
                            return false;
                        }
                    case PathErrorType.NoHardDiskSpace:
                        string str30005 = ResourceDictionaryManager.GetResource("ErrorCodeInfo20") ?? "";
                        viewmodel.SetDialogType(DialogTypeEnum.HaveOneButton, str30005);
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Reset });
                        dialogWindow.ShowDialog();
                        return false;
                    case PathErrorType.MediaFileIsNull:
                        string str40006 = ResourceDictionaryManager.GetResource("NoMediaFileTips") ?? "";
                        viewmodel.SetDialogType(DialogTypeEnum.HaveOneButton, str40006);
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Reset });
                        dialogWindow.ShowDialog();
                        return false;
                    case PathErrorType.ImportSchedulingNull:
                        string str70007 = ResourceDictionaryManager.GetResource("ImportScheduleError") ?? "";
                        viewmodel.SetDialogType(DialogTypeEnum.HaveOneButton, str70007);
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Reset });
                        dialogWindow.ShowDialog();
                        return false;
                }
                StartRunAsyn();
                return true;
            }
            catch (Exception)
            {
                _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete, Value = PathErrorType.CommandError.ToString() });
                return false;
            }
        }

        /// <summary>
        /// Imports every program from CommandFileJson on a background task, one program after
        /// another, after sending Start. When the field is null, the command file is read again
        /// first and checked for a readable list, a non-empty list and an existing program folder
        /// for each entry; a failed check shows a tip on the UI dispatcher and sends Complete.
        /// </summary>
        private void StartRunAsyn()
        {
            int CompleteCount = 0;
            if (CommandFileJson == null)
            {
                CommandFileJson = GetJsonFileData();
                if (CommandFileJson == null || CommandFileJson.ProgramInfos == null)
                {
                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete });

                    // Error tips are queued onto the UI dispatcher so they can be shown even when
                    // this method runs off the UI thread.
                    Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        WaitingBox.ShowResource("PlaylistImport_ErrorTip1");
                    });
                    return;
                }
                if (CommandFileJson.ProgramInfos.Count < 1)
                {
                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete });

                    Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        string str8 = ResourceDictionaryManager.GetResource("ImportScheduleError");
                        WaitingBox.ShowResource(str8, false);
                    });
                    return;
                }
                foreach (ProgramInfo programInfo in CommandFileJson.ProgramInfos)
                {
                    // The import needs one folder per program under program; the first missing
                    // folder stops the whole import before any program is imported.
                    if (!Directory.Exists(_programPath + @"\" + programInfo.Url))
                    {
                        Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            WaitingBox.ShowResource("PlaylistImport_ErrorTip2");
                        });
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Complete });
                        return;
                    }
                }
            }
            if (CommandFileJson != null && CommandFileJson.ProgramInfos != null
                && CommandFileJson.ProgramInfos.Count > 0)
            {
                _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Start });
                TaskAsyncHelper.RunAsync(() =>
                {
                    // Programs are imported in list order. Each StartImport reports its own
                    // success or failure through the listener.
                    foreach (var programInfo in CommandFileJson.ProgramInfos)
                    {
                        StartImport(programInfo);
                        CompleteCount++;
                        // The counter increases whether or not the program imported successfully,
                        // so Export is sent once after the last program has been attempted.
                        if (CompleteCount == CommandFileJson.ProgramInfos.Count)
                        {
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Export });
                        }
                    }
                });
            }
        }

        #endregion
    }
}
