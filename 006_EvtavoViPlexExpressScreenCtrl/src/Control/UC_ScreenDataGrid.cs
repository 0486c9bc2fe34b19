/*
 * Code-behind for a screen picker that shows the screens from ScreenList in a DataGrid. It offers
 * search by alias, sorting by alias or IP, a select-all toggle and per-row toggle buttons. Each
 * change of grid selection is copied onto the models' IsSelected flags and published as a new
 * SelectedScreenList collection, deferred through the dispatcher. In the other direction, a new
 * one-item SelectedScreenList selects the matching row when the grid has none selected.
 * _screenList is the working, search-filtered copy that the sort handlers order. Refresh_Click
 * asks RFManagerBLL for one screen's RF data, keeps that screen in tempSPM and disables the grid
 * until a callback returns.
 */
using Evtavo.Platform;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.RFManager;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.RF;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using JsonConvert = Evtavo.Platform.JsonConvert;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control
{
    /// <summary>
    /// UC_ScreenDataGrid.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ScreenDataGrid : UserControl
    {
        /// <summary>
        /// The change callback runs only when a different collection object is assigned; Add or
        /// Clear on the current one does not raise it, which is why the handlers below assign a new
        /// collection each time.
        /// </summary>
        public static readonly DependencyProperty SelectedScreenListProperty = DependencyProperty.Register("SelectedScreenList", typeof(ObservableCollection<ScreenProtoModel>), typeof(UC_ScreenDataGrid), new PropertyMetadata(new ObservableCollection<ScreenProtoModel>(), SelectedSLChanged));

        public ObservableCollection<ScreenProtoModel> SelectedScreenList
        {
            get { return (ObservableCollection<ScreenProtoModel>)GetValue(SelectedScreenListProperty); }
            set { SetValue(SelectedScreenListProperty, value); }
        }

        /// <summary>
        /// Maps a one-item SelectedScreenList back onto the grid by matching Sn; with zero or
        /// several items, or while a row is already selected, nothing changes.
        /// </summary>
        private static void SelectedSLChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (UC_ScreenDataGrid)d;

            if(grid.dataGrid.SelectedIndex == -1)//当dataGrid没选中条目时，打开单控，进行选中条目的同步
            {
                var newSelectedScreenList = (ObservableCollection<ScreenProtoModel>)e.NewValue;

                if(newSelectedScreenList?.Count == 1)
                {
                    // The scan does not stop at the first match, so if two rows share an Sn the
                    // later row ends up selected.
                    for(int i = 0; i < grid.dataGrid.Items.Count; i++)
                    {
                        if((grid.dataGrid.Items[i] as ScreenProtoModel) != null)
                        {
                            var sp = (ScreenProtoModel)grid.dataGrid.Items[i];
                            if(newSelectedScreenList.FirstOrDefault(x => x.Sn == sp.Sn)!=null)
                            {
                                grid.dataGrid.SelectedIndex = i;
                            }
                        }
                    }
                }
            }
        }

        public static readonly DependencyProperty TerminalTypeListProperty = DependencyProperty.Register("TerminalTypeList", typeof(ObservableCollection<int>), typeof(UC_ScreenDataGrid), new PropertyMetadata(new ObservableCollection<int>()));

        public ObservableCollection<int> TerminalTypeList
        {
            get { return (ObservableCollection<int>)GetValue(TerminalTypeListProperty); }
            set { SetValue(TerminalTypeListProperty, value); }
        }
        /// <summary>
        /// Changes run OnRFChanged, which sizes c3 and the whole control together.
        /// </summary>
        public static readonly DependencyProperty rfWidthProperty = DependencyProperty.Register("RFWidth", typeof(int), typeof(UC_ScreenDataGrid), new PropertyMetadata(0, new PropertyChangedCallback(OnRFChanged)));
        public int RFWidth
        {
            get { return (int)GetValue(rfWidthProperty); }
            set
            {
                c3.Width = value;
                SetValue(rfWidthProperty, value);
            }
        }
        /// <summary>
        /// The control's width follows c3: for example, RFWidth 80 makes c3 80 wide and visible and
        /// the control 380 wide, while RFWidth 0 collapses c3 and restores 300.
        /// </summary>
        private static void OnRFChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UC_ScreenDataGrid uc = (UC_ScreenDataGrid)d;
            uc.c3.Width = uc.RFWidth;
            uc.c3.Visibility = uc.c3.Width.Value > 0 ? Visibility.Visible : Visibility.Collapsed;
            uc.Width = uc.c3.Width.Value > 0 ? 380 : 300;

        }
        public static readonly DependencyProperty ScreenListProperty = DependencyProperty.Register("ScreenList", typeof(ObservableCollection<ScreenProtoModel>), typeof(UC_ScreenDataGrid), new PropertyMetadata(new ObservableCollection<ScreenProtoModel>()));

        public ObservableCollection<ScreenProtoModel> ScreenList
        {
            get { return (ObservableCollection<ScreenProtoModel>)GetValue(ScreenListProperty); }
            set { SetValue(ScreenListProperty, value); }
        }
        /// <summary>
        /// Defaults to true, which keeps c3 collapsed; because OnRFChanged also sets c3.Visibility,
        /// whichever callback runs last decides it.
        /// </summary>
        public static readonly DependencyProperty IsAuthorizationProperty = DependencyProperty.Register("IsAuthorization", typeof(bool), typeof(UC_ScreenDataGrid), new PropertyMetadata(true, OnIsAuthorizationChanged));

        public bool IsAuthorization
        {
            get { return (bool)GetValue(IsAuthorizationProperty); }
            set { SetValue(IsAuthorizationProperty, value); }
        }

        private static void OnIsAuthorizationChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

            UC_ScreenDataGrid daatagrid = (UC_ScreenDataGrid)sender;

            daatagrid.c3.Visibility = daatagrid.IsAuthorization ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Working list: Loaded fills it from ScreenList, the search box rebuilds it, and the sort
        /// handlers bind ordered copies of it.
        /// </summary>
        private ObservableCollection<ScreenProtoModel> _screenList { get; set; }
        /// <summary>
        /// The starting state of width 300 with c3 at width 0 and collapsed matches RFWidth's
        /// default of 0.
        /// </summary>
        public UC_ScreenDataGrid()
        {
            InitializeComponent();
            _screenList = new ObservableCollection<ScreenProtoModel>();
            this.Width = 300;
            c3.Width = 0;
            c3.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Keeps model flags in step with the grid and then republishes the selection.
        /// </summary>
        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //记录已选中的ScreenProtoModel
            List<ScreenProtoModel> selectedList = new List<ScreenProtoModel>();
            foreach(ScreenProtoModel splm in dataGrid.SelectedItems)
            {
                selectedList.Add((ScreenProtoModel)splm);
                splm.IsSelected = true;
            }
            //让原DataGrid未选中项重置
            foreach(var item in dataGrid.Items)
            {
                // Every row outside the selection has its flag cleared, so models keep no stale
                // state from an earlier selection.
                ScreenProtoModel splm = item as ScreenProtoModel;
                if(!dataGrid.SelectedItems.Contains(item))
                {
                    splm.IsSelected = false;
                }
            }

            // The assignment is queued on the dispatcher, so it runs after the grid has finished
            // processing this selection change.
            if (SelectedScreenList != null)//当dataGrid的选中项改变后，触发单控面板改变
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    if (SelectedScreenList != null)
                    {
                        // The old collection is emptied before it is replaced, so any holder of
                        // the old reference sees it empty as well.
                        SelectedScreenList.Clear();
                    }

                    SelectedScreenList = new ObservableCollection<ScreenProtoModel>(selectedList);
                    // The select-all toggle is checked only when the counts match, for example 5
                    // of 5 selected checks it and 4 of 5 unchecks it.
                    twoImageToggleButton.IsChecked = SelectedScreenList.Count == ScreenList.Count ? true : false;
                });
            }
        }

        /// <summary>
        /// Copies ScreenList into the working list with all flags cleared, selects the first row or
        /// shows the empty-state element, then publishes that selection.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            nodata.Visibility = Visibility.Collapsed;
            // Asks the store singleton for default ordering by screen name before ScreenList is
            // copied.
            ScreenProtoStore.GetInstance().SortScreen(SortEnum.Default, ScreenSortPropertyEnum.ScreenName);

            foreach (ScreenProtoModel spm in ScreenList)
            {
                spm.IsSelected = false;
                _screenList.Add(spm);
            }

            if (_screenList.Count > 0)
            {
                dataGrid.SelectedIndex = 0;
                nodata.Visibility = Visibility.Collapsed;
            }
            else
            {
                nodata.Visibility = Visibility.Visible;
            }
            // Called with null arguments; the handler reads only dataGrid.SelectedItems, so this
            // pushes the initial first-row selection into SelectedScreenList.
            dataGrid_MouseLeftButtonUp(null, null);
        }

        /// <summary>
        /// Publishes an empty selection and then deselects every row; if rows were selected, the
        /// resulting SelectionChanged publishes the empty selection again.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            SelectedScreenList = new ObservableCollection<ScreenProtoModel>();

            dataGrid.SelectedIndex = -1;
        }

        /// <summary>
        /// Publishes the same selection as the SelectionChanged handler but leaves model flags and
        /// the select-all toggle untouched.
        /// </summary>
        private void dataGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //记录已选中的ScreenProtoModel
            List<ScreenProtoModel> selectedList = new List<ScreenProtoModel>();
            foreach (ScreenProtoModel splm in dataGrid.SelectedItems)
            {
                selectedList.Add((ScreenProtoModel)splm);
            }

            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                if (SelectedScreenList != null)
                {
                    SelectedScreenList.Clear();
                }

                SelectedScreenList = new ObservableCollection<ScreenProtoModel>(selectedList);
            });
        }
        /// <summary>
        /// Filters by a case-sensitive substring match on Alias, so the key "A1" matches "HallA1"
        /// but not "halla1", and an empty key keeps every screen. The published selection is reset
        /// first.
        /// </summary>
        private void WatermarkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string key = SearchTextBox.Text;

            _screenList.Clear();

            SelectedScreenList = new ObservableCollection<ScreenProtoModel>();

            foreach (ScreenProtoModel spm in ScreenList)
            {
                if (spm.Alias.Contains(key))
                {
                    _screenList.Add(spm);
                }
            }

            // Rebinding here replaces any sorted copy a sort handler had bound.
            dataGrid.ItemsSource = _screenList;

            if (_screenList.Count > 0)
            {
                nodata.Visibility = Visibility.Collapsed;
            }
            else
            {
                nodata.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Default binds the working list itself, while ASC and DES bind a new sorted copy; that
        /// copy is a snapshot that the next search replaces with the unsorted list.
        /// </summary>
        private void AliasSort_SortWayChangedEvent(object Sender, SortEnum e)
        {
            switch (e)
            {
                case SortEnum.Default:
                    dataGrid.ItemsSource = _screenList;

                    break;
                case SortEnum.ASC:
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>(_screenList.OrderBy(x => x.Alias));

                    break;
                case SortEnum.DES:
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>(_screenList.OrderByDescending(x => x.Alias));

                    break;

            }
        }

        private void ScreenIpSort_SortWayChangedEvent(object Sender, SortEnum e)
        {
            switch (e)
            {
                case SortEnum.Default:
                    dataGrid.ItemsSource = _screenList;

                    break;
                case SortEnum.ASC:
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>(_screenList.OrderBy(x => x.Ip));

                    break;
                case SortEnum.DES:
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>(_screenList.OrderByDescending(x => x.Ip));

                    break;

            }
        }

        /// <summary>
        /// 射屏查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            // The query needs a current row; with none selected it is skipped.
            if (dataGrid.SelectedItem == null)
            {
                return;
            }
            // The grid stays disabled until onGetSuccess or onGetError re-enables it, so tempSPM
            // is not replaced while a request is pending.
            grid.IsEnabled = false;
            tempSPM = (ScreenProtoModel)dataGrid.SelectedItem;
            tempSPM.IsDoingVb = true;
            tempSPM.IsRedoVb = false;

            RFManagerBLL rfm = new RFManagerBLL();
            rfm.GetRFInfo(tempSPM.Sn, onGetSuccess, onGetError);
        }


        /// <summary>
        /// Holds the screen whose RF query is pending; the callbacks write into it rather than into
        /// whatever row is current when they return.
        /// </summary>
        private ScreenProtoModel tempSPM = new ScreenProtoModel();
        /// <summary>
        /// Each LORA_SYNC task sets RFInfo to "GroupID,role". For example, GroupID 3 with Mode
        /// master gives "3," followed by the "Main" resource; any other mode gives the "follow"
        /// resource.
        /// </summary>
        private void onGetSuccess(ResultInfo<RequestData> obj)
        {
            grid.IsEnabled = true;
            tempSPM.IsRedoVb = false;
            tempSPM.IsDoingVb = false;

            // When several LORA_SYNC tasks arrive, the last one determines RFInfo.
            foreach (TaskItem ti in obj.t.TaskArray)
            {
                if (ti.Type == "LORA_SYNC")
                {
                    RFManageInfo info = new RFManageInfo();
                    // Data that is not a JObject leaves the freshly constructed RFManageInfo with
                    // its default values.
                    if (ti.Data is JObject)
                    {
                        JObject jObj = (JObject)ti.Data;
                        string s = jObj.ToString();
                        info = JsonConvert.iJsonConvert.DeserializeObject<RFManageInfo>(s);
                    }
                    tempSPM.RFInfo = info.GroupID + "," + (info.Mode == RFModel.master ? ResourceDictionaryManager.GetResource("Main") : ResourceDictionaryManager.GetResource("follow"));
                }
            }
        }
        /// <summary>
        /// On failure the screen is flagged for a retry and its RF text is cleared.
        /// </summary>
        private void onGetError(ResultInfo<RequestData> obj)
        {
            grid.IsEnabled = true;
            tempSPM.IsRedoVb = true;
            tempSPM.IsDoingVb = false;
            tempSPM.RFInfo = "";
        }
        /// <summary>
        /// Anchor row for Shift range selection in getRow; it is reset to 0 when select-all is
        /// cleared.
        /// </summary>
        int rowIndex = 0;

        //全选or反选
        private void TwoImageToggleButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Deferred so that IsChecked already holds the value the click toggled it to.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                bool state = twoImageToggleButton.IsChecked.Value;
                // Flags every screen in ScreenList, including ones hidden by the search, while the
                // loop below changes only rows present in the grid.
                foreach(var item in ScreenList)
                {
                    item.IsSelected = state;
                }
                if(SelectedScreenList!=null)
                {
                    SelectedScreenList.Clear();
                }
                foreach (var item in dataGrid.Items)
                {
                    ScreenProtoModel spm = item as ScreenProtoModel;
                    if (state)
                    {

                        if (!dataGrid.SelectedItems.Contains(item))
                        {
                            spm.IsSelected = true;
                            dataGrid.SelectedItems.Add(item);
                        }
                    }
                    else
                    {
                        if (dataGrid.SelectedItems.Contains(item))
                        {
                            spm.IsSelected = false;
                            dataGrid.SelectedItems.Remove(item);
                        }
                    }
                }
                // Checking publishes the whole ScreenList, while unchecking leaves row 0 selected
                // so that SelectionChanged publishes that single row.
                if(state)
                {
                    SelectedScreenList = new ObservableCollection<ScreenProtoModel>(ScreenList);
                }
                else
                {
                    dataGrid.SelectedIndex = 0;
                    rowIndex = 0;
                }
            });
            
        }

        /// <summary>
        /// A Shift click falls through to the grid's own range handling. Otherwise the row whose Sn
        /// equals the button's Tag is toggled in or out of the selection, and e.Handled stops the
        /// grid from replacing the selection with that single row.
        /// </summary>
        private void DataGridRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                return;
            }
            else
            {
                TwoImageToggleButton btn = sender as TwoImageToggleButton;
                foreach (var item in dataGrid.Items)
                {
                    ScreenProtoModel spm = item as ScreenProtoModel;
                    if ((spm.Sn == btn.Tag.ToString()))
                    {
                        
                        if (dataGrid.SelectedItems.Contains(item))
                        {
                            spm.IsSelected = false;
                            dataGrid.SelectedItems.Remove(item);

                            // The loop stops only after a removal; after an add it keeps scanning
                            // the remaining rows.
                            break;
                        }
                        else
                        {
                            spm.IsSelected = true;
                            dataGrid.SelectedItems.Add(item);
                        }
                    }
                }
                e.Handled = true;
            }
        }
        /// <summary>
        /// With Shift held, every row from the anchor to the clicked row inclusive is selected, in
        /// either direction; for example, anchor 2 and a click on 5 select rows 2 through 5.
        /// Without Shift, only the clicked row is toggled. Either way the clicked row becomes the
        /// new anchor.
        /// </summary>
        private void getRow(object sender)
        {
            DataGridRow row = (DataGridRow)sender;
            if (row == null) return;
            if (dataGrid.SelectionUnit == DataGridSelectionUnit.FullRow)
            {
                int index = row.GetIndex();
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    int start = index, end = rowIndex;
                    if (index > rowIndex)
                    {
                        start = rowIndex;
                        end = index;
                    }
                    for (int i = start; i <= end; i++)
                    {
                        DataGridRow dr = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(i);
                        ScreenProtoModel spm = (ScreenProtoModel)dr.DataContext;
                        spm.IsSelected = true;
                        dr.IsSelected = true;
                    }
                }
                else
                {
                    ScreenProtoModel spm = (ScreenProtoModel)row.DataContext;
                    // The model flag is taken from the row's state before it flips, so both end up
                    // holding the same new value.
                    spm.IsSelected = !row.IsSelected;
                    row.IsSelected = !row.IsSelected;
                }
                rowIndex = index;
            }
        }
    }
}
