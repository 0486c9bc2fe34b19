/*
 * A playlist-selection dialog's view model that fills a grid either from schedules handed in
 * through SelectedScheduleDataList2 or, when none are given, from storage on a background task.
 * Each load keeps an unsorted copy in DataBaseList, and every name or size sort rebuilds
 * PlayListList from that copy. Its own PropertyChanged handler reacts to sort and selection
 * changes, so setting those properties is enough to drive the grid. Confirm and Cancel pass the
 * chosen item or null to OperatInfo and then close the window given as the command parameter.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Source.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Win32;
using Evtavo.Platform.BLL.Screen;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Global;
using System.Windows;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.Platform;

namespace Evtavo.ViPlex.Express.AdvancedProgram.ViewModel
{
    public class SelectSolutionViewModel : ViewModelBase
    {
        #region 属性
        /// <summary>
        /// Setting FileSizeSortWay raises PropertyChanged, and ModelPropertyChanged reorders the
        /// grid from DataBaseList in response.
        /// </summary>
        private SortEnum _fileSizeSortWay;
        /// <summary>
        /// 文件大小排序方式
        /// </summary>
        public SortEnum FileSizeSortWay
        {
            get => _fileSizeSortWay;
            set => SetProperty(ref _fileSizeSortWay, value, nameof(FileSizeSortWay));
        }

        /// <summary>
        /// Setting NameSortWay likewise triggers a reorder; Default falls back to newest update
        /// time first.
        /// </summary>
        private SortEnum _nameSortWay;
        /// <summary>
        /// 名称排序方式
        /// </summary>
        public SortEnum NameSortWay
        {
            get => _nameSortWay;
            set => SetProperty(ref _nameSortWay, value, nameof(NameSortWay));
        }

        /// <summary>
        /// Each sort or reload replaces this collection with a new instance through SetProperty
        /// instead of reordering it in place.
        /// </summary>
        private ObservableCollection<PlayListData> _playListList;
        /// <summary>
        /// 方案列表
        /// </summary>
        public ObservableCollection<PlayListData> PlayListList
        {
            get => _playListList;
            set => SetProperty(ref _playListList, value, nameof(PlayListList));
        }

        /// <summary>
        /// Setting this raises PropertyChanged, which runs FlushChecked so the new item becomes the
        /// flagged one.
        /// </summary>
        private PlayListData _selectedPlayItem;
        /// <summary>
        /// 选定的方案
        /// </summary>
        public PlayListData SelectedPlayItem
        {
            get => _selectedPlayItem;
            set => SetProperty(ref _selectedPlayItem, value, nameof(SelectedPlayItem));
        }

        private ObservableCollection<PlayListData> _selectedPlayList;
        /// <summary>
        /// 选定的方案列表
        /// </summary>
        public ObservableCollection<PlayListData> SelectedPlayList
        {
            // The getter never returns null: a null backing field, including one set through the
            // setter, is replaced by a new empty collection.
            get
            {
                if (_selectedPlayList == null)
                {
                    _selectedPlayList = new ObservableCollection<PlayListData>();
                }
                return _selectedPlayList;
            }
            set => SetProperty(ref _selectedPlayList, value, nameof(SelectedPlayList));
        }

        /// <summary>
        /// When this holds any schedules at load time, FlushDataGrid builds the grid from them and
        /// does not read storage.
        /// </summary>
        private ObservableCollection<ScheduleData> _selectedScheduleDataList2 = new ObservableCollection<ScheduleData>();
        /// <summary>
        /// 选定的方案列表2
        /// </summary>
        public ObservableCollection<ScheduleData> SelectedScheduleDataList2
        {
            get => _selectedScheduleDataList2;
            set => SetProperty(ref _selectedScheduleDataList2, value, nameof(SelectedScheduleDataList2));
        }
        #endregion

        /// <summary>
        /// This is the unsorted source for every sort case, so the result does not depend on the
        /// current order of PlayListList.
        /// </summary>
        private List<PlayListData> DataBaseList = new List<PlayListData>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public SelectSolutionViewModel()
        {
            // The view model listens to its own property changes, so its setters drive selection
            // refresh and sorting.
            PropertyChanged += ModelPropertyChanged;
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names not listed here are ignored.
            switch (e.PropertyName)
            {
                case nameof(SelectedPlayItem): FlushChecked(); break;
                case nameof(FileSizeSortWay):
                    switch (FileSizeSortWay)
                    {
                        // Desc sorts by update time here, not by size; Asc and DescAsc are the
                        // actual size orders. Every sort rebuilds the list from DataBaseList.
                        case SortEnum.Default: PlayListList = new ObservableCollection<PlayListData>(DataBaseList.OrderByDescending(a => a.desktop_updateTime)); break;
                        // Convert.ToInt64 parses the OwnFileSize string, so "900" sorts before
                        // "1200" numerically rather than as text; a null string converts to 0.
                        case SortEnum.ASC: PlayListList = new ObservableCollection<PlayListData>(DataBaseList.OrderBy(x => Convert.ToInt64(x.OwnFileSize))); break;
                        case SortEnum.DES: PlayListList = new ObservableCollection<PlayListData>(DataBaseList.OrderByDescending(x => Convert.ToInt64(x.OwnFileSize))); break;
                    }; break;
                case nameof(NameSortWay):
                    switch (NameSortWay)
                    {
                        case SortEnum.Default: PlayListList = new ObservableCollection<PlayListData>(DataBaseList.OrderByDescending(a => a.desktop_updateTime)); break;
                        // This uses the default string comparer, which is culture-sensitive.
                        case SortEnum.ASC: PlayListList = new ObservableCollection<PlayListData>(DataBaseList.OrderBy(x => x.name)); break;
                        case SortEnum.DES: PlayListList = new ObservableCollection<PlayListData>(DataBaseList.OrderByDescending(x => x.name)); break;
                    }; break;
            }
        }

        /// <summary>
        /// 刷新DataGrid
        /// </summary>
        public void FlushDataGrid()
        {
            // This chooses the data source: passed-in schedules when there are any, otherwise
            // storage.
            if (SelectedScheduleDataList2 != null && SelectedScheduleDataList2.Any())
            {
                PlayListList = new ObservableCollection<PlayListData>() ;
                foreach (var item in SelectedScheduleDataList2)
                {
                    // Rows are deduplicated by the name of each schedule's first constraint.
                    // Schedules named A, A, B give two rows, and the A row takes the first
                    // schedule's size and GUIDs. Schedules with no constraints share a null name,
                    // so only the first of them is kept.
                    if (!PlayListList.Any(x=>x.name== item.Constraints.FirstOrDefault()?.name))
                    {
                        // FileSize is stored as text here, and the size sort parses it back to a
                        // number.
                        PlayListList.Add(new PlayListData() { name = item.Constraints.FirstOrDefault()?.name , OwnFileSize= item.FileSize.ToString(),ScheduleGuid=item.Guid, uuid= item.PalylistGuid });
                    }
                }
                // The snapshot lets later sorts reorder these schedule rows.
                DataBaseList = PlayListList.ToList();
            }
            else
            {
                // The storage read runs off the UI thread, and only the collection update below is
                // marshalled back.
                TaskAsyncHelper.RunAsync(() =>
                {
                    // Replaces the whole source list, so every later sort and the update-time
                    // ordering below work on storage data only.
                    DataBaseList = PlayListModelBLL.GetInstance(null).GetNoLongScreenPlayModelList()?.ToList() ?? new List<PlayListData>();
                    // The bound collection is replaced on the UI thread through Dispatcher.Invoke,
                    // because that replacement raises PropertyChanged for the view.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        PlayListList = new ObservableCollection<PlayListData>(DataBaseList.OrderByDescending(a => a.desktop_updateTime));
                        if (SelectedPlayItem != null && !string.IsNullOrWhiteSpace(SelectedPlayItem.name))
                        {
                            foreach (var item in PlayListList)
                            {
                                // Rows are matched by ScheduleGuid against the selected item's
                                // uuid, so a selection made before the reload stays flagged.
                                if (item.ScheduleGuid == SelectedPlayItem.uuid)
                                {
                                    item.IsSelected = true;
                                }
                            }
                        }
                        // An empty result shows the "AS_PlaylistCounZero" resource message.
                        if (_playListList?.Count == 0)
                        {
                            WaitingBox.ShowResource("AS_PlaylistCounZero", 5, 5);
                        }
                    }));
                }, null, null);
            }
        }

        /// <summary>
        /// 刷新选中
        /// </summary>
        private void FlushChecked()
        {
            // With a null or empty list nothing changes, and SelectedPlayItem is not flagged
            // either.
            if (_playListList?.Count > 0)
            {
                // All flags are cleared first, leaving SelectedPlayItem as the only flagged item.
                foreach (var model in PlayListList)
                {
                    if (model.IsSelected)
                    {
                        model.IsSelected = false;
                    }
                }

                if (SelectedPlayItem != null)
                {
                    SelectedPlayItem.IsSelected = true;
                }
            }
        }

        #region 命令
        /// <summary>
        /// 控件Loaded命令
        /// </summary>
        public ICommand Loaded => new DelegateCommand<object>(OnLoaded, arg => true);
        public void OnLoaded(object obj)
        {
            // Every Loaded event reloads the grid from whichever source currently applies.
            FlushDataGrid();
        }
        /// <summary>
        /// 鼠标左击命令
        /// </summary>
        public ICommand MouseLeftButtonUpCommand => new DelegateCommand<object>(OnMouseLeftButtonUpCommand, arg => true);
        private void OnMouseLeftButtonUpCommand(object obj)
        {
            // A click re-applies the flags in case the grid toggled them itself.
            FlushChecked();
        }
        /// <summary>
        /// 确认
        /// </summary>
        public ICommand ConfirmCommand => new DelegateCommand<object>(OnConfirmCommand, arg => true);
        /// <summary>
        /// The callback receives the chosen item on confirm and null on cancel. It is invoked
        /// without a null check, so it must be assigned before either command runs.
        /// </summary>
        public Action<PlayListData> OperatInfo { get; set; }
        private void OnConfirmCommand(object obj)
        {
            // The command parameter must be the dialog's Window, because it is cast and closed
            // after the callback returns.
            OperatInfo(_selectedPlayItem);
            ((Window)obj).Close();
        }
        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand => new DelegateCommand<object>(OnCancelCommand, arg => true);
        private void OnCancelCommand(object obj)
        {
            // Cancel reports null rather than leaving the callback uncalled, so the caller can
            // tell the dialog was dismissed.
            OperatInfo(null);
            ((Window)obj).Close();
        }
        #endregion
    }
}
