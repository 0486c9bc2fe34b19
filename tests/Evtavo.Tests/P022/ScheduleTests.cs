/*
 * Writes schedule rules, one Schedule_constraint row per playlist, and their schedule-to-playlist
 * relation rows in the order ScheduleBLL uses, then reads them back. The bottom playlist's
 * relation is kept apart under scheduleuuid "Bottom", which the delete step leaves alone. A rename
 * is done by updating a row, then deleting and reinserting the schedule's rows under the new name.
 * Another test checks filters whose value does not depend on the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;
using Xunit;

namespace Evtavo.Tests.P022
{
    // A schedule is one Schedule_constraint row per rule and its schedule2playlist
    // rows, written and read the way ScheduleBLL does through 013's DAL.
    [Collection("P022 local database")]
    public class ScheduleTests
    {
        [Fact]
        public void ScheduleSavedIsReadBack_BottomPlaylistApart_RenamedRulesReplaceOld()
        {
            // Expected result: two rules in priority order, both playlists in the single group
            // "1", and one bottom relation. After the rename there are two rows named Week2, none
            // named Week, and the renamed rule Evening2.
            Assert.Equal("2 rules 10000000,10000001 Morning,Evening|2 in group 1|bottom 1|renamed 2 old 0 Evening2",
                LocalDatabaseRun.Run(SaveAndRead));
        }

        [Fact]
        public void ConstantInFilter_KeepsItsValue()
        {
            // A filter that is always false finds none and deletes none. A filter that is true
            // through a captured variable matches the one row although its name is not "Month".
            Assert.Equal("0 found, deleted False, 1 left, 1 of all", LocalDatabaseRun.Run(ConstantFilter));
        }

        private static void ConstantFilter()
        {
            var rules = new ScheduleDataAccess();
            rules.Insert(Rule("Week", "Morning", 0, "2024-01-01T08:00:00Z", "2024-12-31T12:00:00Z"));
            int found = rules.Select(x => false).Count();
            // The && short-circuits on false, so no row can match whatever its name, and Delete is
            // expected to report False.
            bool deleted = rules.Delete(x => false && x.name == "Week");
            // "all" is a captured local, not a constant, so the filter must read its value true
            // for the || to match every row.
            bool all = true;
            LocalDatabaseRun.Result($"{found} found, deleted {deleted}, {rules.Count(x => x.name == "Week")} left, {rules.Count(x => all || x.name == "Month")} of all");
        }

        /// <summary>
        /// These uuids are created once per run's AppDomain and are compared only within that run.
        /// </summary>
        private static readonly Guid Morning = Guid.NewGuid(), Evening = Guid.NewGuid(), Bottom = Guid.NewGuid();

        private static Schedule_constraint Rule(string schedule, string playlist, int index, string start, string end)
        {
            return new Schedule_constraint
            {
                name = schedule, constraintname = playlist, reservedField1 = "1",
                constraintPriority = (10000000 + index).ToString(), constrainCron = "[\"0 0 0 ? * 1,2,3,4,5\"]",
                constraintStartTime = start, constraintEndTime = end, width = 1920, height = 1080
            };
        }

        private static void SaveAndRead()
        {
            var rules = new ScheduleDataAccess();
            var relations = new Relation_schedule2playlistDataAccess();
            // As ScheduleBLL.AddOrUpdate: old rows of the name out, the rules and their playlists in.
            relations.RunInTransaction(() =>
            {
                // Old rules and relations of the name go first so a repeat save does not duplicate
                // them. Relations under "Bottom" are left in place.
                rules.Delete(x => x.name == "Week");
                relations.Delete(x => x.scheduleName == "Week" && x.scheduleuuid != "Bottom");
                rules.Insert(new List<Schedule_constraint>
                {
                    Rule("Week", "Morning", 0, "2024-01-01T08:00:00Z", "2024-12-31T12:00:00Z"),
                    Rule("Week", "Evening", 1, "2024-01-01T18:00:00Z", "2024-12-31T22:00:00Z"),
                });
                relations.Insert(new List<Relation_schedule2playlist>
                {
                    new Relation_schedule2playlist { scheduleName = "Week", scheduleuuid = "1", playlistuuid = Morning },
                    new Relation_schedule2playlist { scheduleName = "Week", scheduleuuid = "1", playlistuuid = Evening },
                });
            });
            // As AddOrUpdateBottomPlaylist.
            relations.RunInTransaction(() => relations.Insert(new Relation_schedule2playlist { scheduleName = "Week", scheduleuuid = "Bottom", playlistuuid = Bottom }));

            var read = new ScheduleDataAccess().Select(x => x.name == "Week").OrderBy(x => x.constraintPriority).ToList();
            // Grouping by scheduleuuid should give exactly one group, "1", holding both playlists.
            var inGroup = new Relation_schedule2playlistDataAccess().Select(x => x.scheduleName == "Week" && x.scheduleuuid != "Bottom")
                .GroupBy(x => x.scheduleuuid).ToList();
            var bottom = new Relation_schedule2playlistDataAccess().Select(x => x.scheduleName == "Week" && x.scheduleuuid == "Bottom").ToList();
            string saved = $"{read.Count} rules {string.Join(",", read.Select(x => x.constraintPriority))} {string.Join(",", read.Select(x => x.constraintname))}";

            // As PlayListModelBLL.UpdateSchedule after a playlist rename, then a rename of the schedule.
            var evening = read.Single(x => x.constraintname == "Evening");
            evening.constraintname = "Evening2";
            // The update changes only the existing Evening row's constraintname.
            rules.Update(evening);
            // Rows are re-read after the update, so the list being renamed already carries
            // Evening2.
            var renamed = new ScheduleDataAccess().Select(x => x.name == "Week").ToList();
            relations.RunInTransaction(() =>
            {
                rules.Delete(x => x.name == "Week");
                // Renaming deletes every Week row and inserts the same rows named Week2, all
                // inside one transaction.
                rules.Insert(renamed.Select(x => { x.name = "Week2"; return x; }).ToList());
            });

            // rules.Select here is the data access filter, returning the Week2 rows whose name
            // contains "Evening"; the following Select takes their constraintname.
            LocalDatabaseRun.Result(saved
                + $"|{inGroup.Single().Count(x => x.playlistuuid == Morning || x.playlistuuid == Evening)} in group {inGroup.Single().Key}"
                + $"|bottom {bottom.Count(x => x.playlistuuid == Bottom)}"
                + $"|renamed {rules.Count(x => x.name == "Week2")} old {rules.Count(x => x.name == "Week")} "
                + string.Join(",", rules.Select(x => x.name == "Week2" && x.constraintname.Contains("Evening")).Select(x => x.constraintname)));
        }
    }
}
