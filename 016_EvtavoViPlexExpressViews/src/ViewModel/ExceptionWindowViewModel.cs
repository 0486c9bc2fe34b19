/*
 * Backs an exception window that shows error text and lets the user either quit the application or
 * ignore the error. FlushXYWH centres the window on the primary screen. It runs at load with
 * height 280, and again whenever IsOpenedChecked changes, using 515 when checked and 280 when not.
 * CloseCommand logs out the daemon registration and ends the process, while IgnoreCommand only
 * reports 1 through Callback. HasCloseAction marks that one of these two commands was used.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.Public.Net.WebSock.Login;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{
    public class ExceptionWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// 跳转异常解决方案
        /// </summary>
        private string _isSolution;
        public string IsSolution
        {
            get { return _isSolution; }
            set { SetProperty(ref _isSolution, value, "IsSolution"); }
        }

        /// <summary>
        /// 跳转异常信息
        /// </summary>
        private string _isUCExceptionInfo;
        public string IsUCExceptionInfo
        {
            get { return _isUCExceptionInfo; }
            set { SetProperty(ref _isUCExceptionInfo, value, "IsUCExceptionInfo"); }
        }

        public ExceptionWindowViewModel()
        {
            // 监听值的变化
            this.PropertyChanged += new PropertyChangedEventHandler(ModelPropertyChanged);

            // The backing field is still unset at construction, so the resource text is loaded
            // here.
            if (string.IsNullOrWhiteSpace(UCExceptionInfo))
            {
                UCExceptionInfo = ResourceDictionaryManager.GetResource("UC_Exception_Info",null);
            }
            HasCloseAction = false;
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Toggling the checkbox grows the window to 515 or shrinks it back to 280, and
                // re-centres it each time.
                case "IsOpenedChecked":
                    if (IsOpenedChecked)
                    {
                        FlushXYWH("515");
                    }
                    else
                    {
                        FlushXYWH("280");
                    }
                            break;
                default: break;
            }
        }

        public bool HasCloseAction { get; set; }

        private double _windowsTop;
        public double WindowsTop
        {
            get { return _windowsTop; }
            set { SetProperty(ref _windowsTop, value, "WindowsTop"); }

        }

        private double _windowsLeft;
        public double WindowsLeft
        {
            get { return _windowsLeft; }
            set { SetProperty(ref _windowsLeft, value, "WindowsLeft"); }
        }

        private string _ucExceptionInfo;
        public string UCExceptionInfo
        {
            get { return _ucExceptionInfo; }
            set { SetProperty(ref _ucExceptionInfo, value, "UCExceptionInfo"); }
        }

        private string _exConntent;
        public string ExConntent
        {
            get { return _exConntent; }
            set { SetProperty(ref _exConntent, value, "ExConntent"); }
        }

        private string _windowsHeight;
        public string WindowsHeight
        {
            get { return _windowsHeight; }
            set { SetProperty(ref _windowsHeight, value, "WindowsHeight"); }
        }

        private bool _isOpenedChecked;
        public bool IsOpenedChecked
        {
            get { return _isOpenedChecked; }
            set { SetProperty(ref _isOpenedChecked, value, "IsOpenedChecked"); }
        }

        //handler for the load window data
        // Gets装载事件
        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(OnLoaded, arg => true);
            }
        }
        // 执行装载
        public void OnLoaded(object obj)
        {
            FlushXYWH("280");
        }

        private void FlushXYWH(string height)
        {
            // WindowsHeight is a string, so it must parse with Convert.ToInt32 below; only "280"
            // and "515" are passed in.
            WindowsHeight = height; //窗口大小
                                    //动态获取系统屏幕大小
            double width = SystemParameters.PrimaryScreenWidth;
            double heihgt = SystemParameters.PrimaryScreenHeight;
            // The left offset assumes a window 500 wide. On a 1920x1080 screen, Left is 960 - 250
            // = 710. Top for height 280 is 540 - 140 = 400. For 515, integer division gives 257,
            // so Top is 283.
            WindowsLeft = width / 2 - 250; //窗口距离屏幕大小
            WindowsTop = heihgt / 2 - Convert.ToInt32(WindowsHeight) / 2;//窗口距离屏幕大小
        }

        /// <summary>
        /// Receives 1 from IgnoreCommand.
        /// </summary>
        public Action<int> Callback { get; set; }
        /// <summary>
        /// Gets 取消命令
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand<object>(OnCloseCommand, arg => true);
            }
        }

        /// <summary>
        /// 取消命令
        /// </summary>
        /// <param name="obj"></param>
        public void OnCloseCommand(object obj)
        {
            // The order matters: the flag is set, the daemon is logged out, then WPF shutdown is
            // requested. Environment.Exit then ends the process at once with the current exit
            // code.
            HasCloseAction = true;

            DaemonServiceRegister.GetInstance().LogoutDaemon();

            Application.Current.Shutdown();

            Environment.Exit(Environment.ExitCode);

        }
        /// <summary>
        /// Gets ignore命令
        /// </summary>
        public ICommand IgnoreCommand
        {
            get
            {
                return new DelegateCommand<object>(OnIgnoreCommand, arg => true);
            }
        }

        /// <summary>
        /// 忽略命令
        /// </summary>
        /// <param name="obj"></param>
        public void OnIgnoreCommand(object obj)
        {
            HasCloseAction = true;

            // Ignoring only notifies the caller; this command does not close the window itself.
            if (Callback != null)
            {
                Callback(1);
            }
        }
    }
}
