/*
 * Edits one scheduled restart rule stored as a six-field cron string (seconds, minutes, hours,
 * day-of-month, month, day-of-week). On the Loaded command, the rule in CornModel is split into
 * hh:mm:ss text for TimeDate and seven weekday check flags. SaveCommand rebuilds the cron string
 * from those values and passes the rule to InfoChanged, while CloseCommand passes null. The
 * constructor subscribes the class to its own PropertyChanged, so the repetition-type selection
 * and the weekday flags keep each other in step.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.Global;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Restart
{
    public class CreatConditionViewModel : ViewModelBase
    {
        public CreatConditionViewModel()
        {
            // Routing this object's own property changes through ModelPropertyChanged is what
            // couples the day check boxes with the repetition-type choice; without it, neither
            // would update the other.
            this.PropertyChanged += new PropertyChangedEventHandler(ModelPropertyChanged);
            // Entries are later looked up by Mvalue: 0 is selected when all seven days are
            // checked, 1 otherwise.
            RepetitionTypeList = new ObservableCollection<MemberValue>(new MemberValue().GetRepetitionType());
        }


        /// <summary>
        /// Rule being edited. When it is null, Save creates a new rule. Load reads only cron[0].
        /// </summary>
        public AdvanceFeatureManager.Corn CornModel { get; set; }


        /// <summary>
        /// A weekday flag change reselects the repetition type, and a repetition-type change may
        /// rewrite the flags, so one change can cascade. For example, unchecking Monday while all
        /// days are checked makes CheckAll false and selects the Mvalue 1 entry.
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelectedRepetitionType):
                    SelectedRepetitionTypeChanged();
                    break;
                case nameof(IsCheckedWed):
                case nameof(IsCheckedTue):
                case nameof(IsCheckedFri):
                case nameof(IsCheckedThu):
                case nameof(IsCheckedSat):
                case nameof(IsCheckedMon):
                case nameof(IsCheckedSun):
                    {

                        if (CheckAll())
                        {
                            SelectedRepetitionType = RepetitionTypeList.FirstOrDefault(x => x.Mvalue == 0);
                        }
                        else
                        {

                            SelectedRepetitionType = RepetitionTypeList.FirstOrDefault(x => x.Mvalue == 1);
                        }
                    }
                    break;
            }
        }

        private bool CheckAll()
        {
            return IsCheckedWed && IsCheckedTue && IsCheckedFri && IsCheckedThu && IsCheckedSat && IsCheckedMon && IsCheckedSun;
        }
        /// <summary>
        /// Choosing the every-day entry checks all seven days. Choosing the custom entry clears the
        /// days only if all of them were checked, so a partial selection is kept. Entries are
        /// matched here by their localized display text, not by Mvalue.
        /// </summary>
        private void SelectedRepetitionTypeChanged()
        {
            if (SelectedRepetitionType.Member == ResourceDictionaryManager.GetResource("Every_day"))
            {
                SetAllIsChecked(true);
            }
            else if (SelectedRepetitionType.Member == ResourceDictionaryManager.GetResource("Custom"))
            {
                if (CheckAll())
                {
                    SetAllIsChecked(false);
                }
            }
        }
        /// <summary>
        /// Callback that receives the new or edited rule on save, and null on close.
        /// </summary>
        public Action<AdvanceFeatureManager.Corn> InfoChanged { get; set; }
        private ObservableCollection<MemberValue> _repetitionTypeList;
        public ObservableCollection<MemberValue> RepetitionTypeList
        {
            get { return this._repetitionTypeList; }
            set { SetProperty(ref this._repetitionTypeList, value, nameof(RepetitionTypeList)); }
        }

        private MemberValue _selectedRepetitionType;
        /// <summary>
        /// Setting this raises PropertyChanged, which runs SelectedRepetitionTypeChanged through
        /// ModelPropertyChanged.
        /// </summary>
        public MemberValue SelectedRepetitionType
        {
            get { return this._selectedRepetitionType; }
            set { SetProperty(ref this._selectedRepetitionType, value, nameof(SelectedRepetitionType)); }
        }

        private string _showTheRules;

        /// <summary>
        /// Localized description of the rule, set during load to the every-day or the custom text.
        /// </summary>
        public string ShowTheRules
        {
            get { return this._showTheRules; }
            set { SetProperty(ref this._showTheRules, value, nameof(ShowTheRules)); }
        }

        /// <summary>
        /// 周六是否被选中
        /// </summary>
        private bool _isCheckedSat;

        public bool IsCheckedSat
        {
            get { return this._isCheckedSat; }
            set { SetProperty(ref this._isCheckedSat, value, nameof(IsCheckedSat)); }
        }

        /// <summary>
        /// 周三是否被选中
        /// </summary>

        private bool _isCheckedWed;

        public bool IsCheckedWed
        {
            get { return this._isCheckedWed; }
            set { SetProperty(ref this._isCheckedWed, value, nameof(IsCheckedWed)); }
        }

        /// <summary>
        /// 周二是否被选中
        /// </summary>

        private bool _isCheckedTue;
        public bool IsCheckedTue
        {
            get { return this._isCheckedTue; }
            set { SetProperty(ref this._isCheckedTue, value, nameof(IsCheckedTue)); }
        }

        /// <summary>
        /// 周五是否被选中
        /// </summary>
        private bool _isCheckedFri;

        public bool IsCheckedFri
        {
            get { return this._isCheckedFri; }
            set { SetProperty(ref this._isCheckedFri, value, nameof(IsCheckedFri)); }
        }

        /// <summary>
        /// 周四是否被选中
        /// </summary>

        private bool _isCheckedThu;

        public bool IsCheckedThu
        {
            get { return this._isCheckedThu; }
            set { SetProperty(ref this._isCheckedThu, value, nameof(IsCheckedThu)); }
        }

        /// <summary>
        /// 周一是否被选中
        /// </summary>

        private bool _isCheckedMon;
        public bool IsCheckedMon
        {
            get { return this._isCheckedMon; }
            set { SetProperty(ref this._isCheckedMon, value, nameof(IsCheckedMon)); }
        }
        /// <summary>
        /// 周日是否被选中
        /// </summary>
        private bool _isCheckedSun;

        public bool IsCheckedSun
        {
            get { return this._isCheckedSun; }
            set { SetProperty(ref this._isCheckedSun, value, nameof(IsCheckedSun)); }
        }

        private bool _checkBoxsIsEnable;

        public bool CheckBoxsIsEnable
        {
            get { return this._checkBoxsIsEnable; }
            set { SetProperty(ref this._checkBoxsIsEnable, value, nameof(CheckBoxsIsEnable)); }
        }

        private string _windowsHeight;
        /// <summary>
        /// 窗体高度
        /// </summary>
        public string WindowsHeight
        {
            get { return _windowsHeight; }
            set { SetProperty(ref this._windowsHeight, value, nameof(WindowsHeight)); }
        }

        private string _timeDate;
        /// <summary>
        /// 时间显示
        /// </summary>
        public string TimeDate
        {
            // Time as hh:mm:ss text shown in the view; Save parses it with TimeSpan.TryParse.
            set { SetProperty(ref this._timeDate, value, nameof(TimeDate)); }
            get { return this._timeDate; }
        }

        private double _windowsTop;

        public double WindowsTop
        {
            get { return _windowsTop; }
            set { SetProperty(ref this._windowsTop, value, nameof(WindowsTop)); }
        }
        private void FlushXYWH(string height)
        {
            WindowsHeight = height;

            var screenHeight = SystemParameters.PrimaryScreenHeight; //默认高

            WindowsTop = screenHeight / 2 - Convert.ToInt32(WindowsHeight) / 2;
        }

        /// <summary>
        /// Turns the first three cron fields into hh:mm:ss text by reversing their order and
        /// padding single digits; for example, "0 30 8 ? * 2,3" gives "08:30:00". Returns null for
        /// null input, for a string without spaces, or for fewer than six space-separated fields.
        /// </summary>
        private string InitCornString(string corn)
        {
            if (corn == null || !corn.Contains(" "))
            {
                return null;
            }
            var str = corn.Split(' ').ToList();
            if (str == null || str.Count < 6)
            {
                return null;
            }
            return ConvertoTwo(str[2]) + ":" + ConvertoTwo(str[1]) + ":" + ConvertoTwo(str[0]);
        }

        /// <summary>
        /// Reads the sixth cron field as weekday numbers, with 1 = Sunday through 7 = Saturday.
        /// "2-6" yields 2, 3, 4, 5 and 6; "2,4" yields 2 and 4; a single value yields itself.
        /// Returns null under the same conditions as InitCornString.
        /// </summary>
        private List<string> InitCornWeekList(string corn)
        {
            var list = new List<string>();
            if (corn == null || !corn.Contains(" "))
            {
                return null;
            }
            var str = corn.Split(' ').ToList();
            if (str == null || str.Count < 6)
            {
                return null;
            }
            var week = str[5];
            if (week == null)
            {
                return null;
            }
            // "*" and "?" both mean no weekday restriction, so all seven numbers are returned and
            // load checks every box.
            if (week == "*" || week == "?")
            {
                var vs = new List<string> { "1", "2", "3", "4", "5", "6", "7" };
                return vs;
            }
            else if (!week.Contains(","))
            {
                if (week.Contains("-"))
                {
                    // A range's bounds are parsed as integers and enumerated inclusively; a start
                    // above the end yields an empty list.
                    int start = Convert.ToInt32(week.Split('-')[0]);
                    int end = Convert.ToInt32(week.Split('-')[1]);
                    for (int i = start; i <= end; i++)
                    {
                        list.Add(i.ToString());
                    }
                    return list;
                }
                else
                {
                    list.Add(week);
                    return list;
                }
            }
            else
            {
                var cronWeekArray = week.Split(',');
                if (cronWeekArray != null && cronWeekArray.Count() > 0)
                {
                    foreach (var item in cronWeekArray)
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Pads only one-character values, so "8" becomes "08" and longer values pass through
        /// unchanged.
        /// </summary>
        private string ConvertoTwo(string str)
        {
            if (str.Length == 1)
            {
                return str.PadLeft(2, '0');
            }
            return str;
        }

        /// <summary>
        /// Sets, but never clears, the flag for a cron weekday number; numbers outside 1–7 are
        /// ignored.
        /// </summary>
        private void SwitchWeekIsChecked(int weekIndex)
        {
            switch (weekIndex)
            {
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
                case 1:
                    IsCheckedSun = true;
                    break;
            }
        }

        /// <summary>
        /// True when at least one day is checked; Save requires this before building a cron string.
        /// </summary>
        private bool GetLessOneIsChecked()
        {
            return IsCheckedWed || IsCheckedTue || IsCheckedFri || IsCheckedThu || IsCheckedSat || IsCheckedMon || IsCheckedSun;
        }
        private void SetAllIsChecked(bool IsChecked)
        {
            IsCheckedWed = IsChecked;
            IsCheckedTue = IsChecked;
            IsCheckedFri = IsChecked;
            IsCheckedThu = IsChecked;
            IsCheckedSat = IsChecked;
            IsCheckedMon = IsChecked;
            IsCheckedSun = IsChecked;
        }

        /// <summary>
        /// Builds the day-of-week field in ascending order with Sunday = 1; for example, Monday and
        /// Friday give "2,6". Save calls it only after confirming that at least one day is checked.
        /// </summary>
        private string GetStrWeek()
        {
            string strWeek = null;
            if (IsCheckedSun)
            {
                strWeek += "1,";
            }
            if (IsCheckedMon)
            {
                strWeek += "2,";
            }
            if (IsCheckedTue)
            {
                strWeek += "3,";
            }
            if (IsCheckedWed)
            {
                strWeek += "4,";
            }
            if (IsCheckedThu)
            {
                strWeek += "5,";
            }
            if (IsCheckedFri)
            {
                strWeek += "6,";
            }
            if (IsCheckedSat)
            {
                strWeek += "7,";
            }
            strWeek = strWeek.TrimEnd(',');
            if (strWeek == null)
            {
                return "?";
            }
            return strWeek;
        }

        /// <summary>
        /// With no rule or an empty cron array, the time defaults to 00:00:00 and the days keep
        /// their current values. A week list with fewer than seven entries clears all days and
        /// checks only the listed ones; otherwise all days are checked. The final block then sets
        /// the rule text and repetition type from the resulting flags, overriding anything set
        /// earlier in this method.
        /// </summary>
        private void LoadCorn()
        {

            if (this.CornModel == null || this.CornModel.cron == null || this.CornModel.cron.Count() < 1)
            {
                this.TimeDate = "00:00:00";
            }
            else
            {
                var corn = this.CornModel.cron[0];
                var time = InitCornString(corn);
                if (time != null)
                {
                    TimeDate = time;
                }

                var list = InitCornWeekList(corn);
                if (list == null || list.Count < 7)
                {
                    SelectedRepetitionType =
                            RepetitionTypeList.FirstOrDefault(x => x.Mvalue == 1);
                    ShowTheRules =
                        ResourceDictionaryManager.GetResource("UC_Reastart_Custom");
                    // Clearing first makes the listed days the only checked ones, because
                    // SwitchWeekIsChecked only sets flags.
                    SetAllIsChecked(false);
                    if (list != null)
                    {
                        foreach (var str in list)
                        {
                            SwitchWeekIsChecked(Convert.ToInt32(str));
                        }
                    }
                }
                else
                {
                    SetAllIsChecked(true);
                }
            }
            if (CheckAll())
            {
                ShowTheRules = ResourceDictionaryManager.GetResource("UC_Reastart_EveryDay");
                SelectedRepetitionType = RepetitionTypeList.FirstOrDefault(x => x.Mvalue == 0);
            }
            else
            {
                ShowTheRules = ResourceDictionaryManager.GetResource("UC_Reastart_Custom");
                SelectedRepetitionType = RepetitionTypeList.FirstOrDefault(x => x.Mvalue == 1);
            }
        }

        public ICommand Loaded
        {
            // A new command object is created on each read, and it can always execute.
            get { return new DelegateCommand<object>(OnLoaded, arg => (true)); }
        }

        public void OnLoaded(object obj)
        {
            LoadCorn();
        }

        public ICommand SaveCommand
        {
            get { return new DelegateCommand<object>(OnSaveCommand, arg => (true)); }
        }
        /// <summary>
        /// Refuses to save when no day is checked and shows a resource message instead. If TimeDate
        /// does not parse as a TimeSpan, nothing is saved and no callback fires. The cron string
        /// puts unpadded seconds, minutes and hours first, then "?" for day-of-month and "*" for
        /// month. For example, 08:30:00 with Monday and Tuesday gives "0 30 8 ? * 2,3", which
        /// InitCornString reads back as 08:30:00.
        /// </summary>
        public void OnSaveCommand(object obj)
        {
            if (!GetLessOneIsChecked())
            {
                WaitingBox.ShowResource("UC_Reastart_LessOneDay", 5, 5);
                return;
            }
            TimeSpan timeSpan;
            var timeSpans = TimeSpan.TryParse(TimeDate, out timeSpan);
            string strWeek = GetStrWeek();
            if (timeSpans)
            {
                // New rules start enabled (as the page lists them) and unselected. An existing rule
                // keeps its flags and only has its cron string replaced.
                if (CornModel == null)
                {
                    var corn = new AdvanceFeatureManager.Corn
                    {
                        IsSelected = false,
                        enable= true,
                        cron = new string[] { string.Format("{0} {1} {2} ? * {3}",
                    timeSpan.Seconds,
                    timeSpan.Minutes,
                    timeSpan.Hours,
                    strWeek)}
                    };
                    this.InfoChanged?.Invoke(corn);
                }
                else
                {
                    // Replaces the whole cron array with a single entry, so an edited rule keeps
                    // only this one cron string.
                    CornModel.cron = new string[] { string.Format("{0} {1} {2} ? * {3}",
                    timeSpan.Seconds,
                    timeSpan.Minutes,
                    timeSpan.Hours,
                    strWeek) };
                    this.InfoChanged?.Invoke(CornModel);
                }
            }
        }
        public ICommand CloseCommand
        {
            get { return new DelegateCommand<object>(OnCloseCommand, arg => (true)); }
        }
        /// <summary>
        /// Invokes the callback with null, which distinguishes closing from saving.
        /// </summary>
        public void OnCloseCommand(object obj)
        {
            this.InfoChanged?.Invoke(null);
        }
    }
}
