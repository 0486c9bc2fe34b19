/*
 * Imports exported playlists from a folder, such as a USB drive, into the local library. The
 * folder holds a Base64-encoded command file listing programs, a program folder with each
 * program's playlist JSON, and a media folder. IsStart checks the command file, the media, free
 * space and name clashes, and StartImport turns its result into a dialog or calls StartRunAsyn.
 * StartRunAsyn imports each program on a background task: it copies media under the config path,
 * gives every item a new uuid, writes the playlist to the database, then saves the command file
 * again. Progress and failures go out through the optional listener's callback, and the import
 * root is a static shared by all instances.
 */
using Newtonsoft.Json;
using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Bll.ScreenControl;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Model.JsonModel.ColorfulText;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Evtavo.Platform.Model.JsonModel.USBProgram;
using Evtavo.Platform.Source.Bll.Convert;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Exception = System.Exception;

namespace Evtavo.Platform.Model.Bll.Interaction
{
    /// <summary>
    /// Each constructor fixes the import root and derives the command file, media and program paths
    /// from it. Later calls all read from those paths and from CommandFileJson.
    /// </summary>
    public class PlaylistImportBLL
    {
        /// <summary>
        /// May be null (the single-argument constructor never sets it); every callback below is
        /// made through ?. so a missing listener just silences progress.
        /// </summary>
        private InteractionListener<FileTransfered> _interactionListener;
        private string Base64Key = "nova";
        /// <summary>
        /// Buffer size for both CopyFileToDesPath overloads: 10 * 1024 = 10240 bytes per read/write
        /// round.
        /// </summary>
        private int transferSize = 1024 * 10;
        /// <summary>
        /// Set only by InitData: the Base64 command file under the import root.
        /// </summary>
        private string _jsonPath;
        /// <summary>
        /// Source folder holding the media files that widgets name in dataSource.
        /// </summary>
        private string _mediaPath;
        /// <summary>
        /// Holds one subfolder per program, named by the program's Url.
        /// </summary>
        private string _programPath;
        /// <summary>
        /// The in-memory command model. The third constructor adds user info to it, IsStart
        /// replaces it with the file's filtered contents, AddToImportCommandFile appends to it,
        /// StartRunAsyn iterates it and SaveJsonFile writes it back.
        /// </summary>
        private USBProgramJsonModel CommandFileJson = new USBProgramJsonModel();
        /// <summary>
        /// Passed as the flag to ConvertToJSONFile.ConverToPlayListData in both IsStart and
        /// StartImport(ProgramInfo).
        /// </summary>
        private bool IsExport { get; set; } = true; 
        /// <summary>
        /// 导入路径
        /// </summary>
        private static string _ImportPath { get; set; }
        /// <summary>
        /// Keeps callers from building an instance without an import path, which InitData needs.
        /// </summary>
        private PlaylistImportBLL() { }

        /// <summary>
        /// 构造函数
        /// </summary>
       public  PlaylistImportBLL(string importPath) {
           // EndsWith here is case-sensitive and matches any path ending in those letters. For
           // example "E:" becomes "E:\\nova", while "E:\\nova" is kept as it is.
           if (!importPath.EndsWith("nova")) {
                _ImportPath = importPath + "\\nova";
            }
            else {
                _ImportPath = importPath;
            }
            // Must run after _ImportPath is assigned, since the three instance paths are built
            // from it.
            InitData();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PlaylistImportBLL(InteractionListener<FileTransfered> interactionListener,string ImportPath) {
            this._interactionListener = interactionListener;
            // Same suffix rule as the single-argument constructor; only the listener differs.
            if (!ImportPath.EndsWith("nova")) {
                _ImportPath = ImportPath + "\\nova";
            } else {
                _ImportPath = ImportPath;
            }
            InitData();
        }

        /// <summary>
        /// Builds the three working paths from the static root. For example, a root "E:\\nova"
        /// gives "E:\\nova\\command.json", "E:\\nova\\media" and "E:\\nova\\program".
        /// </summary>
        private void InitData() {
            
                _jsonPath = _ImportPath + "\\command.json";
                _mediaPath = _ImportPath + "\\media";
                _programPath = _ImportPath + "\\program";
        }
        
        /// <summary>
        /// 构造函数 发送节目
        /// </summary>
        /// <param name="interactionListener"></param>
        /// <param name="ImportPath"></param>
        /// <param name="screenModel"></param>
        public PlaylistImportBLL(InteractionListener<FileTransfered> interactionListener, string ImportPath,ScreenProtoModel screenModel) {
            _interactionListener = interactionListener;
            // With a null path _ImportPath keeps whatever an earlier instance stored. If none did,
            // string concatenation treats null as empty and the paths become "\\command.json" and
            // so on.
            if (ImportPath!=null) {
                // Unlike the other constructors, this one compares only the last path segment with
                // "nova", ignoring case.
                string[] pathArr = ImportPath.Split('\\');
                // A trailing backslash makes the last segment empty. For example "E:\\" splits to
                // "E:" and "", so the suffix is appended and the result is "E:\\\\nova".
                string tmpFileName = pathArr[pathArr.Count() - 1];
                if (tmpFileName.ToLower()== "nova") {
                    _ImportPath = ImportPath ?? "";
                } else {
                    _ImportPath = ImportPath + "\\nova";
                }
            }
            InitData();
            // screenModel is dereferenced, so it must be non-null. Its serial, password and user
            // become an authentication entry that SaveJsonFile writes out with the programs.
            CommandFileJson.AuthenticUserInfos.Add(new AuthenticUserInfo() { Identifier = screenModel.Sn,
                PassWord = screenModel.Passwd, UserName = screenModel.User });
        }


        /// <summary>
        /// 开始导入
        /// </summary>
        public PathErrorType IsStart(ObservableCollection<PlayListData> playListDataList, ref List<string> repeatPlaylistName) {
            //检查磁盘容量是否足够
            string[] pathArr = ConfigFileManager.ConfigPath.Split('\\');
            //获取硬盘大小
            long HardDiskSize = GlobalAction.GetHardDiskSpace(pathArr[0]);
            // Makes sure the personal Media folder exists before any checks run.
            string str= ConfigFileManager.GetValueByKey("PersonalFolder") + "\\Media";
            if (!Directory.Exists(str))
            {
                Directory.CreateDirectory(str);
            }
            ConvertToJSONFile convertBLL = new ConvertToJSONFile();
            // Without a command file nothing is checked and Right is returned, so StartImport goes
            // on to StartRunAsyn with the current CommandFileJson.
            if (File.Exists(_jsonPath)) {
                // Replaces the shared model that StartRunAsyn and the overwrite confirmation later
                // use. GetJsonFileData gives null for an unreadable file or one with no programs,
                // which leads to ImportFlies.
                CommandFileJson = GetJsonFileData();
                if (CommandFileJson != null && CommandFileJson.ProgramInfos != null) {
                    // GetJsonFileData keeps only version 1.x programs, so a file listing only
                    // "2.0" programs comes back non-null but empty and is reported as ImportFlie.
                    if (CommandFileJson.ProgramInfos.Count == 0) {
                        return PathErrorType.ImportFlie;
                    }
                    else {
                        List<PlayListData> myplaylistDataList = new List<PlayListData>();
                        foreach (var item in CommandFileJson.ProgramInfos) {
                            // Gathers the playlists of every program first, so that the media and
                            // size checks below cover the whole import.
                            myplaylistDataList.AddRange(ConverToPlaylistDataList(item));
                            //如果有重复的，则提示
                            PlayListData myplaylist = playListDataList.FirstOrDefault(x => x.name == item.Name);
                            if(myplaylist != null) {
                                repeatPlaylistName.Add(myplaylist.name);
                            }
                        }
                        // Drops playlists whose files could not be loaded into PlayListData, so
                        // the loops below see only real entries.
                        myplaylistDataList = myplaylistDataList.Where(x => x != null).ToList();
                        //检查节目单里面单屏的媒体是否存在
                        foreach (var item in myplaylistDataList) //外层循环是节目单
                        {
                            // The converted copy is used only for this media check. The size sum
                            // below reads the unconverted list.
                            var ConverItem = convertBLL.ConverToPlayListData(item, IsExport);
                            foreach (SceneData sceneData in ConverItem.sceneItems) {

                                foreach (var widget in sceneData.page.widgets) {
                                    // Only page-level PICTURE, VIDEO and GIF widgets are checked
                                    // here; widgets inside containers are not. The first missing
                                    // file ends the whole check with MediaIsNoExist.
                                    switch (widget.type) {
                                        case "PICTURE":
                                        case "VIDEO":
                                        case "GIF":
                                            if (!File.Exists(Path.Combine(_mediaPath, widget.dataSource))) {
                                                return PathErrorType.MediaIsNoExist;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                        long DemandSpace = 0;
                        // A disk size of zero or less skips the space check entirely.
                        if (HardDiskSize > 0)
                        {
                            //计算需要导入的节目单大小
                            DemandSpace = myplaylistDataList.Sum(x => Convert.ToInt64(x.OwnFileSize)) / (1024 * 1024);
                            if (DemandSpace > HardDiskSize)
                            {
                                return PathErrorType.Space;
                            }
                        }
                        // Clashes are reported only after the media and space checks pass. So the
                        // result order is ImportFlie, MediaIsNoExist, Space, then Existence.
                        if (repeatPlaylistName.Count > 0)
                        {
                            // Reassigns the ref list to a deduplicated copy, so the caller's
                            // variable receives the distinct names.
                            repeatPlaylistName = repeatPlaylistName?.Distinct().ToList();
                            return PathErrorType.Existence;
                        }
                    }
                } 
                else {
                    return PathErrorType.ImportFlies;
                }
            }
            // Also reached when no command file exists at all.
            return PathErrorType.Right;
        }

        /// <summary>
        /// Sends Gohome to the listener first, then runs the full check-and-import flow again.
        /// </summary>
        public void ReStartImport(ObservableCollection<PlayListData> playListDataList) {
            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Gohome });
            StartImport(playListDataList);
        }

        /// <summary>
        /// Entry point for importing a folder. It checks with IsStart, then either shows a modal
        /// dialog for the failure or starts the background import.
        /// </summary>
        public void StartImport(ObservableCollection<PlayListData> playListDataList) {
            try {
                List<string> repeatPlaylistName =new List<string>();
                // A WPF window is created before the result is known, so this method must run on
                // the UI thread. The window is shown only for the non-Right results.
                DialogWindow myDialog = new DialogWindow();
                DialogBoxViewModel dialogBoxViewModel = (DialogBoxViewModel)myDialog.DataContext;
                PathErrorType pathErrorType = IsStart(playListDataList, ref repeatPlaylistName);
                switch (pathErrorType) {
                    // For each failure case Fail is sent to the listener before the modal dialog
                    // opens, so the listener learns of the failure while the dialog is still up.
                    case PathErrorType.ImportFlies: {
                        string str = ResourceDictionaryManager.GetResource("PlaylistImport_ErrorTip1") ?? "";
                        dialogBoxViewModel.SetDialogType(DialogTypeEnum.DialogTypeWait, str);
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Fail });
                            myDialog.ShowDialog();
                            break;
                        }
                    case PathErrorType.Existence: {
                            // The message lists the clashing names separated by spaces, for
                            // example "A B ", between the two resource strings.
                            string str = ResourceDictionaryManager.GetResource("ProgramIsExist") + "\r\n";
                            if (repeatPlaylistName != null) {
                                foreach (var item in repeatPlaylistName) {
                                    str += item + " ";
                                }
                            }
                            str += "\r\n" + ResourceDictionaryManager.GetResource("SureCover");
                            dialogBoxViewModel.SetDialogType(DialogTypeEnum.DialogBorthType, str);
                            // A reply of "1" continues with StartRunAsyn, using the
                            // CommandFileJson that IsStart already loaded. The database write then
                            // updates by name. Any other reply sends Fail.
                            dialogBoxViewModel.Callback = res => {
                                if (res == "1") {
                                    StartRunAsyn();
                                }
                                else {
                                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Fail });
                                }
                            };
                            myDialog.ShowDialog();
                            break;
                        }
                    case PathErrorType.Space: {
                            // The resource key is built by concatenation, giving
                            // "ErrorCodeInfo20".
                            string str = ResourceDictionaryManager.GetResource("ErrorCodeInfo" + 20) ?? "";
                            dialogBoxViewModel.SetDialogType(DialogTypeEnum.DialogTypeWait, str);
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Fail });
                            myDialog.ShowDialog();
                            break;
                        }
                    case PathErrorType.MediaIsNoExist: {
                            string str = ResourceDictionaryManager.GetResource("NoMediaFileTips") ?? "";
                            dialogBoxViewModel.SetDialogType(DialogTypeEnum.DialogTypeWait, str);
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Fail });
                            myDialog.ShowDialog();
                            break;
                        }
                    case PathErrorType.ImportFlie: {
                            string str = ResourceDictionaryManager.GetResource("ImportProgramError") ?? "";
                            dialogBoxViewModel.SetDialogType(DialogTypeEnum.DialogTypeWait, str);
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Fail });
                            myDialog.ShowDialog();
                            break;
                        }
                    // Right and any value not handled above both start the import.
                    case PathErrorType.Right:
                    default: {
                            StartRunAsyn();
                            break;
                        }
                }
            }
            catch (Exception ex) {
                // Any exception thrown during checks or dialog set-up sends ProgramFailed with
                // Unknown, then Fail.
                _interactionListener?._callBack(new CallBackResult<FileTransfered>() {
                    Type = CallBackTypeEnum.ProgramFailed,
                    Value = PathErrorType.Unknown.ToString()
                });
                _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Fail });
            }
        }


        /// <summary>
        /// 获取USB中包含的节目单 BASE.64编码的方式 
        /// </summary>
        /// <returns></returns>
        public List<ProgramData> GetProgramDataListByJsonFile() {
            // Maps each version-1.x program to a row with zero progress. IsSelected mirrors the
            // program's play flag.
            List<ProgramData> programDataList = new List<ProgramData>();
            USBProgramJsonModel myJsonModel = GetJsonFileData();
            if (myJsonModel != null && myJsonModel.ProgramInfos != null && myJsonModel.ProgramInfos.Count>0) {
                foreach (var item in myJsonModel.ProgramInfos) {
                    programDataList.Add(new ProgramData() {
                        IsSelected =  item.IsPlay,
                        Percent = "0",
                        ProgramName = item.Name,
                        UUID = item.Identifier
                    });
                }
                return programDataList;
            }
            // Callers get null, not an empty list, when the file is unreadable or lists no usable
            // programs.
            return null;
        }

        /// <summary>
        /// 设置要播放的节目单
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public bool SetPlayingProgram(string uuid) {
            // When the file is missing, unreadable or has no programs nothing is written. Otherwise
            // every program is cleared and only the matching uuid is set, so at most one is marked
            // to play.
            if (!File.Exists(_jsonPath)) {
                return false;
            }
            USBProgramJsonModel myJsonModel = GetJsonFileData();
            if (myJsonModel == null) {
                return false;
            }
            bool hasChanged = false;
            // Every program's flag is cleared first, so at most the matching uuid ends up set in
            // this model.
            foreach (ProgramInfo programInfo in myJsonModel.ProgramInfos) {
                programInfo.IsPlay = false;
                if (programInfo.Identifier == uuid) {
                    programInfo.IsPlay = true;
                    hasChanged = true;
                }
            }
            // SaveJsonFile still reconciles these flags against the file on disk before writing.
            SaveJsonFile(myJsonModel);
            // True only when some program had this uuid; the file is rewritten either way.
            return hasChanged;
        }

        private void StartRunAsyn() {
            //检查目标文件夹是否都存在 ps 可能升级没有的情况
            int CompleteCount = 0;
            // A null model is reloaded from disk. Every program folder must then exist, and the
            // first missing one shows a notice on the UI thread and reports ProgramFailed.
            if (CommandFileJson == null) {
                CommandFileJson = GetJsonFileData();
                foreach (var item in CommandFileJson.ProgramInfos) {
                    if (!Directory.Exists(_programPath + "\\" + item.Url)) {
                         Application.Current.Dispatcher.InvokeAsync(() => {
                           WaitingBox.ShowResource("PlaylistImport_ErrorTip2", false, 5, 5);
                        });
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() {Type = CallBackTypeEnum.ProgramFailed});
                        return;
                    }
                }
            }
            // A model with no programs reports ProgramFailed and shows the import error on the UI
            // thread.
            if(CommandFileJson.ProgramInfos.Count < 1) {
                _interactionListener?._callBack(new CallBackResult<FileTransfered>() {Type = CallBackTypeEnum.ProgramFailed });
                Application.Current.Dispatcher.InvokeAsync(() => { 
                    string result = ResourceDictionaryManager.GetResource("ImportProgramError");
                    WaitingBox.ShowResult(result, false, 5, 5);
                });
            }else if (CommandFileJson != null && CommandFileJson.ProgramInfos != null && CommandFileJson.ProgramInfos.Count > 0) {
                // Start goes to the listener before the background task begins, so it comes before
                // any per-program callback.
                _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Start });
                // Programs are imported one after another on the background task, in command-file
                // order.
                TaskAsyncHelper.RunAsync(() => {
                    foreach (var item in CommandFileJson.ProgramInfos) {
                        /**
                         * >0   成功
                         * -1   失败
                         * */
                        if (StartImport(item) > 0) {
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() {
                                Type = CallBackTypeEnum.CompleteOne, Key = item.Name
                            });
                        }
                        // Counts attempts, not successes. With 3 programs where the second fails,
                        // CompleteOne fires for the first and third, and AllComplete still fires
                        // after the third.
                        CompleteCount++;
                        if (CompleteCount == CommandFileJson.ProgramInfos.Count) {
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.AllComplete });
                             if (CommandFileJson.ProgramInfos.Count > 0) {
                                // The command file is written back once, after the last program.
                                SaveJsonFile(CommandFileJson);
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 将节目单转为专属的PlayListData
        /// </summary>
        /// <param name="programInfo"></param>
        /// <returns></returns>
        private List<PlayListData> ConverToPlaylistDataList(ProgramInfo programInfo) {
            // Reads planlist.json in the program's folder and loads each listed file name from
            // that same folder as a PlayListData. The result is null if planlist.json or its
            // playlists list is missing.
            var PlayListJson = FileManager.ObjectFromFile<planlist>(_programPath + "\\" + programInfo.Url + "\\planlist.json");
            return PlayListJson?.playlists?.Select(x => x.fileName).Select(y => {
                var playListDataUrl = _programPath + "\\" + programInfo.Url + "\\" + y;
                return FileManager.ObjectFromFile<PlayListData>(playListDataUrl);
            })?.ToList();
        }


        /// <summary>
        /// 将节目单转为专属的PlayListData
        /// </summary>
        /// <param name="programInfo"></param>
        /// <returns></returns>
        private PlayListData ConverToPlaylistData(ProgramInfo programInfo) {
            // Only playlist0.json is read. Audio groups and fold settings are filled in below from
            // files and values inside it.
            PlayListData playListDataEntity = FileManager.ObjectFromFile<PlayListData>(_programPath + "\\" + programInfo.Url + "\\playlist0.json");
            foreach (SceneData Scene in playListDataEntity.sceneItems)
            {
                foreach (WidgetContainerData item in Scene.page.widgetContainers)
                {
                    if (item.audioGroup != null)
                    {
                        // The container's audioGroup names a file in the program folder; its
                        // contents are attached to the container border.
                        item.border.AudioListData = FileManager.ObjectFromFile<AudioListData>(_programPath + "\\" + programInfo.Url + "\\" + item.audioGroup);
                    }
                    foreach (WidgetData widgetItem in item.contents.Widgets)
                    {
                        if (widgetItem.AudioGroup != null)
                        {
                            // The same applies to each widget's own audio group, which is attached
                            // to that widget's border.
                            widgetItem.border.AudioListData = FileManager.ObjectFromFile<AudioListData>(_programPath + "\\" + programInfo.Url + "\\" + widgetItem.AudioGroup);
                        }
                        if (widgetItem.Fold != null)
                        {
                            // A widget's Fold is copied to its container and the container border.
                            // When several widgets carry one, the last in order wins.
                            item.Fold = widgetItem.Fold;
                            item.border.Fold = widgetItem.Fold;
                        }
                    }
                }
            }
            return playListDataEntity;
        }
        /// <summary>
        /// Before writing, the play flags are reconciled with the file on disk, and programs of
        /// other versions already in the file are merged back in.
        /// </summary>
        private void SaveJsonFile(USBProgramJsonModel jsonModel) {

            // Reconciliation only happens when a file already exists; otherwise the model is
            // written as it is.
            if (File.Exists(_jsonPath)) {
                //判断当前要播放的是否为空
                USBProgramJsonModel oldJsonModel = GetJsonFileData();
                bool hasChanged = false;
                string uuid = null;
                // A program that was playing in the old file and is still present stays the one
                // playing. For example, if the old file plays B and the new model has A (playing)
                // and B, then B is set, uuid becomes B, and A is cleared below.
                foreach (var item in oldJsonModel.ProgramInfos) {
                    var myProgramInfo = jsonModel.ProgramInfos.FirstOrDefault(x => x.Identifier == item.Identifier);
                    if (myProgramInfo != null) {
                        if (item.IsPlay) {
                            uuid = myProgramInfo.Identifier;
                            myProgramInfo.IsPlay = true;
                            hasChanged = true;
                        }
                    }
                }
                //如果更改了，那么不用做默认选中节目单，反之，要判断最新的里面应该要有一个节目单要处于选中状态
                if (!hasChanged) {
                    bool HasPlaying = false;
                    foreach (var item in jsonModel.ProgramInfos) {
                        if (item.IsPlay) {
                            HasPlaying = true;
                        }
                    }
                    if (HasPlaying) {
                        //直接进行保存
                    }
                    else {
                       if( jsonModel.ProgramInfos.Count>0)
                            jsonModel.ProgramInfos[0].IsPlay = true;
                    }
                }
                else {
                    // Clears every program except the carried-over one, leaving exactly one
                    // playing.
                    foreach (var item in jsonModel.ProgramInfos) {
                        if (item.Identifier != uuid) {
                            item.IsPlay = false;
                        }
                    }
                    //直接保存
                }
            }
            //保存USB里面的数据信息
            // The file's programs of other versions (its schedules), which GetJsonFileData leaves
            // out, are written back as they were.
            var otherVersions = FileManager.ObjectFromFileByBase64<USBProgramJsonModel>(_jsonPath)?.ProgramInfos?.Where(x => !(CustomConvert.ToDouble(x.Version) < 2 && CustomConvert.ToDouble(x.Version) >= 1)) ?? new List<ProgramInfo>();
            // The written model puts this model's programs first, then the other-version programs
            // from the file, along with this model's authentication entries.
            jsonModel = new USBProgramJsonModel() { ProgramInfos = jsonModel.ProgramInfos.Concat(otherVersions).ToList(), AuthenticUserInfos = jsonModel.AuthenticUserInfos };
            string command = iJsonConvert.SerializeObject(jsonModel, 1);
            // Stored as Base64 of the UTF-8 JSON, the same form that ObjectFromFileByBase64 reads
            // back.
            string commands = Convert.ToBase64String(Encoding.UTF8.GetBytes(command));
            FileManager.WriteToFile(_jsonPath, commands);
        }

        /// <summary>
        /// 获取命令文件数据信息
        /// </summary>
        /// <returns></returns>
        public USBProgramJsonModel GetJsonFileData() {
                // Returns null for an unreadable file or one with no programs.
                USBProgramJsonModel json =  FileManager.ObjectFromFileByBase64<USBProgramJsonModel>(_jsonPath);
            if ((json == null || json.ProgramInfos == null) || json.ProgramInfos.Count < 1) {
                return null;
            }
            //过滤掉不符合的数据
            json.ProgramInfos = json.ProgramInfos.Where(x => CustomConvert.ToDouble(x.Version) < 2 && CustomConvert.ToDouble(x.Version) >= 1).ToList();
            return json;
        }

        /// <summary>
        /// 开始导入节目单
        /// </summary>
        /// <param name="programInfo"></param>
        /// <returns></returns>
        public int StartImport(ProgramInfo programInfo) {
            try {
                PlayListData playListDataSource = ConverToPlaylistData(programInfo);
                if (playListDataSource == null) {
                    return -1;
                }
                ConvertToJSONFile convertBLL = new ConvertToJSONFile();
                // The converted playlist is the one whose media is copied and which is stored, so
                // CopyMediaFile's changes to paths and types reach the database.
                PlayListData playListDataConvert = convertBLL.ConverToPlayListData(playListDataSource, IsExport);

                // A media failure reports ProgramFailed under the program name and stops before
                // anything is written to the database.
                if (!CopyMediaFile(playListDataConvert, programInfo.Name)) {
                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() {
                        Type = CallBackTypeEnum.ProgramFailed,
                        Key = programInfo.Name,
                        Value = PathErrorType.Unknown.ToString()
                    });
                    return -1;
                }
                // Progress "5" is sent only when the database write succeeds. The method returns 1
                // either way, because its result reflects only the media copy.
                if (InsertPlaylistToDataBase(playListDataConvert)) {
                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Progress, Value = "5", Key = programInfo.Name });
                }
                return 1;
            }
            catch (Exception ex) {
                // Any exception, including a failed load or conversion, is reported under the
                // program name and returns -1.
                _interactionListener?._callBack(new CallBackResult<FileTransfered>() {
                    Type = CallBackTypeEnum.ProgramFailed,
                    Key = programInfo.Name,
                    Value = PathErrorType.Unknown.ToString()
                });
                return -1;
            }
        }

        /// <summary>
        /// 添加到图源文件
        /// </summary>
        /// <param name="palylistData"></param>
        private void AddToImportCommandFile(PlayListData palylistData) {
            // Only the file name of the thumbnail is stored, not its folder.
            string thumbPathName = null;
            if (palylistData.thumbpath != null) {
                thumbPathName = Path.GetFileName(palylistData.thumbpath);
            }
            // The new entry uses the playlist name as its folder Url and version "1.0", so
            // GetJsonFileData keeps it. It starts out not playing.
            ProgramInfo myProgramInfo = new ProgramInfo() {
                Name = palylistData.name,
                Identifier = palylistData.uuid.ToString(),
                IsImport = true,
                IsPlay = false,
                Size = Convert.ToInt64(palylistData.OwnFileSize),
                Url = palylistData.name,
                ThumbnailName = thumbPathName,
                Version = "1.0"
            };
            CommandFileJson.ProgramInfos.Add(myProgramInfo);
        }

        /// <summary>
        /// 将文件拷贝至指定目录下
        /// </summary>
        /// <param name="str"></param>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool CopyFileToDesPath(string str, string path, string fileName) {
            try {
                // Rejects a file name that would resolve outside the target folder, for example
                // "..\\x.mp4".
                if (!IsInsideFolder(path, path + "\\" + fileName)) {
                    return false;
                }
                // An existing target counts as success without comparing size or content.
                if (File.Exists(path + "\\" + fileName)) {
                    return true;
                }
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
                FileStream fileStream = new FileStream(str, FileMode.Open, FileAccess.Read);
                FileStream myfile = new FileStream(path + "\\" + fileName, FileMode.Create, FileAccess.Write);
                byte[] tempData = new byte[transferSize];
                // Copies in transferSize chunks until a read returns zero.
                int nRead = fileStream.Read(tempData, 0, tempData.Length);
                long lengthRead = 0;
                long allLength = fileStream.Length;
                while (nRead != 0) {
                    myfile.Write(tempData, 0, nRead);
                    myfile.Flush();
                    nRead = fileStream.Read(tempData, 0, tempData.Length);
                    lengthRead += nRead;
                    lengthRead = 0;
                }
                fileStream.Close();
                myfile.Close();
                return true;
            }
            catch (Exception ex) {
                return false;
            }
        }

        /// <summary>
        /// 将文件拷贝至指定目录下并上报进度
        /// </summary>
        /// <param name="str"></param>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="totalLength"></param>
        /// <param name="totalCount"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool CopyFileToDesPath(string str, string path, string fileName, long totalLength, int totalCount,string key) {
            if (!IsInsideFolder(path, path + "\\" + fileName)) {
                return false;
            }
            if (!Directory.Exists(path)) {
                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                directoryInfo.Create();
            }

            // Opened only after the name check, so a rejected name leaves the target folder
            // untouched.
            FileStream fileStream = new FileStream(str, FileMode.Open, FileAccess.Read);
            FileStream myfile = new FileStream(path + "\\" + fileName, FileMode.Create, FileAccess.Write);
            byte[] tempData = new byte[transferSize];
            int nRead = fileStream.Read(tempData, 0, tempData.Length);
            long lengthRead = 0;
            long allLength = fileStream.Length;
           
            while (nRead != 0) {
                myfile.Write(tempData, 0, nRead);
                myfile.Flush();
                nRead = fileStream.Read(tempData, 0, tempData.Length);
                lengthRead += nRead;
                // Sends "0.1" each time the bytes counted reach a tenth of totalLength, then
                // resets the count. With totalLength 1,000,000 a report goes out after about every
                // 100,000 bytes.
                double result = (double) lengthRead *10/ totalLength;
                
                if (result >= 1) {
                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Progress, Value = "0.1", Key=key });
                    lengthRead = 0;
                }
            }
            
            // Each file adds an integer share of 80 split over totalCount. For example totalCount
            // 3 gives "26", and more than 80 widgets give "0". Callers pass a count above zero.
            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Progress, Value = (80/totalCount).ToString(),Key =key });
            fileStream.Close();
            myfile.Close();
            return false;
        }

        /// <summary>
        /// 停止导入处理
        /// </summary>
        public void StopImport() {
        }

        /// <summary>
        /// Adding the separator stops a sibling such as "C:\\Media2\\a" from matching folder
        /// "C:\\Media". The length test rejects the folder itself, and GetFullPath resolves ".."
        /// before the case-insensitive prefix test.
        /// </summary>
        private static bool IsInsideFolder(string folder, string targetPath) {
            try {
                string basePath = Path.GetFullPath(folder + "\\");
                string fullPath = Path.GetFullPath(targetPath);
                return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception) {
                // Paths that GetFullPath cannot resolve count as outside.
                return false;
            }
        }

        /// <summary>
        /// 复制媒体文件
        /// </summary>
        /// <param name="playListData"></param>
        /// <returns></returns>
        private bool CopyMediaFile(PlayListData playListData,string Key) {
            //转换媒体操作
            //复制场景媒体封面
            //计算总大小
            //拷贝媒体文件
            string path = Path.Combine(_mediaPath);
            
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            ConvertToJSONFile convertBLL = new ConvertToJSONFile();

            //将节目单封面移动至本地存储空间
            string picPath = Path.Combine(ConfigFileManager.ScenePageThumbnailPicPath, playListData.name);
            if (!Directory.Exists(picPath))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(picPath);
                directoryInfo.Create();
            }
            int CompleteCount;
            foreach (var item in playListData.sceneItems) {
                if(!string.IsNullOrEmpty(item.thumbnail)) {
                    var mythumb = Path.Combine(picPath, item.thumbnail);
                    var myorgpath= Path.Combine(_programPath, playListData.name, item.thumbnail);
                    // A thumbnail is copied only if it resolves inside the thumbnail folder,
                    // exists in the program folder and is not already there locally.
                    if (IsInsideFolder(ConfigFileManager.ScenePageThumbnailPicPath, mythumb) && File.Exists(myorgpath)&&!File.Exists(mythumb))

                        File.Copy(myorgpath, mythumb, true);
                }
                 // Counts page widgets plus container widgets for this scene. This count is the
                 // divisor for the 80 share: 4 widgets give "20" per widget.
                 CompleteCount = item.page.widgets.Count;
                foreach (var item1 in item.page.widgetContainers)
                {
                    CompleteCount += item1.contents.Widgets.Count;
                }
                // A scene with no widgets at all is skipped.
                if (CompleteCount > 0) {
                    foreach (var itemWidget in item.page.widgets) {
                        // Must come before the OfficeControl check below, because ConvertMedata
                        // changes PICTURE_GROUP widgets into OfficeControl.
                        if (!ConvertMedata(itemWidget)) {
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() {
                                Type = CallBackTypeEnum.ProgramFailed,
                                Key = Key,
                                Value = PathErrorType.MediaIsNoExist.ToString()
                            });
                            return false;
                        }
                        if (!CopyColorfulTextPic(itemWidget)) {
                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() {
                                Type = CallBackTypeEnum.ProgramFailed,
                                Key = Key,
                                Value = PathErrorType.MediaIsNoExist.ToString()
                            });
                            return false;
                        }
                        //如果是office控件 则需要转换为图片格式 存储对应文件路径到office控件的 metadata属性中

                        if (itemWidget.type == "OfficeControl") {
                            OfficeData OfficeDataModel = (OfficeData)itemWidget.metadata;
                            OfficeDataModel.WidgetLayout = itemWidget.layout;
                            List<string> TempList = new List<string>();
                            try {
                                int i = 0;
                                TempList = OfficeDataModel.OfficeCoverter(itemWidget.originalDataSource,
                                    OfficeDataModel.Guid.ToString(), ref i, Convert.ToInt32(itemWidget.layout.height),
                                    Convert.ToInt32(itemWidget.layout.width));
                            }
                            catch (Exception e) {
                            }
                            // Dispatcher.Invoke waits for the UI thread, so ImagePaths is set
                            // there even though this method runs on the background task.
                            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                                OfficeDataModel.ImagePaths = TempList;
                            });




                        }
                        // Only widgets with an original source take part in copying. Among those,
                        // the media file copy runs only when the file exists in the source media
                        // folder.
                        if (itemWidget.originalDataSource != null) {
                            if (File.Exists(_mediaPath + "\\" + itemWidget.dataSource)) {
                                // Local media live in the Media folder under the config path,
                                // keyed by dataSource.
                                var mymedia = ConfigFileManager.ConfigPath + "\\Media\\" + itemWidget.dataSource;
                                // TABLE widgets are repointed at the local copy.
                                if (itemWidget.type == "TABLE")
                                    itemWidget.originalDataSource = mymedia;
                                //判断路径下是否已经存在本地文件
                                if (File.Exists(mymedia))
                                {
                                    FileInfo mediaFileInfo = new FileInfo(mymedia);
                                    // A local file with the same name and byte length is treated
                                    // as already imported. It gets its progress share and audio
                                    // without copying the file again.
                                    if (mediaFileInfo.Name == itemWidget.dataSource && mediaFileInfo.Length==itemWidget.filesize.Value)
                                    {
                                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Progress, Key = Key, Value = (80 / CompleteCount).ToString() });
                                        //音频文件拷贝到指定位置
                                        if (itemWidget.type == MediaTypeEnum.VIDEO.ToString() || itemWidget.type == MediaTypeEnum.ACTIVE.ToString()) {
                                            if (itemWidget.border.AudioListData != null) {
                                                var AudioList = itemWidget.border.AudioListData.audioList;
                                                foreach (var audiodetail in AudioList) {
                                                    CopyFileToDesPath(_mediaPath + "\\" + audiodetail.dataSource, ConfigFileManager.ConfigPath ?? "", audiodetail.dataSource);
                                                }
                                            }
                                        }
                                        // Skips the audio copy further down, which would otherwise
                                        // run a second time for this widget.
                                        continue;
                                    }
                                }
                                // The playlist's own size drives the progress math. When it is
                                // zero it is worked out again, and a size that is still zero fails
                                // the whole program.
                                if (Convert.ToInt64(playListData.OwnFileSize) > 0)
                                {
                                    CopyFileToDesPath(_mediaPath + "\\" + itemWidget.dataSource,
                                        ConfigFileManager.ConfigPath + "\\Media", itemWidget.dataSource,
                                        Convert.ToInt64(playListData.OwnFileSize), CompleteCount, playListData.name);
                                }
                                else
                                {
                                    long size = WidgetDataOperationBLL.GetInstance().
                                        GetOwnFileSize(playListData);
                                    if (size > 0) 
                                    {
                                        CopyFileToDesPath(_mediaPath + "\\" + itemWidget.dataSource,
                                            ConfigFileManager.ConfigPath + "\\Media", itemWidget.dataSource,
                                            size, CompleteCount, playListData.name);
                                    }
                                    else
                                    {
                                        _interactionListener?._callBack(new CallBackResult<FileTransfered>()
                                        {
                                            Type = CallBackTypeEnum.ProgramFailed,
                                            Key = Key,
                                            Value = PathErrorType.MediaIsNoExist.ToString()
                                        });
                                        return false;
                                    }
                                }
                            }
                            //音频文件拷贝到指定位置
                            if (itemWidget.type == MediaTypeEnum.VIDEO.ToString() ||itemWidget.type==MediaTypeEnum.ACTIVE.ToString()) {
                                if (itemWidget.border.AudioListData != null) {
                                    var AudioList = itemWidget.border.AudioListData.audioList;
                                    foreach (var audiodetail in AudioList) {
                                        CopyFileToDesPath(_mediaPath + "\\" + audiodetail.dataSource, ConfigFileManager.ConfigPath ?? "", audiodetail.dataSource);
                                    }
                                }
                            }
                        }
                    }
                    foreach (var WCitem in item.page.widgetContainers) {
                        //边框信息添加地址
                        WCitem.border.Style = WCitem.border.StyleForExpress;
                        string myCurrentBorder = new MemberValue().GetBorderType()
                            ?.FirstOrDefault(x => x.Mvalue == WCitem.border.StyleForExpress)?.ImagePath;
                        if (File.Exists(myCurrentBorder)) {
                            WCitem.border.BorderSource = myCurrentBorder;
                        }
                        //边框音频信息
                        if (WCitem.border.AudioListData != null) {
                            var AudioList = WCitem.border.AudioListData.audioList;
                            foreach (var audiodetail in AudioList) {
                                CopyFileToDesPath(_mediaPath + "\\" + audiodetail.dataSource, ConfigFileManager.ConfigPath ?? "", audiodetail.dataSource);
                            }
                        }
                        // Container widgets follow the same rules as page widgets, but with no
                        // Office rendering and no per-widget audio copy.
                        foreach (var WidgetItem in WCitem.contents.Widgets) {
                            //媒体合法性设置
                            if (!ConvertMedata(WidgetItem)) {
                                _interactionListener?._callBack(new CallBackResult<FileTransfered>()
                                {
                                    Type = CallBackTypeEnum.ProgramFailed,
                                    Key = Key,
                                    Value = PathErrorType.MediaIsNoExist.ToString()
                                });
                                return false;
                            }
                            if (!CopyColorfulTextPic(WidgetItem))
                            {
                                _interactionListener?._callBack(new CallBackResult<FileTransfered>()
                                {
                                    Type = CallBackTypeEnum.ProgramFailed,
                                    Key = Key,
                                    Value = PathErrorType.MediaIsNoExist.ToString()
                                });
                                return false;
                            }
                            if (WidgetItem.originalDataSource != null)
                            {
                                if (File.Exists(_mediaPath + "\\" + WidgetItem.dataSource))
                                {
                                    var mymedia = ConfigFileManager.ConfigPath + "\\Media\\" + WidgetItem.dataSource;
                                    //判断路径下是否已经存在本地文件
                                    if (File.Exists(mymedia))
                                    {

                                        FileInfo mediaFileInfo = new FileInfo(mymedia);
                                        if (mediaFileInfo.Name == WidgetItem.dataSource && mediaFileInfo.Length == WidgetItem.filesize.Value)
                                        {
                                            _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Progress, Key = Key, Value = (80 / CompleteCount).ToString() });
                                            continue;
                                        }
                                    }
                                    if (Convert.ToInt64(playListData.OwnFileSize) > 0)
                                    {
                                        CopyFileToDesPath(_mediaPath + "\\" + WidgetItem.dataSource,
                                        ConfigFileManager.ConfigPath + "\\Media", WidgetItem.dataSource,
                                        Convert.ToInt64(playListData.OwnFileSize), CompleteCount, playListData.name);
                                    }
                                    else
                                    {
                                        long size = WidgetDataOperationBLL.GetInstance().
                                            GetOwnFileSize(playListData);

                                        if (size > 0)
                                        {
                                            CopyFileToDesPath(_mediaPath + "\\" + WidgetItem.dataSource,
                                            ConfigFileManager.ConfigPath + "\\Media", WidgetItem.dataSource,
                                            size, CompleteCount, playListData.name);
                                        }
                                        else
                                        {
                                            _interactionListener?._callBack(new CallBackResult<FileTransfered>()
                                            {
                                                Type = CallBackTypeEnum.ProgramFailed,
                                                Key = Key,
                                                Value = PathErrorType.MediaIsNoExist.ToString()
                                            });
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The playlist thumbnail is copied to the config path root, overwriting any file
            // there. thumbpath is repointed only if the file is present afterwards.
            if (playListData.thumbpath != null) {
                var mythumb = Path.GetFileName(playListData.thumbpath);
                var newpath = Path.Combine(ConfigFileManager.ConfigPath, mythumb);
                if (File.Exists( Path.Combine(_programPath, playListData.name, mythumb)))
                {
                    File.Copy(Path.Combine(_programPath, playListData.name, mythumb), newpath, true);
                }

                if (File.Exists(newpath)) {
                    playListData.thumbpath = newpath;
                }
            }
            return true;
        }


        /// <summary>
        /// 转换媒体操作
        /// </summary>
        /// <param name="WidgetItem"></param>
        /// <returns></returns>
        private bool ConvertMedata(WidgetData WidgetItem) {
            if (WidgetItem.type == "PICTURE_GROUP") {
                // A PICTURE_GROUP with no metadata fails the program.
                if (WidgetItem.metadata == null) {
                    return false;
                }
                // The type is switched before any copying, so even a widget with no dataSource
                // leaves here as OfficeControl.
                WidgetItem.type = "OfficeControl";
                OfficeData officeData = new OfficeData();
                // Metadata that is not yet an OfficeData is deserialized from its string form and
                // stored back on the widget.
                if (!(WidgetItem.metadata is OfficeData))
                {
                    officeData = iJsonConvert.DeserializeObject<OfficeData>(WidgetItem.metadata.ToString());
                    WidgetItem.metadata = officeData;
                }
                else {
                    officeData = (OfficeData)WidgetItem.metadata;
                }
                if (string.IsNullOrEmpty(WidgetItem.dataSource)) {
                    return true;
                }
                string myPath = Path.Combine(_mediaPath, WidgetItem.dataSource);
                // When the source document is missing, the copy is skipped and the method still
                // goes on to the page images below.
                if (File.Exists(myPath)) {
                    string orgdataSource=Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage", WidgetItem.dataSource);

                    // The document goes into the OfficeWidgetImage folder. A file already there
                    // counts as a successful copy.
                    if (CopyFileToDesPath(myPath, Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage"), WidgetItem.dataSource)) {
                        // The extension test is case-sensitive; any other extension leaves
                        // OfficeType as it was.
                        switch (Path.GetExtension(myPath)) {
                            case ".doc":
                            case ".docx":
                                officeData.OfficeType = OfficeDataType.Word;
                                break;
                            case ".xls":
                            case ".xlsx":
                                officeData.OfficeType = OfficeDataType.Excel;
                                break;
                            case ".ppt":
                            case ".pptx":
                                officeData.OfficeType = OfficeDataType.Ppt;
                                break;
                        }

                        officeData.OfficeOrgPath = orgdataSource;
                        WidgetItem.originalDataSource = orgdataSource;
                        // Progress "1" is sent without a Key.
                        _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Progress, Value = "1" });
                    }
                    else {
                        return false;
                    }
                 }
                  
                //判断是否是老的文件夹 OfficeControl文件夹和对应id
                if (officeData.OfficeType == OfficeDataType.Ppt || officeData.OfficeType == OfficeDataType.Word) {
                    if (!IsInsideFolder(Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage"), Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage", officeData.Guid))) {
                        return false;
                    }
                    // Pages are read from media\OfficeFile\<Guid>. Only files whose extension is
                    // exactly ".jpg" are copied, and each is appended to ImagePaths.
                    var officepath = Path.Combine(_mediaPath, "OfficeFile", officeData.Guid);
                    if (Directory.Exists(officepath)) {
                        DirectoryInfo Ppt_PdfJPGDirectoryInfo=new DirectoryInfo(officepath);
                        foreach (FileInfo officeImageItem in Ppt_PdfJPGDirectoryInfo.GetFiles())
                        {
                            if (officeImageItem.Extension==".jpg")
                            {
                                if (CopyFileToDesPath(officeImageItem.FullName, Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage",officeData.Guid), officeImageItem.Name)) {
                                    officeData.ImagePaths.Add(Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage",officeData.Guid,officeImageItem.Name));
                                    _interactionListener?._callBack(new CallBackResult<FileTransfered>() { Type = CallBackTypeEnum.Progress, Value = "1" });
                                }
                                else {
                                    return false;
                                }
                            }
                        }
                        if (officeData.ImagePaths?.Count > 0) {
                            // The first page becomes the preview image.
                            officeData.CenterImageSource = (ImageSource)FileManager.GetImage(officeData.ImagePaths[0]);
                        }
                    }
                }


            }

            return true;
        }


        /// <summary>
        /// 插入节目单至数据库
        /// </summary>
        /// <param name="playListModel"></param>
        /// <returns></returns>
        private bool InsertPlaylistToDataBase(PlayListData playListModel) {
            // The old uuid is kept so UpdateByName can match it. The playlist, its scenes, pages,
            // widgets, containers and container widgets all get fresh Guids.
            Guid oldUUid = playListModel.uuid;
            playListModel.uuid = Guid.NewGuid();
            // Whether the playlist folds is taken from the first scene's page border alone.
            bool isFoldplaylist = playListModel.sceneItems.FirstOrDefault().page.border?.Fold != null;
            foreach (var item in playListModel.sceneItems) {
                item.uuid = Guid.NewGuid();
                item.page.uuid = Guid.NewGuid();
                foreach (var item1 in item.page.widgets) {
                    item1.uuid = Guid.NewGuid();
                }
                foreach (var item1 in item.page.widgetContainers) {
                    item1.uuid = Guid.NewGuid();
                    foreach (var item2 in item1.contents.Widgets) {
                        item2.uuid = Guid.NewGuid();
                    }
                }
            }
            // Success means UpdateByName reported more than zero rows.
            return PlayListModelBLL.GetInstance().UpdateByName(playListModel, oldUUid,isFoldplaylist) > 0 ? true : false;
        }
        /// <summary>
        /// 导入彩色文本覆盖以前文件
        /// </summary>
        /// <param name="WidgetItem"></param>
        /// <returns></returns>
        private bool CopyColorfulTextPic(WidgetData WidgetItem)
        {
            if (WidgetItem.type == MediaTypeEnum.COLORFUL_TEXT.ToString())
            {
                ColorfulTextMediaInfo myMediaInfo = new ColorfulTextMediaInfo();
                if (!(WidgetItem.metadata is ColorfulTextMediaInfo))
                {
                    // Metadata that is not yet typed is deserialized from its string form. Unlike
                    // ConvertMedata, the result is not stored back on the widget.
                    myMediaInfo = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(WidgetItem.metadata.ToString());
                }
                else
                {
                    myMediaInfo = (ColorfulTextMediaInfo)WidgetItem.metadata;
                }
                if (myMediaInfo.ContentInfo.TextProperty.EffectTypeInfo.EffectType ==ColorfulTextEffectType.Dynamic_Texture)
                {
                    //获取图片路径
                    string myPath= myMediaInfo.ContentInfo.TextProperty.EffectTypeInfo.TempTexturePath;
                    // TempTexturePath is the local target path, and TexturePath is the file name
                    // inside the source media folder.
                    string myName= myMediaInfo.ContentInfo.TextProperty.EffectTypeInfo.TexturePath;
                    //判断当前路径下是否存在 存在就进行拷贝 不存在就跳过
                    if (File.Exists(_mediaPath + "\\" + myName))
                    {
                        // An existing local texture inside the colorful text folder is overwritten
                        // only when its name or its length differs from the exported one.
                        if (File.Exists(myPath) && IsInsideFolder(ConfigFileManager.ColorfulTextImagePath, myPath))
                        {
                            FileInfo localTexture=new FileInfo(myPath);
                            FileInfo exportedTexture=new FileInfo(_mediaPath + "\\" +myName);
                            if(localTexture.Name!=myName||localTexture.Length!=exportedTexture.Length)
                            FileManager.CopyFile(_mediaPath + "\\" + myName, myPath);
                        }
                        else
                        {
                            // Otherwise the texture is copied under its own name into the colorful
                            // text folder, and a failed copy fails the program.
                            if (!CopyFileToDesPath(_mediaPath + "\\" + myName, ConfigFileManager.ColorfulTextImagePath, myName))
                                return false;
                        }

                    }
                }
            }
            // Reached for every widget that was not rejected above.
            return true;
        }
    }
}
