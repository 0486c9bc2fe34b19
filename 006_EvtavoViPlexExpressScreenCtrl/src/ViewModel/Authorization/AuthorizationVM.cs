/*
 * Drives an authorization panel for the selected display screens. It can export their hardware
 * details to a JSON file, import a licence file and send each screen its own licence, or read back
 * the licence of one screen. Each operation runs its worker through WaitingBox.ShowCallBackResult
 * and picks its success or failure message from the shared _hasFailed flag, which starts true and
 * is cleared by any failure. Workers call asynchronous RFManagerBLL methods, count the callbacks,
 * and poll for up to about ten seconds until every selected screen has answered. When
 * SelectScreenList is replaced, the class's own PropertyChanged event decides which placeholder
 * pages, read button state and automatic read-back apply.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.Windows;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.Views.Controls.Common;
using Evtavo.ViPlex.Express.ScreenCtrl.View.Authorization;
using Newtonsoft.Json;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.RF;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.RFManager;
using System.Windows.Input;


namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Authorization
{
    public class AuthorizationVM :Platform.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Export and import each create a fresh result window and view model, which collect one
        /// entry per failed screen and are set back to null once the operation finishes.
        /// </summary>
        MutiSetResultView _mutiSetResultView = null;
        MutiSetResultViewModel _mutiSetResultViewModel = new MutiSetResultViewModel();
        private ObservableCollection<ScreenProtoModel> _tempSelectScreenList = null;
        /// <summary>
        /// Despite its name, true means success: each operation sets it true before starting, the
        /// workers set it false on any failure, and the completion callbacks choose their message
        /// from it.
        /// </summary>
        bool _hasFailed = false;
        /// <summary>
        /// Used only by import. It is cleared only when the licence file yields no licences, and in
        /// that case the refresh that follows an import is skipped.
        /// </summary>
        bool _hasFailed1 = false;
        RFManagerBLL _rfManagerBLL = new RFManagerBLL();
        public AuthorizationVM()
        {
            // Subscribing to its own event lets ModelPropertyChanged react whenever
            // SelectScreenList is replaced through its setter.
            PropertyChanged += ModelPropertyChanged;
            HasAllContent = HasPartContent = true;
            ExportingDeviceIds = new DelegateCommand<object>(OnExportingDeviceIds, arg => true);
            ImportingAuthorizationFile = new DelegateCommand<object>(OnImportingAuthorizationFile, arg => true);
            Loaded = new DelegateCommand<object>(OnLoaded, arg => true);
            ReadBackClick =new DelegateCommand<object>(OnReadBackClick, arg => true);

        }

        #region 导出设备ID
        /// <summary>
        /// 导出设备ID
        /// </summary>
        public ICommand ExportingDeviceIds { get; set; }

        public void OnExportingDeviceIds(object obj)
        {
            // Starts in the success state; exportingDeviceIds clears it if any screen fails or
            // nothing is exported.
            _hasFailed = true;
            System.Windows.Forms.FolderBrowserDialog fileDialog = new System.Windows.Forms.FolderBrowserDialog();
            string filePath = "";
            // Cancelling the folder picker ends the command before any window or worker is
            // created.
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                filePath = fileDialog.SelectedPath;//返回文件路径
            }
            else
            {
                return;
            }
            _mutiSetResultView = new MutiSetResultView();
            // The failure collector is taken from the window's DataContext, so failures the worker
            // adds appear in that window.
            _mutiSetResultViewModel = ((MutiSetResultViewModel)_mutiSetResultView.DataContext);
            var imessage = ResourceDictionaryManager.GetResource("InTheExport");
            WaitingBox.ShowCallBackResult(() =>
            {
                exportingDeviceIds(filePath);
            }, imessage, null,null, r =>
            {
                if (_hasFailed)
                {
                    WaitingBox.ShowResource("MediaLogExprotWindow_ExportSuccess", true, 5, 5, true);
                }
                else
                {
                    WaitingBox.ShowResource("MediaLogExprotWindow_ExportError", false, 5, 5, true);
                }
            });
            // The per-screen failure list is shown only for selections of more than one screen;
            // with exactly one selected, only the summary message from the callback appears.
            if ((_mutiSetResultViewModel.FailedNum) != 0 && (_selectScreenList.Count) != 1)
            {
                _mutiSetResultView?.ShowDialog();
            }
            // After this, any failure callback that still arrives reaches AddFailedInfo through ?.
            // and is dropped.
            _mutiSetResultView = null;
            _mutiSetResultViewModel = null;
        }
        /// <summary>
        /// Gathers hardware info from every logged-in selected screen and writes it to one JSON
        /// file in folder fp. Screens that are logged out, or whose request fails, are recorded as
        /// failures and clear the success flag.
        /// </summary>
        private void exportingDeviceIds(String fp)
        {
            // A missing or empty selection counts as a failed export and writes nothing.
            if (_selectScreenList == null || _selectScreenList.Count == 0)
            {
                _hasFailed = false;
                return;
            }
            // num counts finished screens, either by callback or at once when a screen is logged
            // out; num1 counts 100 ms waits.
            int num = 0;
            int num1 = 0;
            HardwareInfoList data = new HardwareInfoList();
            foreach (var screenProto in _selectScreenList)
            {
                if (screenProto.State == ScreenStateEnum.LOGIN)
                {
                    _rfManagerBLL.GetHardware(screenProto.Sn, res =>
                    {
                        data.snlist.Add(res);
                        num++;
                    }, res =>
                    {
                        _hasFailed = false;
                        num++;
                        _mutiSetResultViewModel?.AddFailedInfo(screenProto, ResourceDictionaryManager.GetResource("VersionNotSupported1"));
                    });
                }
                else
                {
                    num++;
                    _hasFailed = false;
                    _mutiSetResultViewModel.AddFailedInfo(screenProto, ResourceDictionaryManager.GetResource("ErrorInfo_TerminalLogout"));
                }
            }
            // Waits until every screen is counted or 100 waits pass, so the export gives up after
            // about 10 seconds. For example, with 3 screens and only 2 answers, it sleeps all 100
            // times and then writes what arrived.
            while (num < _selectScreenList.Count && num1 < 100)
            {
                Thread.Sleep(100);
                num1++;
            }
            // If no screen returned hardware info, the export fails and no file is written.
            // Partial results are still written, with _hasFailed left false.
            if (data == null || data.snlist.Count == 0)
            {
                _hasFailed = false;
                return;
            }
            if (!System.IO.Directory.Exists(fp))
            {
                System.IO.Directory.CreateDirectory(fp);
            }
            // The file name carries the number of collected entries; for example, three answering
            // screens give "DeviceInfo-3.json" in the chosen folder.
            fp = fp + @"\DeviceInfo-" + data.snlist.Count + ".json";
            System.IO.File.WriteAllText(fp, JsonConvert.SerializeObject(data));
        }
        #endregion

        #region 导入授权文件
        /// <summary>
        /// 导入授权文件
        /// </summary>
        public ICommand ImportingAuthorizationFile { get; set; }
        public void OnImportingAuthorizationFile(object obj)
        {
            // Both flags start in the success state; importingAuthorizationFile clears them as
            // failures occur.
            _hasFailed = true;
            _hasFailed1 = true;
            System.Windows.Forms.OpenFileDialog openFile = new System.Windows.Forms.OpenFileDialog();
            openFile.ShowDialog();
            string path = openFile.FileName;
            // A cancelled dialog leaves FileName empty, so nothing happens.
            if (path == "")
            {
                return;
            }
            _mutiSetResultView = new MutiSetResultView();
            _mutiSetResultViewModel = ((MutiSetResultViewModel)_mutiSetResultView.DataContext);
            var imessage = ResourceDictionaryManager.GetResource("OnTheExport");
            WaitingBox.ShowCallBackResult(() =>
            {
                importingAuthorizationFile(path);
            }, imessage, null, null, r =>
            {
                if (_hasFailed)
                {
                    WaitingBox.ShowResource("AuthorizationSuccess", true, 5, 5, true);
                }
                else
                {
                    WaitingBox.ShowResource("AuthorizationFail", false, 5, 5, true);
                }
            });
            // When the licence file held licences, the owner's actionGetAuthorizationInfo is
            // invoked directly, so it must be assigned beforehand. A read-back is also queued on
            // the UI dispatcher to refresh the shown licence.
            if (_hasFailed1)
            {
                actionGetAuthorizationInfo();
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    OnReadBackClick(null);
                });
            }
            if ((_mutiSetResultViewModel.FailedNum) != 0 && (_selectScreenList.Count) != 1)
            {
                _mutiSetResultView?.ShowDialog();
            }
            _mutiSetResultView = null;
            _mutiSetResultViewModel = null;
        }
        /// <summary>
        /// Reads the file as Base64 text and decodes it to JSON listing licence and serial pairs.
        /// Each logged-in selected screen is then sent the licence whose Sn matches its own.
        /// </summary>
        private void importingAuthorizationFile(String path)
        {
            LicenceForSnList licenceList = new LicenceForSnList();
            // Any error while opening, decoding or parsing is swallowed. That leaves licenceList
            // with a null Licencelist, which the check below treats as a failed import.
            try
            {
                FileStream fileStream = new FileStream(path, FileMode.Open);
                StreamReader sr = new StreamReader(fileStream, Encoding.Default);
                var str = sr.ReadToEnd();
                var decodeStr = DataUtil.Base64Decode(str);
                licenceList = iJsonConvert.DeserializeObject<LicenceForSnList>(decodeStr);
                sr.Close();
                fileStream.Close();
            }
            catch
            {

            }
            // An empty licence list clears both flags, so the import reports failure and no
            // refresh follows.
            if (licenceList == null || licenceList.Licencelist == null || licenceList.Licencelist.Count == 0)
            {
                _hasFailed = false;
                _hasFailed1 = false;
                return;
            }
            LicenceInfo data = new LicenceInfo();
            int num = 0;
            int num1 = 0;
            foreach (var screenProto in _selectScreenList)
            {
                if (screenProto.State == ScreenStateEnum.LOGIN)
                {
                    // When several entries share a serial, Find takes the first one.
                    if (licenceList.Licencelist.Any(t => t.Sn == screenProto.Sn))
                    {
                        data.Licenceinfo = licenceList.Licencelist.ToList().Find(t => t.Sn == screenProto.Sn).Licence;
                        _rfManagerBLL.DeliveringAuthorizationInfo(data, screenProto.Sn, res =>
                        {
                            num++;
                        }, res =>
                        {
                            num++;
                            _hasFailed = false;
                            _mutiSetResultViewModel?.AddFailedInfo(screenProto, ResourceDictionaryManager.GetResource("VersionNotSupported1"));
                        });
                    }
                    else
                    {
                        // A logged-in screen with no entry in the file fails on its own; other
                        // screens still receive their licences.
                        num++;
                        _hasFailed = false;
                        _mutiSetResultViewModel.AddFailedInfo(screenProto, ResourceDictionaryManager.GetResource("AuthorizationFail1"));
                    }
                }
                else
                {
                    num++;
                    _hasFailed = false;
                    _mutiSetResultViewModel.AddFailedInfo(screenProto, ResourceDictionaryManager.GetResource("ErrorInfo_TerminalLogout"));
                }
            }
            // The same bounded wait as export: at most 100 sleeps of 100 ms for all delivery
            // callbacks.
            while (num < _selectScreenList.Count && num1 < 100)
            {
                Thread.Sleep(100);
                num1++;
            }
        }
        #endregion

        #region 加载Loaded
        public ICommand Loaded { get; set; }
        /// <summary>
        /// Expects the authorization user control as its argument and keeps it, so later selection
        /// changes can update its device header. If screens are already selected, the header shows
        /// the first one.
        /// </summary>
        public void OnLoaded(object obj)
        {
            if (obj != null)
            {
                _owerWindow = obj as UC_Authorization;
                if (SelectScreenList != null && SelectScreenList.Count > 0)
                {
                    var deviceContorlHeader = _owerWindow.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                    deviceContorlHeader.UpDeviceControlHeadView(SelectScreenList[0]);
                }
            }
        }
        #endregion

        #region 读回
        public ICommand ReadBackClick { get; set; }
        /// <summary>
        /// Reads back the licence of the single selected screen behind the waiting box; the
        /// callback reports success unless readBackClickk cleared _hasFailed.
        /// </summary>
        public void OnReadBackClick(object obj)
        {
            _hasFailed = true;
            var imessage = ResourceDictionaryManager.GetResource("UC_PlaylistManage_ReadBacking");
            WaitingBox.ShowCallBackResult(() =>
            {
                readBackClickk();
            }, imessage, null, null, r =>
            {
                if (_hasFailed)
                {
                    WaitingBox.ShowResource("UC_PlayManager_ReadBackSuccess", true, 5, 5, true);
                }
                else
                {
                    WaitingBox.ShowResource("UC_PlayManager_ReadBackFailed", false, 5, 5, true);
                }
            });
        }
        /// <summary>
        /// Acts only when exactly one screen is selected. Otherwise it returns at once, leaving
        /// _hasFailed true, so success is reported.
        /// </summary>
        private void readBackClickk()
        {
            if (SelectScreenList != null && SelectScreenList.Count == 1)
            {
                int num = 0;
                int num1 = 0;
                if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
                {
                    HasAllContent = HasPartContent = true;
                    IsSupport = true;
                    _rfManagerBLL.GetAuthorizationInfo(SelectScreenList[0].Sn, res =>
                    {
                        // The licence text reaches the view through the AuthorizationInfo binding.
                        AuthorizationInfo = res.LicenceInfo;
                        num++;
                        _hasFailed = true;
                    }, res =>
                    {
                        // Both callbacks set _hasFailed true, so an unsupported screen shows
                        // through IsSupport rather than as a failed read.
                        IsSupport = false;
                        num++;
                        _hasFailed = true;
                    });
                }
                else
                {
                    // num is never incremented on this path, so the loop below runs its full 100
                    // waits (about 10 seconds), and the read is then reported as failed.
                    SwitchView(CommonViewStatusEnum.TerminalUnConnected);
                }
                while (num < 1 && num1 < 100)
                {
                    Thread.Sleep(100);
                    num1++;
                }
                // Failure is decided only by the wait count: reaching 100 waits, about 10 seconds,
                // marks the read failed.
                if (num1 == 100) _hasFailed = false;
            }
        }

        /// <summary>
        /// Supplied by the owner and called after an import whose file contained licences.
        /// </summary>
        public Action actionGetAuthorizationInfo { get; set; }

        #endregion
        #region 方法
        /// <summary>
        /// 切换视图
        /// </summary>
        /// <param name="viewStatus"></param>
        private void SwitchView(CommonViewStatusEnum viewStatus)
        {
            // Queued on the UI dispatcher, so the placeholder pages below are created and bound on
            // the UI thread whichever thread calls it. HasAllContent is restored to true for every
            // status except EmptyTerminalList.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                HasAllContent = true;
                // Most statuses hide the part area and fill it with a placeholder page. Normal
                // shows the area again with its content unchanged, NoContent only clears
                // PartContent, and EmptyTerminalList replaces the whole area instead.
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
                        PartContent = null;
                        break;
                    case CommonViewStatusEnum.ModelUnSupport:
                        HasPartContent = false;
                        PartContent = new DefaultPage_NotSupport();
                        break;
                    case CommonViewStatusEnum.NotMulti:
                        HasPartContent = false;
                        PartContent = new DefaultPage_NotMulti();
                        break;
                    case CommonViewStatusEnum.EmptyTerminalList:
                        HasAllContent = false;
                        AllContent = new DefaultPage_EmptyTerminal();
                        break;
                }
            });
        }
        /// <summary>
        /// 判断当前所处的页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only replacing SelectScreenList is handled here; adding or removing items in the
            // same collection raises nothing on this event.
            switch (e.PropertyName)
            {
                case nameof(SelectScreenList):
                    // No selection disables reading and covers the whole panel with the
                    // empty-terminal page.
                    if (_selectScreenList == null || _selectScreenList.Count == 0)
                    {
                        IsReadEnabled = false;
                       
                        SwitchView(CommonViewStatusEnum.EmptyTerminalList);
                    }
                    else
                    {
                        IsSupport = true;
                        // For a single screen, the device header is updated if the control is
                        // known. A logged-in screen enables reading and starts a read-back at
                        // once; a logged-out one shows the unconnected page and "--".
                        if (_selectScreenList.Count == 1)
                        {
                            var deviceContorlHeader = _owerWindow?.deviceControlHeader.DataContext as UC_DeviceControlHeadViewModel;
                            deviceContorlHeader?.UpDeviceControlHeadView(SelectScreenList[0]);
                            if (SelectScreenList[0].State == ScreenStateEnum.LOGIN)
                            {
                              
                                IsReadEnabled = true;
                                OnReadBackClick(null);
                            }
                            else
                            {
                                IsReadEnabled = false;
                                SwitchView(CommonViewStatusEnum.TerminalUnConnected);
                                AuthorizationInfo = "--";

                            }
                        }
                        else if(_selectScreenList.Count > 1)
                        {
                            // With several screens, both content areas are shown, reading is
                            // disabled, and "--" is displayed because no single licence applies.
                            HasAllContent = HasPartContent = true;
                            IsReadEnabled = false;
                            AuthorizationInfo = "--";
                        }
                    }
                    break;
            }
        }
        #endregion



        #region 属性绑定
        /// <summary>
        /// True only when the selection is one logged-in screen.
        /// </summary>
        public bool IsReadEnabled
        {
            get { return _isReadEnabled; }
            set { SetProperty(ref _isReadEnabled, value); }
        }

        private bool _isReadEnabled;
        /// <summary>
        /// Reset to true on each non-empty selection and before each read; set false when the
        /// single screen's authorization request fails.
        /// </summary>
        public bool IsSupport
        {
            get { return _isSupport; }
            set { SetProperty(ref _isSupport, value); }
        }
        private bool _isSupport;
        /// <summary>
        /// False only for an empty selection, when AllContent shows the empty-terminal page.
        /// </summary>
        public bool HasAllContent
        {
            get { return _hasAllContent; }
            set { SetProperty(ref _hasAllContent, value); }
        }
        private bool _hasAllContent;
        /// <summary>
        /// False while PartContent holds a placeholder page such as the unconnected or
        /// not-supported page.
        /// </summary>
        public bool HasPartContent
        {
            get { return _hasPartContent; }
            set { SetProperty(ref _hasPartContent, value); }
        }
        private bool _hasPartContent;

        public UserControl PartContent
        {
            get { return _partContent; }
            set { SetProperty(ref _partContent, value); }
        }
        private UserControl _partContent;

        public UserControl AllContent
        {
            get { return _allContent; }
            set { SetProperty(ref _allContent, value); }
        }
        private UserControl _allContent;
        private UC_Authorization _owerWindow;
        public string _authorizationInfo;

        /// <summary> 授权信息
        /// </summary>
        public string AuthorizationInfo
        {
            get { return _authorizationInfo; }
            set { SetProperty(ref _authorizationInfo, value); }
        }


        /// <summary>
        /// Replacing this collection triggers ModelPropertyChanged; the workers iterate whichever
        /// collection _selectScreenList holds when they run.
        /// </summary>
        public ObservableCollection<ScreenProtoModel> SelectScreenList
        {
            get { return _selectScreenList; }
            set { SetProperty(ref _selectScreenList, value); }
        }
        private ObservableCollection<ScreenProtoModel> _selectScreenList;
        #endregion
        /// <summary>
        /// One entry of the decoded import file, read from the JSON keys "licence" and "sn".
        /// </summary>
        public class LicenceForSn
        {
            private string _licence;
            private string _sn;
            [JsonProperty("licence")]
            public string Licence
            {
                get { return _licence; }
                set { _licence = value; }
            }
            [JsonProperty("sn")]
            public string Sn
            {
                get { return _sn; }
                set { _sn = value; }
            }
        }
        /// <summary>
        /// Root of the decoded import file. Licencelist stays null when the "licencelist" key is
        /// missing, and the import treats that as a failure.
        /// </summary>
        public class LicenceForSnList
        {
            private ObservableCollection<LicenceForSn> _licencelist;
            [JsonProperty("licencelist")]
            public ObservableCollection<LicenceForSn> Licencelist
            {
                get { return _licencelist; }
                set { _licencelist = value; }
            }
        }
        /// <summary>
        /// Root of the exported file, serialized under the property name "snlist". The list starts
        /// empty so the export callbacks can Add without a null check.
        /// </summary>
        public class HardwareInfoList
        {
            private List<HardwareInfo> _snlist = new List<HardwareInfo>();
            public List<HardwareInfo> snlist
            {
                get { return _snlist; }
                set { _snlist = value; }
            }

        }
    }
}
