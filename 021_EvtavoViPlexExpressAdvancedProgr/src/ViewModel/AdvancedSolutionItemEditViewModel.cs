/*
 * Backs a dialog that edits one entry of a playback plan: a playlist picked through
 * SelectSolutionWindow, a repeat rule over weekdays, an effective date range or a permanent flag,
 * and a list of daily time ranges. Before the Loaded command runs, the caller sets Title to the
 * add or edit resource text, sets OperatInfo and, when editing, sets iScheduleData. OnLoaded then
 * fills the form through InitData or from SelectedScheduleDataList2. The view model listens to its
 * own PropertyChanged, so weekday checkboxes keep SelectedRepetitionType in step, and the
 * effective-date choice shows or hides the date area and fills empty dates. ConfirmCommand
 * validates the form, converts it into a ScheduleData through GetResultModel and hands that to
 * OperatInfo; CancelCommand hands OperatInfo null instead.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.AdvancedProgram.Utilities;
using Evtavo.ViPlex.Express.AdvancedProgram.View;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.AdvancedProgram.ViewModel
{
    /// <summary>
    /// Window position and height are bound values that FlushXYWH recomputes; the remaining
    /// properties hold form state that GetResultModel reads at confirm.
    /// </summary>
    public class AdvancedSolutionItemEditViewModel : ViewModelBase
    {
        #region Property
        private ObservableCollection<Platform.Source.Data.MemberValue> _repetitionTypeList;
        /// <summary>
        /// Choices for the repeat rule. ModelPropertyChanged picks from this list by Mvalue, while
        /// confirm and GetResultModel compare the chosen Member with the Every_day resource text.
        /// </summary>
        public ObservableCollection<Platform.Source.Data.MemberValue> RepetitionTypeList
        {
            get { return _repetitionTypeList; }
            set
            {
                SetProperty(ref _repetitionTypeList, value, nameof(RepetitionTypeList));
            }
        }

        private Platform.Source.Data.MemberValue _selectedRepetitionType;
        /// <summary>
        /// Set by the weekday handler. OnConfirmCommand and GetResultModel read its Member without
        /// a null check, so it must hold an entry by the time the user confirms.
        /// </summary>
        public Platform.Source.Data.MemberValue SelectedRepetitionType
        {
            get { return _selectedRepetitionType; }
            set
            {
                SetProperty(ref _selectedRepetitionType, value, nameof(SelectedRepetitionType));
            }
        }

        private ScheduleConstraintData _playTimeSelected;



        public ScheduleConstraintData PlayTimeSelected
        {
            get { return _playTimeSelected; }
            set
            {
                SetProperty(ref _playTimeSelected, value, nameof(PlayTimeSelected));
            }
        }

        private ObservableCollection<ScheduleConstraintData> _scheduleViewModelList;
        /// <summary>
        /// Rows of daily time ranges, with startTime and endTime held as HH:mm:ss text.
        /// OnDeleteTime and GetResultModel replace the whole collection rather than editing it in
        /// place, so bindings must follow the property and not keep the old instance.
        /// </summary>
        public ObservableCollection<ScheduleConstraintData> ScheduleViewModelList
        {
            get { return _scheduleViewModelList; }
            set
            {
                SetProperty(ref _scheduleViewModelList, value, nameof(ScheduleViewModelList));
            }
        }

        private ScheduleConstraintData _scheduleViewModel;
        /// <summary>
        /// 播放时间段
        /// </summary>
        public ScheduleConstraintData ScheduleViewModel
        {
            get { return _scheduleViewModel; }
            set
            {
                SetProperty(ref _scheduleViewModel, value, nameof(ScheduleViewModel));
            }
        }


        private bool _isAllTime = true;

        /// <summary>
        /// 是否永久有效
        /// </summary>
        public bool IsAllTime
        {
            get { return _isAllTime; }
            set
            {
                SetProperty(ref _isAllTime, value, nameof(IsAllTime));
            }
        }



        /// <summary>
        /// Kept equal to the inverse of IsAllTime by ModelPropertyChanged.
        /// </summary>
        private bool _isCanSelectDate;
        /// <summary>
        /// 是否可以选择时间范围
        /// </summary>
        public bool IsCanSelectDate
        {

            get { return _isCanSelectDate; }
            set
            {
                SetProperty(ref _isCanSelectDate, value, nameof(IsCanSelectDate));
            }
        }

        private string _buttonTip;
        public string ButtonTip
        {
            get { return _buttonTip; }
            set
            {
                SetProperty(ref _buttonTip, value, nameof(ButtonTip));
            }
        }
        /// <summary>
        /// 窗口标题
        /// </summary>
        private string _title;
        /// <summary>
        /// Title also acts as the mode switch. OnLoaded and OnConfirmCommand compare it with the
        /// AS_EditPlaybackPlan and AS_AddPlaybackPlan resource strings, so any other title skips
        /// both loading branches, and confirm then never closes the window.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                SetProperty(ref _title, value, nameof(Title));
            }
        }

        private string _windowHeight;
        /// <summary>
        /// Held as text. FlushXYWH converts it with Convert.ToInt32, so it must hold a whole
        /// number.
        /// </summary>
        public string WindowHeight
        {
            get { return _windowHeight; }
            set
            {
                SetProperty(ref _windowHeight, value, nameof(WindowHeight));
            }
        }

        private double _windowsTop;
        /// <summary>
        /// 窗口上边距
        /// </summary>
        public double WindowsTop
        {

            get { return _windowsTop; }
            set
            {
                SetProperty(ref _windowsTop, value, nameof(WindowsTop));
            }
        }

        private double _windowsLeft;
        /// <summary>
        /// 窗口左边距
        /// </summary>
        public double WindowsLeft
        {

            get { return _windowsLeft; }
            set
            {
                SetProperty(ref _windowsLeft, value, nameof(WindowsLeft));
            }
        }

        private ObservableCollection<ScheduleData> _selectedScheduleDataList2 = new ObservableCollection<ScheduleData>();
        /// <summary>
        /// 已选择的时间段属性集合
        /// </summary>
        public ObservableCollection<ScheduleData> SelectedScheduleDataList2
        {
            get { return _selectedScheduleDataList2; }
            set
            {
                SetProperty(ref _selectedScheduleDataList2, value, nameof(SelectedScheduleDataList2));
            }
        }



        private string _solutionName;
        /// <summary>
        /// 方案名称
        /// </summary>
        public string SolutionName
        {
            get { return _solutionName; }
            set
            {
                SetProperty(ref _solutionName, value, nameof(SolutionName));
            }
        }

        private DateTime? _startDate;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                if (value == null) SetProperty(ref _startDate, null, nameof(StartDate));
                else
                {
                    if (EndDate != null && value.Value.Date > EndDate.Value.Date)
                    {
                        Application.Current.Dispatcher.InvokeAsync(new Action(() =>
                        {
                            WaitingBox.ShowResource("UC_MediaLogViewModel_ErrorDateTips", 5, 5);
                        }));
                        return;
                    }
                    SetProperty(ref _startDate, value, nameof(StartDate));
                }
            }
        }

        private DateTime? _endDate;
        /// <summary>
        /// 结束时间
        /// 
        /// </summary>
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                if (value == null) SetProperty(ref _endDate, null, nameof(EndDate));
                else
                {
                    if (StartDate != null && value.Value.Date < StartDate.Value.Date)
                    {
                        Application.Current.Dispatcher.InvokeAsync(new Action(() =>
                         {
                             WaitingBox.ShowResource("UC_MediaLogViewModel_ErrorDateTips", 5, 5);
                         }));
                        return;
                    }
                    SetProperty(ref _endDate, value, nameof(EndDate));
                }
            }
        }

        private bool _isCheckedSun;
        /// <summary>
        /// 星期天
        /// </summary>
        public bool IsCheckedSun
        {
            get { return _isCheckedSun; }
            set
            {
                SetProperty(ref _isCheckedSun, value, nameof(IsCheckedSun));
            }
        }

        private bool _isCheckedMon;
        /// <summary>
        /// 星期一
        /// </summary>
        public bool IsCheckedMon
        {
            get { return _isCheckedMon; }
            set
            {
                SetProperty(ref _isCheckedMon, value, nameof(IsCheckedMon));
            }
        }

        private bool _isCheckedTue;
        /// <summary>
        /// 星期二
        /// </summary>
        public bool IsCheckedTue
        {
            get { return _isCheckedTue; }
            set
            {
                SetProperty(ref _isCheckedTue, value, nameof(IsCheckedTue));
            }
        }

        private bool _isCheckedWed;
        /// <summary>
        /// 星期三
        /// </summary>
        public bool IsCheckedWed
        {
            get { return _isCheckedWed; }
            set
            {
                SetProperty(ref _isCheckedWed, value, nameof(IsCheckedWed));
            }
        }

        private bool _isCheckedThu;
        /// <summary>
        /// 星期四
        /// </summary>
        public bool IsCheckedThu
        {
            get { return _isCheckedThu; }
            set
            {
                SetProperty(ref _isCheckedThu, value, nameof(IsCheckedThu));
            }
        }

        private bool _isCheckedFri;
        /// <summary>
        /// 星期五
        /// </summary>
        public bool IsCheckedFri
        {
            get { return _isCheckedFri; }
            set
            {
                SetProperty(ref _isCheckedFri, value, nameof(IsCheckedFri));
            }
        }

        private bool _isCheckedSat;
        /// <summary>
        /// 星期六
        /// </summary>
        public bool IsCheckedSat
        {
            get { return _isCheckedSat; }
            set
            {
                SetProperty(ref _isCheckedSat, value, nameof(IsCheckedSat));
            }
        }

        private string _customRepeatStirng;

        /// <summary>
        /// Rebuilt by CustomRes as localized short day names joined with '/'. OnConfirmCommand
        /// treats an empty result as no weekday chosen.
        /// </summary>
        public string CustomRepeatStirng
        {
            get { return _customRepeatStirng; }
            set
            {
                SetProperty(ref _customRepeatStirng, value, nameof(CustomRepeatStirng));
            }
        }

        private Action<ScheduleData> _operatInfo;
        /// <summary>
        /// Result callback. It receives the built ScheduleData on each successful confirm and null
        /// on cancel. In add mode the window stays open after confirm, so it can be called more
        /// than once.
        /// </summary>
        public Action<ScheduleData> OperatInfo
        {
            get { return _operatInfo; }
            set { _operatInfo = value; }
        }

        /// <summary>
        /// Playlist identifier written into the result's single Relation_schedule2playlist. In add
        /// mode it is set from the first preselected item, and it is replaced by the uuid returned
        /// from the selection window.
        /// </summary>
        public Guid PalylistGuid { get; set; }
        /// <summary>
        /// 分组ID
        /// </summary>
        public int GroupID { get; set; }

        /// <summary>
        /// 方案实体
        /// </summary>
        public ScheduleData iScheduleData { get; set; }
        /// <summary>
        /// 方案实体
        /// </summary>
        public Guid dScheduleDataGuid { get; set; }

        /// <summary>
        /// When set, OnLoaded seeds an empty form with the hour that contains it. InitData
        /// overrides every loaded row with a range that starts at its exact time, so 14:20:00 gives
        /// 14:20:00 to 15:19:59.
        /// </summary>
        public DateTime? AddCurrentDatetime { get; set; }

        /// <summary>
        /// Height of the date area. EffectDateTypeChanged uses 0 for permanent and 46 otherwise;
        /// UIChanged uses 46 and 92.
        /// </summary>
        private int _effectDateHeight;
        /// <summary>
        /// 生效期限的高度
        /// </summary>
        public int EffectDateHeight
        {
            get { return _effectDateHeight; }
            set
            {
                SetProperty(ref _effectDateHeight, value, nameof(EffectDateHeight));

            }
        }


        /// <summary>
        /// Entries are told apart by their Member text: LanguageResources1 marks permanent, and the
        /// Custom resource marks a dated range. InitData selects from this list by those texts.
        /// </summary>
        private ObservableCollection<MemberValue> _effectDateTypeList;

        /// <summary>
        /// 生效期限
        /// </summary>
        public ObservableCollection<MemberValue> EffectDateTypeList
        {
            get { return _effectDateTypeList; }
            set
            {
                SetProperty(ref _effectDateTypeList, value, nameof(EffectDateTypeList));
            }

        }

        private MemberValue _selectedEffectDateType;
        /// <summary>
        /// 选中的生效期限
        /// </summary>
        public MemberValue SelectedEffectDateType
        {
            get { return _selectedEffectDateType; }
            set
            {
                // DateEditTag becomes 2 only on a switch from a non-permanent choice to the
                // permanent one. The first assignment, while the field is still null, never sets
                // it, and nothing in this class sets it back to 0. value.Member is read only in
                // that switching case.
                if (_selectedEffectDateType != null && _selectedEffectDateType.Member != LanguageResources1 && value.Member == LanguageResources1)
                {
                    DateEditTag = 2;
                }
                SetProperty(ref _selectedEffectDateType, value, nameof(SelectedEffectDateType));
            }
        }


        #endregion
        #region 构造函数
        /// <summary>
        /// LanguageResources1 is already filled when this body runs, because field initializers run
        /// before the constructor body.
        /// </summary>
        public AdvancedSolutionItemEditViewModel()
        {
            //重复类型
            RepetitionTypeList = new ObservableCollection<MemberValue>(new MemberValue().GetRepetitionType());
            //生效期限
            EffectDateTypeList = new ObservableCollection<MemberValue>(new MemberValue().GetEffectDateType());
            // Subscribing to its own PropertyChanged turns setters into triggers: weekday,
            // effective-date and IsAllTime changes all run ModelPropertyChanged from here on.
            PropertyChanged += ModelPropertyChanged;
            if (ScheduleViewModel == null)
            {
                ScheduleViewModel = new ScheduleConstraintData();

            }
            //数据集合
            ScheduleViewModelList = new ObservableCollection<ScheduleConstraintData>();
        }
        #endregion


        #region 事件


        /// <summary>
        ///添加播放方案元素后的事件
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string temp = e.PropertyName;
            switch (temp)
            {
                // Any weekday toggle re-derives the repeat type. All seven checked selects the
                // entry whose Mvalue is 0; any other mix, including no day checked, selects the
                // entry whose Mvalue is 1. FirstOrDefault leaves null if the list has no such
                // entry.
                case nameof(IsCheckedMon):
                case nameof(IsCheckedTue):
                case nameof(IsCheckedWed):
                case nameof(IsCheckedThu):
                case nameof(IsCheckedFri):
                case nameof(IsCheckedSat):
                case nameof(IsCheckedSun):

                    if (CheckAll())
                    {
                        SelectedRepetitionType = RepetitionTypeList.FirstOrDefault(x => x.Mvalue == 0);
                    }
                    else
                    {
                        SelectedRepetitionType = RepetitionTypeList.FirstOrDefault(x => x.Mvalue == 1);
                    }
                    break;
                case nameof(SelectedEffectDateType):
                    EffectDateTypeChanged();
                    break;
                case nameof(IsAllTime):
                    // Turning permanence on clears both dates, which always succeeds because null
                    // bypasses the range checks. Turning it off fills missing dates with the
                    // current time; if EndDate already holds an earlier day, the StartDate setter
                    // refuses that value.
                    IsCanSelectDate = !IsAllTime;
                    if (IsAllTime)
                    {
                        StartDate = null;
                        EndDate = null;
                    }
                    else
                    {
                        if (StartDate == null)
                        {
                            StartDate = DateTime.Now;
                        }
                        if (EndDate == null)
                        {
                            EndDate = DateTime.Now;
                        }
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// 窗体初始化
        /// </summary>
        public ICommand Loaded
        {
            // A new always-executable DelegateCommand is created on each get. OnLoaded ignores the
            // parameter passed to it.
            get { return new DelegateCommand<object>(OnLoaded, obj => true); }
        }

        /// <summary>
        /// Edit mode loads iScheduleData through InitData. Add mode copies the guid, playlist guid
        /// and first constraint name of the first preselected item, each falling back to an empty
        /// Guid or null. In either mode, an empty row list then gets one seed row.
        /// </summary>
        public void OnLoaded(object obj)
        {
            if (Title == ResourceDictionaryManager.GetResource("AS_EditPlaybackPlan"))
            {
                if (iScheduleData != null)
                {
                    InitData(iScheduleData);
                }
            }
            else if (Title == ResourceDictionaryManager.GetResource("AS_AddPlaybackPlan"))
            {
                dScheduleDataGuid = SelectedScheduleDataList2?.FirstOrDefault()?.Guid ?? default(Guid);
                PalylistGuid = SelectedScheduleDataList2?.FirstOrDefault()?.PalylistGuid ?? default(Guid);
                SolutionName = SelectedScheduleDataList2?.FirstOrDefault()?.Constraints?.FirstOrDefault()?.name;
            }
            if (ScheduleViewModelList?.Count == 0)
            {
                if (AddCurrentDatetime == null)
                {
                    // Without AddCurrentDatetime, the seed row covers the whole day.
                    ScheduleViewModelList.Add(new ScheduleConstraintData() { startTime = "00:00:00", endTime = "23:59:59" });
                }
                else
                {
                    // The seed row spans the hour that contains AddCurrentDatetime: 14:37 gives
                    // 14:00:00 to 14:59:59.
                    ScheduleViewModelList.Add(new ScheduleConstraintData() { startTime = $"{AddCurrentDatetime.GetValueOrDefault():HH}:00:00", endTime = $"{AddCurrentDatetime.GetValueOrDefault():HH}:59:59" });
                }
            }
        }
        public ICommand SolutionSelect
        {
            get { return new DelegateCommand<object>(OnSolutionSelect, obj => true); }
        }

        private void OnSolutionSelect(object obj)
        {
            // Opens the playlist picker modally. ShowDialog blocks until the picker closes, and
            // the callback can update this view model's fields before then.
            var sw = new SelectSolutionWindow();
            var vm = (SelectSolutionViewModel)sw.DataContext;
            vm.SelectedScheduleDataList2 = SelectedScheduleDataList2;
            if (!string.IsNullOrWhiteSpace(this.SolutionName))
            {
                // Preselects the current choice, passing PalylistGuid as ScheduleGuid. The
                // callback below reads ScheduleGuid into dScheduleDataGuid and uuid into
                // PalylistGuid.
                vm.SelectedPlayItem = new PlayListData() { name = this.SolutionName, ScheduleGuid = this.PalylistGuid };
            }
            vm.OperatInfo = new Action<PlayListData>(res =>
            {
                // A null result leaves the current playlist choice unchanged.
                if (res != null)
                {
                    this.dScheduleDataGuid = res.ScheduleGuid;
                    this.PalylistGuid = res.uuid;
                    this.SolutionName = res.name;
                }
            });
            sw.ShowDialog();

        }
        /// <summary>
        /// 删除播放时间段
        /// </summary>
        public ICommand DeleteTime
        {
            get { return new DelegateCommand<object>(OnDeleteTime, obj => true); }
        }


        private void OnDeleteTime(object obj)
        {
            // obj carries a row uuid, matched by comparing ToString forms. At least one row is
            // kept: with one row or none, the request is ignored.
            if (obj == null) { return; }
            if (ScheduleViewModelList?.Count <= 1) { return; }
            // Non-matching rows map to null, so Except removes only the matching rows. The new
            // collection replaces the property, so the binding sees a fresh instance.
            var selectedData = ScheduleViewModelList.Select(x => x.uuid.ToString() == obj.ToString() ? x : null)?.ToList();
            if (selectedData != null)
                ScheduleViewModelList = new ObservableCollection<ScheduleConstraintData>(ScheduleViewModelList.Except(selectedData));
        }

        /// <summary>
        /// 添加播放时间段
        /// </summary>
        public ICommand AddPlayTime
        {
            get { return new DelegateCommand<object>(OnAddPlayTime, obj => true); }
        }

        private void OnAddPlayTime(object obj)
        {
            // The row count is capped at 100; beyond that a tip is shown and nothing is added. New
            // rows start as the whole day, 00:00:00 to 23:59:59.
            if (ScheduleViewModelList?.Count >= 100)
            {
                WaitingBox.ShowResource("AS_Schedule_NumError", 5, 5);

                return;

            }
            ScheduleViewModelList?.Add(new ScheduleConstraintData() { startTime = $"00:00:00", endTime = $"23:59:59" });

        }

        /// <summary>
        /// 确认
        /// </summary>
        public ICommand ConfirmCommand
        {
            get { return new DelegateCommand<object>(OnConfirmCommand, obj => true); }
        }

        private void OnConfirmCommand(object obj)
        {
            #region 非空判断

            //在保存前做个重复类型是否有选择的判断，没有选择的话，给出提示信息
            if (SelectedRepetitionType.Member != ResourceDictionaryManager.GetResource($"Every_day"))
            {
                // For a custom repeat, CustomRes rebuilds the weekday text. Empty text means no
                // day is checked, a case that GetStrWeek would otherwise turn into every day.
                CustomRes();
                if (CustomRepeatStirng == null || CustomRepeatStirng == "")
                {
                    //未选择重复类型
                    WaitingBox.ShowResult(ResourceDictionaryManager.GetResource($"ScreenCtl_BrightAdjust_NotChooseWeekTip"), 5, 5, false);
                    return;
                }
            }
            // Checks run in a fixed order and stop at the first failure: weekdays, playlist name,
            // dates (skipped when the permanent entry is selected), and finally the time rows.
            if (string.IsNullOrWhiteSpace(SolutionName))
            {
                WaitingBox.ShowResource("AS_NotChoicePlaylist", 5, 5);
                return;
            }
            else if ((StartDate == null || StartDate == DateTime.MinValue || EndDate == null || EndDate == DateTime.MinValue) &&
                     !(SelectedEffectDateType.Member == LanguageResources1))//判断生效日期选择情况
            {
                WaitingBox.ShowResource("AS_NotChoiceDate", 5, 5);
                return;
            }

            var result = CheckTheTimeList();
            // -1 means two rows overlap and -2 means a row ends at or before its start; any other
            // value lets confirm continue.
            switch (result)
            {
                case -1:
                    // "播放时段相互不能交集！"
                    WaitingBox.ShowResource("ScreenCtl_BrightAdjust_TimeCannotRepeatTip", 5, 5);
                    return;
                case -2:
                    //结束日期不能小于开始日期
                    WaitingBox.ShowResource("UC_MediaLogViewModel_ErrorDateTips", 5, 5);
                    return;
                default:
                    break;
            }
            #endregion
            // The result reaches the caller before any closing happens. Only edit mode closes the
            // window, which must arrive as the command parameter for the cast to work.
            OperatInfo?.Invoke(GetResultModel());
            if (Title == ResourceDictionaryManager.GetResource("AS_EditPlaybackPlan"))
            {
                ((Window)obj).Close();
            }

        }
        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand
        {
            get { return new DelegateCommand<object>(OnCancelCommand, obj => true); }
        }

        internal void OnCancelCommand(object obj)
        {
            // Signals cancellation with null, then closes the Window passed as the parameter; any
            // other parameter makes the cast throw.
            OperatInfo?.Invoke(null);
            ((Window)obj).Close();
        }
        #endregion
        #region 方法
        /// <summary>
        /// 获取返回结果
        /// </summary>
        /// <returns></returns>
        private ScheduleData GetResultModel()
        {
            // Builds one ScheduleData: one relation to the chosen playlist, one cron string shared
            // by all rows, and for each row a time string plus a constraint. With Mon and Wed
            // checked and rows 10:00:00-12:00:00 and 08:00:00-09:00:00, the cron is "0 0 0 ? *
            // 2,4" and TimeList becomes 08:00:00-09:00:00 followed by 10:00:00-12:00:00.
            ScheduleData model = new ScheduleData() { Name = SolutionName };
            // Only in edit mode does the result carry the existing Guid; in add mode it keeps
            // whatever ScheduleData starts with.
            if (iScheduleData != null)
            {
                model.Guid = iScheduleData.Guid;
            }

            model.RelationList = new List<Evtavo.Platform.Source.DBModel.Model.Relation_schedule2playlist>()
            {
                new Evtavo.Platform.Source.DBModel.Model.Relation_schedule2playlist()
                {
                    playlistuuid=this.PalylistGuid,
                    scheduleName=this.SolutionName,
                }
            };

            string cronItem = null;
            
            string repetitionType = ResourceDictionaryManager.GetResource($"Every_day");

            // Every day lists all seven day numbers. A custom repeat lists only the checked days,
            // from 1 for Sunday through 7 for Saturday.
            if (SelectedRepetitionType.Member == repetitionType)
            {
                cronItem = "0 0 0 ? * 1,2,3,4,5,6,7";
            }
            else
            {
                cronItem = $"0 0 0 ? * {this.GetStrWeek()}";
            }
            // Sorting the zero-padded HH:mm:ss strings orders the rows by time of day. The sorted
            // collection also replaces the bound list, so the dialog shows the new order.
            ScheduleViewModelList = new ObservableCollection<ScheduleConstraintData>(ScheduleViewModelList.OrderBy(x => x.startTime).ToList());
            foreach (var item in ScheduleViewModelList)
            {
                ScheduleConstraintData temp = new ScheduleConstraintData();
                temp.name = this.SolutionName;
                temp.type = "NORMAL";
                temp.rules = "TIMES";
                temp.repeatCount = 1;
                temp.priority = 1000;

                // TimeList keeps the bare start-end text that InitData later splits on '-'.
                model.TimeList.Add(item.startTime + "-" + item.endTime);
                // Permanent uses a fixed early start date and a far-future end date whose year
                // exceeds 4000, which InitData reads back as permanent. In custom mode, the same
                // pair fills in whichever date is missing.
                if (SelectedEffectDateType.Member == LanguageResources1) //永久有效
                {
                    model.StartDate = "1970-01-01";
                    // Constraint times are built by DateTimeHelper.GetDateTime from a date string
                    // and a row time: the start date pairs with the row start, and the end date
                    // with the row end.
                    temp.startTime = Platform.Helper.DateTimeHelper.GetDateTime("1970-01-01", item.startTime);
                    model.EndDate = "4012-01-01";
                    temp.endTime = Platform.Helper.DateTimeHelper.GetDateTime("4012-01-01", item.endTime);
                }
                else
                {
                    if (StartDate != null)
                    {
                        model.StartDate = StartDate.Value.ToString("yyyy-MM-dd");
                        temp.startTime = Platform.Helper.DateTimeHelper.GetDateTime(StartDate.Value.ToString("yyyy-MM-dd"), item.startTime);
                    }
                    else
                    {
                        model.StartDate = "1970-01-01";
                        temp.startTime = Platform.Helper.DateTimeHelper.GetDateTime("1970-01-01", item.startTime);
       
                    }
                    if (EndDate != null)
                    {
                        model.EndDate = EndDate.Value.ToString("yyyy-MM-dd");
                        temp.endTime = Platform.Helper.DateTimeHelper.GetDateTime(EndDate.Value.ToString("yyyy-MM-dd"), item.endTime);
                    }
                    else
                    {
                        model.EndDate = "4012-01-01";
                        temp.endTime = Platform.Helper.DateTimeHelper.GetDateTime("4012-01-01", item.endTime);
                    }
                }
                // Every constraint gets the same cron string, so all rows share one weekday rule.
                temp.cron.Add(cronItem);
                model.Constraints.Add(temp);

            }
            // Carries the tag set by SelectedEffectDateType's setter: 2 after a switch to
            // permanent, otherwise 0.
            model.DateEditTag = DateEditTag;
            return model;
        }

        /// <summary>
        /// 检查方案时间段是否有重叠
        /// </summary>
        /// <returns></returns>
        private int CheckTheTimeList()
        {
            // Compares every row with every other row, by reference, through
            // Helper.CheckTimeRepeat, so each pair is checked in both directions. An overlap
            // returns -1 at once. Otherwise, a row whose end is not after its start returns -2;
            // for example, 23:00:00 to 01:00:00 fails because ranges do not wrap past midnight. A
            // return of 1 means all rows passed.
            foreach (var item in ScheduleViewModelList)
            {
               var selectedData = ScheduleViewModelList.Where(x => x != item).ToList();
                foreach (var info in selectedData)
                {
                    // TimeSpan.Parse throws on text that is not a time, so every row must hold
                    // valid times before confirm.
                    if (Evtavo.Platform.Global.Helper.CheckTimeRepeat(TimeSpan.Parse(info.startTime), TimeSpan.Parse(info.endTime), TimeSpan.Parse(item.startTime), TimeSpan.Parse(item.endTime)))
                    {
                        //此时间段范围冲突
                        return -1;
                    }
                }
                if (TimeSpan.TryParse(item.startTime, out TimeSpan startTime) && TimeSpan.TryParse(item.endTime, out TimeSpan endTime))
                {
                    if (endTime <= startTime)
                    {
                        //结束时间 <= 开始时间 返回-2
                        return -2;
                    }
                }
            }
            return 1;
        }


        /// <summary>
        /// 初始化时间策略
        /// </summary>
        /// <param name="scheduleData"></param>
        private void InitData(ScheduleData scheduleData)
        {
            // Clearing first means rows come only from scheduleData. The stored date strings are
            // parsed with Convert.ToDateTime under the current culture, StartDate before EndDate,
            // and both pass through the setter guards.
            ScheduleViewModelList.Clear();
            StartDate = Convert.ToDateTime(scheduleData.StartDate);

            EndDate = Convert.ToDateTime(scheduleData.EndDate);

            #region 展示数据初始化
            // A year above 4000 marks a permanent entry. Both dates end up null, and selecting the
            // permanent entry then sets EffectDateHeight to 0 through ModelPropertyChanged.
            if (EndDate?.Year > 4000) //承接数据库，4012年算永久有效
            {
                StartDate = DateTime.Now;
                EndDate = DateTime.Now;
                StartDate = null;
                EndDate = null;
                SelectedEffectDateType = EffectDateTypeList.FirstOrDefault(x => x.Member == LanguageResources1);

            }
            else
            {
                // Otherwise the Custom entry is selected. The loaded dates stay, because
                // EffectDateTypeChanged fills only null ones.
                SelectedEffectDateType = EffectDateTypeList.FirstOrDefault(x => x.Member == ResourceDictionaryManager.GetResource("Custom"));
            }


            // The weekday list comes from the first constraint's first cron string, so
            // scheduleData needs at least one of each. SwitchWeekIsChecked only checks boxes and
            // never unchecks them, and each check re-runs the repeat-type handler; with all seven
            // days loaded, the Mvalue 0 entry ends up selected.
            var weekList = CronHelper.InitCornWeekList(scheduleData.Constraints[0].cron[0]);
            if (weekList != null)
            {
                foreach (var item in weekList)
                {
                    SwitchWeekIsChecked(Convert.ToInt32(item));
                }
            }
            #endregion

            #region 时间策略初始化重要信息
            // SolutionName ends up as the name of the last constraint.
            foreach (var item in scheduleData.Constraints)
            {
                this.SolutionName = item.name;
                var temp = new ScheduleConstraintData();
                temp.name = item.name;
                temp.type = item.type;
                temp.rules = item.rules;
                temp.repeatCount = item.repeatCount;
                temp.priority = item.priority;


            }
            #endregion
            #region 时间范围初始化数据
            // Each TimeList entry is split on '-' and both halves are normalised to HH:mm:ss, so
            // "8:00-9:30" gives 08:00:00 and 09:30:00. An entry without '-' ends the whole loop,
            // and entries after it are not loaded.
            foreach (var item in scheduleData.TimeList)
            {
                if (!item.Contains("-")) return;
                var model = new ScheduleConstraintData()
                {
                    startTime = Convert.ToDateTime(item.Split('-')[0]).ToString("HH:mm:ss"),
                    endTime = Convert.ToDateTime(item.Split('-')[1]).ToString("HH:mm:ss"),

                };
                // With AddCurrentDatetime set, every loaded row is replaced by the same range,
                // from that time to 59 minutes 59 seconds later.
                if (AddCurrentDatetime != null)
                {
                    if (AddCurrentDatetime != null)
                    {
                        model.startTime = AddCurrentDatetime.Value.ToString("HH:mm:ss");
                        model.endTime = (AddCurrentDatetime.Value.AddMinutes(59).AddSeconds(59)).ToString("HH:mm:ss");
                    }
                }
                ScheduleViewModelList.Add(model);


            }

            #endregion
        }

        /// <summary>
        /// 根据星期序号勾选对应的星期
        /// </summary>
        /// <param name="weekIndex"></param>
        private void SwitchWeekIsChecked(int weekIndex)
        {
            // Numbers follow the cron day order used by GetStrWeek, from 1 for Sunday to 7 for
            // Saturday; any other number is ignored.
            switch (weekIndex)
            {
                case 1:
                    IsCheckedSun = true;
                    break;

                case 2:
                    IsCheckedMon = true;
                    break;

                case 3:
                    IsCheckedTue = true;
                    break;


                case 4:
                    IsCheckedWed = true;
                    break;

                case 5:
                    IsCheckedThu = true;
                    break;

                case 6:
                    IsCheckedFri = true;
                    break;

                case 7:
                    IsCheckedSat = true;
                    break;

                default:
                    break;
            }
        }
        #endregion
        #region 自定义重复类型
        private string GetStrWeek()
        {
            // Appends each checked day's number with a trailing comma, in Sunday-to-Saturday
            // order, then trims the last comma: Sun and Fri give "1,6". With no day checked it
            // returns all seven, the same list as every day.
            string retVal = null;

            if (IsCheckedSun)
            {
                retVal += "1,";
            }
            if (IsCheckedMon)
            {
                retVal += "2,";
            }
            if (IsCheckedTue)
            {
                retVal += "3,";
            }
            if (IsCheckedWed)
            {
                retVal += "4,";
            }
            if (IsCheckedThu)
            {
                retVal += "5,";
            }
            if (IsCheckedFri)
            {
                retVal += "6,";
            }
            if (IsCheckedSat)
            {
                retVal += "7,";
            }
            if (retVal == null)
            {
                return "1,2,3,4,5,6,7";
            }
            else
            {
                retVal = retVal.TrimEnd(',');
                return retVal;
            }

        }



        /// <summary>
        /// 检查是否全部选择
        /// </summary>
        /// <returns></returns>
        private bool CheckAll()
        {
            // True only when all seven weekdays are checked.
            return this.IsCheckedWed && this.IsCheckedTue && this.IsCheckedFri &&
                  IsCheckedThu && this.IsCheckedSat && this.IsCheckedMon && this.IsCheckedSun;
        }
        private void SetAllIsChecked(bool IsChecked)
        {
            // Each assignment raises its own change, so the repeat-type handler runs up to seven
            // times, and the final run decides the selection.
            this.IsCheckedWed = IsChecked;
            this.IsCheckedTue = IsChecked;
            this.IsCheckedFri = IsChecked;
            this.IsCheckedThu = IsChecked;
            this.IsCheckedSat = IsChecked;
            this.IsCheckedMon = IsChecked;
            this.IsCheckedSun = IsChecked;
        }
        #endregion

        #region 生效日期、重复类型、窗口内其他元素变化
        /// <summary>
        /// 生效期限改变
        /// </summary>
        private void EffectDateTypeChanged()
        {
            // Permanent hides the date area with height 0. Any other choice shows it at height 46
            // and fills missing dates with the current time; if EndDate holds an earlier day, the
            // StartDate setter refuses that value and shows its tip.
            if (SelectedEffectDateType?.Member == LanguageResources1)
            {

                EffectDateHeight = 0;

            }
            else
            {
                EffectDateHeight = 46;
                if (StartDate == null)
                {
                    StartDate = DateTime.Now;
                }
                if (EndDate == null)
                {
                    EndDate = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Localized AS_AllTime text, read once when the instance is created. Permanent is
        /// recognised wherever Member equals this string.
        /// </summary>
        private string LanguageResources1 = ResourceDictionaryManager.GetResource("AS_AllTime");



        /// <summary>
        /// 针对重复类型、生效期限 因素搭配情况变化的窗口高度
        /// </summary>
        private void UIChanged()
        {
            // Chooses the window height and date-area height from the two selections. Every day
            // with permanent gives 466 and 46; every day with dates gives 512 and 92; custom with
            // permanent gives 576 and 46; custom with dates gives 622 and 92. Permanent clears
            // both dates, while dated choices fill missing dates with the current time.
            string repetitionType = ResourceDictionaryManager.GetResource($"Every_day");
            if (SelectedRepetitionType?.Member == repetitionType)
            {

                if (SelectedEffectDateType.Member == LanguageResources1)
                {
                    EffectDateHeight = 46;
                    
                    FlushXYWH("466");
                    StartDate = null;
                    EndDate = null;
                }
                else
                {

                    EffectDateHeight = 92;
                    FlushXYWH("512");
                    if (StartDate == null)
                    {
                        StartDate = DateTime.Now;
                       
                    }
                    if (EndDate == null)
                    {
                        EndDate = DateTime.Now;

                    }
                }
            }
            else
            {
                if (SelectedEffectDateType.Member == LanguageResources1)
                {
                    EffectDateHeight = 46;
                    FlushXYWH("576");
                    StartDate = null;
                    EndDate = null;
                }
                else
                {
                   
                    EffectDateHeight = 92;
                    FlushXYWH("622");
                    if (StartDate == null)
                    {
                        StartDate = DateTime.Now;
                    }
                    if (EndDate == null)
                    {
                        EndDate = DateTime.Now;
                    }
                }
                // A custom repeat with all seven days checked unchecks them all.
                if (CheckAll())
                {
                    SetAllIsChecked(false);
                }
            }
        }


        private void FlushXYWH(string height)
        {
            // Centres the window vertically on the primary screen and places its left edge 290
            // left of the horizontal centre. On a 1920 by 1080 screen with height "512", Left is
            // 670 and Top is 540 - 256 = 284. The height is halved in integer arithmetic.
            WindowHeight = height;
            var width = SystemParameters.PrimaryScreenWidth;
            var heightsys = SystemParameters.PrimaryScreenHeight;
            WindowsLeft = width / 2 - 290;
            WindowsTop = heightsys / 2 - Convert.ToInt32(WindowHeight) / 2;
        }

        //永久有效时需要传入的标签
        internal int? DateEditTag = 0;
        private void FlushXYWH()
        {

            // Same placement, but using the current WindowHeight, which must already hold a
            // number.
            var width = SystemParameters.PrimaryScreenWidth;
            var heightsys = SystemParameters.PrimaryScreenHeight;
            WindowsLeft = width / 2 - 290;
            WindowsTop = heightsys / 2 - Convert.ToInt32(WindowHeight) / 2;
        }
        /// <summary>
        /// 窗口内自定义重复类型拼接处理
        /// </summary>
        public void CustomRes()
        {
            // Builds the localized day text in Sunday-to-Saturday order, each name followed by '/'
            // except Saturday, then trims any trailing '/'. For example, Sun and Fri give the
            // Sunday and Friday short names joined by one '/'. With no day checked, the text stays
            // empty.
            string res = "";
            CustomRepeatStirng = "";
            if (IsCheckedSun == true)
            {
                res = ResourceDictionaryManager.GetResource("Simple_Sunday");
                CustomRepeatStirng = CustomRepeatStirng + res + "/";
            }
            if (IsCheckedMon == true)
            {
                res = ResourceDictionaryManager.GetResource("Simple_Monday");
                CustomRepeatStirng = CustomRepeatStirng + res + "/";
            }
            if (IsCheckedTue == true)
            {
                res = ResourceDictionaryManager.GetResource("Simple_Tuesday");
                CustomRepeatStirng = CustomRepeatStirng + res + "/";
            }
            if (IsCheckedWed == true)
            {
                res = ResourceDictionaryManager.GetResource("Simple_Wednesday");
                CustomRepeatStirng = CustomRepeatStirng + res + "/";
            }
            if (IsCheckedThu == true)
            {
                res = ResourceDictionaryManager.GetResource("Simple_Thursday");
                CustomRepeatStirng = CustomRepeatStirng + res + "/";
            }
            if (IsCheckedFri == true)
            {
                res = ResourceDictionaryManager.GetResource("Simple_Friday");
                CustomRepeatStirng = CustomRepeatStirng + res + "/";
            }
            if (IsCheckedSat == true)
            {
                res = ResourceDictionaryManager.GetResource("Simple_Saturday");
                CustomRepeatStirng = CustomRepeatStirng + res;
            }
            CustomRepeatStirng = CustomRepeatStirng.TrimEnd('/');
        }

        #endregion
    }

}
