/*
 * Holds bindable state for a panel that manages third-party software on a selected device: alias,
 * current time, selected screens, whether the app is open and an install file path. Each property
 * raises change notification through SetProperty. Five commands are exposed to the view. Each
 * command getter builds a new DelegateCommand whose can-execute always returns true. The
 * constructor subscribes the object to its own PropertyChanged so reactions to SelectScreenList
 * and IsNovaSoftwareOpen can be routed through one handler.
 */
using Microsoft.Practices.Composite.Presentation.Commands;

using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.ViewModel;

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ThirdPartySoftwareManager
{
    /// <summary>
    /// UC_ThirdPartySoftwareManagerViewModel
    /// </summary>
    public class UC_ThirdPartySoftwareManagerViewModel : ViewModelBase
    {

        #region Field

        /// <summary>
        /// device sn
        /// </summary>
        private string _sn;

        /// <summary>
        /// Alias
        /// </summary>
        private string _alias;

        /// <summary>
        /// curr time
        /// </summary>
        private string _timeNow;

        /// <summary>
        /// select screen's list
        /// </summary>
        private ObservableCollection<ScreenProtoModel> _selectScreenList;

        /// <summary>
        /// if the software is opened
        /// </summary>
        private bool _isNovaSoftwareOpen;

        /// <summary>
        /// path of app
        /// </summary>
        private string _filePath;
        #endregion

        #region Attribute

        /// <summary>
        /// 当前时间
        /// </summary>
        public string TimeNow
        {
            set
            {
                // Display string for the current time; stored exactly as given.
                SetProperty(ref _timeNow, value);
            }
            get
            {
                return _timeNow;
            }
        }

        /// <summary>
        /// 终端名称
        /// </summary>
        public string Alias
        {
            set
            {
                // Terminal name shown in the panel.
                SetProperty(ref _alias, value);
            }
            get
            {
                return _alias;
            }
        }

        /// <summary>
        /// 选中的设备列表
        /// </summary>
        public ObservableCollection<ScreenProtoModel> SelectScreenList
        {
            set
            {
                // Replacing the collection raises notification; adds and removes inside it do not
                // pass through this setter.
                SetProperty(ref _selectScreenList, value);
            }
            get
            {
                return _selectScreenList;
            }
        }

        /// <summary>
        /// 是否打开Nova App
        /// </summary>
        public bool IsNovaSoftwareOpen
        {
            set
            {
                // Flag bound to the view to show whether the app is open on the device.
                SetProperty(ref _isNovaSoftwareOpen, value);
            }
            get
            {
                return _isNovaSoftwareOpen;
            }
        }

        /// <summary>
        /// 安装文件路径
        /// </summary>
        public string FilePath
        {
            set
            {
                // Install file path as a plain string; no check is made here that the file exists.
                SetProperty(ref _filePath, value);
            }
            get
            {
                return _filePath;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Constructor
        /// </summary>
        public UC_ThirdPartySoftwareManagerViewModel()
        {
            #region Update Field
            // Starts empty rather than null, so bindings see a collection at once. Because the
            // subscription comes on the next line, this first change notification does not reach
            // the handler.
            SelectScreenList = new ObservableCollection<ScreenProtoModel>();
            #endregion

            #region 事件绑定
            // Self-subscription; handler and object share one lifetime, so no unsubscribe is
            // needed.
            this.PropertyChanged += UC_ThirdPartySoftwareManagerViewModel_PropertyChanged;
            #endregion
        }

        #region PropertyChanged
        /// <summary>
        /// PropertyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UC_ThirdPartySoftwareManagerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched as string literals, so renaming SelectScreenList or
            // IsNovaSoftwareOpen requires updating these case labels.
            switch (e.PropertyName)
            {
                case "SelectScreenList":
                    break;
                case "IsNovaSoftwareOpen":
                    break;
                default:
                    break;
            }
        }
        #endregion

        #endregion

        #region Command

        /// <summary>
        /// 更新设备信息命令
        /// </summary>
        public ICommand GetInfo
        {
            get
            {
                // A new DelegateCommand is created on every read of GetInfo, so two reads return
                // two different command objects; it is always executable.
                return new DelegateCommand<object>(OnGetInfo, (arg) =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// 更新设备信息响应
        /// </summary>
        /// <param name="obj"></param>
        private void OnGetInfo(object obj)
        {
        }

        /// <summary>
        /// 检查设备是否安装Nova Player软件
        /// </summary>
        public ICommand CheckNovaSoftware
        {
            get
            {
                // Same pattern: a fresh, always-executable command on each read.
                return new DelegateCommand<object>(OnCheckNovaSoftware, (arg) =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// 检查设备是否安装Nova App响应
        /// </summary>
        /// <param name="obj"></param>
        private void OnCheckNovaSoftware(object obj)
        {
        }

        /// <summary>
        /// 打开文件选择对话框命令
        /// </summary>
        public ICommand OpenFileDialog
        {
            get
            {
                // Same pattern: a fresh, always-executable command on each read.
                return new DelegateCommand<object>(OnOpenFileDialog, (arg) =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// 打开文件选择对话框响应
        /// </summary>
        /// <param name="obj"></param>
        private void OnOpenFileDialog(object obj)
        {
        }

        /// <summary>
        /// 安装软件命令
        /// </summary>
        public ICommand InstallSoftWare
        {
            get
            {
                // Same pattern: a fresh, always-executable command on each read.
                return new DelegateCommand<object>(OnInstallSoftWare, (arg) =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// 安装软件响应事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnInstallSoftWare(object obj)
        {
        }

        /// <summary>
        /// 操作应用命令
        /// </summary>
        public ICommand OperateSoftware
        {
            get
            {
                // Same pattern: a fresh command on each read. The view's CommandParameter selects
                // the operation in OnOperateSoftware.
                return new DelegateCommand<object>(OnOperateSoftware, (arg) =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// 操作应用响应事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnOperateSoftware(object obj)
        {
            // The parameter's string form picks the case, so both the string "1" and the integer 1
            // match "1"; any other value falls to default.
            switch (obj.ToString())
            {
                case "1":
                    break;
                case "2":
                    break;
                case "3":
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
