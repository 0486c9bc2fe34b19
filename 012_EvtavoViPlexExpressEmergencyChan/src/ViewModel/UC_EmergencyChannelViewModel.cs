/*
 * Hosts a screen list control and a software manager control and links them. The constructor takes
 * each control's view model from its DataContext and takes over the list's selection callback.
 * When the selection changes, the last selected screen decides the display: if it is logged in,
 * the not-connected indicator is hidden, its alias and the current time are shown, and the
 * selection is handed to the software manager; otherwise the indicator is shown.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.EmergencyChannel.Control;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Evtavo.ViPlex.Express.EmergencyChannel.ViewModel
{
    public class UC_EmergencyChannelViewModel: ViewModelBase
    {
        #region 私有
        UC_ScreenListDataGridViewModel _screenListDataGridViewModel;
        UC_SoftwareManagerViewModel _softwareManagerViewModel;
        string _timeNow;
        string _alias;
        #endregion
        #region 属性
        public String TimeNow { get { return _timeNow; } set { SetProperty(ref _timeNow, value); } }

        public String Alias { get { return _alias; } set { SetProperty(ref _alias, value); } }

        private UC_ScreenListDataGrid _screenListDataGrid;
        public UC_ScreenListDataGrid ScreenListDataGrid
        {
            get { return _screenListDataGrid; }
            set { SetProperty(ref _screenListDataGrid, value); }
        }

        private UC_SoftwareManager _softwareManager;
        public UC_SoftwareManager SoftwareManager
        {
            get { return _softwareManager; }
            set { SetProperty(ref _softwareManager, value); }
        }

        private Visibility _isNoConnect;
        public Visibility IsNoConnect
        {
            get { return _isNoConnect; }
            set { SetProperty(ref _isNoConnect, value); }
        }
        #endregion

        #region 构造
        public UC_EmergencyChannelViewModel()
        {
            ScreenListDataGrid = new UC_ScreenListDataGrid();
            // The explicit cast throws InvalidCastException unless the control's DataContext is
            // already that view model type when the constructor runs.
            _screenListDataGridViewModel = (UC_ScreenListDataGridViewModel)ScreenListDataGrid.DataContext;
            // The callback is a plain delegate property, so this assignment replaces any handler
            // set earlier.
            _screenListDataGridViewModel.SelectedScreenListChanged = OnSelectedScreenListChanged;

            SoftwareManager = new UC_SoftwareManager();
            _softwareManagerViewModel = (UC_SoftwareManagerViewModel)SoftwareManager.DataContext;
        }
        #endregion
        #region 私有方法
        private void OnSelectedScreenListChanged(ObservableCollection<ScreenProtoModel> obj, ScreenProtoModel sc)
        {
            // Only the last item counts, and that is the last checked row in list order. For [A
            // logged in, B logged out], the indicator shows because B is last; an empty selection
            // also shows it.
            if (obj.Count > 0 && obj[obj.Count-1].SysScreenState == Platform.Enums.ScreenStateEnum.LOGIN)
            {
                IsNoConnect = Visibility.Collapsed;

                    Alias = (obj[obj.Count-1] as ScreenProto).Alias;
                    TimeNow = DateTime.Now.ToString();

                    // Assigning a fresh collection first makes the next assignment a change of
                    // reference, even though the grid's SelectedScreenList is always the same
                    // instance. The manager then shares that instance, which the grid clears and
                    // refills in place.
                    _softwareManagerViewModel.SelectScreenList = new ObservableCollection<ScreenProtoModel>();
                    _softwareManagerViewModel.SelectScreenList = _screenListDataGridViewModel.SelectedScreenList;
            }
            else
            {
                IsNoConnect = Visibility.Visible;
            }
        }
        #endregion
    }
}
