/*
 * Runs the stand-alone playlist window. It hosts a PlayList_Edit_UC editor inside the window and
 * passes play, pause and visibility calls between that editor's view model and a floating
 * ControlBar, which takes the window's place while it is hidden. It also backs the window's menu
 * commands: language, rename, manual, update check, switching to T mode, play window settings and
 * showing or hiding the play window. The constructor wires the commands and may start a background
 * online-upgrade lookup. OnLoaded must run before the other handlers, because it sets _window and
 * the editor delegates they use. Most other shared state lives in GlobalVariable flags and the
 * VMode config file.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Play;
using Evtavo.Platform;
using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.GrowingIO;
using Evtavo.Platform.BLL.OnlineUG;
using Evtavo.Platform.BLL.Preview;
using Evtavo.Platform.BLL.ReportData;
using Evtavo.Platform.BLL.StandAlone;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Helper.OfficeBLL;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Language;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Model.JsonModel.OnlineUG;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.ViewModel;
using Evtavo.Public.Net.WebSock.Login;
using Evtavo.ViPlex.Express.PlayList.View;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.View;
using Evtavo.ViPlex.Express.StandAlone.View.PlayLog;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    public class PlaylistViewModelStandAlone : ViewModelBase
    {
        /// <summary>
        /// Set only in OnLoaded, and only when the Loaded argument is a
        /// PlayList_EditWindowStandAlone. It is the owner of the log and rename dialogs and the
        /// window that ChangeWindowAndBar hides and shows.
        /// </summary>
        PlayList_EditWindowStandAlone _window;
        commonDelegate showWindowDelegate;
        commonDelegate setHotKeyDelDelegate;
        /// <summary>
        /// Null until ChangeWindowAndBar first hides the window, then created once and reused.
        /// CloseMW, SetBarIsPlay and the rename handler all check for null before touching it.
        /// </summary>
        ControlBar _bar;
        Language language;
        /// <summary>
        /// Starts as the plain menu style and is swapped for "WindowMenuItemStyleWithUG" only when
        /// the background lookup finds that an upgrade is needed.
        /// </summary>
        private Style _uGItemStyle = (Style)Application.Current.Resources["WindowMenuItemStyle"];
        public Style UGItemStyle
        {
            get { return _uGItemStyle; }
            set { SetProperty(ref _uGItemStyle, value); }
        }
        private string _menuIcon = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/btn_more_normal.png";
        public string MenuIcon
        {
            get { return _menuIcon; }
            set { SetProperty(ref _menuIcon, value); }
        }
        /// <summary>
        /// Starts with the "HidePlayWindow" text. OnShowWindowCommand switches it between that text
        /// and "ShowPlayWindow" on each click.
        /// </summary>
        private string _showWindowMenuItemHeader = ResourceDictionaryManager.GetResource("HidePlayWindow", null);
        public PlaylistViewModelStandAlone()
        {
            // Listening to its own PropertyChanged lets every changed property name reach
            // PropertyChangedAction, when a caller has set it.
            this.PropertyChanged += this.ModelPropertyChanged;
            ChangeToTModeCommand = new DelegateCommand<object>(this.OnChangeToTModeCommand);
            PlayWindowSettingCommand = new DelegateCommand<object>(this.OnPlayWindowSettingCommand);
            OpenManualCommand = new DelegateCommand<object>(this.OnOpenManualCommand);
            CheckUpdataCommand = new DelegateCommand<object>(this.OnCheckUpdataCommand);
            ShowRenameCommand = new DelegateCommand<object>(this.OnShowRenameCommand);
            ShowWindowCommand = new DelegateCommand<object>(this.OnShowWindowCommand);
            showWindowDelegate = new commonDelegate(OnShowDarkWindow);
            setHotKeyDelDelegate = new commonDelegate(OnSetHotKey);

            // 加载语言
            language = new Language();
            LangMenuItems = new ObservableCollection<LanguageItem>();
            // The language menu is built by Language.LoadLangMenu, which is given the
            // SwitchLanguage command that leads to OnSwitchLanguage.
            LangMenuItems = language.LoadLangMenu(SwitchLanguage);

            //拿到一体机状态和产品信息
            if (ConfigFileManager.GetValueByKey("Version", (int)ConfigFileManager.UserConfigType.EnumSystemInfo).IndexOf("CTM") > 0 || SelfUpgradeBLL.CheckIsisOEM())
            {
                // The check is off for OEM builds and when "CTM" is found after the first
                // character of the "Version" value. For example, "V1CTM" gives index 2 and turns
                // it off, while a value starting with "CTM" gives 0 and leaves it on.
                CanCheckVersion = false;
            }
            else
            {
                CanCheckVersion = true;
            }
            //如果是拉网线情况，不用请求，都访问不到
            if (CanCheckVersion)
            {
                // The lookup runs on a thread-pool task, so the constructor returns before any
                // result arrives. Until then selfUGInfo stays null.
                Task.Run(async () =>
                {
                    var ugInfo = await SelfUpgradeBLL.GetOnlineUGInfo();
                    // With no result, the default menu style, the default icon and a null
                    // selfUGInfo are kept.
                    if (ugInfo == null)
                    {
                        return;
                    }

                    // Stored before the version test, so OnCheckUpdateCommand can hand it on even
                    // when no upgrade is needed.
                    selfUGInfo = ugInfo;
                    // The version code comes from JSON held in annexesDescription. If that JSON
                    // gives no object, neither style branch runs.
                    var expressUGInfo = iJsonConvert.DeserializeObject<ExpressUGInfo>(selfUGInfo.annexesDescription.ToString());
                    if (expressUGInfo != null)
                    {
                        if (SelfUpgradeBLL.CheckIsNeedUG(expressUGInfo.versionCode))
                        {
                            UGItemStyle = (Style)Application.Current.Resources["WindowMenuItemStyleWithUG"];
                            MenuIcon = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/btn_more_ug.png";

                            // Makes sure the "ug" folder under the startup directory exists before
                            // the package path is checked.
                            FileManager.checkDir(System.Windows.Forms.Application.StartupPath + "\\ug\\");

                            var downloadAdress = selfUGInfo.downloadAddress;
                            // The local file name is the text after the last '/'. For example,
                            // ".../pkg/app.zip" gives "app.zip", and an address with no '/' is
                            // used whole, since LastIndexOf returns -1.
                            var downloadFilePath = downloadAdress.Substring(downloadAdress.LastIndexOf("/") + 1);
                            // The package is only unpacked and run when it is already in the ug
                            // folder. This code does not download it.
                            if (FileHelper.IsExistFile(System.Windows.Forms.Application.StartupPath + "\\ug\\" + downloadFilePath)) //下载完成
                            {
                                SelfUpgradeBLL selfUpgradeBLL = new SelfUpgradeBLL();
                                var srcFilePath = System.Windows.Forms.Application.StartupPath + "\\ug\\" + downloadFilePath;
                                var unpackPath = selfUpgradeBLL.UnpackZip(srcFilePath);
                                selfUpgradeBLL.RunExeByPro(unpackPath);
                            }
                        }
                        else
                        {
                            UGItemStyle = (Style)Application.Current.Resources["WindowMenuItemStyle"];
                            MenuIcon = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/btn_more_normal.png";
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Asks SelfUpgradeBLL on every read; the value is not cached.
        /// </summary>
        public bool IsOem
        {
            get
            {
                return SelfUpgradeBLL.CheckIsisOEM();
            }
        }

        private bool _canCheckVersion;
        public bool CanCheckVersion
        {
            get { return _canCheckVersion; }
            set { SetProperty(ref _canCheckVersion, value); }
        }

        /// <summary>
        /// Written only by the constructor's background lookup, and passed unchanged to
        /// ShowCheckUpdateView.
        /// </summary>
        public ProductInfo selfUGInfo { get; set; }

        private void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(PropertyChangedAction != null)
            {
                PropertyChangedAction(e.PropertyName);
            }          
        }


        /// <summary>
        /// SetPlayAction, SetPlayingAction and SetPauseAction are filled in OnLoaded from the
        /// editor's view model. ChangeWindowAndBar calls them for types 2, 3, 4 and 7, so those
        /// types need OnLoaded to have run.
        /// </summary>
        public Action<PlayBarActions> SetPlayAction { get; set; }

        public Action<string> PropertyChangedAction { get; set; }
        public Action<bool> SetPlayingAction { get; set; }
        public Action<bool> SetPauseAction { get; set; }
        public Action<int> CloseTypeAction { get; set; }
        /// <summary>
        /// Handed to the PlayList_Edit_UC constructor in OnLoaded, so the caller must set it before
        /// Loaded fires.
        /// </summary>
        public Action FlushDataGridAction { get; set; }
        /// <summary>
        /// Passed by ref to the PlayList_Edit_UC constructor, which can read or write the field
        /// only during that call.
        /// </summary>
        public bool IsChangedPlaylistItem = false;//标识PlayistItem的内容是否未点击保存。  
        public string TempPlayListModel { get; set; }//记录上一次引擎未处理的播单。

        bool _isInsertPlay;
        /// <summary>
        /// When true, OnLoaded writes the playlist's width and height into a newly created VMode
        /// config.
        /// </summary>
        public bool IsEdit { get; set; }
        public bool IsInsertPlay
        {
            get { return _isInsertPlay; }
            set { SetProperty(ref _isInsertPlay, value); }
        }

        /// <summary>
        /// Copied into the editor's view model in OnLoaded. It also selects the size source in
        /// SetWH and the view type in the play window settings.
        /// </summary>
        PlaylistEditViewType _viewType;
        public PlaylistEditViewType ViewType
        {
            get { return _viewType; }
            set { SetProperty(ref _viewType, value); }
        }

        PlayListData playListModel;
        public PlayListData PlayListModel
        {
            get { return playListModel; }
            set
            {
                SetProperty(ref playListModel, value);
            }
        }

        object _frameContent;
        public object UserControlContent
        {
            get { return _frameContent; }
            set { SetProperty(ref _frameContent, value); }
        }

        public string ShowWindowMenuItemHeader
        {
            get { return _showWindowMenuItemHeader; }
            set { SetProperty(ref _showWindowMenuItemHeader, value); }
        }

        ObservableCollection<LanguageItem> _langMenuItems;
        public ObservableCollection<LanguageItem> LangMenuItems
        {
            get { return _langMenuItems; }
            set { SetProperty(ref _langMenuItems, value); }
        }

        /// <summary>
        /// Each read builds a new command that can always run. The view calls it with the window,
        /// which OnLoaded needs.
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(OnLoaded, (arg) =>
                {
                    return true;
                });
            }
        }

        public void OnLoaded(object obj)
        {
            if (obj is PlayList_EditWindowStandAlone)
            {
                _window = obj as PlayList_EditWindowStandAlone;

                //设置窗体状态
                if (GlobalVariable.IsAutoPlay)
                {
                    // Auto play starts with the window hidden. The IsAddNewEditWin check below
                    // comes later, so it wins when both flags are true.
                    _window.Visibility = Visibility.Hidden;                               
                }

                //如果IsAddNewEditWin为false代表给窗口与数据绑定添加了值.不需要再次添加
                if (GlobalVariable.IsAddNewEditWin)
                {
                    _window.Visibility = Visibility.Visible;
                }
                
                //载入播单编辑界面                    
                PlayList_Edit_UC con = new PlayList_Edit_UC(playListModel, IsInsertPlay, FlushDataGridAction, _window,ref IsChangedPlaylistItem);
                // The editor is built from the current playListModel and IsInsertPlay, so these
                // must be set before the window loads.
                UserControlContent = con;

                // The cast assumes the editor's DataContext is a PlayListEditViewModel. After
                // this, its visibility requests go to ChangeWindowAndBar, and its play and pause
                // methods are kept for later.
                PlayListEditViewModel model = con.DataContext as PlayListEditViewModel;
                model.ViewType = ViewType;
                model.WindowVisibleAction = ChangeWindowAndBar;
                SetPlayingAction = model.SetIsPlaying;
                SetPauseAction = model.SetPause;
                SetPlayAction = model.SetPlayAction;

                //如果直接打开显示缩略图,则打开配置文件，如果缩略图关闭,不打开配置文件
                if (ConfigFileManager.CheckConfigFileExist(ConfigFileManager.ConfigType.VMode) && ConfigFileManager.GetValueByKey("HasShowSetting",ConfigFileManager.ConfigType.VMode) == null)
                {
                    // An existing config with no "HasShowSetting" key is marked "true". The next
                    // test then skips setup and only reaches it when the file is missing or the
                    // key is exactly "false".
                    ConfigFileManager.SetKeyAndValue("HasShowSetting", "true", ConfigFileManager.ConfigType.VMode);
                }
                if (!ConfigFileManager.CheckConfigFileExist(ConfigFileManager.ConfigType.VMode) ||ConfigFileManager.GetValueByKey("HasShowSetting", ConfigFileManager.ConfigType.VMode)== "false")
                {
                    #region init playersetting                   
                    if (IsEdit)
                    {
                        // In edit mode a fresh config gets the playlist size. For example, width
                        // 1920 and height 1080 write w="1920" and h="1080".
                        ConfigFileManager.CreateVModeConfig(false);
                        if (playListModel.IsLongScreen)
                        {
                            // For long screens the real size of the first scene's fold is used
                            // instead. This needs at least one scene item with a page border.
                            FoldModel fold = playListModel.sceneItems.FirstOrDefault().page.border.Fold;
                            ConfigFileManager.SetKeyAndValue("w", fold.RealWidth.ToString(), ConfigFileManager.ConfigType.VMode);
                            ConfigFileManager.SetKeyAndValue("h", fold.RealHeight.ToString(), ConfigFileManager.ConfigType.VMode);
                        }
                        else
                        {
                            ConfigFileManager.SetKeyAndValue("w", playListModel.width.ToString(), ConfigFileManager.ConfigType.VMode);
                            ConfigFileManager.SetKeyAndValue("h", playListModel.height.ToString(), ConfigFileManager.ConfigType.VMode);
                        }
                    }
                    else
                    {
                        ConfigFileManager.CreateVModeConfig(false);
                    }
                    #endregion     
                    // Marks setup as done, so later loads go straight to the else branch.
                    ConfigFileManager.SetKeyAndValue("HasShowSetting", "true", ConfigFileManager.ConfigType.VMode);
                    // The work is started on a task but marshalled back to the UI thread. There
                    // the dark screen starts on _window, and a topmost tip window shows the
                    // configured default hot key.
                    Task.Factory.StartNew(()=> {
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            PreviewBLL.GetInstance().StartPlayDark(_window);//单纯显示暗屏
                            Window secondTipWindow = new ShowPreviewTips(ConfigFileManager.GetValueByKey("DefaultHotKey", ConfigFileManager.ConfigType.VMode)) { Topmost = true };
                            secondTipWindow.Show();
                        }));
                    });
                }
                else
                {
                    // The same dark screen and hot key tip are shown when the config was already
                    // set up, so both branches end alike.
                    Task.Factory.StartNew(() => {
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            PreviewBLL.GetInstance().StartPlayDark(_window);//单纯显示暗屏
                            Window secondTipWindow = new ShowPreviewTips(ConfigFileManager.GetValueByKey("DefaultHotKey", ConfigFileManager.ConfigType.VMode)) { Topmost = true };
                            secondTipWindow.Show();
                        }));
                    });
                }
                //如果自动播放则显示出播放状态
                if (GlobalVariable.IsAutoPlay)
                {
                    // Playback is queued on the UI thread with InvokeAsync. It uses the shared
                    // PlayListData.GetInstance() rather than the PlayListModel property, then sets
                    // the play window's top mode to 1.
                    Task.Factory.StartNew(() =>
                    {
                        Application.Current.Dispatcher.InvokeAsync((Action)(() =>
                        {

                            model.StartPlay(PlayListData.GetInstance());
                            PreviewBLL.GetInstance().SetTopMode(1);
                        }));
                    });
                }
            }
        }

        /// <summary>
        /// Resets the playback flags for a dark screen: not on play, empty play path, dark on.
        /// </summary>
        private void OnShowDarkWindow(EnNovaPlayerResult result)
        {
            GlobalVariable.IsOnPlay = false;
            GlobalVariable.PlayPath = "";
            GlobalVariable.IsPlayDark = true;
        }

        private void OnSetHotKey(EnNovaPlayerResult result) { }

        public ICommand Closed
        {
            get
            {
                return new DelegateCommand<object>(OnClosed, (arg) =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// On close, the auto-play, playing and on-play flags are set true and dark mode false.
        /// IsAddNewEditWin is cleared so the next OnLoaded does not force its window visible. Then
        /// PreviewBLL and ExcelBLL are told to shut down.
        /// </summary>
        public void OnClosed(object obj)
        {
            GlobalVariable.IsAutoPlay = true;
            GlobalVariable.IsPlaying = true;
            GlobalVariable.IsOnPlay = true;
            GlobalVariable.IsPlayDark = false;
            GlobalVariable.IsAddNewEditWin = false;
            PreviewBLL.GetInstance().NewLosePlay();

            ExcelBLL.CloseJS();
        }

        #region ShowPlayLog播放日志

        public ICommand ShowPlayLog
        {
            get
            {
                return new DelegateCommand<object>(OnShowPlayLog, (arg) =>
                {
                    return true;
                });
            }
        }

        public void OnShowPlayLog(object obj)
        {
            // The log window is modal and owned by _window, so it stays above the playlist window
            // until closed.
            PlayLogMainWindow logMainWindow = new PlayLogMainWindow();
            logMainWindow.Owner = _window;
            logMainWindow.ShowDialog();
        }

        #endregion ShowPlayLog播放日志

        #region 打开用户手册

        public ICommand OpenManualCommand { get; set; }

        public void OnOpenManualCommand(object obj)
        {
            HelpFlieManager.OpenTheVPlayerHelpFlie();
        }
        #endregion

        #region 检查是否有新版本

        public ICommand CheckUpdataCommand { get; set; }

        /// <summary>
        /// Shows the program's update check window (CheckUpdateView, in the program's assembly) for the update
        /// found at start; the program sets it when it starts.
        /// </summary>
        public static Action<ProductInfo> ShowCheckUpdateView { get; set; }

        public void OnCheckUpdataCommand(object obj)
        {
            // Does nothing if the program has not set ShowCheckUpdateView. selfUGInfo may still be
            // null if the background lookup has not finished or returned nothing.
            ShowCheckUpdateView?.Invoke(selfUGInfo);
        }

        #endregion

        #region 窗口重命名

        /// <summary>
        /// 播放窗口重命名命令
        /// </summary>
        public ICommand ShowRenameCommand { get; set; }

        /// <summary>
        /// 播放窗口重命名方法
        /// </summary>
        /// <param name="obj"></param>
        public void OnShowRenameCommand(object obj)
        {
            // The dialog starts with the current playlist name. A new name reaches
            // Window_OnProgramNameChanged through the event.
            RenameProgramWindow window = new RenameProgramWindow(PlayListModel.name);
            window.OnProgramNameChanged += Window_OnProgramNameChanged;
            window.Owner = _window;
            window.ShowDialog();
        }

        private void Window_OnProgramNameChanged(string name)
        {
            if (_bar != null)
            {
                // The floating bar's title is updated only if the bar has been created; otherwise
                // it takes the name when it is first built.
                _bar.titleText.Text = name;
            }
            // Writes to the same backing field as PlayListModel, but sets it directly, so no
            // PropertyChanged is raised.
            playListModel.name = name; 
        }

        #endregion

        #region 编辑模式切换到T模式

        /// <summary>
        /// 编辑模式切换到T模式命令
        /// </summary>
        public ICommand ChangeToTModeCommand { get; set; }

        /// <summary>
        /// 编辑模式切换到T模式方法
        /// </summary>
        /// <param name="obj"></param>
        private void OnChangeToTModeCommand(object obj)
        {
            // Asks for confirmation first. The switch runs only in the callback, when the dialog
            // returns "1".
            DialogWindow dialogWindow = new DialogWindow();
            DialogBoxViewModel dialogViewModel = dialogWindow.DataContext as DialogBoxViewModel;
            string msg =ResourceDictionaryManager.GetResource("ChangeWorkModeTip", null);
            dialogViewModel.SetDialogType(DialogTypeEnum.Notice, msg);
            dialogViewModel.Callback = new Action<string>((string res) =>
            {
                if (res == "1")//点击了切换按钮
                {
                    (UserControlContent as PlayList_Edit_UC).GetRes();
                    //切换为T模式并重启应用
                    ConfigFileManager.SetKeyAndValue("SoftwareMode", "T");

                    // The mode is saved as "T" and a switch message is sent before the daemon
                    // logout and the restart below.
                    MessageHelper.SendExpressSwitchWorkType();

                    //退出YClient
                    DaemonServiceRegister.GetInstance().LogoutDaemon();
                    // The running executable restarts itself with the "ChangeMode" argument and
                    // the "runas" verb, which asks Windows for elevation.
                    string path = Process.GetCurrentProcess().MainModule.FileName;
                    ProcessStartInfo ps = new ProcessStartInfo
                    {
                        FileName = path,
                        Arguments = "ChangeMode",
                        WindowStyle = ProcessWindowStyle.Normal,
                        Verb = "runas"
                    };
                    // The new process is started before the exit report and Environment.Exit(0).
                    // If the elevation prompt is declined, Process.Start throws and those steps
                    // are not reached.
                    Process.Start(ps);
                    ReportUserData.StartAndExitReport(EXPRESSSTATUSENUM.EXIT);
                    Environment.Exit(0);
                }
            });
            dialogWindow.ShowDialog();
        }

        #endregion

        #region 用于页面切换事件时关闭右下角弹窗
        /// <summary>
        /// 关闭弹出显示
        /// </summary>
        public void CloseMW()
        {
            // Stops PreviewBLL monitoring only when the bar exists and carries a
            // ControlBarViewModel. Before the bar is created this does nothing.
            if (_bar == null)
            {
                return;
            }
            if (_bar.DataContext is ControlBarViewModel)
            {
                PreviewBLL.GetInstance().StopMonitor();
            }
        }
        
        /// <summary>
        /// Both the editor (WindowVisibleAction) and the bar (ChangeWindowAndBarAction) call this
        /// with a type code. Type 2 stops playing, closes monitoring, then jumps to default to swap
        /// window and bar. Types 3 and 4 resume and pause. Types 5 and 6 set the bar's playing
        /// flag. Type 7 sends ApiPlayDataChanged to the editor. Every other type, such as 0, only
        /// swaps window and bar according to isShowWindow.
        /// </summary>
        public void ChangeWindowAndBar(bool isShowWindow, int type = 0)
        {
            switch (type)
            {
                case 2:
                    //关闭播放
                    SetPlayingAction(false);
                    CloseMW();
                    goto default;
                case 3:
                    SetPauseAction(false);
                    break;
                case 4:
                    SetPauseAction(true); 
                    break;
                case 5:
                    //关闭播放
                    SetBarIsPlay(false);
                    break;
                case 6:
                    SetBarIsPlay(true);
                    break;
                case 7:
                    //刷新播放是播放状态
                    SetPlayAction(PlayBarActions.ApiPlayDataChanged);
                    break;
                default:
                    if (isShowWindow)
                    {
                        // Any exception is swallowed here. For example, if the window is shown
                        // before a bar exists, the window is already visible and the null _bar
                        // access is caught.
                        try
                        {
                            _window.Visibility = Visibility.Visible;
                            _bar.Visibility = Visibility.Hidden;
                        }
                        catch (Exception)
                        {

                        }

                    }
                    else
                    {
                        // Hiding the window builds the bar once and wires it back to this method.
                        // Later hides only refresh the size text and show the bar again.
                        _window.Visibility = Visibility.Hidden;
                        if (_bar == null)
                        {
                            _bar = new ControlBar();
                            if (_bar.DataContext is ControlBarViewModel)
                            {
                                (_bar.DataContext as ControlBarViewModel).ChangeWindowAndBarAction = ChangeWindowAndBar;
                            }
                            _bar.titleText.Text = PlayListModel.name;
                            _bar.whText.Text = SetWH();
                            _bar.Show();
                        }
                        else
                        {
                            _bar.whText.Text = SetWH();
                            _bar.Visibility = Visibility.Visible;
                        }
                    }
                   
                    break;
            }
        }
        /// <summary>
        /// Does nothing without a bar or a ControlBarViewModel. Otherwise it sets the bar's
        /// IsPlaying flag, which types 5 and 6 use.
        /// </summary>
        private void SetBarIsPlay(bool inputFlag)
        {
            if (_bar != null)
            {
                ControlBarViewModel model = _bar.DataContext as ControlBarViewModel;
                if (model != null)
                {
                    model.IsPlaying = inputFlag;
                }
            }
        }
        /// <summary>
        /// Builds the size label shown on the bar. For TempPlaylist and StaticPlay it uses the
        /// first scene's fold size when there is one. A missing scene throws inside the try and
        /// falls back, like a null border, to the playlist size. For example, 1920 by 1080 gives "
        /// (1920x1080) ", with spaces on both sides.
        /// </summary>
        string SetWH()
        {
            FoldModel fold = null;
            switch (ViewType)
            {
                case PlaylistEditViewType.TempPlaylist:
                case PlaylistEditViewType.StaticPlay:
                    try
                    {
                        fold = PlayListModel.sceneItems.FirstOrDefault().page.border?.Fold;
                    }
                    catch (Exception)
                    {
                        fold = null;
                    }
                    if (fold != null)
                    {
                        return string.Format(" ({0}x{1}) ", fold.RealWidth, fold.RealHeight);
                    }
                    break;
			}
            return string.Format(" ({0}x{1}) ", PlayListModel.width, PlayListModel.height);
        }
        #endregion

        #region 播放窗口设置
        /// <summary>
        /// 播放窗口设置命令
        /// </summary>
        public ICommand PlayWindowSettingCommand { get; set; }

        /// <summary>
        /// 播放窗口设置方法
        /// </summary>
        /// <param name="obj"></param>
        private void OnPlayWindowSettingCommand(object obj)
        {
            PlaySettingWindow window = new PlaySettingWindow();
            PlaySettingViewModel model = window.DataContext as PlaySettingViewModel;
            // All four listed view types become DynamicPlay in the settings window. Any other type
            // leaves the settings model's own ViewType as it is.
            switch (ViewType)
            {
                case PlaylistEditViewType.TempPlaylist:
                case PlaylistEditViewType.DynamicPlay:
                case PlaylistEditViewType.StaticPlay:
                case PlaylistEditViewType.SecondPlaylist:
                    model.ViewType = PlaylistEditViewType.DynamicPlay;
                    break;
            }
            // The settings window gets the hosted editor and the current playlist, and runs
            // modally.
            model.Content = UserControlContent;
            model.PlayListModel = playListModel;
            window.ShowDialog();
        }
        #endregion

        #region 隐藏/显示播放窗口

        /// <summary>
        /// 隐藏显示播放窗口命令
        /// </summary>
        public ICommand ShowWindowCommand { get; set; }

        /// <summary>
        /// 隐藏-显示播放窗口方法
        /// </summary>
        /// <param name="obj"></param>
        private void OnShowWindowCommand(object obj)
        {
            // The toggle reads the play window's real visibility from PreviewBLL, not a stored
            // flag. The header is then set to the action the next click will perform.
            if (PreviewBLL.GetInstance().GetPlayWindowVisible())
            {
                PreviewBLL.GetInstance().SetPlayWindowVisible(false);
                ShowWindowMenuItemHeader = ResourceDictionaryManager.GetResource("ShowPlayWindow", null);
            }
            else
            {
                PreviewBLL.GetInstance().SetPlayWindowVisible(true);
                ShowWindowMenuItemHeader = ResourceDictionaryManager.GetResource("HidePlayWindow", null);
            }
        }

        #endregion

        #region 多语言
        /// <summary>
        /// Each read builds a new command that can always run. The constructor passes it to the
        /// language menu.
        /// </summary>
        public ICommand SwitchLanguage
        {
            get
            {
                return new DelegateCommand<object>(OnSwitchLanguage, (arg) =>
                {
                    return true;
                });
            }
        }

        public void OnSwitchLanguage(object obj)
        {
            // The menu passes the language key, which is cast to string. The app's language is
            // switched first, then the player's language text is updated.
            language.SwitchLanguageCheck((string)obj);
            //播发器更新语言
            VplayerMultilingualHelper.GetInstance().UpdateVplayerMultilingual();

            // If an editor is hosted, its selected element is reset after the language change.
            if (UserControlContent is PlayList_Edit_UC)
            {
                PlayListEditViewModel model = (UserControlContent as PlayList_Edit_UC).DataContext as PlayListEditViewModel;
                if (model != null)
                {
                    model.ResetSelectedFrameworkElement();
                }
            }
        }

        #endregion
    }
}
