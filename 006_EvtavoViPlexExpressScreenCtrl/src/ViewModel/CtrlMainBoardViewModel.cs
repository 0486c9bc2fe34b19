/*
 * Drives the control window: it holds the picked terminals and swaps the page shown in
 * DisplayContent. Setting SelectedViewIndex casts the value to NavigatorEnum, and OpenPage builds
 * that page's view and view model. Show sets the data context, displays the view and stores in
 * _selectOnPage how to pass the selection to the page. Later changes to SelectScreenList go
 * through _selectOnPage, so the page shown gets the new selection. The firewall and server pages
 * open as modal dialogs and leave the current page and _selectOnPage unchanged.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.ColorTemperature;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.FireWall;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.MediaLog;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.OnOffManager;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.PlayManager;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.PowerControl;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.Restart;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.RFManagement;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.Sensor;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.ThirdPartySoftwareManager;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.VideoSource;
using Evtavo.ViPlex.Express.ScreenCtrl.View.Authorization;
using Evtavo.ViPlex.Express.ScreenCtrl.View.AutoSplice;
using Evtavo.ViPlex.Express.ScreenCtrl.View.BrightnessAdjust;
using Evtavo.ViPlex.Express.ScreenCtrl.View.CustomServers;
using Evtavo.ViPlex.Express.ScreenCtrl.View.FontManagement;
using Evtavo.ViPlex.Express.ScreenCtrl.View.NetworkConfig;
using Evtavo.ViPlex.Express.ScreenCtrl.View.ScreenStatusControl;
using Evtavo.ViPlex.Express.ScreenCtrl.View.StandAlonePlay;
using Evtavo.ViPlex.Express.ScreenCtrl.View.StartingUpLogo;
using Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalInfo;
using Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalMonitor;
using Evtavo.ViPlex.Express.ScreenCtrl.View.Time;
using Evtavo.ViPlex.Express.ScreenCtrl.View.Upgrade;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Authorization;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.AutoSplice;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.BrightnessAdjust;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.CustomServers;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.FireWall;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.FontManagement;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.NetworkConfig;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.OnOffManager;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.PlayManager;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Restart;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ScreenStatusControl;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.StandAlonePlay;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.StartingUpLogo;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.TerminalInfo;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.TerminalMonitor;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ThirdPartySoftwareManager;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Time;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Upgrade;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.VideoSource;
using Evtavo.ViPlex.Express.ViewModel;
using Evtavo.ViPlex.Express.ViewModel.Control_ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    /// <summary>
    /// The control window (CtrlMainBoard): the terminals picked, and the page shown. Setting
    /// SelectedViewIndex (a navigator Tag, or a NavigatorEnum value from a page's link) builds
    /// that page with its view model and hands it the picked terminals; the firewall and server
    /// pages are windows of their own.
    /// </summary>
    public class CtrlMainBoardViewModel : ViewModelBase
    {
        private ObservableCollection<ScreenProtoModel> _selectScreenList = new ObservableCollection<ScreenProtoModel>();
        /// <summary>
        /// Starts at -1, matching no page, until the constructor sets the first one.
        /// </summary>
        private int _selectedViewIndex = -1;
        private object _displayContent;
        private bool _isNavigatorOpen;

        /// <summary>
        /// Hands the picked terminals to the page shown.
        /// </summary>
        private Action<ObservableCollection<ScreenProtoModel>> _selectOnPage;

        /// <summary>
        /// The window opens on the first page (play management).
        /// </summary>
        public CtrlMainBoardViewModel()
        {
            // Goes through the setter, so the play management page is built and shown during
            // construction.
            SelectedViewIndex = (int)NavigatorEnum.PlayManagement;
        }

        public ObservableCollection<ScreenProtoModel> ScreenList
        {
            // Read from ScreenProtoStore on each get; nothing is stored here.
            get { return ScreenProtoStore.GetInstance().Screenlist; }
        }

        /// <summary>
        /// The terminals picked (the opener sets them; the picker changes them).
        /// </summary>
        public ObservableCollection<ScreenProtoModel> SelectScreenList
        {
            get { return _selectScreenList; }
            set
            {
                SetProperty(ref _selectScreenList, value, "SelectScreenList");
                // Forwards the new selection to the page shown. The handler may be null, for
                // example after power control is opened or before any page is shown.
                _selectOnPage?.Invoke(value);
            }
        }

        public int SelectedViewIndex
        {
            get { return _selectedViewIndex; }
            set
            {
                SetProperty(ref _selectedViewIndex, value, "SelectedViewIndex");
                // OpenPage runs after every set, even when the same value is set again.
                // Re-selecting an index therefore rebuilds the page with a fresh view model.
                OpenPage((NavigatorEnum)value);
            }
        }

        /// <summary>
        /// The page shown in the window's DisplayControl.
        /// </summary>
        public object DisplayContent
        {
            get { return _displayContent; }
            set { SetProperty(ref _displayContent, value, "DisplayContent"); }
        }

        public bool IsNavigatorOpen
        {
            get { return _isNavigatorOpen; }
            set { SetProperty(ref _isNavigatorOpen, value, "IsNavigatorOpen"); }
        }

        private void OpenPage(NavigatorEnum page)
        {
            // A value matching no case leaves the previous page and its handler in place.
            switch (page)
            {
                case NavigatorEnum.PlayManagement: Show(new UC_PlayManager(), new PlayManagerViewModel()); break;
                case NavigatorEnum.BrightnessAdjust: Show(new UC_BrightnessAdjust(), new BrightnessAdjustViewModel()); break;
                case NavigatorEnum.VideoSource:
                    // The HDMI view supplies its own view model through its DataContext, and that
                    // instance is the one shown and handed the selection.
                    var hdmi = new UC_HDMIConfig();
                    Show(hdmi, (HDMIConfigViewModel)hdmi.DataContext);
                    break;
                case NavigatorEnum.ScreenOnOffCtrl: Show(new UC_ScreenStatus(), new ScreenStatusViewModel()); break;
                case NavigatorEnum.OnOffManager: Show(new UC_OnOffManager(), new OnOffManagerViewModel()); break;
                case NavigatorEnum.TimingConfiguration: Show(new TimeManagerView(), new TimeManagerViewModel()); break;
                case NavigatorEnum.RestartConfiguration: Show(new UC_Restart(), new RestartViewModel()); break;
                case NavigatorEnum.ColorTemperature: Show(new UC_ColorTemperature(), new ColorTemperatureViewModel()); break;
                case NavigatorEnum.TerminalMonitor: Show(new Uc_TerminalMonitor(), new TerminalMonitorViewModel()); break;
                case NavigatorEnum.MediaLog: Show(new UC_MediaLog(), new MediaLogViewModel()); break;
                case NavigatorEnum.FontManagement:
                    var fonts = new FontManagementViewModel();
                    // Font management gets a null handler, so selection changes never reach it.
                    // Its Loaded command runs after it is shown.
                    Show(new UC_FontManagement(), fonts, null);
                    fonts.Loaded.Execute(null);
                    break;
                case NavigatorEnum.NetworkConfiguration: Show(new UC_NetworkConfig(), new NetworkConfigViewModel()); break;
                case NavigatorEnum.ServerConfiguration:
                    // The server window opens modally, and ShowDialog blocks until it closes. Its
                    // Loaded command runs before ScreenList and SelectScreenList are assigned. It
                    // receives this window's own SelectScreenList instance, not a copy.
                    var server = new CustomerServer();
                    var serverVm = (CustomerServerViewModel)server.DataContext;
                    serverVm.Loaded.Execute(null);
                    serverVm.ScreenList = ScreenList;
                    serverVm.SelectScreenList = SelectScreenList;
                    server.ShowDialog();
                    break;
                case NavigatorEnum.TerminalUpgrade: Show(new UpgradeView(), new UpgradeViewModel()); break;
                // Power control gets no view model here. Clearing _selectOnPage stops selection
                // changes from reaching the previous page.
                case NavigatorEnum.PowerControl: DisplayContent = new UC_PowerControlMain(); _selectOnPage = null; break;
                case NavigatorEnum.RadiofrequencyControl: Show(new UC_RFManagement(), new RFManagementViewModel()); break;
                case NavigatorEnum.Sensor: Show(new UC_SensorMain(), new SensorViewModel()); break;
                case NavigatorEnum.TerminalInformation:
                    var info = new TerminalInfoViewModel();
                    var infoView = new TerminalInfoView();
                    // Pages not built on ScreenCtrlViewModelBase get a handler that sets their own
                    // SelectScreenList. Show passes the selection first, and Loaded then runs with
                    // the view as its parameter. The stand-alone play, logo, auto splice and
                    // authorization pages follow the same order.
                    Show(infoView, info, list => info.SelectScreenList = list);
                    info.Loaded.Execute(infoView);
                    break;
                case NavigatorEnum.StandAlonePlay:
                    var play = new StandAlonePlayViewModel();
                    var playView = new StandAlonePlayView();
                    Show(playView, play, list => play.SelectScreenList = list);
                    play.Loaded.Execute(playView);
                    break;
                case NavigatorEnum.StartingUpLogo:
                    var logo = new StartingUpLogoViewModel();
                    var logoView = new StartingUpLogoView();
                    Show(logoView, logo, list => logo.SelectScreenList = list);
                    logo.Loaded.Execute(logoView);
                    break;
                case NavigatorEnum.AutoSplice:
                    var splice = new AutoSpliceViewModel();
                    var spliceView = new AutoSpliceView();
                    Show(spliceView, splice, list => splice.SelectScreenList = list);
                    splice.Loaded.Execute(spliceView);
                    break;
                case NavigatorEnum.ThirdPartySoftwareManager:
                    // Third-party software management gets a selection handler but no Loaded call.
                    var third = new UC_ThirdPartySoftwareManagerViewModel();
                    Show(new UC_ThirdPartySoftwareManager(), third, list => third.SelectScreenList = list);
                    break;
                case NavigatorEnum.FireWall:
                    // The firewall dialog gets the shared ScreenList and this window's selection
                    // instance. Like the server page, it leaves DisplayContent and _selectOnPage
                    // as they were.
                    var fireWall = new FireWallView() { DataContext = new FireWallViewModel() { ScreenList = ScreenList } };
                    ((FireWallViewModel)fireWall.DataContext).SelectScreenList = SelectScreenList;
                    fireWall.ShowDialog();
                    break;
                case NavigatorEnum.Authorization:
                    var authorization = new AuthorizationVM();
                    var authorizationView = new UC_Authorization();
                    Show(authorizationView, authorization, list => authorization.SelectScreenList = list);
                    authorization.Loaded.Execute(authorizationView);
                    break;
                default:
                    // Public-net relay (Tag 21) and screen configuration have no page.
                    break;
            }
        }

        /// <summary>
        /// Shows a page whose view model reads back through ScreenCtrlViewModelBase.
        /// </summary>
        private void Show(FrameworkElement view, ScreenCtrlViewModelBase vm)
        {
            // ScreenList is assigned before Show, so it is in place when Show first passes the
            // selection.
            vm.ScreenList = ScreenList;
            Show(view, vm, list => vm.SelectScreenList = list);
        }

        /// <summary>
        /// Takes any object as view model, for pages outside ScreenCtrlViewModelBase. A null
        /// handler, as font management passes, means the page never receives the selection.
        /// </summary>
        private void Show(FrameworkElement view, object vm, Action<ObservableCollection<ScreenProtoModel>> selectOnPage)
        {
            // The data context is set before the view is displayed. The handler is then invoked
            // once at once, so a new page starts with the current selection.
            view.DataContext = vm;
            DisplayContent = view;
            _selectOnPage = selectOnPage;
            _selectOnPage?.Invoke(SelectScreenList);
        }
    }
}
