/*
 * Shows a playlist's schedule one week at a time. ProgramScheduleBLL, given playListModel,
 * supplies a SchedulData that holds one ADaySchedule per day. The load, previous-week, next-week
 * and this-week commands each replace SchedulData and then call ConvertSchedulData. That method
 * turns the day-by-day page lists into day headers and rows. Each row holds one cell per day,
 * which suits a grid whose columns are days.
 */
using Evtavo.Platform.BLL.PlayListEditBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class SchedulInfoVM : ViewModelBase
    {

        private ProgramScheduleBLL programScheduleBLL;

        /// <summary>
        /// The caller must set this before Loaded fires, because OnLoaded hands it to the BLL.
        /// Replacing it later has no effect until the next load.
        /// </summary>
        public PlayListData playListModel;

        #region Item
        private SchedulData _schedulData;
        private ObservableCollection<ASchedulOfWeek> _aSchedulList;
        private string _dateStr;
        private ObservableCollection<ADayHeader> _headerList;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public SchedulInfoVM()
        {
            programScheduleBLL = new ProgramScheduleBLL();
            playListModel = new PlayListData();

            SchedulData = new SchedulData();
            HeaderList = new ObservableCollection<ADayHeader>();
            ASchedulList = new ObservableCollection<ASchedulOfWeek>();
        }

        #region
        /// <summary>
        /// SchedulData
        /// </summary>
        public SchedulData SchedulData
        {
            get { return _schedulData; }
            set { SetProperty(ref _schedulData, value); }
        }

        public ObservableCollection<ASchedulOfWeek> ASchedulList
        {
            get { return _aSchedulList; }
            set { SetProperty(ref _aSchedulList, value); }
        }

        /// <summary>
        /// DateStr
        /// </summary>
        public string DateStr
        {
            get { return _dateStr; }
            set { SetProperty(ref _dateStr, value); }
        }
        /// <summary>
        /// HeaderList
        /// </summary>
        public ObservableCollection<ADayHeader> HeaderList
        {
            get { return _headerList; }
            set { SetProperty(ref _headerList, value); }
        }

        #endregion

        #region 界面加载完
        /// <summary>
        /// Each read of this property, and of the navigation properties below, creates a new
        /// command instance. Every one of them can always execute.
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnLoaded);
            }
        }
        private void OnLoaded(object obj)
        {
            // The playlist is assigned before the first query, so the week navigation that follows
            // works on this playlist.
            programScheduleBLL.PlayListData = playListModel;
            SchedulData = programScheduleBLL.GetLoadScheduleData();

            ConvertSchedulData();
        }
        #endregion

        #region 上一周
        public ICommand LastWeek
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnLastWeek);
            }
        }
        private void OnLastWeek(object obj)
        {
            // The current week's list is emptied before the new SchedulData replaces it, so
            // anything still holding the old object sees no days.
            SchedulData.AWeekSchedule.Clear();
            SchedulData = programScheduleBLL.GetLastScheduleData();

            ConvertSchedulData();
        }
        #endregion

        #region 下一周
        public ICommand NextWeek
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnNextWeek);
            }
        }
        private void OnNextWeek(object obj)
        {
            SchedulData.AWeekSchedule.Clear();
            SchedulData = programScheduleBLL.GetNextScheduleData();

            ConvertSchedulData();
        }
        #endregion

        #region 本周
        public ICommand ThisWeek
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnThisWeek);
            }
        }
        private void OnThisWeek(object obj)
        {
            SchedulData.AWeekSchedule.Clear();
            SchedulData = programScheduleBLL.GetDefultScheduleData();

            ConvertSchedulData();
        }
        #endregion

        #region 转换schedulData数据类型
        /// <summary>
        /// Converts the week from day-major to row-major order. Row i collects page i of every day,
        /// and days with fewer pages get blank cells. Both collections are cleared and refilled in
        /// place, so bound views keep the same collection instances.
        /// </summary>
        private void ConvertSchedulData()
        {
            HeaderList.Clear();
            ASchedulList.Clear();
            // The week must hold at least one day, because an empty AWeekSchedule throws an
            // ArgumentOutOfRangeException here. The result is "(first date~last date)".
            DateStr = "(" + SchedulData.AWeekSchedule[0].Date + "~" + SchedulData.AWeekSchedule[SchedulData.AWeekSchedule.Count - 1].Date + ")";
            // MaxPage ends as the largest page count of any day, and that count sets the number of
            // rows.
            int MaxPage = 0;
            for (int i = 0; i < SchedulData.AWeekSchedule.Count(); i++)
            {
                ADayHeader ADayHeadertemp = new ADayHeader();
                ADayHeadertemp.Title = SchedulData.AWeekSchedule[i].Title;
                ADayHeadertemp.Date = SchedulData.AWeekSchedule[i].Date;
                HeaderList.Add(ADayHeadertemp);

                if (SchedulData.AWeekSchedule[i].PageInfoList.Count() > MaxPage)
                {
                    MaxPage = SchedulData.AWeekSchedule[i].PageInfoList.Count();
                }
            }
            // For example, with 7 days whose page counts are 2, 0, 3, 1, 0, 0, 1, MaxPage is 3.
            // That gives 3 rows of 7 cells each. Row 2 fills only the third day, and the other six
            // cells are blanks.
            for (int i = 0; i < MaxPage; i++)
            {
                ASchedulOfWeek ASchedulOfWeektemp = new ASchedulOfWeek();
                for (int j = 0; j < SchedulData.AWeekSchedule.Count(); j++)
                {
                    ASchedulOfWeektemp.AWeekSchedul.Add(GetDateOnIndex(SchedulData.AWeekSchedule[j], i));
                }
                ASchedulList.Add(ASchedulOfWeektemp);
            }
        }

        /// <summary>
        /// Returns a visible cell built from the day's page at the given index. An index past the
        /// end gives a new PageItemData whose Visible stays at its default. For example, with 2
        /// pages, Count - 1 = 1, so index 2 takes the blank branch.
        /// </summary>
        private PageItemData GetDateOnIndex(ADaySchedule aDaySchedule, int index)
        {
            if (aDaySchedule.PageInfoList.Count - 1 < index)
            {
                PageItemData PageItemDatatemp = new PageItemData();
                return PageItemDatatemp;
            }
            else
            {
                PageItemData PageItemDatatemp = new PageItemData();
                PageItemDatatemp.Visible = true;
                // Only the time list and the page name are carried into the cell. No other field
                // of the page is copied.
                PageItemDatatemp.TimeList = aDaySchedule.PageInfoList[index].TimeList;
                PageItemDatatemp.PageName = aDaySchedule.PageInfoList[index].PageName;
                return PageItemDatatemp;
            }
        }
        #endregion
    }
}
