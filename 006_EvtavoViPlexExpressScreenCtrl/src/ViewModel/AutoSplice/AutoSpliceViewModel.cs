/*
 * Drives the automatic splicing page. When the selected screen list changes, it either picks a
 * placeholder view or reads the current splice settings from the first selected screen. The apply
 * command writes the edited settings to every selected online screen. Reads and writes both go
 * through one AutoSpliceManage object, and every one of its callbacks sets the shared _isBack
 * flag. A loop polls that flag every 300 ms for up to 30 rounds before the page shows a timeout
 * view. SwitchView queues page-state changes onto the UI dispatcher, so it can be called from the
 * thread that runs the waiting box.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.AutoSplice;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.View.AutoSplice;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.Controls.Common;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.AutoSplice
{
    /// <summary>
    /// View model for the automatic splicing page. It reads splice settings from one selected
    /// online screen, writes them to every selected online screen and shows a placeholder page
    /// for no controller, offline, timeout or unsupported states.
    /// </summary>
    public class AutoSpliceViewModel : ViewModelBase
    {
        /// <summary>
        /// Serial of the screen last read, and the target of the next read.
        /// </summary>
        private string _sn;
        /// <summary>
        /// View handed in by the Loaded command; it is used only to reach the device header's view
        /// model, so it stays null until Loaded runs with a parameter.
        /// </summary>
        private AutoSpliceView _owerWindow;
        /// <summary>
        /// Assigning this property raises PropertyChanged, which the constructor's handler turns
        /// into a call to SelectScreen.
        /// </summary>
        private ObservableCollection<ScreenProtoModel> _selectScreenList;
        public ObservableCollection<ScreenProtoModel> SelectScreenList
        {
            get { return _selectScreenList; }
            set { SetProperty(ref _selectScreenList, value); }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private string _time;
        public string Time
        {
            get { return _time; }
            set { SetProperty(ref _time, value); }
        }

        /// <summary>
        /// Pixel width of the first selected screen; it is the divisor for MaxAmount and for
        /// turning a read-back total length into an amount.
        /// </summary>
        private int _screenWidth;
        public int ScreenWidth
        {
            get { return _screenWidth; }
            set { SetProperty(ref _screenWidth, value); }
        }
        /// <summary>
        /// True only while exactly one online, splice-capable screen is selected and its settings
        /// are being read.
        /// </summary>
        private bool _isReadBack;
        public bool IsReadBack
        {
            get { return _isReadBack; }
            set { SetProperty(ref _isReadBack, value); }
        }

        /// <summary>
        /// SwitchView sets this false only for an empty terminal list, when AllContent holds the
        /// empty-terminal page.
        /// </summary>
        private bool _hasAllContent;
        public bool HasAllContent
        {
            get { return _hasAllContent; }
            set { SetProperty(ref _hasAllContent, value); }
        }

        /// <summary>
        /// True only in the Normal view; every other view state clears it and may put a placeholder
        /// page in PartContent.
        /// </summary>
        private bool _hasPartContent;
        public bool HasPartContent
        {
            get { return _hasPartContent; }
            set { SetProperty(ref _hasPartContent, value); }
        }

        private UserControl _partContent;
        public UserControl PartContent
        {
            get { return _partContent; }
            set { SetProperty(ref _partContent, value); }
        }

        private UserControl _allContent;
        public UserControl AllContent
        {
            get { return _allContent; }
            set { SetProperty(ref _allContent, value); }
        }

        /// <summary>
        /// Replaced wholesale by a successful read, so bindings must go through the property rather
        /// than hold an old instance.
        /// </summary>
        private AutoSpliceManageInfo _manageInfo;
        public AutoSpliceManageInfo ManageInfo
        {
            get { return _manageInfo; }
            set { SetProperty(ref _manageInfo, value); }
        }

        /// <summary>
        /// Shows the settings panel; the code keeps it in step with ManageInfo.Enable on reads,
        /// resets and the status checkbox.
        /// </summary>
        private bool _isDisplay;
        public bool IsDisplay
        {
            get { return _isDisplay; }
            set { SetProperty(ref _isDisplay, value); }
        }

        /// <summary>
        /// The amount and width editors are exclusive; OnModeChange, DataReset and onGetSuccess
        /// always set them as a pair.
        /// </summary>
        private bool _isDisplayAmount;
        public bool IsDisplayAmount
        {
            get { return _isDisplayAmount; }
            set { SetProperty(ref _isDisplayAmount, value); }
        }

        private bool _isDisplayWidth;
        public bool IsDisplayWidth
        {
            get { return _isDisplayWidth; }
            set { SetProperty(ref _isDisplayWidth, value); }
        }

        /// <summary>
        /// Localized warning built from the AutoSplice_ScreenWarn resource with MaxAmount as its
        /// argument.
        /// </summary>
        private string _screenWarn;
        public string ScreenWarn
        {
            get { return _screenWarn; }
            set { SetProperty(ref _screenWarn, value); }
        }

        /// <summary>
        /// Direction radio pair; SetInterfaceInfo reads only this flag, sending 0 when it is true
        /// and 1 otherwise.
        /// </summary>
        private bool _isChecked_LeftToRight;
        public bool IsChecked_LeftToRight
        {
            get { return _isChecked_LeftToRight; }
            set { SetProperty(ref _isChecked_LeftToRight, value); }
        }

        private bool _isChecked_RightToLeft;
        public bool IsChecked_RightToLeft
        {
            get { return _isChecked_RightToLeft; }
            set { SetProperty(ref _isChecked_RightToLeft, value); }
        }

        private bool _isChecked_Amount;
        public bool IsChecked_Amount
        {
            get { return _isChecked_Amount; }
            set { SetProperty(ref _isChecked_Amount, value); }
        }

        private bool _isChecked_Width;
        public bool IsChecked_Width
        {
            get { return _isChecked_Width; }
            set { SetProperty(ref _isChecked_Width, value); }
        }

        /// <summary>
        /// Number of screens spliced in amount mode; SetInterfaceInfo caps it at 8 before it is
        /// multiplied by ScreenWidth.
        /// </summary>
        private int _amount;
        public int Amount
        {
            get { return _amount; }
            set { SetProperty(ref _amount, value); }
        }

        /// <summary>
        /// Total length in width mode; SetInterfaceInfo caps it at 4096 and sends it unchanged.
        /// </summary>
        private int _width;
        public int Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }

        /// <summary>
        /// Upper bound for Amount, worked out as 4096 divided by the screen width and capped at 8.
        /// </summary>
        private int _maxAmount;
        public int MaxAmount
        {
            get { return _maxAmount; }
            set { SetProperty(ref _maxAmount, value); }
        }

        /// <summary>
        /// Starts false. onGetError clears the panel only while this is false and then sets it, so
        /// a run of failed reads clears the panel just once, until a successful read sets it back
        /// to false.
        /// </summary>
        private bool _isFirstSet;
        public bool IsFirstSet
        {
            get { return _isFirstSet; }
            set { SetProperty(ref _isFirstSet, value); }
        }

        /// <summary>
        /// Set by the first successful read; afterwards CallInterface no longer hides the panel
        /// before each read.
        /// </summary>
        private bool _isSeted;
        public bool IsSeted
        {
            get { return _isSeted; }
            set { SetProperty(ref _isSeted, value); }
        }

        /// <summary>
        /// Completion flag for the polling loops; it is reset before each request and set by every
        /// success and error callback.
        /// </summary>
        private bool _isBack = false;
        /// <summary>
        /// One access object is shared by reads and writes, and its callbacks land on the methods
        /// in the callback region.
        /// </summary>
        private AutoSpliceManage _manage = new AutoSpliceManage();

        /// <summary>
        /// Sets amount mode as the default editor and hooks its own PropertyChanged, so later
        /// SelectScreenList assignments refresh the page. It shows the empty-terminal page at once
        /// when no screen has UnbindingFlag 0.
        /// </summary>
        public AutoSpliceViewModel()
        {
            IsDisplay = false;
            IsDisplayAmount = true;
            IsDisplayWidth = false;
            ManageInfo = new AutoSpliceManageInfo();
            PropertyChanged += AutoSpliceViewModel_PropertyChanged;

            if (CheckIsEmpty(false))
            {
                SwitchView(CommonViewStatusEnum.EmptyTerminalList);
            }
        }

        /// <summary>
        /// Only SelectScreenList changes are acted on; all other property names fall through.
        /// </summary>
        private void AutoSpliceViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectScreenList":
                    SelectScreen();
                    break;
                default:
                    break;
            }
        }

        #region 命令
        /// <summary>
        /// 加载Loaded
        /// </summary>
        public ICommand Loaded
        {
            // Each read of the property builds a new command, and its CanExecute always returns
            // true.
            get { return new DelegateCommand<object>(OnLoadCommand, arg => true); }
        }
        /// <summary>
        /// The command parameter is expected to be the AutoSpliceView. SelectScreen runs even when
        /// the parameter is null, but the header is then left as it was.
        /// </summary>
        private void OnLoadCommand(object obj)
        {
            if (obj != null)
            {
                _owerWindow = obj as AutoSpliceView;
                if (SelectScreenList != null && SelectScreenList.Count > 0)
                {
                    var deviceControlHeader = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                    deviceControlHeader?.UpDeviceControlHeadView(SelectScreenList[0]);
                }
            }
            SelectScreen();
        }

        public ICommand ReadBack
        {
            get { return new DelegateCommand<object>(OnReadBack, arg => true); }
        }
        /// <summary>
        /// Refreshes the header, then reads back only when exactly one screen is selected. An empty
        /// or multiple selection just clears the name and time. Unlike SelectScreen, this path does
        /// not check the splice capability before reading.
        /// </summary>
        private void OnReadBack(object obj)
        {
            if (SelectScreenList == null)
                return;

            if (SelectScreenList != null && SelectScreenList.Count > 0)
            {
                var deviceControlHeader = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                deviceControlHeader?.UpDeviceControlHeadView(SelectScreenList[0]);
            }

            switch (SelectScreenList.Count)
            {
                case 1:
                    {
                        Name = SelectScreenList[0].Alias;
                        Time = DateTime.Now.ToString();
                        GetInterfaceInfo();
                        break;
                    }
                default:
                    {
                        Name = "";
                        Time = "";
                        IsReadBack = false;
                        break;
                    }
            }
        }

        public ICommand ApplyInfo
        {
            get { return new DelegateCommand<object>(OnApplyInfo, res => true); }
        }
        /// <summary>
        /// The write runs inside a waiting box with the mes resource text; nothing happens for a
        /// null or empty selection.
        /// </summary>
        private void OnApplyInfo(object obj)
        {
            if (SelectScreenList == null)
                return;

            if (SelectScreenList != null && SelectScreenList.Count > 0)
            {
                WaitingBox.Show(() =>
                {
                    SetInterfaceInfo();
                }, ResourceDictionaryManager.GetResource("mes"), null, null, true, false, 10000, true, false);
            }
        }

        public ICommand StatusTip
        {
            get { return new DelegateCommand<object>(OnStatusTip, res => true); }
        }
        /// <summary>
        /// The parameter must be a BulletCheckBox. Its IsChecked is nullable, so an indeterminate
        /// null state falls to the else branch and shows the panel.
        /// </summary>
        private void OnStatusTip(object obj)
        {
            BulletCheckBox _bulletCheckBox = (BulletCheckBox)obj;
            if (_bulletCheckBox.IsChecked == false)
            {
                IsDisplay = false;
            }
            else
            {
                IsDisplay = true;
            }
        }

        public ICommand ModeChange
        {
            get { return new DelegateCommand<object>(OnModeChange, res => true); }
        }
        /// <summary>
        /// The parameter is compared as a string. Only "0" selects amount mode; any other value,
        /// including null, selects width mode.
        /// </summary>
        private void OnModeChange(object obj)
        {
            string index = (string)obj;
            if (index== "0")
            {
                IsChecked_Amount = true;
                IsDisplayAmount = true;
                IsChecked_Width = false;
                IsDisplayWidth = false;
            }
            else
            {
                IsChecked_Amount = false;
                IsDisplayAmount = false;
                IsChecked_Width = true;
                IsDisplayWidth = true;
            }
        }
        #endregion

        #region 功能方法

        /// <summary>
        /// The first selected screen always drives the header and the width-derived limits. With
        /// one screen, it reads settings only when that screen is online and its config entry
        /// allows automatic splicing. With several screens, it never reads: it resets the editor to
        /// defaults when at least one screen is online.
        /// </summary>
        private void SelectScreen()
        {
            if (SelectScreenList != null && SelectScreenList.Count > 0)
            {
                var deviceControlHeader = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                deviceControlHeader?.UpDeviceControlHeadView(SelectScreenList[0]);
                // Counts the online screens; this is used only by the multiple-selection branch.
                int count = SelectScreenList.Where(x => x.State == ScreenStateEnum.LOGIN).ToList().Count();
                switch (SelectScreenList.Count)
                {
                    case 1:
                        {
                            Name = SelectScreenList[0].Alias;
                            Time = DateTime.Now.ToString();
                            ScreenWidth = SelectScreenList[0].Width;
                            MaxAmount = (int)Math.Floor((double)(4096 / ScreenWidth));
                            MaxAmount = MaxAmount > 8 ? 8 : MaxAmount;
                            ScreenWarn = string.Format(ResourceDictionaryManager.GetResource("AutoSplice_ScreenWarn"), MaxAmount);
                            if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
                            {
                                // The capability check looks up the screen's config entry by
                                // serial. If no entry matches, neither branch runs and the page
                                // keeps its previous view state.
                                var terminal = ConfigFileManager.SFConfigs.SFConfigItemList.FirstOrDefault(x => x.Sn == SelectScreenList[0].Sn);
                                if (terminal != null)
                                {
                                    if (!terminal.SFConfig.ConfigInfo.ScreenConfig.AutoSplice)
                                    {
                                        IsReadBack = false;
                                        SwitchView(CommonViewStatusEnum.ModelUnSupport);
                                    }
                                    else
                                    {
                                        IsReadBack = true;
                                        GetInterfaceInfo();
                                    }
                                }
                            }
                            else
                            {
                                IsReadBack = false;
                                SwitchView(CommonViewStatusEnum.TerminalUnConnected);
                            }
                            break;
                        }
                    default:
                        {
                            Name = "";
                            Time = "";
                            IsReadBack = false;
                            // With several screens and at least one online, the page shows the
                            // editor with default values, disabled, rather than values read from
                            // any screen.
                            if (count > 0)
                            {
                                DataReset(false);
                                SwitchView(CommonViewStatusEnum.Normal);
                            }
                            else
                            {
                                SwitchView(CommonViewStatusEnum.TerminalUnConnected);
                            }
                            break;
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
        /// Restores the defaults: left-to-right, amount mode, amount 1, and limits recomputed from
        /// the first screen's width. The flag sets both ManageInfo.Enable and the panel's
        /// visibility. It requires a non-empty SelectScreenList.
        /// </summary>
        private void DataReset(bool flag)
        {
            ManageInfo.Enable = flag;
            ManageInfo.Info.Direction = 0;
            IsChecked_LeftToRight = true;
            IsChecked_RightToLeft = false;
            ManageInfo.Info.Mode = 0;
            IsChecked_Amount = true;
            IsChecked_Width = false;
            IsDisplayAmount = true;
            IsDisplayWidth = false;
            Amount = 1;
            ScreenWidth = SelectScreenList[0].Width;
            MaxAmount = (int)Math.Floor((double)(4096 / ScreenWidth));
            MaxAmount = MaxAmount > 8 ? 8 : MaxAmount;
            ScreenWarn = string.Format(ResourceDictionaryManager.GetResource("AutoSplice_ScreenWarn"), MaxAmount);
            if (ManageInfo.Enable)
            {
                IsDisplay = true;
            }
            else
            {
                IsDisplay = false;
            }
        }

        /// <summary>
        /// Every change is queued with InvokeAsync, so callers on any thread return at once and the
        /// UI properties change later on the dispatcher. HasAllContent is set true first and is
        /// cleared only by the empty-terminal case.
        /// </summary>
        private void SwitchView(CommonViewStatusEnum viewStatus)
        {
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
                }
            });
        }

        /// <summary>
        /// Returns true when the store has no screen list. With hasPlayer it checks whether any
        /// screen exists at all; otherwise it counts only screens whose UnbindingFlag is 0.
        /// </summary>
        private bool CheckIsEmpty(bool hasPlayer)
        {
            var screenlist = ScreenProtoStore.GetInstance().Screenlist;
            if (screenlist == null)
                return true;
            if (hasPlayer)
                return screenlist.Count() == 0;

            var jzzlist = screenlist.Where(x => x.UnbindingFlag == 0).ToList();
            if (jzzlist == null)
                return true;

            return jzzlist.Count() == 0;
        }

        /// <summary>
        /// Only an online screen is read. The serial is captured here, and reads go to that
        /// screen. IsActive forces the switch and its panel on after the read.
        /// </summary>
        private void GetInterfaceInfo(bool IsActive = false)
        {
            // The Reading state is shown before the online check, so an offline first screen
            // leaves the page in Reading while _sn is still updated.
            SwitchView(CommonViewStatusEnum.Reading);
            _sn = SelectScreenList[0].Sn;
            if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
            {
                // Dispatcher.Invoke sends the waiting box call to the UI thread; the read and its
                // polling wait run in the action handed to WaitingBox.Show.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    WaitingBox.Show(() =>
                    {
                        CallInterface();
                        if (IsActive)
                        {
                            IsDisplay = true;
                            ManageInfo.Enable = true;
                        }
                    }, ResourceDictionaryManager.GetResource("ScreenCtl_Monitor_ReadingBack"), null, null, true, false, 10000, true, false);
                });
            }
        }

        /// <summary>
        /// Issues one read for _sn and then blocks its thread in 300 ms sleeps, for up to 30 rounds
        /// or about 9 seconds. It shows Normal once any callback has set _isBack, and ReadOvertime
        /// otherwise. A failed read also counts as answered, so it ends in Normal.
        /// </summary>
        private void CallInterface()
        {
            _isBack = false;
            // Until one read has succeeded, the panel is hidden and disabled before the request,
            // so stale defaults are not shown as live settings.
            if (!IsSeted)
            {
                IsDisplay = false;
                ManageInfo.Enable = false;
            }
            // The connection data (IP, HTTPS entrance port and token) comes from the store entry
            // for the captured serial, not from the selected list item.
            ScreenProtoModel screen = ScreenProtoStore.GetInstance().GetScreen(_sn);
            _manage.GetAutoSpliceInfo(_sn, (obj) => onGetSuccess(obj), (err) => onGetError(err), null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
            int i = 0;
            while (!_isBack && i < 30)
            {
                System.Threading.Thread.Sleep(300);
                i++;
            }

            if (!_isBack)
            {
                SwitchView(CommonViewStatusEnum.ReadOvertime);
            }
            else
                SwitchView(CommonViewStatusEnum.Normal);
        }

        private void SetInterfaceInfo()
        {
            if (ManageInfo == null)
            {
                return;
            }
            _isBack = false;
            ManageInfo.Info.Direction = IsChecked_LeftToRight ? 0 : 1;
            ManageInfo.Info.Mode = IsChecked_Amount ? 0 : 1;
            // The amount is capped at 8 here rather than at MaxAmount, so a narrow-screen amount
            // above MaxAmount but no more than 8 is sent as entered.
            Amount = Amount > 8 ? 8 : Amount;
            Width = Width > 4096 ? 4096 : Width;
            // In amount mode the total is the screen width times the count: a width of 1920 and an
            // amount of 2 send 3840. In width mode Width is sent as the total.
            ManageInfo.Info.TotalLength = IsChecked_Amount ? ScreenWidth * Amount : Width;
            // The settings go to every selected online screen; the wait below ends at the first reply.
            foreach (var item in SelectScreenList.Where(x => x.State == ScreenStateEnum.LOGIN).ToList())
            {
                ScreenProtoModel screen = ScreenProtoStore.GetInstance().GetScreen(item.Sn);
                _manage.SetAutoSpliceInfo(item.Sn, ManageInfo, (obj) => onSetSuccess(obj), (err) => onSetError(err), null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
            }
            int i = 0;
            while (!_isBack && i < 30)
            {
                System.Threading.Thread.Sleep(300);
                i++;
            }

            if (!_isBack)
            {
                SwitchView(CommonViewStatusEnum.ReadOvertime);
            }
            else
                SwitchView(CommonViewStatusEnum.Normal);
        }
        #endregion

        #region 回调
        /// <summary>
        /// The reply is applied synchronously on the dispatcher, and _isBack is set last, so the
        /// polling loop sees completion only after the bound properties hold the new values. A
        /// non-zero error code or null payload still counts as answered but leaves the fields
        /// unchanged.
        /// </summary>
        private void onGetSuccess(ResultInfo<AutoSpliceManageInfo> result)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (result.ErrorCode == 0 && result.t != null)
                {
                    IsFirstSet = false;
                    IsSeted = true;
                    ManageInfo = result.t;
                    IsChecked_LeftToRight = ManageInfo.Info.Direction == 0 ? true : false;
                    IsChecked_RightToLeft = ManageInfo.Info.Direction == 1 ? true : false;
                    IsChecked_Amount = ManageInfo.Info.Mode == 0 ? true : false;
                    IsChecked_Width = ManageInfo.Info.Mode == 1 ? true : false;
                    IsDisplayAmount = IsChecked_Amount ? true : false;
                    IsDisplayWidth = IsChecked_Width ? true : false;
                    // Integer division recovers the amount from the stored total; for example,
                    // 3840 / 1920 gives 2, and a total that is not a whole multiple is rounded
                    // down.
                    Amount = ManageInfo.Info.TotalLength/ ScreenWidth;
                    Width = ManageInfo.Info.TotalLength;

                    if (ManageInfo.Enable)
                    {
                        IsDisplay = true;
                    }
                    else
                    {
                        IsDisplay = false;
                    }
                }
                // This is set even when the result carried an error, so the wait loop ends on any
                // reply.
                _isBack = true;
            });
        }

        private void onGetError(ResultInfo<object> obj)
        {
            // The flag is set before the UI work is queued, so the waiting loop can finish before
            // the panel is cleared.
            _isBack = true;
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                if (!IsFirstSet)
                {
                    IsDisplay = false;
                    ManageInfo.Enable = false;
                    IsFirstSet = true;
                }
            });
        }

        /// <summary>
        /// A write success also starts a fresh read of the first selected screen, so the page shows
        /// what the device now holds. The success notice is queued separately on the dispatcher.
        /// </summary>
        private void onSetSuccess(ResultInfo<AutoSpliceManageInfo> result)
        {
            _isBack = true;
            // This read resets _isBack, which SetInterfaceInfo's loop is polling; its ending then
            // depends on the read's own callback.
            GetInterfaceInfo();
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_Reastart_SetSuccess"), true, 3, 5);
            });
        }

        /// <summary>
        /// It sets _isBack so the apply wait ends at once, and queues a failure notice. The editor
        /// keeps the values the user entered.
        /// </summary>
        private void onSetError(ResultInfo<AutoSpliceManageInfo> obj)
        {
            _isBack = true;
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("UC_Reastart_SetError"), false, 3, 5);
            });
        }
        #endregion
    }
}
