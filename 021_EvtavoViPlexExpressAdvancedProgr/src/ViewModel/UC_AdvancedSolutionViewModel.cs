/*
 * Drives the combined programs page. It loads every combined program from ScheduleBLL and fetches
 * the selected one's groups again by name. Their play times in the calendar's shown week become
 * clickable cells in the calendar grid. Selecting a program, reloading the list, and a successful
 * save or delete all end in LoadSelectedSchedules and DrawDataGrid. Drawing needs
 * SchedulingControl and its WeekDays; until they are set the data is loaded but nothing is drawn.
 * The add, edit and plan dialogs hand their result to a callback that saves through ScheduleBLL
 * and then reloads the page.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.AdvancedProgram.Control;
using Evtavo.ViPlex.Express.AdvancedProgram.View;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.AdvancedProgram.ViewModel
{
    /// <summary>
    /// The combined programs page: the list of combined programs (schedules), and the week calendar of the
    /// selected one, whose play times UC_SchedulingControl shows as UC_SchedulingItem cells.
    /// </summary>
    public class UC_AdvancedSolutionViewModel : ViewModelBase
    {
        /// <summary>
        /// Loads the list at once. SchedulingControl is still null here, so no cells are drawn
        /// until DrawDataGrid runs again with a calendar attached.
        /// </summary>
        public UC_AdvancedSolutionViewModel()
        {
            FlushDataGrid(null);
        }

        private ObservableCollection<ScheduleData> _scheduleDataList;
        /// <summary>
        /// 高级节目列表
        /// </summary>
        public ObservableCollection<ScheduleData> ScheduleDataList
        {
            get => _scheduleDataList;
            set => SetProperty(ref _scheduleDataList, value);
        }

        private ScheduleData _selectedScheduleData;
        /// <summary>
        /// 选中的高级节目; selecting one loads its schedule items into the calendar.
        /// </summary>
        public ScheduleData SelectedScheduleData
        {
            get => _selectedScheduleData;
            set
            {
                // LoadSelectedSchedules runs on every set, even with the same value, so setting
                // the selection again reloads its groups and redraws the calendar.
                SetProperty(ref _selectedScheduleData, value);
                LoadSelectedSchedules();
            }
        }

        private ObservableCollection<ScheduleData> _selectedScheduleDataList2 = new ObservableCollection<ScheduleData>();
        /// <summary>
        /// The schedule items (groups with play times) of the selected combined program.
        /// </summary>
        public ObservableCollection<ScheduleData> SelectedScheduleDataList2
        {
            get => _selectedScheduleDataList2;
            set => SetProperty(ref _selectedScheduleDataList2, value);
        }

        private ScheduleConstraintData _selectedScheduleConstraintData;
        /// <summary>
        /// The play time picked on the calendar.
        /// </summary>
        public ScheduleConstraintData SelectedScheduleConstraintData
        {
            get => _selectedScheduleConstraintData;
            set => SetProperty(ref _selectedScheduleConstraintData, value);
        }

        /// <summary>
        /// The play times shown in the calendar's week, with their day index (0 Sunday .. 6 Saturday).
        /// </summary>
        internal List<(ScheduleConstraintData, int)> CurrentWeekScheduleConstraintDatas { get; set; }

        /// <summary>
        /// The cells drawn for CurrentWeekScheduleConstraintDatas.
        /// </summary>
        internal List<UC_SchedulingItem> UcSchedulingItems { get; } = new List<UC_SchedulingItem>();

        /// <summary>
        /// The calendar of this page; it sets itself here when it reads its view model.
        /// </summary>
        internal UC_SchedulingControl SchedulingControl { get; set; }

        /// <summary>
        /// Reloads the combined programs, keeps the selection by name and redraws the calendar.
        /// </summary>
        public void FlushDataGrid(object obj)
        {
            // The name is read before the list is replaced, because the new list holds new
            // objects. If no program keeps that name (deleted or renamed), the first one is taken.
            // A null GetModelList result counts as empty, and then the selection becomes null and
            // the calendar is cleared.
            string name = SelectedScheduleData?.Name;
            ScheduleDataList = new ObservableCollection<ScheduleData>(ScheduleBLL.GetInstance().GetModelList() ?? new List<ScheduleData>());
            SelectedScheduleData = ScheduleDataList.FirstOrDefault(x => x.Name == name) ?? ScheduleDataList.FirstOrDefault();
        }

        private void LoadSelectedSchedules()
        {
            // The picked play time belongs to the previous selection, so it is cleared before the
            // groups change; EditPlayListCommand finds nothing until a cell is clicked again.
            SelectedScheduleConstraintData = null;
            // Groups are fetched fresh by name. Those with a null or empty TimeList are left out,
            // because a null Count compares as false, and the rest are ordered by GroupID. No
            // selection or a null result gives an empty list.
            SelectedScheduleDataList2 = new ObservableCollection<ScheduleData>(SelectedScheduleData == null ? new List<ScheduleData>()
                : (ScheduleBLL.GetInstance().GetModelByName(SelectedScheduleData.Name) ?? new List<ScheduleData>()).Where(x => x.TimeList?.Count > 0).OrderBy(x => x.GroupID));
            DrawDataGrid();
        }

        /// <summary>
        /// Draws a cell per play time of the calendar's week: its column is the day, its rows the minutes it plays.
        /// </summary>
        public void DrawDataGrid()
        {
            // Without the calendar or its week there is nowhere to draw, and the cells from the
            // last drawing stay as they are.
            if (SchedulingControl?.WeekDays == null)
            {
                return;
            }
            // The previous cells are taken out of the grid before the list is cleared; otherwise
            // they would stay visible beside the new ones.
            foreach (UC_SchedulingItem item in UcSchedulingItems)
            {
                SchedulingControl.g_c.Children.Remove(item);
            }
            UcSchedulingItems.Clear();
            // One entry per play time and per day it falls on, so a play time on three days of the
            // week gives three cells.
            CurrentWeekScheduleConstraintDatas = WeekDaysHelper.GetWeekScheduleConstraintDatas(SelectedScheduleDataList2, SchedulingControl.WeekDays);
            foreach ((ScheduleConstraintData constraint, int weekDayIndex) in CurrentWeekScheduleConstraintDatas)
            {
                // Only the time of day places the cell; the date part was already checked against
                // the week in WeekDaysHelper.
                TimeSpan start = DateTimeHelper.GetTimeFromString(constraint.startTime).TimeOfDay;
                TimeSpan end = DateTimeHelper.GetTimeFromString(constraint.endTime).TimeOfDay;
                // Each grid row is one minute of the day, and the days use columns 1 to 7. For a
                // Wednesday play time (index 3) from 08:30 to 10:15, RowIndex is 510 and
                // ColumnIndex is 4.
                UC_SchedulingItem item = new UC_SchedulingItem
                {
                    TextBlockTitle = constraint.name,
                    TextBlockText = start.ToString(@"hh\:mm") + "-" + end.ToString(@"hh\:mm"),
                    RowIndex = (int)start.TotalMinutes,
                    ColumnIndex = weekDayIndex + 1,
                    ColumnSpan = 1,
                    Tag = constraint
                };
                // The span rounds part minutes up and never drops below one row. 08:30 to 10:15
                // spans 105 rows, 08:30:00 to 08:30:40 spans 1, and an end at or before the start
                // still gives 1.
                item.RowSpan = Math.Max(1, (int)Math.Ceiling((end - start).TotalMinutes));
                Grid.SetRow(item, item.RowIndex);
                Grid.SetRowSpan(item, item.RowSpan);
                Grid.SetColumn(item, item.ColumnIndex);
                // A click selects this cell's play time, hides the calendar's spAdd panel and
                // shows the border on this cell only. Handled stops the click from reaching
                // handlers further up.
                item.MouseLeftButtonDown += (sender, e) =>
                {
                    SelectedScheduleConstraintData = constraint;
                    SchedulingControl.spAdd.Visibility = Visibility.Collapsed;
                    foreach (UC_SchedulingItem other in UcSchedulingItems)
                    {
                        other.BorderVisibility = other == item ? Visibility.Visible : Visibility.Collapsed;
                    }
                    e.Handled = true;
                };
                // Keeping the cell in UcSchedulingItems is what lets the next redraw remove it and
                // lets a click clear the other cells' borders.
                UcSchedulingItems.Add(item);
                SchedulingControl.g_c.Children.Add(item);
            }
        }

        /// <summary>
        /// 新建高级节目
        /// </summary>
        public ICommand AddCommand => new DelegateCommand<object>(obj => OpenProgramWindow(null));

        /// <summary>
        /// 编辑高级节目（名称、尺寸、型号）
        /// </summary>
        public ICommand EditCommand => new DelegateCommand<object>(obj => OpenProgramWindow(obj as ScheduleData ?? SelectedScheduleData));

        private void OpenProgramWindow(ScheduleData schedule)
        {
            // The window's DataContext must be an AddProgramViewModel; otherwise the cast throws.
            AddProgramWindow window = new AddProgramWindow();
            AddProgramViewModel vm = (AddProgramViewModel)window.DataContext;
            // A null schedule means a new program; for an edit, the stored fields are copied into
            // the dialog first.
            bool isAdd = schedule == null;
            vm.Title = ResourceDictionaryManager.GetResource(isAdd ? "AS_AddCombineProgram" : "AS_EditCombineProgram");
            if (!isAdd)
            {
                vm.AdvancedPalyListName = schedule.Name;
                vm.width = schedule.width;
                vm.height = schedule.height;
                vm.remark = schedule.remark;
            }
            // The dialog hands back its groups. Null saves nothing and leaves the window open. An
            // empty list saves one bare program from the dialog fields, with BigModelName as
            // Series and SmallModelName as equipment. Otherwise every group gets the dialog's size
            // before the list is saved. The name held before editing, null when adding, is passed
            // to AddOrUpdate.
            vm.OperatInfo = list =>
            {
                if (list == null)
                {
                    return;
                }
                int result;
                if (list.Count == 0)
                {
                    result = ScheduleBLL.GetInstance().AddOrUpdate(new ScheduleData
                    {
                        Name = vm.AdvancedPalyListName, width = vm.width, height = vm.height, remark = vm.remark,
                        risplayScreen = vm.risplayScreen, Series = vm.BigModelName, equipment = vm.SmallModelName
                    }, isAdd, schedule?.Name);
                }
                else
                {
                    foreach (ScheduleData item in list)
                    {
                        item.width = vm.width;
                        item.height = vm.height;
                    }
                    result = ScheduleBLL.GetInstance().AddOrUpdate(list, isAdd, schedule?.Name);
                }
                // On failure the window stays open. Code -10 has its own message; any other
                // negative code shows the general one.
                if (result < 0)
                {
                    WaitingBox.ShowResource(result == -10 ? "WaittingBoxTip10" : "failureTip", false);
                    return;
                }
                // FlushDataGrid keeps the selection by the old name, which misses after a rename.
                // The saved program is then selected by the dialog's name, and if that is not
                // found the current selection stays.
                window.Close();
                FlushDataGrid(null);
                SelectedScheduleData = ScheduleDataList.FirstOrDefault(x => x.Name == vm.AdvancedPalyListName) ?? SelectedScheduleData;
            };
            // ShowDialog blocks until the window closes; OperatInfo runs while it is open and is
            // what closes it after a successful save.
            window.ShowDialog();
        }

        /// <summary>
        /// 编辑播放计划列表和垫片
        /// </summary>
        public ICommand EditSolutionCommand => new DelegateCommand<object>(OnEditSolutionCommand);

        private void OnEditSolutionCommand(object obj)
        {
            // A program passed as the command parameter wins over the selection; with neither,
            // nothing opens.
            ScheduleData schedule = obj as ScheduleData ?? SelectedScheduleData;
            if (schedule == null)
            {
                return;
            }
            AdvancedSolutionEdit window = new AdvancedSolutionEdit();
            AdvancedSolutionEditViewModel vm = (AdvancedSolutionEditViewModel)window.DataContext;
            vm.Title = ResourceDictionaryManager.GetResource("AS_EditAdvancedSolution");
            vm.AdvancedPalyListName = schedule.Name;
            // An empty NoTips callback is set, so that hook does nothing here.
            vm.NoTips = () => { };
            // Every returned group takes the size of the program being edited, not a size from the
            // dialog, and isAdd is false with the program's current name passed along. An empty
            // list saves a bare record with only the name and size; a null list saves nothing.
            vm.OperatInfo = list =>
            {
                if (list == null)
                {
                    return;
                }
                foreach (ScheduleData item in list)
                {
                    item.width = schedule.width;
                    item.height = schedule.height;
                }
                int result = list.Count > 0 ? ScheduleBLL.GetInstance().AddOrUpdate(list, false, schedule.Name)
                    : ScheduleBLL.GetInstance().AddOrUpdate(new ScheduleData { Name = vm.AdvancedPalyListName, width = schedule.width, height = schedule.height }, false, schedule.Name);
                // Any negative result shows the general failure message and keeps the window open.
                if (result < 0)
                {
                    WaitingBox.ShowResource("failureTip", false);
                    return;
                }
                window.Close();
                FlushDataGrid(null);
            };
            window.ShowDialog();
        }

        /// <summary>
        /// 删除高级节目
        /// </summary>
        public ICommand DeleteCommand => new DelegateCommand<object>(OnDeleteCommand);

        private void OnDeleteCommand(object obj)
        {
            ScheduleData schedule = obj as ScheduleData ?? SelectedScheduleData;
            if (schedule == null)
            {
                return;
            }
            DialogWindow dialogWindow = new DialogWindow();
            DialogBoxViewModel dialogBoxViewModel = (DialogBoxViewModel)dialogWindow.DataContext;
            dialogBoxViewModel.SetDialogType(Views.Enum.DialogTypeEnum.None, ResourceDictionaryManager.GetResource("ScreenCtl_BrightAdjust_ConfirmDeleteTip"));
            // Only the answer "1" deletes; any other answer changes nothing.
            dialogBoxViewModel.Callback = res =>
            {
                if (res == "1")
                {
                    // After the delete, the reload finds no program by the old name, so unless
                    // another has the same name the first program is selected.
                    ScheduleBLL.GetInstance().Delete(new List<ScheduleData> { schedule });
                    FlushDataGrid(null);
                }
            };
            dialogWindow.ShowDialog();
        }

        /// <summary>
        /// 编辑选中播放时间的节目内容
        /// </summary>
        public ICommand EditPlayListCommand => new DelegateCommand<object>(obj =>
        {
            // The group holding the picked play time is found by uuid; with no play time picked or
            // no match, nothing opens. The group's PalylistGuid playlist is edited, with
            // FlushDataGrid handed over as the callback.
            ScheduleData schedule = SelectedScheduleDataList2.FirstOrDefault(x => x.Constraints.Any(c => c.uuid == SelectedScheduleConstraintData?.uuid));
            if (schedule != null)
            {
                UtilHelper.EditPlayList(schedule.PalylistGuid, () => FlushDataGrid(null));
            }
        });
    }
}
