/*
 * Reads and writes a terminal's stand-alone playback settings (enable flag, per-item duration,
 * file fit mode and entry animation) for the screens selected in the view. Changing
 * SelectScreenList drives SelectScreen, which picks a view state and, for a single online screen
 * whose config allows it, starts a read through GetPlayInfo. Reads and writes run inside
 * WaitingBox actions that call StandAlonePlayManage, and the success and error callbacks end the
 * wait by setting the shared _isUsbBack flag. Durations are kept in seconds in the form and in
 * milliseconds on the device. View-state changes all go through SwitchView on the UI dispatcher.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Configs;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.StandAlonePlay;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.View.StandAlonePlay;
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtavo.ViPlex.Express.Views.Controls.Common;
using System.ComponentModel;
using InAnimationValue = Evtavo.Platform.Source.Data.MemberValue;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.StandAlonePlay
{
    /// <summary>
    /// 介绍：本类的功能是读取、设置独立运行
    /// </summary>
    public class StandAlonePlayViewModel : ViewModelBase
    {
        #region 属性定义
        /// <summary>
        /// Serial number of the first selected screen, refreshed at the start of each read and each
        /// write.
        /// </summary>
        private string _sn;
        private ObservableCollection<ScreenProtoModel> _selectScreenList;
        /// <summary>
        /// Assigning this list raises a SelectScreenList change, which the PropertyChanged handler
        /// turns into a SelectScreen call.
        /// </summary>
        public ObservableCollection<ScreenProtoModel> SelectScreenList
        {
            get { return _selectScreenList; }
            set
            {
                SetProperty(ref _selectScreenList, value, "SelectScreenList");
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value, nameof(Name));
            }
        }

        /// <summary>
        /// 时间
        /// </summary>
        private string _time;
        public string Time
        {
            get { return _time; }
            set
            {
                SetProperty(ref _time, value, nameof(Time));
            }
        }

        /// <summary>
        /// 是否已回读
        /// </summary>
        private bool _isReadBack;
        public bool IsReadBack
        {
            get { return _isReadBack; }
            set
            {
                SetProperty(ref _isReadBack, value, "IsReadBack");
            }
        }

        /// <summary>
        /// 全部界面是否显示
        /// 解决默认效果闪烁问题
        /// </summary>
        private bool _hasAllContent;
        /// <summary>
        /// False only in the EmptyTerminalList state, where AllContent holds the empty-terminal
        /// page; every other SwitchView state sets it true.
        /// </summary>
        public bool HasAllContent
        {
            get { return _hasAllContent; }
            set
            {
                SetProperty(ref _hasAllContent, value, "HasAllContent");
            }
        }

        /// <summary>
        /// 局部界面是否显示
        /// </summary>
        private bool _hasPartContent;
        /// <summary>
        /// True only in the Normal state; every other SwitchView state clears it and shows
        /// PartContent in its place.
        /// </summary>
        public bool HasPartContent
        {
            get { return _hasPartContent; }
            set
            {
                SetProperty(ref _hasPartContent, value, "HasPartContent");
            }
        }

        /// <summary>
        /// 局部界面显示内容
        /// </summary>
        private UserControl _partContent;
        public UserControl PartContent
        {
            get { return _partContent; }
            set
            {
                SetProperty(ref _partContent, value, "PartContent");
            }
        }

        /// <summary>
        /// 全部界面显示内容
        /// </summary>
        private UserControl _allContent;
        public UserControl AllContent
        {
            get { return _allContent; }
            set
            {
                SetProperty(ref _allContent, value, "AllContent");
            }
        }


        private StandAlonePlayManageInfo _sPManageInfo;
        /// <summary>
        /// Working copy of the settings with Duration in seconds; onGetSuccess replaces the whole
        /// object, and SetPlayInfo copies its fields into a new object in milliseconds before
        /// sending.
        /// </summary>
        public StandAlonePlayManageInfo SPManageInfo
        {
            get { return _sPManageInfo; }
            set
            {
                SetProperty(ref _sPManageInfo, value, "SPManageInfo");
            }
        }

        private bool _isDisplay;
        /// <summary>
        /// Whether the settings panel is shown; after reads and resets it follows
        /// SPManageInfo.Enable, and OnStatusTip can clear it on its own when the box is unchecked.
        /// </summary>
        public bool IsDisplay
        {
            get { return _isDisplay; }
            set
            {
                SetProperty(ref _isDisplay, value, "IsDisplay");
            }
        }

        /// <summary>
        /// Completion flag shared by the polling loop in GetPlayInfo2 and all four result
        /// callbacks; it is cleared before each read and set by any callback, whether it succeeds
        /// or fails.
        /// </summary>
        private bool _isUsbBack = false;
        private StandAlonePlayManage _manage = new StandAlonePlayManage();

        private ObservableCollection<InAnimationValue> animationTypeList;
        public ObservableCollection<InAnimationValue> AnimationTypeList
        {
            get { return animationTypeList; }
            set
            {
                SetProperty(ref animationTypeList, value, nameof(AnimationTypeList));
            }
        }

        /// <summary>
        /// Matched to SPManageInfo.InAnimation by Mvalue; it stays null when no list entry has that
        /// value, and SetPlayInfo reads its Mvalue.
        /// </summary>
        private InAnimationValue selectedAnimationType;
        /// <summary>
        /// 选择的 进入动画类型
        /// </summary>
        public InAnimationValue SelectedAnimationType
        {
            get { return selectedAnimationType; }
            set
            {
                SetProperty(ref selectedAnimationType, value, nameof(SelectedAnimationType));
            }
        }

        private bool _isChecked_FULL;
        /// <summary>
        /// IsChecked_FULL and IsChecked_ORIGINAL_RATIO mirror FileMode; OnFileModeChange and
        /// DataReset keep exactly one of them true, while onGetSuccess leaves both false if the
        /// device reports some other mode string.
        /// </summary>
        public bool IsChecked_FULL
        {
            get { return _isChecked_FULL; }
            set
            {
                SetProperty(ref _isChecked_FULL, value, nameof(IsChecked_FULL));
            }
        }

        private bool _isChecked_ORIGINAL_RATIO;
        public bool IsChecked_ORIGINAL_RATIO
        {
            get { return _isChecked_ORIGINAL_RATIO; }
            set
            {
                SetProperty(ref _isChecked_ORIGINAL_RATIO, value, nameof(IsChecked_ORIGINAL_RATIO));
            }
        }

        private string _fileMode;
        public string FileMode
        {
            get { return _fileMode; }
            set
            {
                SetProperty(ref _fileMode, value, nameof(FileMode));
            }
        }

        /// <summary>
        /// 是否是首次设置
        /// </summary>
        private bool _isFirstSet;
        /// <summary>
        /// Set by onGetError and cleared by onGetSuccess; while it is true, confirming enable in
        /// OnStatusTip resets the form to defaults before reading again.
        /// </summary>
        public bool IsFirstSet
        {
            get { return _isFirstSet; }
            set
            {
                SetProperty(ref _isFirstSet, value, "IsFirstSet");
            }
        }

        /// <summary>
        /// 是否设置过
        /// </summary>
        private bool _isSeted;
        /// <summary>
        /// Turns true on the first successful read and is never cleared in this class; until then,
        /// each GetPlayInfo2 hides the panel and disables SPManageInfo before it reads.
        /// </summary>
        public bool IsSeted
        {
            get { return _isSeted; }
            set
            {
                SetProperty(ref _isSeted, value, "IsSeted");
            }
        }

        /// <summary>
        /// View handed in by the Loaded command; it is used only to reach the device header's view
        /// model, so header updates are skipped while it is null.
        /// </summary>
        private StandAlonePlayView _owerWindow;
        #endregion

        #region 方法
        /// <summary>
        /// Starts from a default StandAlonePlayManageInfo and selects the animation whose Mvalue
        /// matches its InAnimation. Only screens with UnbindingFlag 0 count when deciding whether
        /// to show the empty-terminal page.
        /// </summary>
        public StandAlonePlayViewModel()
        {
            IsDisplay = false;
            SPManageInfo = new StandAlonePlayManageInfo();
            AnimationTypeList = new ObservableCollection<InAnimationValue>(new InAnimationValue().
                GetAnimationTypeList());
            SelectedAnimationType = AnimationTypeList.FirstOrDefault(x => x.Mvalue == SPManageInfo.InAnimation);
            // Subscribed in the constructor so that SelectScreenList assignments made after
            // construction reach SelectScreen.
            this.PropertyChanged += StandAlonePlayViewModel_PropertyChanged;
            //检查终端数量
            if (CheckIsEmpty(false))
            {
                SwitchView(CommonViewStatusEnum.EmptyTerminalList);
            }
        }

        /// <summary>
        /// 初始化完成后创建
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                // Each get builds a new command whose CanExecute always returns true; the other
                // commands here follow the same pattern.
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnLoadCommand, (arg) => true);
            }
        }
        /// <summary>
        /// The parameter is expected to be the StandAlonePlayView, and anything else leaves
        /// _owerWindow null. SelectScreen runs even when the parameter is null, so the view state
        /// is always set on load.
        /// </summary>
        private void OnLoadCommand(object obj)
        {
            if (obj != null)
            {
                _owerWindow = obj as StandAlonePlayView;
                if (SelectScreenList != null && SelectScreenList.Count > 0)
                {
                    UC_DeviceControlHeadViewModel dch = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                    dch?.UpDeviceControlHeadView(SelectScreenList[0]);
                }
            }
            SelectScreen();

        }

        public ICommand ReadBack
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnReadBack, (arg) => true);
            }
        }
        /// <summary>
        /// Refreshes only when exactly one screen is selected, which stamps the current time and
        /// reads again. Zero or several screens clear Name and Time and turn IsReadBack off, and a
        /// null list does nothing.
        /// </summary>
        private void OnReadBack(object obj)
        {
            if (SelectScreenList == null)
                return;

            if (SelectScreenList != null && SelectScreenList.Count > 0)
            {
                UC_DeviceControlHeadViewModel dch = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                dch?.UpDeviceControlHeadView(SelectScreenList[0]);
            }

            switch (SelectScreenList.Count)
            {
                case 1:
                    Name = SelectScreenList[0].Alias;
                    Time = DateTime.Now.ToString();
                    GetPlayInfo();
                    break;
                default:
                    Name = "";
                    Time = "";
                    IsReadBack = false;
                    break;
            }
        }

        public ICommand ApplyInfo
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnApplyInfo, (res) => true);
            }
        }

        /// <summary>
        /// Needs at least one selected screen because it reads SelectScreenList[0]. The write runs
        /// inside a WaitingBox only when that screen is logged in, and SetPlayInfo then restores
        /// the Normal view.
        /// </summary>
        private void OnApplyInfo(object obj)
        {
            SwitchView(CommonViewStatusEnum.Reading);
            _sn = SelectScreenList[0].Sn;
            if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
            {
                WaitingBox.Show(() => { SetPlayInfo(); }, ResourceDictionaryManager.GetResource("mes") as string,
                          null, null, true, false, 10000, true);
            }
        }


        public ICommand GetPlayHelp
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnGetPlayHelp, (res) => true);
            }
        }
        /// <summary>
        /// Opens the help window modally and returns once it is closed.
        /// </summary>
        private void OnGetPlayHelp(object obj)
        {
            StandAlonePlayHelpWindow win = new StandAlonePlayHelpWindow();
            win.ShowDialog();
        }
        public ICommand StatusTip
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnStatusTip, (res) => true);
            }
        }
        /// <summary>
        /// Expects the BulletCheckBox itself as the parameter. Unchecking only hides the panel and
        /// leaves SPManageInfo.Enable as it is, while checking asks for confirmation first.
        /// </summary>
        private void OnStatusTip(object obj)
        {
            var thisButton = (BulletCheckBox)obj;
            if (thisButton.IsChecked == false)
            {
                IsDisplay = false;
            }
            else
            {
                var dialogWindow = new DialogWindow();
                DialogBoxViewModel diaViewModel = (DialogBoxViewModel)dialogWindow.DataContext;
                diaViewModel.Content = ResourceDictionaryManager.GetResource("StandAlonePlayConfirm").ToString();
                diaViewModel.Callback = (res) =>
                {
                    // An answer of "1" confirms, and the work is queued on the dispatcher. On a
                    // first set, DataReset(true) loads defaults, and then GetPlayInfo(true) reads
                    // again and marks the feature enabled.
                    if (res == "1")
                    {
                        Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            if (IsFirstSet)
                            {
                                DataReset(true);
                            }
                            GetPlayInfo(true);
                        });//InvokeAsync
                    }
                    else
                    {
                       
                        // Declining turns off both the panel and the enable flag, so the checked
                        // state is not kept.
                        IsDisplay = false;
                        SPManageInfo.Enable = false;
                    }
                };
                dialogWindow.ShowDialog();
            }
        }

        public ICommand FileModeChange
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnFileModeChange, (res) => true);
            }
        }
        /// <summary>
        /// The parameter is the mode string. "FULL" selects full fill, and any other value sets the
        /// ORIGINAL_RATIO flag, while FileMode keeps the raw string.
        /// </summary>
        private void OnFileModeChange(object obj)
        {
            FileMode = (string)obj;
            if (FileMode == "FULL")
            {
                IsChecked_FULL = true;
                IsChecked_ORIGINAL_RATIO = false;
            }
            else
            {
                IsChecked_FULL = false;
                IsChecked_ORIGINAL_RATIO = true;
            }
        }

        /// <summary>
        /// Only SelectScreenList is acted on and every other property change is ignored, so the
        /// properties SelectScreen sets do not loop back into it.
        /// </summary>
        private void StandAlonePlayViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propertyName = e.PropertyName;
            switch (propertyName)
            {
                case "SelectScreenList":
                    SelectScreen();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 选择终端响应方法
        /// </summary>
        private void SelectScreen()
        {
            // The cases are: one online screen with SimpleUDiskProgram reads its settings; one
            // online screen without it shows ModelUnSupport; one offline screen shows
            // TerminalUnConnected; several screens with at least one online reset to disabled
            // defaults; several screens all offline show TerminalUnConnected; no screens shows the
            // empty-terminal page.
            if (SelectScreenList != null && SelectScreenList.Count > 0)
            {
                UC_DeviceControlHeadViewModel dch = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                dch?.UpDeviceControlHeadView(SelectScreenList[0]);
                int screenOnlineCount = SelectScreenList.ToList().Where(x => x.State == ScreenStateEnum.LOGIN).Count();
                if (SelectScreenList.Count == 1)
                {
                    Name = SelectScreenList[0].Alias;
                    Time = DateTime.Now.ToString();
                    //在线
                    if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
                    {
                        var thisConfigInfo = ConfigFileManager.SFConfigs.SFConfigItemList.FirstOrDefault(x => x.Sn == SelectScreenList[0].Sn);
                        // If no config item matches the serial, nothing further changes and the
                        // previous view state stays.
                        if (thisConfigInfo != null)
                        {
                            //不支持单机播放时直接显示不支持页面
                            if (!thisConfigInfo.SFConfig.ConfigInfo.PlayManager.SimpleUDiskProgram)
                            {
                                IsReadBack = false;
                                SwitchView(CommonViewStatusEnum.ModelUnSupport);
                            }
                            else
                            {
                                IsReadBack = true;
                                GetPlayInfo();
                            }
                        }
                    }
                    else
                    {
                        IsReadBack = false;
                        SwitchView(CommonViewStatusEnum.TerminalUnConnected);
                    }
                }
                else if (SelectScreenList.Count > 1)
                {
                    Name = "";
                    Time = "";
                    IsReadBack = false;
                    if (screenOnlineCount > 0)
                    {
                        // With several screens no single device is read back, so the form falls
                        // back to defaults with Enable false.
                        DataReset(false);
                    }
                    else
                    {
                        SwitchView(CommonViewStatusEnum.TerminalUnConnected);
                    }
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
        /// 数据重置
        /// </summary>
        private void DataReset(bool flag)
        {
            // The flag decides both Enable and IsDisplay, and the other fields go to FULL mode and
            // animation value 0, with the radio flags set to match.
            SPManageInfo.Enable = flag;
            SPManageInfo.Duration = 10;//默认10秒
            SPManageInfo.FileMode = "FULL";
            SPManageInfo.InAnimation = 0;

            FileMode = "FULL";
            IsChecked_FULL = true;
            IsChecked_ORIGINAL_RATIO = false;
            // Matched again after InAnimation is reset to 0; the result is null if the list has no
            // entry with Mvalue 0.
            SelectedAnimationType = AnimationTypeList.FirstOrDefault(x => x.Mvalue == SPManageInfo.InAnimation);
            if (SPManageInfo.Enable)
            {
                IsDisplay = true;
            }
            else
            {
                IsDisplay = false;
            }
        }

        /// <summary>
        /// 切换界面
        /// </summary>
        /// <param name="viewStatus">界面状态</param>
        private void SwitchView(CommonViewStatusEnum viewStatus)
        {
            // Queued on the UI dispatcher so that it can be called from WaitingBox actions and
            // device callbacks; changes are applied later, in the order they were queued.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Every state except EmptyTerminalList shows the full area. Only Normal also shows
                // the settings part; the other states replace it with a status page, or with
                // nothing for Reading.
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
                    case CommonViewStatusEnum.Reading:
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
                    default:
                        break;
                }
            });//InvokeAsync
        }

        /// <summary>
        /// 检查终端是否为空
        /// </summary>
        /// <param name="hasPlayer">是否需要检查终端支持支持播放</param>
        /// <returns></returns>
        private bool CheckIsEmpty(bool hasPlayer)
        {
            // With hasPlayer true every stored screen counts, and with false only screens with
            // UnbindingFlag 0 count. A null store list counts as empty.
            ObservableCollection<ScreenProtoModel> screenList = ScreenProtoStore.GetInstance().Screenlist;

            if (screenList == null)
                return true;

            if (hasPlayer)
            {
                return screenList.Count() == 0;
            }
            else
            {
                var listNoUnion =  screenList.Where(x => x.UnbindingFlag == 0).ToList();
                if (listNoUnion == null)
                    return true;
                return listNoUnion.Count() == 0;
            }

        }
        /// <summary>
        /// IsActive true marks the feature enabled after the read, and this is how a confirmed
        /// enable from OnStatusTip takes effect. Nothing is read if the first screen is not logged
        /// in.
        /// </summary>
        private void GetPlayInfo(bool IsActive = false)
        {
            SwitchView(CommonViewStatusEnum.Reading);
            _sn = SelectScreenList[0].Sn;
            if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
            {
                WaitingBox.Show(() =>
                {
                    GetPlayInfo2();
                    if (IsActive)
                    {
                        IsDisplay = true;
                        SPManageInfo.Enable = true;
                    }
                }, ResourceDictionaryManager.GetResource("ScreenCtl_Monitor_ReadingBack") as string,
                          null, null, true, false, 10000, true);
            }
        }
        /// <summary>
        /// 获取
        /// </summary>
        private void GetPlayInfo2()
        {
            // Cleared before the request so that only this request's callback ends the wait below.
            _isUsbBack = false;
            if (!IsSeted)
            {
                //第一次打开软件获取消息，如果终端不支持，直接跳转到不支持功能界面，不应该显示回读失败的消息中
                IsDisplay = false;
                SPManageInfo.Enable = false;
            }
            _manage.GetStandAlonePlayInfo(SelectScreenList[0].Sn, onGetSuccess, onGetError, SelectScreenList[0].Ip, SelectScreenList[0].TerminalEntrancePortHttps, SelectScreenList[0].token);
            // Checks up to 30 times, 300 ms apart, for about 9 seconds in all, and stops as soon
            // as a callback sets the flag. For example, a reply 1 s in is seen at the check after
            // 1.2 s.
            for (int i = 0; !(_isUsbBack) && i < 30; i++)
            {
                Thread.Sleep(300);
            }
            // Any callback, including onGetError, counts as an answer and leads to the Normal
            // view; only silence for the whole wait shows ReadOvertime.
            if (!(_isUsbBack))
            {
                SwitchView(CommonViewStatusEnum.ReadOvertime);
            }
            else
                SwitchView(CommonViewStatusEnum.Normal);
        }
        /// <summary>
        /// Builds a new object instead of sending SPManageInfo itself. Duration goes from seconds
        /// to milliseconds (10 becomes 10000), and file mode and animation come from the view
        /// properties, so SelectedAnimationType must not be null.
        /// </summary>
        private void SetPlayInfo()
        {
            if (SPManageInfo == null)
                return;

            StandAlonePlayManageInfo info = new StandAlonePlayManageInfo
            {
                Enable = SPManageInfo.Enable,
                Duration = SPManageInfo.Duration * 1000,
                FileMode = FileMode,
                InAnimation = SelectedAnimationType.Mvalue
            };
            _manage.SetStandAlonePlayInfo(SelectScreenList[0].Sn, info, onSetSuccess, onSetError, SelectScreenList[0].Ip, SelectScreenList[0].TerminalEntrancePortHttps, SelectScreenList[0].token);
            // Restores the settings view right after the request is issued; the outcome arrives
            // later through onSetSuccess or onSetError.
            SwitchView(CommonViewStatusEnum.Normal);
        }

        private void onGetSuccess(ResultInfo<StandAlonePlayManageInfo> result)
        {
            // Fields change only when the error code is zero and data is present, but the flag
            // below is set either way so that the polling loop stops.
            if (result.ErrorCode == 0 && result.t != null)
            {
                IsFirstSet = false;
                IsSeted = true;
                var resInfo = result.t;
                // The device reports milliseconds and the form edits seconds, so 15000 becomes 15.
                resInfo.Duration = resInfo.Duration / 1000;
                SPManageInfo = resInfo;
                SelectedAnimationType = AnimationTypeList.FirstOrDefault(x => x.Mvalue == SPManageInfo.InAnimation);
                FileMode = SPManageInfo.FileMode;
                IsChecked_FULL = FileMode == "FULL" ? true : false;
                IsChecked_ORIGINAL_RATIO = FileMode == "ORIGINAL_RATIO" ? true : false;
                if (SPManageInfo.Enable)
                {
                    IsDisplay = true;
                }
                else
                {
                    IsDisplay = false;
                }
            }
            _isUsbBack = true;
        }

        private void onGetError(ResultInfo<object> obj)
        {
            // Set first so that the wait ends, and the rest is queued to the dispatcher. Setting
            // IsFirstSet means a later confirmed enable starts from defaults.
            _isUsbBack = true;
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                if (!IsFirstSet)
                {
                    //第一次打开软件获取消息，如果终端不支持，直接跳转到不支持功能界面，不应该显示回读失败的消息中
                    IsDisplay = false;
                    SPManageInfo.Enable = false;
                    IsFirstSet = true;
                }

            });//InvokeAsync
        }

        private void onSetSuccess(ResultInfo<StandAlonePlayManageInfo> result)
        {
            _isUsbBack = true;
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Reads the device again so the form shows what was actually stored, then shows
                // the success message.
                GetPlayInfo();
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_Reastart_SetSuccess") as string, true, 3, 5);
            });//InvokeAsync
        }

        private void onSetError(ResultInfo<StandAlonePlayManageInfo> obj)
        {
            // Ends any wait and shows the failure message; the form keeps the values the user
            // entered.
            _isUsbBack = true;
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_Reastart_SetError") as string, false, 3, 5);
            });//InvokeAsync
        }
        #endregion
    }
}
