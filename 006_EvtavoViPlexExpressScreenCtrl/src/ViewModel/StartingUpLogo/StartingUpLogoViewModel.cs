using Microsoft.Practices.Composite.Presentation.Commands;
using Newtonsoft.Json.Linq;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.StartingUpLogo;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.View.StartingUpLogo;
using Evtavo.Public.Net.Ftp;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using System.Linq;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.Controls.Common;
using Evtavo.ViPlex.Express.Views.View;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.StartingUpLogo
{
    /// <summary>
    /// Holds the page state as bindable properties; long-running steps run inside WaitingBox.Show
    /// and push view changes back through the application dispatcher.
    /// </summary>
    public class StartingUpLogoViewModel : ViewModelBase
    {
        /// <summary>
        /// 该模块返回标志
        /// </summary>
        private bool _isBack = false;

        /// <summary>
        /// Serial of the first selected screen, stored before each request so that later callbacks
        /// can look the screen up again in ScreenProtoStore.
        /// </summary>
        private string _sn;
        private FtpClientHelper _ftpHelper;
        /// <summary>
        /// Created only by FtpInit, when the terminal's HTTPS entrance port is not 16674; in that
        /// case it carries the upload in SetStartingUpLogo and the download in DownloadImg.
        /// </summary>
        private CurlHelper _curlHelper;
        private string _ftpUserName;
        private string _ftpPassword;
        /// <summary>
        /// Remote directory of the configured image, taken from ManageInfo.ImagePath; if that value
        /// has no jpg or png extension, the whole value is kept here instead.
        /// </summary>
        private string _initPath;

        /// <summary>
        /// 上传文件的后缀名
        /// </summary>
        private string _imageExtension;

        /// <summary>
        /// 当前时间戳命名的图片文件名称
        /// </summary>
        private string _newFileName;

        /// <summary>
        /// 远程文件地址
        /// </summary>
        private string _currentPath;

        /// <summary>
        /// 上传地址
        /// </summary>
        private string _uploadPath;

        /// <summary>
        /// 开机画面manage实体
        /// </summary>
        private StartingUpLogoManage _manage = new StartingUpLogoManage();

        /// <summary>
        /// 选中的设备
        /// </summary>
        private ObservableCollection<ScreenProtoModel> _selectScreenList;
        /// <summary>
        /// Setting this raises PropertyChanged, which the constructor routes to
        /// StartingUpLogoViewModel_PropertyChanged and so to SelectScreen.
        /// </summary>
        public ObservableCollection<ScreenProtoModel> SelectScreenList
        {
            get { return _selectScreenList; }
            set { SetProperty(ref _selectScreenList, value); }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value);
            }
        }


        private string _time;
        public string Time
        {
            get { return _time; }
            set
            {
                SetProperty(ref _time, value);
            }
        }

        private bool _isReadBack;
        /// <summary>
        /// True only after SelectScreen has found one logged-in screen whose configuration supports
        /// a boot animation; it is cleared for every other selection.
        /// </summary>
        public bool IsReadBack
        {
            get { return _isReadBack; }
            set
            {
                SetProperty(ref _isReadBack, value);
            }
        }

        private bool _hasAllContent;
        /// <summary>
        /// SwitchView sets this to true on every call, and to false only for EmptyTerminalList,
        /// together with AllContent.
        /// </summary>
        public bool HasAllContent
        {
            get { return _hasAllContent; }
            set
            {
                SetProperty(ref _hasAllContent, value);
            }
        }

        private bool _hasPartContent;
        /// <summary>
        /// True only for the Normal status; every other status sets it to false and puts a
        /// placeholder page in PartContent, or null for NoContent.
        /// </summary>
        public bool HasPartContent
        {
            get { return _hasPartContent; }
            set
            {
                SetProperty(ref _hasPartContent, value);
            }
        }

        private UserControl _partContent;

        public UserControl PartContent
        {
            get { return _partContent; }
            set
            {
                SetProperty(ref _partContent, value);
            }
        }

        private UserControl _allContent;

        public UserControl AllContent
        {
            get { return _allContent; }
            set { SetProperty(ref _allContent, value); }
        }


        private StartingUpLogoManageInfo _manageInfo;

        /// <summary>
        /// Replaced by the terminal's answer on a successful read; Enable decides whether a file is
        /// uploaded before CallInterface, and ImagePath is also the file dialog's starting
        /// directory.
        /// </summary>
        public StartingUpLogoManageInfo ManageInfo
        {
            get { return _manageInfo; }
            set { SetProperty(ref _manageInfo, value); }
        }

        private bool _isDisplay;

        public bool IsDisplay
        {
            get { return _isDisplay; }
            set
            {
                SetProperty(ref _isDisplay, value);
            }
        }

        private bool _isApplyEnabled;

        /// <summary>
        /// Enabled only while both _currentPath and _uploadPath are non-empty, and, after a read or
        /// a file choice, only while ManageInfo.Enable is true.
        /// </summary>
        public bool IsApplyEnabled
        {
            get { return _isApplyEnabled; }
            set { SetProperty(ref _isApplyEnabled, value); }
        }

        private bool _isChecked_Black;

        public bool IsChecked_Black
        {
            get { return _isChecked_Black; }
            set { SetProperty(ref _isChecked_Black, value); }
        }

        private bool _isChecked_Greyish_White;

        public bool IsChecked_Greyish_White
        {
            get { return _isChecked_Greyish_White; }
            set { SetProperty(ref _isChecked_Greyish_White, value); }
        }

        private bool _isChecked_White;

        public bool IsChecked_White
        {
            get { return _isChecked_White; }
            set { SetProperty(ref _isChecked_White, value); }
        }

        private string _localImagePath;

        /// <summary>
        /// Full path of the file picked in the dialog; ResetData clears it at every read result.
        /// </summary>
        public string LocalImagePath
        {
            get { return _localImagePath; }
            set { SetProperty(ref _localImagePath, value); }
        }

        private string _logoImagePath;

        /// <summary>
        /// Local path shown as the preview; an empty string means no image, which lowers
        /// ImageOpacity to 0.3 and disables apply.
        /// </summary>
        public string LogoImagePath
        {
            get { return _logoImagePath; }
            set { SetProperty(ref _logoImagePath, value); }
        }

        /// <summary>
        /// 默认384宽度
        /// </summary>
        private int _imageWidth_Init = 384;

        /// <summary>
        /// 默认216高度
        /// </summary>
        private int _imageHeight_Init = 216;

        /// <summary>
        /// 图片控件的宽度
        /// </summary>
        private int _imageWidth = 384;

        /// <summary>
        /// 图片控件的高度
        /// </summary>
        private int _imageHeight = 216;

        /// <summary>
        /// Set by SetImageControlSize so that the preview fits the initial 384 by 216 box and keeps
        /// the terminal's aspect ratio.
        /// </summary>
        public int ImageWidth
        {
            get { return _imageWidth; }
            set { SetProperty(ref _imageWidth, value); }
        }
        public int ImageHeight
        {
            get { return _imageHeight; }
            set { SetProperty(ref _imageHeight, value); }
        }

        /// <summary>
        /// 默认透明度
        /// </summary>
        private double _imageOpacity = 1;

        public double ImageOpacity
        {
            get { return _imageOpacity; }
            set { SetProperty(ref _imageOpacity, value); }
        }

        /// <summary>
        /// Set by Op_FileOk when the dialog confirms a file, so that the next SelectScreenList
        /// change clears it instead of reloading the screen.
        /// </summary>
        private bool _isChioseImg = false;

        public bool IsChioseImg
        {
            get { return _isChioseImg; }
            set
            {
                SetProperty(ref _isChioseImg, value);
            }
        }
        private string _logoImageHWTip;

        /// <summary>
        /// Built from the Text_logoTip resource with the terminal resolution, formatted as width
        /// followed by " * " and height.
        /// </summary>
        public string LogoImageHWTip
        {
            get { return _logoImageHWTip; }
            set { SetProperty(ref _logoImageHWTip, value); }
        }

        /// <summary>
        /// The view passed to the Loaded command; used to reach the device header's view model.
        /// </summary>
        private StartingUpLogoView _owerWindow;

        /// <summary>
        /// Black is checked by default, and the page starts with the empty-terminal placeholder
        /// when no screen with UnbindingFlag 0 exists.
        /// </summary>
        public StartingUpLogoViewModel()
        {
            IsDisplay = false;
            IsApplyEnabled = false;
            ManageInfo = new StartingUpLogoManageInfo();
            IsChecked_Black = true;
            this.PropertyChanged += StartingUpLogoViewModel_PropertyChanged;
            if (CheckIsEmpty(false))
            {
                SwitchView(CommonViewStatusEnum.EmptyTerminalList);
            }
        }
        /// <summary>
        /// Releases the curl session, if one was opened.
        /// </summary>
        ~StartingUpLogoViewModel()
        {
            _curlHelper?.CloseCurl();
            _curlHelper = null;
        }
        /// <summary>
        /// Only SelectScreenList is handled; a pending file choice consumes one change and skips
        /// the reload.
        /// </summary>
        private void StartingUpLogoViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectScreenList":
                    if (!IsChioseImg)
                    {
                        SelectScreen();
                    }
                    else
                    {
                        IsChioseImg = false;
                    }
                    break;
            }
        }
        #region==指令==
        /// <summary>
        /// Each read of the property builds a new command object; the command can always run.
        /// </summary>
        public ICommand Loaded => new DelegateCommand<object>(OnLoadCommand, (arg) => true);

        /// <summary>
        /// Stores the view, updates the header with the first selected screen, and then loads the
        /// selection, even when no view is passed.
        /// </summary>
        private void OnLoadCommand(object obj)
        {
            if (obj != null)
            {
                _owerWindow = obj as StartingUpLogoView;
                if (SelectScreenList != null && SelectScreenList.Count > 0)
                {
                    UC_DeviceControlHeadViewModel theme = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                    theme?.UpDeviceControlHeadView(SelectScreenList[0]);
                }
            }

            SelectScreen();
        }
        public ICommand ReadBack => new DelegateCommand<object>(OnReadBack, (arg) => true);

        /// <summary>
        /// One selected screen is read again with the current time as the read time; any other
        /// count, including zero, clears the name and time and disables readback.
        /// </summary>
        private void OnReadBack(object obj)
        {
            if (SelectScreenList == null)
                return;
            if (SelectScreenList != null && SelectScreenList.Count > 0)
            {
                UC_DeviceControlHeadViewModel theme = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                theme?.UpDeviceControlHeadView(SelectScreenList[0]);
            }
            switch (SelectScreenList.Count)
            {
                case 1:
                    Name = SelectScreenList[0].Alias;
                    Time = DateTime.Now.ToString();
                    GetStartingUpInfo();
                    break;
                default:
                    Name = "";
                    Time = "";
                    IsReadBack = false;
                    break;
            }
        }
        public ICommand SetColor => new DelegateCommand<object>(OnSetColor, (res) => true);

        private void OnSetColor(object obj)
        {

        }
        public ICommand OpenStartingUpLogo => new DelegateCommand<object>(OnOpenStartingUpLogo, (res) => true);

        /// <summary>
        /// Unchecked toggle: preview is shown only with an image, at opacity 0.3. Checked toggle:
        /// preview is always shown at full opacity. In both cases apply is enabled only when both
        /// paths are set.
        /// </summary>
        private void OnOpenStartingUpLogo(object obj)
        {
            var tb = (TwoImageToggleButton)obj;
            if (((ToggleButton)tb).IsChecked == false)
            {
                IsDisplay = LogoImagePath == "" ? false : true;
                IsApplyEnabled = _currentPath == "" || _uploadPath == "" ? false : true;
                ImageOpacity = LogoImagePath != "" ? 0.3 : 1;
            }
            else
            {
                IsDisplay = true;
                IsApplyEnabled = _currentPath == "" || _uploadPath == "" ? false : true;
                ImageOpacity = LogoImagePath == "" ? 1 : 1;
            }
        }
        public ICommand OpenFileDialogCommand => new DelegateCommand<object>(OnOpenFileDialogCommand, (res) => true);

        /// <summary>
        /// Copies the chosen file into the local boot-animation folder under a new name and
        /// prepares the remote path, so that SetStartingUpLogo can upload it later.
        /// </summary>
        public void OnOpenFileDialogCommand(object obj)
        {
            OpenFileDialog op = new OpenFileDialog();
            op.RestoreDirectory = true;
            op.Multiselect = false;
            op.InitialDirectory = ManageInfo.ImagePath;
            op.Filter = @"(*.jpg, *.png)|*.jpg;*.png";
            // FileOk fires before ShowDialog returns, so IsChioseImg is already set when the
            // selection changes again.
            op.FileOk += Op_FileOk;
            if (op.ShowDialog() == DialogResult.OK)
            {
                WaitingBox.Show(() =>
                {
                    try
                    {
                        LocalImagePath = op.FileName;
                        LogoImagePath = LocalImagePath;

                        _imageExtension = Path.GetExtension(LocalImagePath);
                        // The new name is an 18-digit timestamp followed by the original
                        // extension, keeping its case; for example, a picked "logo.PNG" gives a
                        // name ending in ".PNG".
                        _newFileName = DateTime.Now.ToString("yyyyMMddHHmmssffff") + _imageExtension;
                        _currentPath = Path.Combine(ConfigFileManager.BootAnimationPath, _newFileName);
                        // Overwrites any file of the same name in the cache folder; _currentPath
                        // then points at this copy, not at the picked original.
                        File.Copy(Path.Combine(op.FileName), _currentPath, true);
                        // Joined with a forward slash onto the directory read from the terminal,
                        // so the file goes to the folder the current configuration uses.
                        _uploadPath = _initPath + "/" + _newFileName;
                        IsApplyEnabled = ManageInfo.Enable ? true : false;
                    }
                    catch (Exception)
                    {
                        IsApplyEnabled = false;
                    }
                }, ResourceDictionaryManager.GetResource("StartingUpLogo_Uploading"),
                null, null, true, false, 10000, true, false);
            }
        }

        private void Op_FileOk(object sender, CancelEventArgs e)
        {
            IsChioseImg = true;
        }

        public ICommand ApplyInfo => new DelegateCommand<object>(OnApplyInfo, (arg) => true);

        /// <summary>
        /// Expects at least one selected screen and only applies to the first one, and only when it
        /// is logged in.
        /// </summary>
        private void OnApplyInfo(object obj)
        {
            IsChioseImg = false;
            _sn = SelectScreenList[0].Sn;
            if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
            {
                WaitingBox.Show(() =>
                {
                    SetStartingUpLogo();
                },
                ResourceDictionaryManager.GetResource("UC_Reastart_IsSetting"), null, null,
                true, false, 10000, true, false);
            }
        }
        #endregion

        /// <summary>
        /// Chooses the view for the current selection: empty list, single screen (connected,
        /// unsupported or readable), or several screens.
        /// </summary>
        private void SelectScreen()
        {
            if (SelectScreenList != null && SelectScreenList.Count > 0)
            {
                UC_DeviceControlHeadViewModel theme = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                theme?.UpDeviceControlHeadView(SelectScreenList[0]);

                // Number of logged-in screens; only the multi-selection branch uses it.
                var count = SelectScreenList.Where(x => x.State == ScreenStateEnum.LOGIN).ToList().Count;
                //获取Sn码对应的开机画面配置文件
                switch (SelectScreenList.Count)
                {
                    case 1:
                        Name = SelectScreenList[0].Alias;
                        Time = DateTime.Now.ToString();

                        if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
                        {
                            // Opened before the read so that the curl helper exists when
                            // onGetSuccess may need to download the image.
                            FtpInit(SelectScreenList[0]);

                            // The boot-animation capability comes from the local SF configuration
                            // of that serial; if no entry matches, neither a read nor a view
                            // switch happens.
                            var sfConfig = ConfigFileManager.SFConfigs.SFConfigItemList.FirstOrDefault(x =>
                                x.Sn == SelectScreenList[0].Sn);
                            if (sfConfig != null)
                            {
                                if (!sfConfig.SFConfig.ConfigInfo.PowerManager.BootAnimation)
                                {
                                    IsReadBack = false;
                                    SwitchView(CommonViewStatusEnum.ModelUnSupport);
                                    return;
                                }
                                IsReadBack = true;
                                GetStartingUpInfo();
                            }
                        }
                        else
                        {
                            IsReadBack = false;
                            SwitchView(CommonViewStatusEnum.TerminalUnConnected);
                        }
                        break;
                    default:
                        Name = "";
                        Time = "";
                        IsReadBack = false;
                        // With several screens, the unconnected page is shown only when none of
                        // them is logged in; otherwise the current view stays.
                        if (count == 0)
                        {
                            SwitchView(CommonViewStatusEnum.TerminalUnConnected);
                        }
                        break;
                }
            }
            else
            {
                Name = "";
                Time = "";
                IsReadBack = false;
                SwitchView(CommonViewStatusEnum.EmptyTerminalList);
            }
        }

        /// <summary>
        /// FTP服务初始化
        /// </summary>
        private void FtpInit(ScreenProtoModel screenProtoModel)
        {
            //判断链接是否超链接
            if (screenProtoModel.TerminalEntrancePortHttps != 16674)
            {
                // Any previous session is closed and replaced, so each logged-in single selection
                // gets a fresh connection with the password DataUtil derives from the serial and
                // key.
                _curlHelper?.CloseCurl();
                _curlHelper = null;
                _curlHelper = new CurlHelper(screenProtoModel.Ip, screenProtoModel.FtpPort, "admin", DataUtil.GetFTPPassword(screenProtoModel.Sn, screenProtoModel.Key));
                //初始化
                _curlHelper.InitCurl();
                _curlHelper.ConnectCurl(20, 6000);
            }
        }

        /// <summary>
        /// 切换视图
        /// </summary>
        private void SwitchView(CommonViewStatusEnum viewStatus)
        {
            // Dispatched asynchronously to the UI thread, so WaitingBox work and request callbacks
            // can call it; HasAllContent is reset first so that only EmptyTerminalList leaves it
            // false.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                HasAllContent = true;
                switch (viewStatus)
                {
                    case CommonViewStatusEnum.Normal:
                        HasPartContent = true;
                        break;
                    case CommonViewStatusEnum.TerminalUnConnected:
                        HasPartContent = false;
                        PartContent = new DefaultPage_Unconnected();
                        break;
                    case CommonViewStatusEnum.ReadOvertime:
                        HasPartContent = false;
                        PartContent = new DefaultPage_ReadOvertime();
                        break;
                    case CommonViewStatusEnum.ReadFailed:
                        HasPartContent = false;
                        PartContent = new DefaultPage_Failed();
                        break;
                    case CommonViewStatusEnum.NoContent:
                        HasPartContent = false;
                        PartContent = null;
                        break;
                    case CommonViewStatusEnum.ModelUnSupport:
                        HasPartContent = false;
                        PartContent = new DefaultPage_NotSupport();
                        break;
                    case CommonViewStatusEnum.EmptyTerminalList:
                        HasAllContent = false;
                        AllContent = new DefaultPage_EmptyTerminal();
                        break;
                }
            });

        }
        /// <summary>
        /// 是否存在设备
        /// </summary>
        private bool CheckIsEmpty(bool hasPlayer)
        {
            // With hasPlayer true every screen counts; otherwise only screens whose UnbindingFlag
            // is 0 count. A missing list counts as empty.
            var screenList = ScreenProtoStore.GetInstance().Screenlist;
            if (screenList == null)
                return true;
            if (hasPlayer)
            {
                return screenList.Count() == 0;
            }
            var list = screenList.Where(x => x.UnbindingFlag == 0).ToList();
            if (list == null)
                return true;
            return list.Count == 0;
        }
        /// <summary>
        /// 获取开机画面信息
        /// </summary>
        private void GetStartingUpInfo(bool flag = true)
        {
            // Stores the serial of the first selected screen and reads only if that screen is
            // logged in; otherwise nothing happens.
            _sn = SelectScreenList[0].Sn;

            if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
            {
                WaitingBox.Show(() =>
                {
                    GetStartingUpLogo();
                }, ResourceDictionaryManager.GetResource("ScreenCtl_Monitor_ReadingBack"), null, null,
                   true, false, 10000, true, false);
            }
        }
        /// <summary>
        /// 获取开机画面配置信息
        /// </summary>
        private void GetStartingUpLogo()
        {
            // Clears _isBack, starts the request and polls it 30 times at 300 ms, so it waits
            // about 9 seconds before showing ReadOvertime. A callback that arrives later still
            // applies its result.
            _isBack = false;
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(_sn);
            _manage.GetStartingUpLogoConfig(screenModel.Sn, onGetSuccess, onGetError, screenModel.Ip, screenModel.TerminalEntrancePortHttps, screenModel.token);
            var index = 0;
            while (!_isBack && index < 30)
            {
                Thread.Sleep(300);
                index++;
            }

            if (!_isBack)
            {
                SwitchView(CommonViewStatusEnum.ReadOvertime);
            }
        }

        /// <summary>
        /// 获取成功回调事件
        /// </summary>
        private void onGetSuccess(ResultInfo<StartingUpLogoManageInfo> result)
        {
            // Setting _isBack first ends the polling loop; ResetData clears the previous image
            // state before the new result is applied.
            _isBack = true;
            ResetData();
            // A non-zero error code or missing data keeps the cleared state and still switches to
            // the Normal view below.
            if (result.ErrorCode == 0 && result.t != null)
            {
                ManageInfo = result.t;
                LogoImageHWTip = string.Format(ResourceDictionaryManager.GetResource("Text_logoTip").ToString(), ManageInfo.ResolutionWidth.ToString() + " * " + ManageInfo.ResolutionHeight.ToString());
                SetImageParam(ManageInfo.ImagePath);
                SetImageControlSize(ManageInfo.ResolutionWidth, ManageInfo.ResolutionHeight);
                //检查图片文件是否存在
                if (_currentPath != "" && !File.Exists(_currentPath))
                {
                    Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        WaitingBox.Show(() =>
                        {
                            DownloadImg(_currentPath, ManageInfo.ImagePath);
                            LogoImagePath = _currentPath;
                            IsDisplay = ManageInfo.Enable ? true : false;
                            IsApplyEnabled = ManageInfo.Enable && LogoImagePath != "" ? true : false;
                            ImageOpacity = ManageInfo.Enable && LogoImagePath != "" ? 1 : 0.3;
                        }, ResourceDictionaryManager.GetResource("TD_Downloading"),
                null, null, true, false, 10000, true, false);
                    });

                }
                else
                {
                    LogoImagePath = _currentPath;

                    IsDisplay = ManageInfo.Enable ? true : false;
                    IsApplyEnabled = ManageInfo.Enable && LogoImagePath != "" ? true : false;
                    ImageOpacity = ManageInfo.Enable && LogoImagePath != "" ? 1 : 0.3;
                }
            }
            // Shown after both success and non-zero result codes; only onGetError shows
            // ReadFailed.
            SwitchView(CommonViewStatusEnum.Normal);
        }
        /// <summary>
        /// 设置图片参数
        /// </summary>
        private void SetImageParam(string imagePath)
        {
            // For "/data/boot/logo.png": _newFileName is "logo.png", _currentPath is logo.png
            // inside the local boot-animation folder, and _uploadPath is the directory part, then
            // "/", then "logo.png". The directory may come back with backslashes, which the upload
            // step and CallInterface turn into forward slashes.
            if (IsImagePath(imagePath))
            {
                _initPath = Path.GetDirectoryName(imagePath);
                _imageExtension = Path.GetExtension(imagePath);
                _newFileName = Path.GetFileName(imagePath);

                _currentPath = Path.Combine(ConfigFileManager.BootAnimationPath, _newFileName);
                _uploadPath = _initPath + "/" + _newFileName;
            }
            else
            {
                // A path without a jpg or png extension leaves every derived path empty, which
                // keeps apply disabled.
                _initPath = imagePath;
                _imageExtension = "";
                _newFileName = "";
                _currentPath = "";
                _uploadPath = "";
            }
        }
        /// <summary>
        /// 判断是否是图片路径
        /// </summary>
        private bool IsImagePath(string imagePath)
        {
            // The comparison ignores case, so "LOGO.PNG" is accepted.
            var extension = Path.GetExtension(imagePath).ToLowerInvariant();
            return (extension == ".jpg") || (extension == ".png");
        }
        /// <summary>
        /// 设置图片控件大小
        /// </summary>
        private void SetImageControlSize(long width, long height)
        {
            // Scales by the larger ratio to the 384 by 216 box. For 1920 by 1080, both ratios are
            // 5, which gives 384 by 216. For 1080 by 1920, 2.8125 and 8.8889 give 121 by 215,
            // because of the 4-digit rounding and the floor.
            var hw = Math.Round((double)width / _imageWidth_Init, 4);
            var wh = Math.Round((double)height / _imageHeight_Init, 4);
            if (hw >= wh)
            {
                ImageWidth = (int)Math.Floor(width / hw);
                ImageHeight = (int)Math.Floor(height / hw);
            }
            else
            {
                ImageWidth = (int)Math.Floor(width / wh);
                ImageHeight = (int)Math.Floor(height / wh);
            }
        }
        /// <summary>
        /// 获取失败回调
        /// </summary>
        private void onGetError(ResultInfo<object> obj)
        {
            // Ends the polling loop, clears the image state and shows the read-failed page.
            _isBack = true;
            ResetData();
            SwitchView(CommonViewStatusEnum.ReadFailed);
        }

        /// <summary>
        /// Leaves _initPath and _imageExtension untouched; only the file name, local paths and
        /// remote upload path are cleared.
        /// </summary>
        private void ResetData()
        {
            LocalImagePath = "";
            LogoImagePath = "";

            _newFileName = "";
            _currentPath = "";
            _uploadPath = "";
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        private void SetStartingUpColor(string color)
        {
            // Uses the same 9-second poll on _isBack as the read, then shows ReadOvertime or
            // Normal.
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(_sn);

            _manage.SetStartingUpColor(screenModel.Sn, color, onSetColorSuccess, onSetColorError, screenModel.Ip, screenModel.TerminalEntrancePortHttps, screenModel.token);
            var index = 0;
            while (!_isBack && index < 30)
            {
                Thread.Sleep(300);
                index++;
            }

            if (!_isBack)
            {
                SwitchView(CommonViewStatusEnum.ReadOvertime);
            }
            else
                SwitchView(CommonViewStatusEnum.Normal);
        }

        /// <summary>
        /// After a color is set, the configuration is read again and a success message is shown on
        /// the UI thread.
        /// </summary>
        private void onSetColorSuccess(ResultInfo<object> obj)
        {
            _isBack = true;
            GetStartingUpInfo();
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_Reastart_SetSuccess"), true, 3, 5);
            });
        }

        private void onSetColorError(ResultInfo<object> obj)
        {
            _isBack = true;
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_Reastart_SetError"), false, 3, 5);
            });
        }

        /// <summary>
        /// 设置开机画面
        /// </summary>
        private void SetStartingUpLogo()
        {
            // Without a prepared local file and remote path, only the error result is shown, and
            // no request is sent.
            if (_uploadPath == "" || _currentPath == "")
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_Reastart_SetError"), false, 3, 5);
                });
                return;
            }
            _isBack = false;
            // With the logo enabled, the file is uploaded first and CallInterface runs from the
            // upload's success callback; with it disabled, only the setting is sent.
            if (ManageInfo.Enable)
            {
                var screenModel = ScreenProtoStore.GetInstance().GetScreen(_sn);
                //判断链接是否超链接
                if (screenModel.TerminalEntrancePortHttps == 16674)
                {
                    // The remote directory is sent with forward slashes; the local path is
                    // converted the same way.
                    var locaPath = _initPath.Replace(@"\", @"/");
                    HttpClientHelper.UploadOneFile2("/terminal/tools/v1/file/uploadUseBinary", screenModel.Ip,
                        screenModel.TerminalEntrancePortHttps,
                        screenModel.token,
                        _currentPath.Replace(@"\", @"/"),
                        locaPath,
                        Path.GetFileName(_currentPath), () =>
                        {
                            CallInterface();
                        }, (o, d) =>
                        {
                            // This failure callback does not set _isBack, so the wait below runs
                            // its full 9 seconds and ends in ReadOvertime.
                            Application.Current.Dispatcher.InvokeAsync(() =>
                            {
                                WaitingBox.ShowResource("TD_UploadFailed", false, 1, 5, true);
                            });
                        });
                }
                else
                {
                    // The progress callback is ignored; result code 0 continues with
                    // CallInterface, and any other code ends the wait and shows the upload
                    // failure.
                    _curlHelper.UploadFileForCurl(_currentPath, Path.Combine(_initPath, Path.GetFileName(_currentPath)),
                        (len, total) =>
                        {
                        },
                        (code, data) =>
                        {
                            if (code == 0)
                            {
                                CallInterface();
                            }
                            else
                            {
                                _isBack = true;
                                Application.Current.Dispatcher.InvokeAsync(() =>
                                {
                                    WaitingBox.ShowResource("TD_UploadFailed", false, 1, 5, true);
                                });
                            }
                        });
                }
            }
            else
            {
                CallInterface();
            }
            // Ended by onSetLogoSuccess, onSetLogoError or a curl upload failure; 30 steps of 300
            // ms give about 9 seconds before ReadOvertime.
            var index = 0;
            while (!_isBack && index < 30)
            {
                Thread.Sleep(300);
                index++;
            }

            if (!_isBack)
            {
                SwitchView(CommonViewStatusEnum.ReadOvertime);
            }
            else 
                SwitchView(CommonViewStatusEnum.Normal);
        }

        /// <summary>
        /// 下载上传的图片
        /// </summary>
        private void DownloadImg(string localPath, string remotePath)
        {
            // Blocks until one of the download callbacks sets isok; this loop has no limit and
            // polls every 100 ms.
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(_sn);
            bool isok = false;
            if (screenModel.TerminalEntrancePortHttps == 16674)
            {
                HttpClientHelper.DownloadFile("/terminal/tools/v1/file/download", screenModel.Ip,
                    screenModel.TerminalEntrancePortHttps,
                    screenModel.token,
                    localPath,
                    remotePath, (o, d) =>
                    {
                        isok = true;
                        // Success is reported only when the second value is 100 and the first is
                        // non-empty; errors -1 and -2 show the same failure message, and other
                        // values show nothing.
                        if (d == 100 && o != "")
                        {
                            Application.Current.Dispatcher.InvokeAsync(() =>
                            {
                                WaitingBox.ShowResource("TD_DownloadSuccess", true, 5, 5, true);
                            });
                        }
                    }, (o, d) =>
                    {
                        isok = true;
                        if (d == -1)
                        {
                            Application.Current.Dispatcher.InvokeAsync(() =>
                            {
                                WaitingBox.ShowResource("TD_DownloadFailed", false, 5, 5, true);
                            });
                        }
                        if (d == -2)
                        {
                            Application.Current.Dispatcher.InvokeAsync(() =>
                            {
                                WaitingBox.ShowResource("TD_DownloadFailed", false, 5, 5, true);
                            });
                        }
                    });
            }
            else
            {
                _curlHelper.DownloadFileForCurl(localPath, remotePath,
                (len, total) =>
                {
                },
                (code, data) =>
                {
                    isok = true;
                    // Only the curl path sets the preview here; onGetSuccess sets LogoImagePath
                    // again after this method returns.
                    if (code == 0)
                    {
                        LogoImagePath = _currentPath;
                    }
                    else
                    {
                        Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            WaitingBox.ShowResource("TD_DownloadFailed", false, 1, 5, true);
                        });
                    }
                });
            }
            while (!isok)
            {
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// 调用接口
        /// </summary>
        private void CallInterface()
        {
            // Request body with the current enable flag and the remote path; for example,
            // "\data\boot/logo.png" is sent as "/data/boot/logo.png".
            var enable = new JObject
            {
                ["enable"] = ManageInfo.Enable,
                ["imagePath"] = _uploadPath.Replace(@"\", @"/")
            };
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(_sn);
            _manage.SetStartingUpLogo(screenModel.Sn, enable, onSetLogoSuccess, onSetLogoError, screenModel.Ip, screenModel.TerminalEntrancePortHttps, screenModel.token);
        }
        /// <summary>
        /// Ends the apply wait, then starts a new read with the normal read callbacks so that the
        /// preview and buttons show what the terminal stored.
        /// </summary>
        private void onSetLogoSuccess(ResultInfo<object> obj)
        {
            _isBack = true;
            var screenModel = ScreenProtoStore.GetInstance().GetScreen(_sn);
            _manage.GetStartingUpLogoConfig(screenModel.Sn, onGetSuccess, onGetError, screenModel.Ip, screenModel.TerminalEntrancePortHttps, screenModel.token);
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_Reastart_SetSuccess"), true, 3, 5);
                Thread.Sleep(1000);
            });
        }

        /// <summary>
        /// Ends the apply wait and shows the failure result on the UI thread; the page keeps its
        /// current state.
        /// </summary>
        private void onSetLogoError(ResultInfo<object> obj)
        {
            _isBack = true;
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_Reastart_SetError"), false, 3, 5);
            });
        }
    }
}
