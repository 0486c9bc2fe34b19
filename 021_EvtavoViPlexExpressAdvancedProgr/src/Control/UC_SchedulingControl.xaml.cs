/*
 * Shows one Sunday-to-Saturday week as a WPF timetable and lets the user add, edit, delete and
 * clear playback plan entries in it. The body grid g_c has one pixel-high row per minute, and each
 * day column holds one clickable cell per hour. Clicking a cell moves the spAdd marker there, and
 * that position is later read back as the start time for a new entry. Add and edit open an
 * AdvancedSolutionItemEdit dialog whose callback renumbers the copied schedule list and saves all
 * of it through ScheduleBLL.AddOrUpdate, while delete and clear reload the list, drop entries and
 * save the rest. Every successful change or week switch ends by asking the view model to redraw,
 * and WeekDays must be set before DrawGrid or HandoffWeek runs.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.DBModel.Model;
using Evtavo.ViPlex.Express.AdvancedProgram.View;
using Evtavo.ViPlex.Express.AdvancedProgram.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.AdvancedProgram.Control
{
    /// <summary>
    /// UC_Scheduling.xaml 的交互逻辑
    /// </summary>
    public partial class UC_SchedulingControl : UserControl
    {
        public UC_SchedulingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cached view model, resolved lazily from DataContext by the ViewModel property below.
        /// </summary>
        UC_AdvancedSolutionViewModel _viewModel;
        /// <summary>
        /// Resolves the view model on first access and registers this control as its
        /// SchedulingControl so the view model can call back into it. If DataContext is not yet a
        /// UC_AdvancedSolutionViewModel, null is returned and the lookup is retried on the next
        /// access. Once cached, it is kept even if DataContext later changes.
        /// </summary>
        internal UC_AdvancedSolutionViewModel ViewModel
        {
            get
            {
                if (_viewModel == null)
                {
                    _viewModel = DataContext as UC_AdvancedSolutionViewModel;
                    if (_viewModel != null)
                    {
                        _viewModel.SchedulingControl = this;
                    }
                }
                return _viewModel;
            }
        }

        /// <summary>
        /// Number of one-minute rows per hour in g_c, so an hour block spans 60 rows and a day
        /// spans 1440. A row index divided by this gives the hour.
        /// </summary>
        int SmallestUnit = 60;
        /// <summary>
        /// Builds the static week layout once: the seven header day controls in g_m and, in g_c,
        /// the time labels and hour cells. It reads WeekDays, so OnLoaded sets that list before
        /// calling here. Column 0 holds the time labels, and day i of WeekDays goes in column i +
        /// 1.
        /// </summary>
        void DrawGrid()
        {

            int bw = 1;
            // The resource indexer yields null for a missing key, and casting null gives null, so
            // a missing grid line brush falls back to the dark gray set below.
            SolidColorBrush gridline = (SolidColorBrush)Application.Current.Resources["GridlinesColorScheduling"];
            SolidColorBrush grid1 = (SolidColorBrush)Application.Current.Resources["GridColorScheduling1"];
            SolidColorBrush grid2 = (SolidColorBrush)Application.Current.Resources["GridColorScheduling2"];
            if (gridline == null)
            {
                gridline = new SolidColorBrush(Color.FromRgb(75, 75, 75));
            }
            // The headers are appended in Sunday-to-Saturday order to match the order of WeekDays.
            // OnLoaded only calls DrawGrid while this list is empty, which keeps it at seven
            // controls.
            WeekDayControls.Add(sundayUC);
            WeekDayControls.Add(mondayUc);
            WeekDayControls.Add(tuesdayUc);
            WeekDayControls.Add(wednesdayUc);
            WeekDayControls.Add(thursdayUc);
            WeekDayControls.Add(fridayUc);
            WeekDayControls.Add(saturdayUc);
            for (int i = 0; i < WeekDays.Count; i++)
            {
                // Dates are pushed into the headers only when the two lists line up one to one.
                if (WeekDayControls.Count == WeekDays.Count)
                {
                    WeekDayControls[i].Date = WeekDays[i];
                }
                Border brd = new Border();
                brd.BorderBrush = gridline;
                // Each cell draws only its right and bottom edges, so neighboring cells share a
                // single line. The last column drops its right edge so no line is drawn on the
                // outer border.
                brd.BorderThickness = new Thickness(0, 0, bw, bw);
                if (i == WeekDays.Count - 1)
                {
                    brd.BorderThickness = new Thickness(0, 0, 0, bw);
                }
                if ((i + 1) % 2 == 0)
                {
                    brd.Background = grid2; ;
                }
                else
                {
                    brd.Background = grid2;
                }

                // The low z-index keeps these background cells beneath any other child placed in
                // the same grid cell with a higher z-index.
                Panel.SetZIndex(brd, -99);
                Grid.SetRow(brd, 0);
                Grid.SetColumn(brd, i + 1);
                g_m.Children.Add(brd);
            }

            var timeStyle = (Style)Application.Current.Resources["TimeTextBlockScheduling"];
            // Creates 24 × 60 = 1440 rows, each one pixel high.
            for (int i = 0; i < 24 * SmallestUnit; i++)
            {
                g_c.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1) });
            }
            for (int i = 0; i < 24; i++)
            {
                TextBlock tb = new TextBlock();
                tb.Style = timeStyle;
                // Formats the hour as a two-digit label, for example 7 becomes "07:00".
                tb.Text = i.ToString().PadLeft(2, '0') + ":00";
                Grid.SetColumn(tb, 0);
                // Hour i starts at row i × 60 and spans 60 rows. For example, hour 9 covers rows
                // 540 to 599.
                Grid.SetRow(tb, i * SmallestUnit);
                Grid.SetRowSpan(tb, SmallestUnit);
                g_c.Children.Add(tb);

                for (int j = 0; j < WeekDays.Count; j++)
                {
                    Border brd = new Border();
                    brd.BorderBrush = gridline;
                    brd.BorderThickness = new Thickness(0, 0, bw, bw);
                    if (j == WeekDays.Count - 1)
                    {
                        brd.BorderThickness = new Thickness(0, 0, 0, bw);
                    }
                    if ((j + 1) % 2 == 0)
                    {
                        brd.Background = grid2; ;
                    }
                    else
                    {
                        brd.Background = grid2;
                    }

                    Panel.SetZIndex(brd, -99);
                    Grid.SetRow(brd, i * SmallestUnit);
                    Grid.SetRowSpan(brd, SmallestUnit);
                    Grid.SetColumn(brd, j + 1);
                    // Each hour cell is clickable. The handler copies this cell's row and column
                    // onto the spAdd marker.
                    brd.MouseLeftButtonDown += Border_MouseLeftButtonDown;
                    g_c.Children.Add(brd);
                }
            }
        }

        /// <summary>
        /// Places the spAdd marker over the clicked hour cell, making that cell the pending add
        /// slot read by GetSelectAddTime. It also clears the selected constraint and hides the
        /// selection border of every scheduling item, so an add slot and an edit selection are not
        /// active at the same time. For any sender that is not a Border, the marker is reset to
        /// cell 0,0 and hidden.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Border brd)
            {
                Grid.SetColumn(spAdd, Grid.GetColumn(brd));
                Grid.SetRow(spAdd, Grid.GetRow(brd));
                Grid.SetRowSpan(spAdd, SmallestUnit);
                spAdd.Visibility = Visibility.Visible;
                if (ViewModel != null)
                {
                    ViewModel.SelectedScheduleConstraintData = null;
                    foreach (UC_SchedulingItem item in ViewModel.UcSchedulingItems)
                    {
                        item.BorderVisibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                Grid.SetColumn(spAdd, 0);
                Grid.SetRow(spAdd, 0);
                spAdd.Visibility = Visibility.Collapsed;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            OnLoaded();
        }

        /// <summary>
        /// Recomputes the week containing today. On the first load the grid is built; on later
        /// loads, when the headers already exist, only their dates are updated. The view model then
        /// redraws the schedule entries over the grid.
        /// </summary>
        void OnLoaded()
        {
            WeekDays = WeekDaysHelper.GetCurrentWeekDaysFromSundayToSaturday(DateTime.Today);
            if (WeekDayControls.Count == 0)
            {
                DrawGrid();
            }
            else
            {
                HandoffWeek();
            }
            if (this.ViewModel != null)
            {
                ViewModel.DrawDataGrid();
            }
        }

        /// <summary>
        /// The seven dates of the shown week, starting on Sunday. Index i maps to grid column i + 1
        /// and to WeekDayControls[i].
        /// </summary>
        internal List<DateTime> WeekDays { get; set; }

        /// <summary>
        /// Turns the marker's grid position back into a date and hour, or returns null when no slot
        /// is selected. For example, row 540 and column 3 give hour 540 / 60 = 9 and day index 2,
        /// which is the third day of WeekDays at 09:00. The minute and second are taken from that
        /// WeekDays entry.
        /// </summary>
        internal DateTime? GetSelectAddTime()
        {
            if (spAdd.Visibility == Visibility.Visible)
            {
                var hour = Grid.GetRow(spAdd) / SmallestUnit;
                var weekday = Grid.GetColumn(spAdd) - 1;
                if (weekday == -1)
                {
                    weekday = 0;
                }
                return new DateTime(WeekDays[weekday].Year, WeekDays[weekday].Month, WeekDays[weekday].Day, hour, WeekDays[weekday].Minute, WeekDays[weekday].Second);
            }
            return null;
        }

        /// <summary>
        /// Opens the edit dialog in add mode, with the start time prefilled from the selected slot.
        /// The dialog is not shown when the selected schedule has no entries; a message is
        /// displayed instead.
        /// </summary>
        void AddAdvancedSolutionItem()
        {
            if (DataContext is UC_AdvancedSolutionViewModel viewModel)
            {
                AdvancedSolutionItemEdit advancedSolutionItemEdit = new AdvancedSolutionItemEdit();
                AdvancedSolutionItemEditViewModel editViewModel = (AdvancedSolutionItemEditViewModel)advancedSolutionItemEdit.DataContext;
                editViewModel.AddCurrentDatetime = GetSelectAddTime();
                editViewModel.SelectedScheduleDataList2 = viewModel.SelectedScheduleDataList2;
                // The callback works on this copy, and the view model's list is only refreshed
                // after a successful save.
                List<ScheduleData> tempSchedules = viewModel.SelectedScheduleDataList2.ToList();
                if (!tempSchedules.Any())
                {
                    WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("NoProgramPleaseFirst").ToString() + ResourceDictionaryManager.GetResource("AddSchedulProgram").ToString(), 1, 1);
                    return;
                }
                editViewModel.Title = ResourceDictionaryManager.GetResource("AS_AddPlaybackPlan");
                editViewModel.ButtonTip = ResourceDictionaryManager.GetResource("UC_ReStart_Add");
                // Holds the entry added by an earlier run of the callback. If a save fails and the
                // user confirms again, that entry is replaced instead of being added a second
                // time.
                ScheduleData addedSchedule = null;
                // Called when the dialog is confirmed. The new entry takes the selected schedule's
                // name and edit tag 2, its relations are renamed, and it is appended to the copy
                // before the whole list is renumbered and saved.
                editViewModel.OperatInfo = (res) =>
                {
                    if (res == null)
                    {
                        return;
                    }

                    res.Name = viewModel.SelectedScheduleData.Name;
                    res.DateEditTag = 2;
                    foreach (Relation_schedule2playlist item in res.RelationList)
                    {
                        item.scheduleName = viewModel.SelectedScheduleData.Name;
                    }
                    if (addedSchedule != null)
                    {
                        tempSchedules.Remove(addedSchedule);
                    }
                    tempSchedules.Add(res);
                    addedSchedule = res;
                    // Renumbers the groups 1..n in list order and gives every relation except the
                    // "Bottom" one the same number as a string. For example, the third entry gets
                    // GroupID 3 and scheduleuuid "3".
                    int index = 1;
                    //修改组分组index
                    foreach (ScheduleData item in tempSchedules)
                    {
                        item.GroupID = index;
                        item.RelationList = item.RelationList.Select(x =>
                        {
                            if (x.scheduleuuid != "Bottom")
                            {
                                x.scheduleuuid = index.ToString();
                            }
                            return x;
                        }).ToList();
                        index++;
                    }
                    bool isSucceeded = false;
                    int result = 0;
                    if (tempSchedules.Count > 0)
                    {
                        foreach (ScheduleData item in tempSchedules)
                        {
                            // Every entry takes the selected schedule's size before the whole list
                            // is saved under that schedule's name.
                            item.width = viewModel.SelectedScheduleData.width;
                            item.height = viewModel.SelectedScheduleData.height;
                        }
                        result = ScheduleBLL.GetInstance().AddOrUpdate(tempSchedules.ToList(), false, viewModel.SelectedScheduleData.Name);
                    }
                    else
                    {
                        result = ScheduleBLL.GetInstance().AddOrUpdate(new ScheduleData()
                        {
                            Name = viewModel.SelectedScheduleData.Name
                        });
                    }
                    // A result of -10 is reported as overlapping times and any other negative
                    // result as a general failure. In both cases the dialog stays open so the user
                    // can correct the entry.
                    if (result == -10)//时间重复
                    {
                        isSucceeded = false;
                        WaitingBox.ShowResource("WaittingBoxTip10", false);
                    }
                    else if (result < 0)
                    {
                        isSucceeded = false;
                        WaitingBox.ShowResource("failureTip", false);
                    }
                    else
                    {
                        isSucceeded = true;
                    }
                    if (isSucceeded)
                    {
                        // On success the marker is hidden and returned to 0,0, the dialog closes
                        // and the view model reloads its grid.
                        Grid.SetColumn(spAdd, 0);
                        Grid.SetRow(spAdd, 0);
                        spAdd.Visibility = Visibility.Collapsed;
                        advancedSolutionItemEdit.Close();
                        viewModel.FlushDataGrid(null);
                    }
                };
                advancedSolutionItemEdit.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the same dialog in edit mode for the selected constraint. The dialog's edit tag
        /// comes from the matching constraint in the selected schedule, or is 0 when no match is
        /// found.
        /// </summary>
        void EditAdvancedSolutionItem()
        {
            if (DataContext is UC_AdvancedSolutionViewModel viewModel)
            {
                AdvancedSolutionItemEdit advancedSolutionItemEdit = new AdvancedSolutionItemEdit();
                AdvancedSolutionItemEditViewModel editViewModel = (AdvancedSolutionItemEditViewModel)advancedSolutionItemEdit.DataContext;
                editViewModel.DateEditTag = viewModel?.SelectedScheduleData?.Constraints?.FirstOrDefault(x => x.uuid == viewModel?.SelectedScheduleConstraintData?.uuid)?.DateEditTag ?? 0;
                editViewModel.SelectedScheduleDataList2 = viewModel.SelectedScheduleDataList2;
                // With no constraint selected, the method returns before the dialog is shown.
                if (viewModel.SelectedScheduleConstraintData == null)
                {
                    return;
                }
                string tempScheduleConstraintData_playListName = viewModel.SelectedScheduleConstraintData.name;
                List<ScheduleData> tempSchedules = viewModel.SelectedScheduleDataList2.ToList();
                // Finds the schedule entry that owns the selected constraint by uuid and hands it
                // to the dialog. The search stops at the first match.
                foreach (var item in tempSchedules)
                {
                    foreach (var info in item.Constraints)
                    {
                        if (info.uuid == viewModel.SelectedScheduleConstraintData.uuid)
                        {
                            editViewModel.iScheduleData = item;
                            break;
                        }
                    }
                    if (editViewModel.iScheduleData != null)
                    {
                        break;
                    }
                }
                // The dialog needs the playlist's uuid, so the playlist is looked up by its name.
                // If no playlist is found, a tip is shown and editing is abandoned.
                if (tempScheduleConstraintData_playListName != null)
                {
                    //编辑时候获取 片单guid
                    var tempPlayList = Evtavo.Platform.BLL.ModelBLL.PlayListModelBLL.GetInstance().GetModelByName(tempScheduleConstraintData_playListName);
                    if (tempPlayList != null)
                    {
                        editViewModel.PalylistGuid = tempPlayList.uuid;
                    }
                    else
                    {
                        WaitingBox.ShowResource("Playlist_Tips", 5, 5);
                        return;
                    }
                }

                editViewModel.Title = ResourceDictionaryManager.GetResource("AS_EditPlaybackPlan");
                editViewModel.ButtonTip= ResourceDictionaryManager.GetResource("Confirm");
                // Called when the dialog is confirmed. The edited entry replaces the entry with
                // the same Guid at the same position in the list, keeping that entry's name, and
                // is marked as selected. Entries without constraints are skipped during the match.
                // The list is then renumbered and saved the same way as in add mode.
                editViewModel.OperatInfo = (res) =>
                {

                    if (res == null)
                    {
                        return;
                    }

                    foreach (ScheduleData item in tempSchedules)
                    {
                        if (item.Constraints?.Count > 0)
                        {
                            if (item.Guid == res.Guid)
                            {
                                res.Name = item.Name;
                                int position = tempSchedules.IndexOf(item);
                                tempSchedules.Remove(item);
                                //保证原先的顺序
                                tempSchedules.Insert(position, res);
                                res.IsSelected = true;
                                break;
                            }
                        }
                    }


                    //修改组分组index
                    int index = 1;
                    foreach (ScheduleData item in tempSchedules)
                    {
                        item.GroupID = index;
                        item.RelationList = item.RelationList.Select(x =>
                        {
                            if (x.scheduleuuid != "Bottom")
                            {
                                x.scheduleuuid = index.ToString();
                            }
                            return x;
                        }).ToList();
                        index++;
                    }


                    bool isSucceeded = false;
                    int result = 0;
                    if (tempSchedules.Count > 0)
                    {
                        foreach (ScheduleData item in tempSchedules)
                        {
                            item.width = viewModel.SelectedScheduleData.width;
                            item.height = viewModel.SelectedScheduleData.height;
                            // Unlike in add mode, every relation of every entry is renamed to the
                            // schedule's name here before saving.
                            foreach (Relation_schedule2playlist ite in item.RelationList)
                            {
                                ite.scheduleName = viewModel.SelectedScheduleData.Name;
                            }
                        }
                        result = ScheduleBLL.GetInstance().AddOrUpdate(tempSchedules.ToList(), false, viewModel.SelectedScheduleData.Name);
                    }
                    else
                    {
                        result = ScheduleBLL.GetInstance().AddOrUpdate(new ScheduleData()
                        {
                            Name = viewModel.SelectedScheduleData.Name
                        }, false, viewModel.SelectedScheduleData.Name);
                    }
                    if (result == -10)//时间重复
                    {
                        isSucceeded = false;
                        WaitingBox.ShowResource("WaittingBoxTip10", false);
                    }
                    else if (result < 0)
                    {
                        isSucceeded = false;
                        WaitingBox.ShowResource("failureTip", false);
                    }
                    else
                    {
                        isSucceeded = true;
                    }
                    if (isSucceeded)
                    {
                        // On success the dialog closes, the grid reloads and a success tip is
                        // shown. On failure it stays open.
                        advancedSolutionItemEdit.Close();
                        viewModel.FlushDataGrid(null);
                        WaitingBox.ShowResource("successTip", true);
                    }
                };
                advancedSolutionItemEdit.ShowDialog();
            }
        }

        private void spAdd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            AddAdvancedSolutionItem();
        }

        private void AddImageButtonControl_Click(object sender, RoutedEventArgs e)
        {
            AddAdvancedSolutionItem();
        }

        private void ModifyImageButtonControl_Click(object sender, RoutedEventArgs e)
        {
            EditAdvancedSolutionItem();
        }

        /// <summary>
        /// After the user confirms, removes every entry shown in the current week. A dialog result
        /// of "1" means confirmed.
        /// </summary>
        private void ClearImageButtonControl_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                DialogWindow dialogWindow = new DialogWindow();
                DialogBoxViewModel dialogBoxViewModel = (DialogBoxViewModel)dialogWindow.DataContext;
                string ask = ResourceDictionaryManager.GetResource("ScreenCtl_BrightAdjust_ConfirmClearTip");
                dialogBoxViewModel.SetDialogType(Views.Enum.DialogTypeEnum.None, ask);
                dialogBoxViewModel.Callback = (res) =>
                {
                    if (res == "1")
                    {
                        // Each pass relies on FlushDataGrid, which runs after a successful save,
                        // to refill CurrentWeekScheduleConstraintDatas. A failed save breaks out
                        // of the loop so it cannot repeat forever.
                        while (this.ViewModel.CurrentWeekScheduleConstraintDatas != null && this.ViewModel.CurrentWeekScheduleConstraintDatas.Count != 0)
                        {
                            if (!ClearSchedule())
                            {
                                break;
                            }
                        }
                    }
                };
                dialogWindow.ShowDialog();
            }
        }

        /// <summary>
        /// 清除某一周排期
        /// </summary>
        /// <returns></returns>
        bool ClearSchedule()
        {
            // Reloads the stored entries that have a non-empty TimeList. It drops each entry whose
            // first constraint matches a constraint shown this week, then saves the rest. If
            // nothing remains, an entry carrying only the schedule's name is saved instead.
            // Returns true when the save result is not negative.
            List<ScheduleData> allSchedules = ScheduleBLL.GetInstance().GetModelByName(this.ViewModel.SelectedScheduleData.Name).Where(x => x.TimeList?.Count > 0).ToList();
            foreach ((ScheduleConstraintData ScheduleConstraintData, int weekDayIndex) in this.ViewModel.CurrentWeekScheduleConstraintDatas)
            {
                // When nothing matches, FirstOrDefault yields null and removing null leaves the
                // list unchanged.
                allSchedules.Remove(allSchedules.FirstOrDefault(x => x.Constraints.FirstOrDefault().uuid == ScheduleConstraintData.uuid));
            }
            bool isSucceeded = false;
            int result = 0;
            if (allSchedules.Count > 0)
            {
                foreach (ScheduleData item in allSchedules)
                {
                    item.width = this.ViewModel.SelectedScheduleData.width;
                    item.height = this.ViewModel.SelectedScheduleData.height;
                    foreach (Relation_schedule2playlist ite in item.RelationList)
                    {
                        ite.scheduleName = this.ViewModel.SelectedScheduleData.Name;
                    }
                }
                result = ScheduleBLL.GetInstance().AddOrUpdate(allSchedules.ToList(), false, this.ViewModel.SelectedScheduleData.Name);
            }
            else
            {
                result = ScheduleBLL.GetInstance().AddOrUpdate(new ScheduleData()
                {
                    Name = this.ViewModel.SelectedScheduleData.Name
                }, false, this.ViewModel.SelectedScheduleData.Name);
            }
            if (result < 0)
            {
                isSucceeded = false;
                WaitingBox.ShowResource("failureTip", false);
            }
            else
            {
                isSucceeded = true;
            }
            if (isSucceeded)
            {
                this.ViewModel.FlushDataGrid(null);
            }
            return isSucceeded;
        }

        /// <summary>
        /// After the user confirms, deletes the single entry that owns the selected constraint. The
        /// entry list is reloaded from storage, the matching entry is dropped and the rest is
        /// saved, or an entry carrying only the schedule's name when nothing remains.
        /// </summary>
        private void DeleteImageButtonControl_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                DialogWindow dialogWindow = new DialogWindow();
                DialogBoxViewModel dialogBoxViewModel = (DialogBoxViewModel)dialogWindow.DataContext;
                string ask = ResourceDictionaryManager.GetResource("ScreenCtl_BrightAdjust_ConfirmDeleteTip");
                dialogBoxViewModel.SetDialogType(Views.Enum.DialogTypeEnum.None, ask);
                dialogBoxViewModel.Callback = (res) =>
                {
                    if (res == "1")
                    {
                        if (this.ViewModel.SelectedScheduleConstraintData == null)
                        {
                            return;
                        }
                        List<ScheduleData> allSchedules = ScheduleBLL.GetInstance().GetModelByName(this.ViewModel.SelectedScheduleData.Name).Where(x => x.TimeList?.Count > 0).ToList();
                        ScheduleData schedule = null;
                        foreach (ScheduleData item in allSchedules)
                        {
                            foreach (var info in item.Constraints)
                            {
                                if (info.uuid == this.ViewModel.SelectedScheduleConstraintData.uuid)
                                {
                                    schedule = item;
                                }
                                if (schedule != null)
                                {
                                    break;
                                }
                            }
                            if (schedule != null)
                            {
                                break;
                            }
                        }
                        // If no owner was found, schedule is null, nothing is removed and the list
                        // is saved unchanged.
                        allSchedules.Remove(schedule);
                        bool isSucceeded = false;
                        int result = 0;
                        if (allSchedules.Count > 0)
                        {
                            foreach (ScheduleData item in allSchedules)
                            {
                                item.width = this.ViewModel.SelectedScheduleData.width;
                                item.height = this.ViewModel.SelectedScheduleData.height;
                            }
                            result = ScheduleBLL.GetInstance().AddOrUpdate(allSchedules.ToList(), false, this.ViewModel.SelectedScheduleData.Name);
                        }
                        else
                        {
                            result = ScheduleBLL.GetInstance().AddOrUpdate(new ScheduleData()
                            {
                                Name = this.ViewModel.SelectedScheduleData.Name
                            }, false, this.ViewModel.SelectedScheduleData.Name);
                        }
                        if (result < 0)
                        {
                            isSucceeded = false;
                            WaitingBox.ShowResource("failureTip", false);
                        }
                        else
                        {
                            isSucceeded = true;
                        }
                        if (isSucceeded)
                        {
                            this.ViewModel.FlushDataGrid(null);
                            WaitingBox.ShowResource("successTip", true);
                        }
                    }
                };
                dialogWindow.ShowDialog();
            }
        }

        /// <summary>
        /// The day before the shown Sunday is the previous Saturday, so the helper returns the
        /// previous week. For example, if the Sunday is the 10th, the 9th is passed and the week
        /// ending on the 9th is shown.
        /// </summary>
        private void LeftWeek_Click(object sender, RoutedEventArgs e)
        {
            DateTime dateTime = WeekDays.FirstOrDefault();
            dateTime = dateTime.AddDays(-1);
            WeekDays = WeekDaysHelper.GetCurrentWeekDaysFromSundayToSaturday(dateTime.Date);
            HandoffWeek();
            ViewModel?.DrawDataGrid();
        }

        /// <summary>
        /// Jumps back to the week containing today. Nothing is redrawn when today is already shown.
        /// </summary>
        private void ThisWeek_Click(object sender, RoutedEventArgs e)
        {
            if (!WeekDays.Contains(DateTime.Today))
            {
                WeekDays = WeekDaysHelper.GetCurrentWeekDaysFromSundayToSaturday(DateTime.Today);
                HandoffWeek();
                ViewModel?.DrawDataGrid();
            }
        }

        /// <summary>
        /// The day after the shown Saturday falls in the next week, so the helper returns the
        /// following Sunday-to-Saturday range.
        /// </summary>
        private void RightWeek_Click(object sender, RoutedEventArgs e)
        {
            DateTime dateTime = WeekDays.LastOrDefault();
            dateTime = dateTime.AddDays(1);
            WeekDays = WeekDaysHelper.GetCurrentWeekDaysFromSundayToSaturday(dateTime.Date);
            HandoffWeek();
            ViewModel?.DrawDataGrid();
        }

        /// <summary>
        /// Pushes each date of WeekDays into the header control at the same index. WeekDays must
        /// have at least as many items as there are header controls.
        /// </summary>
        internal void HandoffWeek()
        {
            for (int i = 0; i < WeekDayControls.Count; i++)
            {
                WeekDayControls[i].ChangeDate(WeekDays[i]);
            }
        }

        /// <summary>
        /// The seven header day controls, filled once by DrawGrid. An empty list tells OnLoaded
        /// that the grid has not been built yet.
        /// </summary>
        public List<UC_DataWeekDay> WeekDayControls = new List<UC_DataWeekDay>();
    }
}
