/*
 * Drives the screen grid. It loads screens from ScreenProtoStore, filters them by alias, tracks
 * checked rows, and logs in the checked, logged-out screens using credentials from a dialog. The
 * select-all, checkbox and row-click handlers run JudgeIsCheckedAll, then AddSelectedScreen to
 * rebuild SelectedScreenList from each row's IsSelectedScreen flag, then InvokeSelectedScreenList
 * to update IsConnectEnabled and call SelectedScreenListChanged. TempList keeps the unfiltered
 * list that the search reads, so a refresh has to fill it first. After a connect attempt, failures
 * are shown in a result dialog and the selection is cleared.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using Evtavo.ViPlex.Express.Views.ViewModel.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.EmergencyChannel.ViewModel
{
    public class UC_ScreenListDataGridViewModel: ViewModelBase
    {
        #region 回调
        /// <summary>
        /// Holds a single subscriber. It receives the selected collection itself, not a copy,
        /// together with SelectedScreen.
        /// </summary>
        public Action<ObservableCollection<ScreenProtoModel>, ScreenProtoModel> SelectedScreenListChanged { get; set; }
        #endregion

        #region 私有
        private bool _isCheckedAll;

        /// <summary>
        /// Holds the unfiltered list from the last refresh; the search filter always starts from
        /// it.
        /// </summary>
        private ObservableCollection<ScreenProtoModel> TempList;
        #endregion

        #region 属性
        public bool IsCheckedAll
        {
            get { return _isCheckedAll; }
            set { SetProperty(ref _isCheckedAll, value); }
        }

        private ObservableCollection<ScreenProtoModel> _screenList;
        public ObservableCollection<ScreenProtoModel> ScreenList
        {
            get { return _screenList; }
            set { SetProperty(ref _screenList, value); }
        }

        private ObservableCollection<ScreenProtoModel> _selectedScreenList;
        public ObservableCollection<ScreenProtoModel> SelectedScreenList
        {
            get { return _selectedScreenList; }
            set { SetProperty(ref _selectedScreenList, value); }
        }
        private ScreenProtoModel _selectedScreen;
        public ScreenProtoModel SelectedScreen
        {
            get { return _selectedScreen; }
            set { SetProperty(ref _selectedScreen, value); }
        }

        private string _searchName;

        public string SearchName
        {
            get { return _searchName; }
            set { SetProperty(ref _searchName, value); }
        }

        private Visibility _noScreenTipVisible;

        public Visibility NoScreenTipVisible
        {
            get { return _noScreenTipVisible; }
            set { SetProperty(ref _noScreenTipVisible, value); }
        }

        private bool _isConnectEnabled;

        public bool IsConnectEnabled
        {
            get { return _isConnectEnabled; }
            set { SetProperty(ref _isConnectEnabled, value); }
        }
        #endregion

        #region 构造
        public UC_ScreenListDataGridViewModel()
        {
            ScreenList = new ObservableCollection<ScreenProtoModel>();
            SelectedScreenList = new ObservableCollection<ScreenProtoModel>();
            SelectedScreen = new ScreenProtoModel();
            
            // The view model listens to its own change notifications so that a new SearchName
            // refilters the grid.
            this.PropertyChanged += UC_ScreenListDataGridViewModel_PropertyChanged;
        }

        private void UC_ScreenListDataGridViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "SearchName")
            {
                // The match is a case-insensitive substring test on Alias. For example, "lab"
                // matches "Lab-01", and an empty search keeps every screen. The rows are the same
                // objects, so their check flags survive filtering.
                ScreenList = new ObservableCollection<ScreenProtoModel>(TempList.Where(x => (x as ScreenProto).Alias.ToLower().Contains(SearchName.ToLower()))?.ToList());
            }
        }
        #endregion

        #region 加载按钮
        public ICommand Loaded { get { return new DelegateCommand<object>(OnLoaded, arg => { return true; }); } }

        private void OnLoaded(object obj)
        {
           RefreshScreenInfoList();
        }
        #endregion

        #region 连接按钮

        public ICommand ConnectCommand { get { return new DelegateCommand<object>(OnConnectCommand, arg => { return true; }); } }
        private void OnConnectCommand(object obj)
        {
            // The success callback is bound before ShowDialog, so it runs while the dialog is
            // open.
            UNAndPWWindow upw = new UNAndPWWindow();
            (upw.DataContext as UNAndPWViewModel).BindSuccessEvent((userName, password) =>
            {
                // A blank password shows a message and returns, and the selection is kept.
                if (string.IsNullOrWhiteSpace(password))
                {
                    WaitingBox.ShowResource("NullPassword", 5, 5);
                    return;
                }
                else
                {
                    List<ScreenSetResult> screenSetResults = new List<ScreenSetResult>();
                    WaitingBox.Show(() =>
                    {
                        int Flag = 0;
                        int confInfo = 0;
                        // Only selected screens in the LOGOUT state are attempted. For 3 selected
                        // screens with 2 logged out, confInfo ends at 2, and each CompleteEvent,
                        // whether it succeeds or fails, adds 1 to Flag.
                        foreach (var item in SelectedScreenList.Where(x => x.SysScreenState == ScreenStateEnum.LOGOUT))
                        {
                            confInfo++;
                            SystemConnecter sysCon = new SystemConnecter();

                            sysCon.CompleteEvent += (sn, isSuc, description) =>
                             {
                                 Flag++;
                                 if (!isSuc)
                                 {
                                     // The failed screen is found again by Sn. If it is missing,
                                     // the result has a null name and IP.
                                     var temp = SelectedScreenList.FirstOrDefault(x => x.Sn == sn);
                                     screenSetResults.Add(new ScreenSetResult() { Name = temp?.Alias, Ip = temp?.Ip, State = ScreenStateEnum.LOGOUT, Reason = description });
                                 }
                             };
                            // OnSysDisconnect is passed along so that a later disconnect marks
                            // that screen LOGOUT in the store.
                            sysCon.Connect(item.Sn, userName, password, OnSysDisconnect);
                        }
                        // Flag is passed by reference together with the number of attempts
                        // started.
                        WaitForFlag.WaitForSomeFlag(confInfo, ref Flag);

                    }, ResourceDictionaryManager.GetResource("mes"), null, null, true, false, 1000 * 10);

                    MutiSetResultView msrView = new MutiSetResultView();
                    var msrVM = msrView.DataContext as MutiSetResultViewModel;
                    MutiSetResultInfo msr = new MutiSetResultInfo();
                    // Detail is the same list the callbacks filled, so entries that
                    // AddNotOnlineScreen adds also count in FailedNum.
                    msr.Detail = screenSetResults;

                    msrVM.AddNotOnlineScreen(msr.Detail, SelectedScreenList);
                    msr.FailedNum = msr.Detail.Count();
                    msrVM.SetPara(msr);
                    if (msr.FailedNum>0)
                    {
                        msrView.ShowDialog();
                    }
                    // The selection is cleared whether or not every screen connected.
                    ResetAndClearSelect();
                }
            });
            upw.ShowDialog();
            
        }

        private void OnSysDisconnect(string sn)
        {
            // Changes the state in the shared store rather than in this grid's collections.
            ScreenProtoStore.GetInstance().ChangeSysScreenState(sn, ScreenStateEnum.LOGOUT);
        }
        #endregion

        #region 刷新按钮
        public ICommand RefreshScreenList { get { return new DelegateCommand<object>(OnRefreshScreenList, arg => { return true; }); } }
        private void OnRefreshScreenList(object obj)
        {
                RefreshScreenInfoList();
        }
        #endregion

        #region 全选按钮
        public ICommand CheckedAll { get { return new DelegateCommand<object>(OnCheckedAll, arg => { return true; }); } }

        private void OnCheckedAll(object obj)
        {
            // With no rows, select-all is forced off. Without this, JudgeIsCheckedAll would find
            // nothing unchecked and set it to true.
            if (ScreenList.Count == 0)
            {
                //如果列表中没有屏，则去除选中状态
                IsCheckedAll = false;
                return;
            }
            foreach (ScreenProtoModel sc in ScreenList)
            {
                // Copies the current select-all value into every visible row; rows hidden by the
                // search filter keep their flags.
                sc.IsSelectedScreen = IsCheckedAll;
            }
            //全选按钮点击
            JudgeIsCheckedAll();
            AddSelectedScreen();
            InvokeSelectedScreenList();
        }
        #endregion

        #region 表格中的CheckBox确认是否选中
        public ICommand IsCheckedOpra { get { return new DelegateCommand<object>(OnIsCheckedOpra, arg => { return true; }); } }

        private void OnIsCheckedOpra(object obj)
        {
            // The handler changes no flags itself; it only recomputes the derived state from the
            // rows.
            JudgeIsCheckedAll();
            AddSelectedScreen();
            InvokeSelectedScreenList();
        }
        #endregion
        #region 选中屏列表中的刷新当前选中屏的IP按钮
        public ICommand SelectedScreenRefresh { get { return new DelegateCommand<object>(OnSelectedScreenRefresh, arg => { return true; }); } }

        private void OnSelectedScreenRefresh(object obj)
        {
            RefreshScreenInfoList();
        }
        #endregion

        #region 点击表格中的一行触发事件
        public ICommand MouseLeftButtonUpCommand { get { return new DelegateCommand<object>(OnMouseLeftButtonUpCommand, arg => { return true; }); } }

        private void OnMouseLeftButtonUpCommand(object obj)
        {
            if(!(SelectedScreen is null))
            {
                // A row click flips that row's check flag and then refreshes the same derived
                // state as the checkbox handler.
                SelectedScreen.IsSelectedScreen = !SelectedScreen.IsSelectedScreen;
                JudgeIsCheckedAll();
                AddSelectedScreen();
                InvokeSelectedScreenList();
            }
        }
        #endregion
        #region 私有方法

        /// <summary>
        /// 刷新列表数据
        /// </summary>
        private void RefreshScreenInfoList()
        {
            // Flags are cleared on the current items before the list is replaced, because the
            // store's list can contain the same objects.
            foreach (ScreenProtoModel sc in ScreenList)
            {
                //刷新列表数据之前，清空IsSelectedScreen状态
                sc.IsSelectedScreen = false;
            }

            ScreenMgmtBLL bll = new ScreenMgmtBLL();
            // bll.SearchSys is called before the store's Screenlist is read.
            bll.SearchSys();

            // Both fields point to the store's collection. A later search gives ScreenList a new
            // collection, while TempList stays the store's list.
            TempList = ScreenList = ScreenProtoStore.GetInstance().Screenlist;
            JudgeIsNoScreen();
            AddSelectedScreen();
            InvokeSelectedScreenList();
        }

        /// <summary>
        /// 重置操作并且清空已经选择的
        /// </summary>
        private void ResetAndClearSelect()
        {
            // Updates the no-screen tip, then unchecks every row and empties the selection in
            // place before notifying.
            JudgeIsNoScreen();
            foreach (ScreenProtoModel sc in ScreenList)
            {
                sc.IsSelectedScreen = false;
            }
            SelectedScreenList.Clear();
            IsCheckedAll = false;
            InvokeSelectedScreenList();
        }

        /// <summary>
        /// 判断是否有屏
        /// </summary>
        private void JudgeIsNoScreen()
        {
            if (ScreenList.Count > 0)
            {
                NoScreenTipVisible = Visibility.Collapsed;
            }
            else
            {
                NoScreenTipVisible = Visibility.Visible;
            }
        }

        /// <summary>
        /// 继续回调触发事件，使当前选项中是否有屏在线，控制其他按钮的使用状态
        /// </summary>
        private void InvokeSelectedScreenList()
        {
            if (SelectedScreenList != null)
            {
                // Connect is enabled when at least one selected screen is LOGOUT. For [LOGIN,
                // LOGOUT] it is true; for an empty or all-LOGIN selection it is false.
                IsConnectEnabled = _selectedScreenList.Where(x => x.SysScreenState == ScreenStateEnum.LOGOUT).Count() != 0;
                SelectedScreenListChanged?.Invoke(SelectedScreenList, SelectedScreen);
            }
        }

        /// <summary>
        /// 增加选中屏
        /// </summary>
        private void AddSelectedScreen()
        {
            // The collection is cleared and refilled instead of replaced, so every holder of this
            // instance sees the new selection. Rows are added in ScreenList order.
            SelectedScreenList.Clear();
            if (ScreenList.Count > 0)
            {
                foreach (ScreenProtoModel sc in ScreenList)
                {
                    if (sc.IsSelectedScreen)
                    {
                        SelectedScreenList.Add(sc);
                    }
                }
            }
        }

        /// <summary>
        /// 判断全选按钮是否需要进行点击
        /// </summary>
        private void JudgeIsCheckedAll()
        {
            // Stops at the first unchecked row. An empty list leaves the result true.
            bool isSelectedAll = true;
            foreach (ScreenProtoModel sc in ScreenList)
            {
                if (!sc.IsSelectedScreen)
                {
                    isSelectedAll = false;
                    break;
                }
            }
            IsCheckedAll = isSelectedAll;
        }
        #endregion
    }
}
