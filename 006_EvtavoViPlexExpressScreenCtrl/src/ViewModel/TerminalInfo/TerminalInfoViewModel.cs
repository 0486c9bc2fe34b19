/*
 * Shows information about the selected terminal: name, read time, IP, software and firmware
 * versions and, on some devices, total storage. Assigning SelectScreenList drives everything. It
 * refreshes the header of the owning TerminalInfoView. It resets the fields when no screen or an
 * offline screen is chosen. For a single online screen it sets Model.Sn and calls ShowInfo.
 * ShowInfo runs in a WaitingBox, asks TerminalInfoBLL for versions and, when storage display is
 * on, requests storage through VersionManager and waits on Flag, which the storage callbacks
 * increment. OnLoaded records the owner window; until then the header updates are skipped by the
 * null-conditional calls.
 */
using Microsoft.Practices.Composite.Presentation.Commands;

using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalInfo.Model;
using Evtavo.Platform.Configs;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.TerminalMonitor;
using Evtavo.Platform.DAL.Player.Access.Version;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalInfo;
using Evtavo.ViPlex.Express.Views.View;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.TerminalInfo
{
    public class TerminalInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// 拥有者窗口
        /// </summary>
        private TerminalInfoView _owerWindow;

        /// <summary>
        /// 屏幕名字
        /// </summary>
        private string _name;

        /// <summary>
        /// 是否禁用回读按钮
        /// </summary>
        private bool _isReadback;

        /// <summary>
        /// 当前时间
        /// </summary>
        private string _time;

        /// <summary>
        /// 设备信息
        /// </summary>
        private TerminalBLLInfo _model;

        /// <summary>
        /// 是否显示高级页面
        /// </summary>
        private bool _isAdvancedShow;

        /// <summary>
        /// 选中的屏列表
        /// </summary>
        private ObservableCollection<ScreenProtoModel> _selectScreenList;

        /// <summary>
        /// 是否启用控件
        /// </summary>
        private bool _isEnable;

        /// <summary>
        /// Counts finished storage callbacks. ShowInfo sets it to 0 before each request and passes
        /// it by ref to WaitForFlag.WaitForSomeFlag(1, ...); a false return is treated as failure.
        /// </summary>
        private int Flag = 0;

        /// <summary>
        /// True only after one online screen is selected whose SFConfig DeviceInfo.Specifications
        /// is true; every selection change clears it first.
        /// </summary>
        private bool _isShowOrNotSoftwareMenory;

        public TerminalInfoViewModel()
        {
            // All three commands are always executable.
            AdvanceButtonDownCommand = new DelegateCommand<object>(OnAdvanceButtonDownCommand, (arg) => { return true; });
            ReadBack = new DelegateCommand<object>(OnReadback, (arg) => { return true; });
            Loaded = new DelegateCommand<object>(OnLoaded, (arg) => { return true; });
            //赋初值
            _model = new TerminalBLLInfo();
            // These starting values are set only here; DataReset creates a new TerminalBLLInfo
            // without reassigning them.
            _model.HardwareMgmtSoftwareVersion = "1.0.0";
            _model.PlayMgmtSoftwareVersion = "1.0.0";
            _model.LogMgmtSoftwareVersion = "1.0.0";
        }

        public ICommand Loaded { get; set; }

        public void OnLoaded(object obj)
        {
            if (obj != null)
            {
                // Kept so later selection changes can reach the window's header. `as` gives null
                // for other types, and the ?. calls then skip the header update.
                _owerWindow = obj as TerminalInfoView;
                // The selection can be assigned before Loaded, when no window is known yet, so the
                // header is refreshed again here for the first selected screen.
                if (SelectScreenList != null && SelectScreenList.Count > 0)
                {
                    UC_DeviceControlHeadViewModel owerWindowViewModel = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                    owerWindowViewModel?.UpDeviceControlHeadView(SelectScreenList[0]);
                }
            }
        }

        /// <summary>
        /// 终端名称
        /// </summary>
        public string Name
        {
            set { SetProperty(ref _name, value); }
            get { return _name; }
        }

        /// <summary>
        /// 是否禁用回读按钮
        /// </summary>
        public bool IsReadBack
        {
            set { SetProperty(ref _isReadback, value); }
            get { return _isReadback; }
        }

        /// <summary>
        /// 时间
        /// </summary>
        public string Time
        {
            set { SetProperty(ref _time, value); }
            get { return _time; }
        }

        /// <summary>
        /// 模型
        /// </summary>
        public TerminalBLLInfo Model
        {
            set
            {
                SetProperty(ref _model, value);
            }
            get
            {
                return _model;
            }
        }

        /// <summary>
        /// 是否显示高级界面
        /// </summary>
        public bool IsAdvancedShow
        {
            get { return _isAdvancedShow; }
            set { SetProperty(ref _isAdvancedShow, value); }
        }

        /// <summary>
        /// 选中的屏列表
        /// </summary>
        public ObservableCollection<ScreenProtoModel> SelectScreenList
        {
            get
            {
                return _selectScreenList;
            }
            set
            {
                // The handler runs on every assignment, even of the same collection. Adding to or
                // removing from the collection does not pass through this setter, so only
                // replacing the collection triggers a re-read.
                SetProperty(ref _selectScreenList, value);
                OnSelectScreenListChanged();
            }
        }

        /// <summary>
        /// 是否启用控件
        /// </summary>
        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }

            set
            {
                SetProperty(ref _isEnable, value);
            }
        }

        /// <summary>
        /// 是否应该显示软件内存
        /// </summary>
        public bool IsShowOrNotSoftwareMenory
        {
            get { return _isShowOrNotSoftwareMenory; }
            set { SetProperty(ref _isShowOrNotSoftwareMenory, value); }
        }


        /// <summary>
        /// 屏列表发生变化，即当前屏被改变
        /// </summary>
        private void OnSelectScreenListChanged()
        {
            // Cleared first so a previously selected storage-capable screen does not leave the
            // storage row visible for the new selection.
            IsShowOrNotSoftwareMenory = false;
            if (SelectScreenList != null && SelectScreenList.Count > 0)
            {
                UC_DeviceControlHeadViewModel owerWindowViewModel = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                owerWindowViewModel?.UpDeviceControlHeadView(SelectScreenList[0]);
            }
            if (SelectScreenList == null)//null
            {
                return;
            }
            // Count 1 reads the screen, and Count 0 resets everything including Name. Two or more
            // screens only update the header, so for example selecting 3 screens leaves the
            // previous values shown.
            if (SelectScreenList.Count == 1)//选中一个屏
            {
                // An offline screen disables and resets the fields, but unlike the empty case it
                // keeps the current Name.
                if (SelectScreenList[0].State != ScreenStateEnum.LOGIN)//选中的屏不在线
                {
                    IsEnable = false;
                    DataReset();
                    return;
                }

                //判断是否是高端机 是则显示软件储存信息
              
                SFConfigItem item = ConfigFileManager.SFConfigs.SFConfigItemList.Where(x => x.Sn == SelectScreenList[0].Sn).FirstOrDefault();
                // Stays false when no config entry matches the Sn or the entry has no DeviceInfo.
                if (item?.SFConfig.ConfigInfo.DeviceInfo != null)
                {
                    if (item.SFConfig.ConfigInfo.DeviceInfo.Specifications)
                    {
                        IsShowOrNotSoftwareMenory = true;
                    }
                }
                IsEnable = true;
                IsReadBack = true;
                // Written before ShowInfo, which looks up the screen for the storage request by
                // Model.Sn.
                Model.Sn = SelectScreenList[0].Sn;
                ShowInfo();
                return;
            }
            if (SelectScreenList.Count == 0)//没有选中屏
            {
                IsEnable = false;
                DataReset();
                Name = "";
            }

        }

        /// <summary>
        /// 显示
        /// </summary>
        private void ShowInfo()
        {
                // Repeated here because ShowInfo is also reached from ReadBack, not only from a
                // selection change.
                UC_DeviceControlHeadViewModel owerWindowViewModel = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                owerWindowViewModel?.UpDeviceControlHeadView(SelectScreenList[0]);

            // Runs under WaitingBox with the read-back text; message boxes raised inside go
            // through Application.Current.Dispatcher.
            WaitingBox.Show(() =>
            {
                Name = SelectScreenList[0].Alias;//终端名称

                // Local time in the current culture's default format, marking when this read
                // started.
                Time = DateTime.Now.ToString();//当前时间

                Model.Ip = SelectScreenList[0].Ip;
                TerminalInfoBLL terminalInfoBLL = new TerminalInfoBLL();
                //获取主控软件版本和主控固件版本
                terminalInfoBLL.GetTerminalInfo(Model, OnGetSVResult, OnGetFVResult);
                if (IsShowOrNotSoftwareMenory)
                {
                    VersionManager versionManager = new VersionManager();
                    Flag = 0;
                    // The stored screen supplies the Ip, HTTPS port and token the storage request
                    // needs.
                    ScreenProtoModel screenProto = ScreenProtoStore.GetInstance().GetScreen(Model.Sn);
                    //获取设备软件内存
                    versionManager.GetSoftwareMenory(screenProto.Sn, OnGetSMResultSuccess, OnGetSMResultFail, screenProto.Ip, screenProto.TerminalEntrancePortHttps, screenProto.token);
                    // Waits for one callback to raise Flag to 1. On a false return the failure
                    // message is shown through a synchronous Invoke on the UI dispatcher.
                    if (!WaitForFlag.WaitForSomeFlag(1, ref Flag))
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            WaitingBox.ShowResource("TI_Info_GetSoftwareMemoryFailed", 5, 5);
                        });
                    }
                }
            }, ResourceDictionaryManager.GetResource("ScreenCtl_Monitor_ReadingBack"), null, null);
        }

        private void OnGetSMResultSuccess(ResultInfo<object> resultInfo)
        {
            // Incremented before the payload is checked, so the waiting ShowInfo is released even
            // when the result is not a DeviceStorageInfo.
            Flag++;
            DeviceStorageInfo info = resultInfo.t as DeviceStorageInfo;
            if (info != null)
            {
                // For example, a TotalHardDiskStorage of 32 produces "32" followed by the GB
                // resource text.
                Model.SoftwareMenory = info.Storage.TotalHardDiskStorage + ResourceDictionaryManager.GetResource("ScreenCtl_Monitor_GB");
            }
            else
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    WaitingBox.ShowResource("TI_Info_GetSoftwareMemoryFailed", 5, 5);
                });
            }

        }

        private void OnGetSMResultFail(ResultInfo<object> resultInfo)
        {
            // A failed request also counts toward Flag, so ShowInfo stops waiting and this message
            // is shown.
            Flag++;
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResource("TI_Info_GetSoftwareMemoryFailed", 5, 5);
            });
        }


        private void OnGetFVResult(bool obj)
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResource("TI_Info_GetFirmwareFailed", 5, 5);
            });
        }

        private void OnGetSVResult(bool obj)
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                WaitingBox.ShowResource("TI_Info_GetSoftwareFailed", 5, 5);
            });
        }

        /// <summary>
        /// 数据重置
        /// </summary>
        private void DataReset()
        {
            // Clears the read-back flag, the model and the time, but not Name; callers that also
            // need Name cleared set it themselves.
            IsReadBack = false;
            Model = new TerminalBLLInfo();
            Time = "";
        }

     



        /// <summary>
        /// 高级
        /// </summary>
        public ICommand AdvanceButtonDownCommand { get; set; }

        /// <summary>
        /// 高级鼠标按下响应
        /// </summary>
        /// <param name="obj"></param>
        public void OnAdvanceButtonDownCommand(object obj)
        {
            // Each press toggles the advanced section between shown and hidden.
            IsAdvancedShow = !IsAdvancedShow;
        }

        /// <summary>
        /// 回读按钮
        /// </summary>
        public ICommand ReadBack { get; set; }

        /// <summary>
        /// 回读按钮响应
        /// </summary>
        public void OnReadback(object obj)
        {
            // Re-reads the first selected screen using the current selection.
            ShowInfo();
        }
    }
}
