/*
 * Builds combined-program schedule items the way the item dialog would, saves them through
 * ScheduleBLL in a fresh database run, reads them back by name and lays them onto a
 * Sunday-to-Saturday week. Each database test runs its steps in another AppDomain through
 * LocalDatabaseRun and compares one joined result string. The overlap check and the two dialogs
 * are driven on view models created without their constructors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.DBModel.Model;
using Evtavo.Tests.P022;
using Evtavo.ViPlex.Express.AdvancedProgram;
using Evtavo.ViPlex.Express.AdvancedProgram.ViewModel;
using Xunit;

namespace Evtavo.Tests.P020
{
    // A combined program's schedule items as the item dialog builds them, saved and read back through
    // ScheduleBLL, shown on the week calendar; and the item dialog refusing play times that overlap.
    [Collection("P022 local database")]
    public class CombinedProgramTests
    {
        /// <summary>
        /// Fixed playlist uuids for the relations, so the first test can check that each item reads
        /// back pointing at the uuid it was built with.
        /// </summary>
        private static readonly Guid Morning = new Guid("0000000a-0000-0000-0000-000000000001"), Evening = new Guid("0000000a-0000-0000-0000-000000000002");

        // As AdvancedSolutionItemEditViewModel.GetResultModel: one constraint per play time, the weekdays in the cron.
        private static ScheduleData Item(int group, string playlist, Guid uuid, string start, string end, string times, string week)
        {
            var item = new ScheduleData { Name = "Lobby", GroupID = group, StartDate = start, EndDate = end, width = 1920, height = 1080 };
            // The relation's scheduleuuid is the group number as text, which ties the relation to
            // its item's group.
            item.RelationList = new List<Relation_schedule2playlist> { new Relation_schedule2playlist { playlistuuid = uuid, scheduleName = "Lobby", scheduleuuid = group.ToString() } };
            item.TimeList.Add(times);
            // The priority is built as 1000, but the second test expects a different stored value
            // per group after the save.
            var constraint = new ScheduleConstraintData { name = playlist, type = "NORMAL", rules = "TIMES", repeatCount = 1, priority = 1000,
                startTime = DateTimeHelper.GetDateTime(start, times.Split('-')[0]), endTime = DateTimeHelper.GetDateTime(end, times.Split('-')[1]) };
            // The cron's last field lists the weekdays: "2,4" for Morning, all seven for Evening.
            constraint.cron.Add("0 0 0 ? * " + week);
            item.Constraints.Add(constraint);
            return item;
        }

        [Fact]
        public void TwoItemsSavedAndReadBack_ShownOnTheirDaysOfTheWeek()
        {
            // Week 2024-05-12 is a Sunday, so the day numbers count from 0 on Sunday. Morning's
            // cron "2,4" shows on days 1 and 3, Monday and Wednesday. Evening lists every day but
            // starts 2024-05-16, so it shows only on days 4 to 6. A second save of the same items
            // is expected to return -10 instead of 1.
            Assert.Equal("saved 1|2 items: Morning 08:00:00-09:59:59 2024-05-01..2024-05-31 " + Morning + ", Evening 18:00:00-21:59:59 2024-05-16..2024-06-30 " + Evening
                + "|week 2024-05-12..2024-05-18: Morning 1, Morning 3, Evening 4, Evening 5, Evening 6|again -10",
                LocalDatabaseRun.Run(SaveReadAndShowWeek));
        }

        private static void SaveReadAndShowWeek()
        {
            var items = new List<ScheduleData>
            {
                Item(1, "Morning", Morning, "2024-05-01", "2024-05-31", "08:00:00-09:59:59", "2,4"),
                Item(2, "Evening", Evening, "2024-05-16", "2024-06-30", "18:00:00-21:59:59", "1,2,3,4,5,6,7"),
            };
            int saved = ScheduleBLL.GetInstance().AddOrUpdate(items, true);
            // Both items share the name "Lobby". Ordering by GroupID puts Morning (group 1) before
            // Evening (group 2) in the result.
            var read = ScheduleBLL.GetInstance().GetModelByName("Lobby").OrderBy(x => x.GroupID).ToList();
            // 2024-05-15 is a Wednesday, so the week runs from 2024-05-12 to 2024-05-18.
            var week = WeekDaysHelper.GetCurrentWeekDaysFromSundayToSaturday(new DateTime(2024, 5, 15));
            // Each entry pairs an item's constraint with the day index it falls on, read as Item1
            // and Item2.
            var shown = WeekDaysHelper.GetWeekScheduleConstraintDatas(read, week);
            LocalDatabaseRun.Result($"saved {saved}|{read.Count} items: "
                + string.Join(", ", read.Select(x => $"{x.Constraints.Single().name} {x.TimeList.Single()} {x.StartDate}..{x.EndDate} {x.RelationList.Single().playlistuuid}"))
                + $"|week {week.First():yyyy-MM-dd}..{week.Last():yyyy-MM-dd}: " + string.Join(", ", shown.Select(x => $"{x.Item1.name} {x.Item2}"))
                + $"|again {ScheduleBLL.GetInstance().AddOrUpdate(items, true)}");
        }

        [Fact]
        public void ItemsOfGroupsOneAndTenSavedWithTheirOwnPriorities()
        {
            // Both items are built with priority 1000, yet they read back as 10000000 for group 1
            // and 100000000 for group 10.
            Assert.Equal("saved 1|1: 10000000, 10: 100000000", LocalDatabaseRun.Run(SaveGroupsOneAndTen));
        }

        private static void SaveGroupsOneAndTen()
        {
            var items = new List<ScheduleData>
            {
                Item(1, "Morning", Morning, "2024-05-01", "2024-05-31", "08:00:00-09:59:59", "2,4"),
                Item(10, "Evening", Evening, "2024-05-16", "2024-06-30", "18:00:00-21:59:59", "1"),
            };
            int saved = ScheduleBLL.GetInstance().AddOrUpdate(items, true);
            var read = ScheduleBLL.GetInstance().GetModelByName("Lobby").OrderBy(x => x.GroupID).ToList();
            LocalDatabaseRun.Result($"saved {saved}|" + string.Join(", ", read.Select(x => $"{x.GroupID}: {x.Constraints.Single().priority}")));
        }

        [Fact]
        public void ItemDialogRefusesOverlappingPlayTimes()
        {
            // -1 for overlapping ranges, because 09:30 falls inside 08:00-09:59:59. 1 for
            // back-to-back ranges ending 08:59:59 and starting 09:00:00. -2 for a range whose
            // start is after its end.
            Assert.Equal(-1, CheckTheTimeList("08:00:00-09:59:59", "09:30:00-10:30:00"));
            Assert.Equal(1, CheckTheTimeList("08:00:00-08:59:59", "09:00:00-09:59:59"));
            Assert.Equal(-2, CheckTheTimeList("10:00:00-09:00:00"));
        }

        [Fact]
        public void ProgramsListedFromAScheduleStayWhenSorted()
        {
            var vm = new SelectSolutionViewModel { SelectedScheduleDataList2 = new ObservableCollection<ScheduleData>
                { Item(1, "Morning", Morning, "2024-05-01", "2024-05-31", "08:00:00-09:59:59", "2,4"), Item(2, "Evening", Evening, "2024-05-16", "2024-06-30", "18:00:00-21:59:59", "1") } };
            // FlushDataGrid fills PlayListList from the selected schedules. Setting NameSortWay
            // afterwards must reorder that list rather than drop it, giving Evening before
            // Morning.
            vm.FlushDataGrid();
            vm.NameSortWay = SortEnum.ASC;
            Assert.Equal("Evening, Morning", string.Join(", ", vm.PlayListList.Select(x => x.name)));
        }

        [Fact]
        public void AddDialogLoadsAFractionalSavedSize()
        {
            Assert.Equal("1366.5", LocalDatabaseRun.Run(LoadAddDialog));
        }

        private static void LoadAddDialog()
        {
            // Skipping the constructor leaves every field at its default except those set next.
            var vm = (AddProgramViewModel)FormatterServices.GetUninitializedObject(typeof(AddProgramViewModel));
            vm.width = 1366.5;
            vm.Title = "AS_AddCombineProgram"; // the resource key stands for its text when no language is loaded
            vm.OnLoaded(null);
            // InvariantCulture keeps the decimal point, so the text is "1366.5" whatever the
            // machine's culture.
            LocalDatabaseRun.Result(vm.width.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        // The dialog's own check, on a view model made without its WPF-bound constructor (resources, dispatcher).
        private static int CheckTheTimeList(params string[] times)
        {
            // Each "start-end" string is split on '-' into one constraint's startTime and endTime.
            var vm = (AdvancedSolutionItemEditViewModel)FormatterServices.GetUninitializedObject(typeof(AdvancedSolutionItemEditViewModel));
            vm.ScheduleViewModelList = new ObservableCollection<ScheduleConstraintData>(times.Select(x => new ScheduleConstraintData { startTime = x.Split('-')[0], endTime = x.Split('-')[1] }));
            // CheckTheTimeList is a private instance method with no parameters, so it is found
            // with NonPublic | Instance and invoked with null arguments.
            return (int)typeof(AdvancedSolutionItemEditViewModel).GetMethod("CheckTheTimeList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null);
        }
    }
}
