using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.View;
using Evtavo.ViPlex.Express.ScreenManage.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    /// <summary>
    /// View model of the terminal list page (ScreenMgmtView). It loads the saved terminals, then
    /// searches the LAN at once and every SearchPeriod (each search also updates online/offline
    /// states and logs in again the terminals whose password is kept). The right-button menu and
    /// the row buttons act on SelectedScreenList, which the view sets.
    /// </summary>
    public class ScreenMgmtViewModel : ViewModelBase
    {
        /// <summary>
        /// The open diagnose windows; the main window closes them all when diagnose mode ends.
        /// </summary>
        public static List<TerminalDiagnoseView> _tvmList = new List<TerminalDiagnoseView>();

        /// <summary>
        /// Under the 6 s within which ScreenProtoStore brings an offline terminal back after its last reply
        /// (each search updates the states before it sends its own request).
        /// </summary>
        public const int SearchPeriod = 5000;
        private readonly ScreenMgmtBLL _bll = new ScreenMgmtBLL();
        private readonly Timer _searchTimer;

        public ScreenMgmtViewModel()
        {
            RefreshCommand = new DelegateCommand<object>(arg => Task.Run(() => Refresh()), arg => true);
            NameSortCommand = new DelegateCommand<object>(OnNameSortChanged, arg => true);
            LoginCommand = new DelegateCommand<object>(arg => ShowDialog(new ConnectView(Targets(arg))), arg => true);
            LogoutCommand = new DelegateCommand<object>(arg => _bll.LogoutScreen(Targets(arg)), arg => true);
            ForgetPWCommand = new DelegateCommand<object>(arg => _bll.ForgetPW(Targets(arg)), arg => true);
            DeleteCommand = new DelegateCommand<object>(arg => _bll.DelteScreen(Targets(arg)), arg => true);
            ChangePasswordCommand = new DelegateCommand<object>(arg => ShowDialog(new ChangePasswordView(new ChangePasswordViewModel(Targets(arg)[0]))), arg => true);
            ChangePWAndAPCommand = new DelegateCommand<object>(arg => ShowDialog(new ChangePWAndAPView(new ChangePWAndAPViewModel() { ScreenModelList = Targets(arg) })), arg => true);
            RenameCommand = new DelegateCommand<object>(arg => ShowDialog(new RenameView(new RenameViewModel(Targets(arg)[0]))), arg => true);
            DebuggingPortCommand = new DelegateCommand<object>(OnDebuggingPort, arg => true);
            ResetInfoCommand = new DelegateCommand<object>(arg => ShowDialog(new ResetInfoView()), arg => true);
            ControlCommand = new DelegateCommand<object>(arg => OpenCtrlMainBoard(), arg => true);
            DiagnoseCommand = new DelegateCommand<object>(OnDiagnose, arg => true);

            IsBannerVisible = ConfigFileManager.GetValueByKey("PingjlBannerVisible") != "false";
            Task.Run(() =>
            {
                ScreenProtoStore.GetInstance().LoadScreenlist();
                Refresh();
            });
            _searchTimer = new Timer(res => _bll.Search(), null, SearchPeriod, SearchPeriod);
        }

        public ScreenProtoStore Store => ScreenProtoStore.GetInstance();

        private bool _isNoDataVisible;
        public bool IsNoDataVisible
        {
            get { return _isNoDataVisible; }
            set { SetProperty(ref _isNoDataVisible, value); }
        }

        private bool _isBannerVisible;
        public bool IsBannerVisible
        {
            get { return _isBannerVisible; }
            set { SetProperty(ref _isBannerVisible, value); }
        }

        private List<ScreenProtoModel> _selectedScreenList = new List<ScreenProtoModel>();
        public List<ScreenProtoModel> SelectedScreenList
        {
            get { return _selectedScreenList; }
            set { SetProperty(ref _selectedScreenList, value ?? new List<ScreenProtoModel>()); }
        }

        #region 右键菜单
        private bool _canLogin, _canLogout, _canForgetPW, _canDelete, _isSingleLogin, _canManage, _isDiagnoseVisible;
        public bool CanLogin { get { return _canLogin; } set { SetProperty(ref _canLogin, value); } }
        public bool CanLogout { get { return _canLogout; } set { SetProperty(ref _canLogout, value); } }
        public bool CanForgetPW { get { return _canForgetPW; } set { SetProperty(ref _canForgetPW, value); } }
        public bool CanDelete { get { return _canDelete; } set { SetProperty(ref _canDelete, value); } }
        /// <summary>
        /// One logged-in terminal selected: rename, change its password, open its diagnose window.
        /// </summary>
        public bool IsSingleLogin { get { return _isSingleLogin; } set { SetProperty(ref _isSingleLogin, value); } }
        /// <summary>
        /// Some selected terminal is logged in: passwords and AP, debugging ports, control window.
        /// </summary>
        public bool CanManage { get { return _canManage; } set { SetProperty(ref _canManage, value); } }
        public bool IsDiagnoseVisible { get { return _isDiagnoseVisible; } set { SetProperty(ref _isDiagnoseVisible, value); } }

        /// <summary>
        /// Shows only the menu items that fit the states of the selected terminals.
        /// </summary>
        public void SetRightButtonMenu()
        {
            var list = SelectedScreenList;
            CanLogin = list.Any(x => x.State != ScreenStateEnum.LOGIN);
            CanLogout = list.Any(x => x.State == ScreenStateEnum.LOGIN);
            CanForgetPW = list.Any(x => x.Passwd != null);
            CanDelete = list.Any(x => x.State == ScreenStateEnum.LOGOUT || x.State == ScreenStateEnum.OFFLINE);
            IsSingleLogin = list.Count == 1 && list[0].State == ScreenStateEnum.LOGIN;
            CanManage = CanLogout;
            IsDiagnoseVisible = IsSingleLogin && GlobalVariable.IsDiagnose;
        }
        #endregion

        public ICommand RefreshCommand { get; set; }
        public ICommand NameSortCommand { get; set; }
        public ICommand LoginCommand { get; set; }
        public ICommand LogoutCommand { get; set; }
        public ICommand ForgetPWCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand ChangePasswordCommand { get; set; }
        public ICommand ChangePWAndAPCommand { get; set; }
        public ICommand RenameCommand { get; set; }
        public ICommand DebuggingPortCommand { get; set; }
        public ICommand ResetInfoCommand { get; set; }
        public ICommand ControlCommand { get; set; }
        public ICommand DiagnoseCommand { get; set; }

        /// <summary>
        /// Searches now; the list shows the no-data tip while no terminal is known.
        /// </summary>
        private void Refresh()
        {
            _bll.Search();
            Application.Current?.Dispatcher.InvokeAsync(() => IsNoDataVisible = Store.Screenlist.Count == 0);
        }

        /// <summary>
        /// The name header cycles no sort, ascending, descending.
        /// </summary>
        private void OnNameSortChanged(object obj)
        {
            Store.SortEnum = (SortEnum)(((int)Store.SortEnum + 1) % 3);
            OnNameSortCommand();
        }

        /// <summary>
        /// Applies the current sort by name again (after the list changed).
        /// </summary>
        public void OnNameSortCommand()
        {
            Store.SortScreen(Store.SortEnum, ScreenSortPropertyEnum.ScreenName);
        }

        /// <summary>
        /// A row button passes its own terminal; the menu acts on the selection.
        /// </summary>
        private List<ScreenProtoModel> Targets(object arg)
        {
            return arg is ScreenProtoModel model ? new List<ScreenProtoModel>() { model } : SelectedScreenList.ToList();
        }

        private static void ShowDialog(Window window)
        {
            window.Owner = GlobalVariable.MainWindow;
            window.ShowDialog();
        }

        private void OnDebuggingPort(object obj)
        {
            var vm = new DebuggingPortSwitchViewModel() { SelectedScreenList = Targets(obj).Where(x => x.State == ScreenStateEnum.LOGIN).ToList() };
            Task.Run(() => vm.getSSHAndMonitorWebStatus());
            ShowDialog(new DebuggingPortSwitchView(vm));
        }

        private void OnDiagnose(object obj)
        {
            var view = new TerminalDiagnoseView(Targets(obj)[0]);
            view.Owner = GlobalVariable.MainWindow;
            view.Show();
        }

        /// <summary>
        /// One control window at a time (006 CtrlMainBoard): an open one (it registers itself as
        /// GlobalVariable.ctrlWindow) comes forward, else a new one opens; it picks its terminals
        /// in its own list.
        /// </summary>
        private void OpenCtrlMainBoard()
        {
            if (GlobalVariable.ctrlWindow is CtrlMainBoard board && board.IsLoaded)
            {
                board.Activate();
                return;
            }
            new CtrlMainBoard().Show();
        }
    }
}
