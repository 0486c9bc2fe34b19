/*
 * Stores and loads timed playback schedules. Each schedule is a set of rows in the schedule table
 * that share one name. Rows are split into groups by reservedField1 and each row holds one
 * constraint. A second table links schedules to playlists, and a link whose scheduleuuid is
 * "Bottom" marks the background playlist. The write methods delete a schedule's rows and
 * non-Bottom links by name, then re-insert them inside one RunInTransaction call. The read methods
 * regroup rows into ScheduleData objects and look up playlists through PlayListModelBLL.
 * GetInstance must run before any other member, because it creates the three static data-access
 * objects that every method uses.
 */
using Newtonsoft.Json;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Evtavo.Platform.Model.Bll.ModelBLL
{
    /// <summary>
    /// Singleton business layer over the schedule, schedule-to-playlist relation and playlist
    /// tables; all state lives in the static fields below and is shared by every caller.
    /// </summary>
    public class ScheduleBLL
    {
        /// <summary>
        /// Set on the first GetInstance call and then reused for every later call.
        /// </summary>
        private static ScheduleBLL _instance = null;
        /// <summary>
        /// Marker stored in Relation_schedule2playlist.scheduleuuid for the background playlist
        /// link; other links of a schedule carry the group number there instead, which is why many
        /// queries filter on != or == this value.
        /// </summary>
        private string BottomPlaylistType = "Bottom";
        /// <summary>
        /// Schedule rows: one row per constraint, with reservedField1 holding the group number and
        /// a null constrainCron marking a placeholder row for a schedule without constraints.
        /// </summary>
        private static ScheduleDataAccess _scheduleDataAccess;
        /// <summary>
        /// Schedule-to-playlist links; its RunInTransaction wraps every multi-step write in this
        /// class.
        /// </summary>
        private static Relation_schedule2playlistDataAccess _relation_schedule2playlistDataAccess;
        /// <summary>
        /// Read only by the Bottom-playlist lookups, to turn a link's playlistuuid into a Playlist
        /// row.
        /// </summary>
        private static PlaylistDataAccess _playlistDataAccess;
        private ScheduleBLL() { }
        /// <summary>
        /// The data-access objects are created together with the instance, so they exist only after
        /// this first call; tableName is not read.
        /// </summary>
        public static ScheduleBLL GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                _instance = new ScheduleBLL();
                _scheduleDataAccess = new ScheduleDataAccess();
                _relation_schedule2playlistDataAccess = new Relation_schedule2playlistDataAccess();
                _playlistDataAccess = new PlaylistDataAccess();
            }
            return _instance;
        }

        /// <summary>
        /// Returns -10 when adding a name that already exists, -1 on any exception, otherwise
        /// whatever RunInTransaction returns. A null scheduleData throws at the Constraints check,
        /// and the catch turns that into -1.
        /// </summary>
        public int AddOrUpdate(ScheduleData scheduleData, bool isAdd = true, string oldName = null)
        {
            try
            {
                // The existence check runs only for adds, so an update may keep its own name
                // without tripping -10.
                if (isAdd && IsExisted(scheduleData?.Name))
                {
                    return -10;
                }
                // With no constraints the schedule is still persisted as a single placeholder row,
                // without cron or relation links, so it keeps showing up by name.
                if (scheduleData.Constraints == null || scheduleData.Constraints?.Count == 0)
                {

                    var scModel = new Schedule_constraint()
                    {
                        // 定时策略
                        Id = scheduleData.Id,
                        name = scheduleData.Name,      // 定时策略名称
                        height = scheduleData.height,
                        width = scheduleData.width,
                        remark = scheduleData.remark,
                        risplayScreen = scheduleData.risplayScreen,
                        Series = scheduleData.Series,
                        equipment = scheduleData.equipment
                    };
                    // The placeholder path returns here and never reaches the constraint mapping
                    // below.
                    return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
                    {
                        // oldName is set when a schedule is renamed: rows and links under the
                        // previous name are removed so they do not survive next to the new ones.
                        if (oldName != null)
                        {
                            // 更新定时策略数据
                            _scheduleDataAccess.Delete(x => x.name == oldName);
                            // Links marked Bottom are kept, so the background playlist stays
                            // attached across an edit.
                            _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == oldName && x.scheduleuuid != BottomPlaylistType);
                        }
                        // 更新定时策略数据
                        _scheduleDataAccess.Delete(x => x.name == scheduleData.Name);
                        // 更新媒体是策略包含的播放列表
                        _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == scheduleData.Name && x.scheduleuuid != BottomPlaylistType);

                        // Inserted only after the deletes, so the schedule keeps exactly this one
                        // row.
                        _scheduleDataAccess.Insert(scModel);
                    });
                }
                // Each constraint becomes one row, and the schedule-level fields are copied onto
                // every row.
                var AddList = scheduleData.Constraints?.Select((x, i) =>
                {
                    // Priority packs group and position: GroupID 3 with the constraint at index 2
                    // gives 3*10000000+2 = 30000002. A GroupID above 214 takes the product past
                    // the int range.
                    var sc = new Schedule_constraint()
                    {
                        // 定时策略
                        constrainCron = Newtonsoft.Json.JsonConvert.SerializeObject(x.cron),          // 定时的时间模式
                        constraintDuration = x.duration,                              // 持续时间
                        constraintEndTime = x.endTime.ToString(),                     // 结束时间
                        constraintid = x.Id,                                          // 介质播放列表默认第一个
                        constraintname = x.name,                                      // 介质播放列表名称
                        constraintPriority = (scheduleData.GroupID * 10000000 + i).ToString(),// 优先级，优先级 = 定时策略的组号 + 定时策略的编号，无小数点
                        constraintRepeatCount = x.repeatCount,                        // 重复出现的次数
                        constraintRules = x.rules,                                    // 定时规则
                        constraintStartTime = x.startTime.ToString(),                 // 规则开始时间

                        Id = scheduleData.Id,
                        name = scheduleData.Name,      // 定时策略名称
                        reservedField1 = scheduleData.GroupID.ToString(),      // 定时分组
                        desktop_updateTime = DateTime.Now,
                        dateEditTag = scheduleData.DateEditTag,
                        width = scheduleData.width,
                        height = scheduleData.height,
                        remark = scheduleData.remark,
                        risplayScreen = scheduleData.risplayScreen,
                        Series = scheduleData.Series,
                        equipment = scheduleData.equipment,

                    };
                    // The placeholder row of the no-constraint path has no counterpart here; every
                    // row built in this block carries a serialized cron.
                    return sc;
                }).ToList();
                // Same delete-then-insert order as above: the old and current names are cleared of
                // rows and non-Bottom links before the new rows go in.
                return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
                {
                    if (oldName != null)
                    {
                        // 更新定时策略数据
                        _scheduleDataAccess.Delete(x => x.name == oldName);
                        _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == oldName && x.scheduleuuid != BottomPlaylistType);
                    }

                    // 更新定时策略数据
                    _scheduleDataAccess.Delete(x => x.name == scheduleData.Name);
                    // 更新媒体是策略包含的播放列表
                    _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == scheduleData.Name && x.scheduleuuid != BottomPlaylistType);

                    // The new rows are inserted before the links. RelationList is inserted
                    // unfiltered here, unlike the list overload, which drops Bottom entries.
                    _scheduleDataAccess.Insert(AddList);
                    // 增加播放单和定时策略的关系
                    _relation_schedule2playlistDataAccess.Insert(scheduleData.RelationList);
                });

            }

            catch (Exception)
            {

                return -1;
            }

        }


        /// <summary>
        /// List form for a schedule that has several groups. Every item is expected to carry the
        /// same Name, because deletes and the duplicate check use only the first item's name. An
        /// empty list returns -1; a null list throws on indexing, and the catch also returns -1.
        /// </summary>
        public int AddOrUpdate(List<ScheduleData> scheduleDataList, bool isAdd = true, string oldName = null)
        {
            try
            {
                // A null list gives null == 0, which is false, so only an empty list stops here.
                if (scheduleDataList?.Count == 0)
                {
                    return -1;
                }
                if (isAdd && IsExisted(scheduleDataList[0]?.Name))
                {
                    return -10;
                }
                // The placeholder path applies only to a single group without constraints; several
                // empty groups fall through and insert no rows at all.
                if (scheduleDataList.Count == 1 && (scheduleDataList[0].Constraints == null || scheduleDataList[0].Constraints?.Count == 0))
                {
                    // Unlike the single-item overload, this placeholder copies only Id, name and
                    // dateEditTag.
                    var scModel = new Schedule_constraint()
                    {
                        // 定时策略
                        Id = scheduleDataList[0].Id,
                        name = scheduleDataList[0].Name,      // 定时策略名称
                        dateEditTag = scheduleDataList[0].DateEditTag,
                    };
                    return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
                    {
                        if (oldName != null)
                        {
                            // 更新定时策略数据
                            _scheduleDataAccess.Delete(x => x.name == oldName);
                            _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == oldName && x.scheduleuuid != BottomPlaylistType);
                        }
                        // 更新定时策略数据
                        _scheduleDataAccess.Delete(x => x.name == scheduleDataList[0].Name);
                        // 更新媒体是策略包含的播放列表
                        _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == scheduleDataList[0].Name && x.scheduleuuid != BottomPlaylistType);

                        // One placeholder row replaces everything stored under the name.
                        _scheduleDataAccess.Insert(scModel);
                    });
                }

                // Rows of all groups are collected first, so they are inserted in one call inside
                // the transaction.
                var AddList = new List<Schedule_constraint>();
                // The index i restarts at 0 for each group, so priorities are unique only within a
                // group and are kept apart across groups by GroupID.
                foreach (var item in scheduleDataList)
                {
                    // Null constraints are filtered out before Select, so i counts only the kept
                    // ones: constraints [a, null, b] get indices 0 and 1.
                    AddList.AddRange((item.Constraints ?? Enumerable.Empty<ScheduleConstraintData>()).Where(x => x != null).Select((x, i) =>
                    {
                        var sc = new Schedule_constraint()
                        {
                            // 定时策略
                            constrainCron = Newtonsoft.Json.JsonConvert.SerializeObject(x.cron),          // 定时的时间模式
                            constraintDuration = x.duration,                              // 持续时间
                            constraintEndTime = x.endTime.ToString(),                     // 结束时间
                            constraintid = x.Id,                                          // 介质播放列表默认第一个
                            constraintname = x.name,                                      // 介质播放列表名称
                            constraintPriority = (item.GroupID * 10000000 + i).ToString(),// 优先级，优先级 = 定时策略的组号 + 定时策略的编号，无小数点
                            constraintRepeatCount = x.repeatCount,                        // 重复出现的次数
                            constraintRules = x.rules,                                    // 定时规则
                            constraintStartTime = x.startTime.ToString(),                 // 规则开始时间

                            Id = item.Id,
                            name = item.Name,
                            reservedField1 = item.GroupID.ToString(),      // 定时分组
                            desktop_updateTime = DateTime.Now,

                            dateEditTag = item.DateEditTag,
                            width = item.width,
                            height = item.height,
                            remark = item.remark,
                            risplayScreen = item.risplayScreen,
                            Series = item.Series,
                            equipment = item.equipment
                        };
                        // Each row carries its own group's GroupID in reservedField1; readers
                        // later regroup rows by this value.
                        return sc;
                    }));

                }
                // Only the first item's name is cleared, so any item with a different Name keeps
                // its old rows next to the new ones.
                return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
                {
                    if (oldName != null)
                    {
                        // 更新定时策略数据
                        _scheduleDataAccess.Delete(x => x.name == oldName);
                        // Bottom links survive the rename and the edit here too.
                        _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == oldName && x.scheduleuuid != BottomPlaylistType);
                    }

                    // 更新定时策略数据
                    _scheduleDataAccess.Delete(x => x.name == scheduleDataList[0].Name);
                    // 更新媒体是策略包含的播放列表
                    _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == scheduleDataList[0].Name && x.scheduleuuid != BottomPlaylistType);

                    // All groups' rows are inserted before any links are added.
                    _scheduleDataAccess.Insert(AddList);

                    // Each group's links are inserted with Bottom entries removed, so this path
                    // never creates or duplicates the background link.
                    foreach (var item in scheduleDataList)
                    {
                        // 增加播放单和定时策略的关系
                        _relation_schedule2playlistDataAccess.Insert(item.RelationList.Where(x => x.scheduleuuid != BottomPlaylistType));
                    }
                });
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>     ///  定时策略是否存在
        /// </summary>
        /// <param name="scheduleDataName">定时策略名称</param>
        /// <returns>存在返回ture,不存在返回false</returns>
        public bool IsExisted(string scheduleDataName)
        {
            // The match ignores case through ToLower on both sides: "Lobby" and "LOBBY" count as
            // the same schedule. A null scheduleDataName, or a stored row with a null name, throws
            // here; IsExisted does not catch it.
            var Model = _scheduleDataAccess.Entities?.FirstOrDefault(x => x.name.ToLower() == scheduleDataName.ToLower());
            return Model != null;
        }

        /// <summary>
        /// 删除定时策略
        /// ///  根据Guid删除单个定时策略数据
        /// </summary>
        /// <param name="scheduleData">定时策略数据</param>
        /// <returns>成功返回1，失败 - 1</returns>
        public int Delete(ScheduleData scheduleData)
        {
            try
            {

                var model = new Schedule_constraint()
                {
                    uuid = scheduleData.Guid,
                };
                return _scheduleDataAccess.Delete(model) ? 1 : -1;

            }
            catch (Exception)
            {

                return -1;
            }
        }
        /// <summary>
        /// Removes a playlist from every schedule that uses it. name is matched against
        /// constraintname, the playlist name, not the schedule name. Returns 1 unless an exception
        /// occurs, then -1.
        /// </summary>
        public int Delete(Guid guid, string name)
        {
            try
            {
                var Result = 1;
                // Finds every constraint row, in any schedule, whose constraint refers to this
                // playlist.
                var GroupScheduleConstraintList = _scheduleDataAccess.Select(x => x.constraintname == name).ToList();
                if (GroupScheduleConstraintList?.Count > 0)
                {

                    // Handles each affected schedule separately, grouped by schedule name.
                    foreach (var groupitem in GroupScheduleConstraintList?.GroupBy(x => x.name))
                    {
                        // The group count of the schedule decides how much is removed.
                        // GetModelByName returns null on failure, which leads to the else branch
                        // with a null FirstModel, so nothing is removed.
                        var DataList = GetModelByName(groupitem.Key);
                        // With two or more groups, only the matching rows go, together with every
                        // link of their group (matched by group number in scheduleuuid).
                        if (DataList?.Count > 1)
                        {
                            foreach (var SDitem in groupitem)
                            {
                                _relation_schedule2playlistDataAccess.Delete(x => x.scheduleuuid == SDitem.reservedField1 && x.scheduleName == SDitem.name);
                                _scheduleDataAccess.Delete(x => x.uuid == SDitem.uuid);
                            }
                        }
                        else
                        {
                            // With at most one group, the schedule is reset to a bare placeholder
                            // row.
                            var FirstModel = DataList?.FirstOrDefault();
                            if (FirstModel != null)
                            {
                                var Schedule_constraint = new Schedule_constraint
                                {
                                    Id = FirstModel.Id,
                                    name = FirstModel.Name
                                };
                                // No Bottom filter here: the background link of this schedule is
                                // removed too.
                                _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == FirstModel.Name);
                                _scheduleDataAccess.Delete(x => x.name == FirstModel.Name);
                                // The placeholder keeps the schedule name listed after all its
                                // constraint rows are gone.
                                _scheduleDataAccess.Insert(Schedule_constraint);
                            }
                        }
                    }
                }
                else
                {
                    // When no constraint uses the playlist, it can still be a schedule's
                    // background, so only Bottom links pointing at this guid are removed.
                    _relation_schedule2playlistDataAccess.Delete(x => x.playlistuuid == guid && x.scheduleuuid == BottomPlaylistType);
                }

                return Result;


            }
            catch (Exception)
            {

                return -1;
            }
        }
        /// <summary>   根据定时策略名称获取实体List
        /// 
        /// </summary>
        /// <param name="scheduleName"></param>
        /// <returns></returns>
        public List<PlayListData> GetPlayListDataByName(string scheduleName)
        {
            try
            {
                List<PlayListData> Result = new List<PlayListData>();
                // Rows are grouped by group number; the per-group ScheduleData and Constraints
                // built below exist only while the loop runs.
                var GroupScheduleConstraintList = _scheduleDataAccess.Select(x => x.name == scheduleName).GroupBy(x => x.reservedField1);
                foreach (var GroupItem in GroupScheduleConstraintList)
                {
                    var ScheduleDataItem = new ScheduleData();
                    ScheduleDataItem.Constraints = new ObservableCollection<ScheduleConstraintData>(GroupItem?.Select(x =>
                    {
                        ScheduleConstraintData ScheduleConstraintDataItem;
                        // RelationList is never filled in this method, so this test passes for
                        // every row and each row's playlist is looked up.
                        if (!(ScheduleDataItem.RelationList?.Count > 0))
                        {
                            try
                            {
                                // A failed lookup, including a null result that throws at .uuid,
                                // is swallowed, and only that row's playlist is skipped.
                                var PlayListData = PlayListModelBLL.GetInstance().GetDetailedByName(x.constraintname);
                                // Deduplicates by playlist uuid: three rows that name the same
                                // playlist add it once.
                                if (Result.FirstOrDefault(xx => xx.uuid == PlayListData.uuid) == null)
                                {
                                    Result.Add(PlayListData);
                                }
                            }
                            catch (Exception)
                            {
                            }

                        }
                        ScheduleConstraintDataItem = new ScheduleConstraintData()
                        {

                        };
                        return ScheduleConstraintDataItem;
                    })?.Where(x => x != null)?.ToList());
                }

                return Result;
            }

            catch (Exception)
            {

                return null;
            }
        }
        /// <summary>
        /// Builds one ScheduleData per group of the named schedule. Returns an empty list when no
        /// row has the name, and null when any row throws, for example a constraint row with a null
        /// start or end time string.
        /// </summary>
        public List<ScheduleData> GetModelByName(string scheduleName)
        {
            try
            {
                var Results = new List<ScheduleData>();
                var GroupScheduleConstraintList = _scheduleDataAccess.Select(x => x.name == scheduleName).GroupBy(x => x.reservedField1);
                foreach (var GroupItem in GroupScheduleConstraintList)
                {
                    var ScheduleDataItem = new ScheduleData();

                    ScheduleDataItem.Constraints = new ObservableCollection<ScheduleConstraintData>(GroupItem?.Select(x =>
                    {
                        // Every row overwrites DateEditTag, so the group ends up with the last
                        // row's value.
                        ScheduleDataItem.DateEditTag = x.dateEditTag;
                        // Playlist data and links are loaded while RelationList is empty. Once it
                        // holds links, later rows skip this block; if the group has no links, each
                        // row repeats the lookup.
                        if (ScheduleDataItem.RelationList?.Count == 0)
                        {
                            long FileSize = 0;
                            try
                            {
                                // The constraint's playlist supplies the group's size, thumbnail
                                // and playlist guid; a missing playlist leaves those fields as
                                // they were.
                                var PlayListData = PlayListModelBLL.GetInstance().GetDetailedByName(x.constraintname);
                                if(PlayListData!=null)
                                {
                                    ScheduleDataItem.width = PlayListData.width;
                                    ScheduleDataItem.height = PlayListData.height;
                                    ScheduleDataItem.thumbpath = PlayListData.thumbpath;
                                    ScheduleDataItem.PalylistGuid = PlayListData.uuid;
                                    ScheduleDataItem.PlayListUpdateTime = PlayListData.desktop_updateTime;

                                }


                                // A null playlist gives Convert.ToInt64(null) = 0; any exception
                                // in the lookup also resets the size to 0.
                                FileSize += Convert.ToInt64(PlayListData?.OwnFileSize);
                            }
                            catch (Exception)
                            {
                                FileSize = 0;
                            }
                            // Keeps only this group's links (scheduleuuid equals the group
                            // number); Bottom links were already excluded by
                            // GetRelationListByName.
                            ScheduleDataItem.RelationList = GetRelationListByName(x.name)?.Where(xx => xx.scheduleuuid == GroupItem.Key).ToList();

                            ScheduleDataItem.FileSize = FileSize;//获取播放列表大小


                        }
                        ScheduleConstraintData ScheduleConstraintDataItem;
                        // A placeholder row only names the schedule and stamps its own update
                        // time; returning null drops it from Constraints.
                        if (x.constrainCron == null)
                        {
                            ScheduleDataItem.Name = x.name;
                            ScheduleDataItem.UpdateDate = x.desktop_updateTime.ToString("yyyy-MM-dd HH:mm:ss");
                            ScheduleConstraintDataItem = null;
                        }
                        else
                        {
                            ScheduleConstraintDataItem = new ScheduleConstraintData()
                            {
                                duration = x.constraintDuration, // 持续时间
                                endTime =  x.constraintEndTime, // 结束时间
                                Id = x.constraintid ?? 0,                               // 介质播放列表默认第一个
                                name = x.constraintname,                                // 介质播放列表名称
                                repeatCount = x.constraintRepeatCount ?? 0,                   // 重复出现的次数
                                rules = x.constraintRules,                              // 定时规则
                                startTime =  x.constraintStartTime,// 规则开始时间
                                uuid = x.uuid                          // 策略uuid
                            };
                            // The stored priority string is read back as int; a null string gives
                            // 0.
                            ScheduleConstraintDataItem.priority = x.constraintPriority == null ? 0 : Convert.ToInt32(x.constraintPriority); // 优先级 = 定时策略的组号 + 定时策略的编号，无小数点
                            // constrainCron holds a JSON array of strings, as written by
                            // AddOrUpdate.
                            ScheduleConstraintDataItem.cron = x.constrainCron == null ? null : new ObservableCollection<string>(JsonConvert.iJsonConvert.DeserializeObject<List<string>>(x.constrainCron));
                            ScheduleDataItem.Id = x.Id;
                            ScheduleDataItem.Name = x.name;
                            // A null reservedField1 converts to group 0.
                            ScheduleDataItem.GroupID = Convert.ToInt32(x.reservedField1);        // 定时分组
                            // The group's update time is the latest desktop_updateTime among its
                            // rows, as text in yyyy-MM-dd HH:mm:ss form.
                            ScheduleDataItem.UpdateDate = GroupItem.Max(y => y.desktop_updateTime).ToString("yyyy-MM-dd HH:mm:ss");
                            string SstartTime = null;
                            string EndTime = null;

                            // Only the text before the first "Z" is parsed. A string without "Z"
                            // leaves SstartTime null, and Convert.ToDateTime(null) yields
                            // DateTime.MinValue, so the date shows as 0001-01-01.
                            if (x.constraintStartTime.Contains("Z"))
                            {
                                SstartTime = x.constraintStartTime.Substring(0, x.constraintStartTime.IndexOf("Z"));
                            }
                            if (x.constraintEndTime.Contains("Z"))
                            {
                                EndTime = x.constraintEndTime.Substring(0, x.constraintEndTime.IndexOf("Z"));
                            }
                            // The group's StartDate and EndDate come from the last constraint row
                            // processed.
                            ScheduleDataItem.StartDate = Convert.ToDateTime(SstartTime).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
                            ScheduleDataItem.EndDate = Convert.ToDateTime(EndTime).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
                            // Each constraint adds one "start-end" time range; the invariant "T"
                            // pattern is HH:mm:ss, for example "08:30:00-17:00:00", so
                            // PadLeft(8,'0') changes only shorter output.
                            ScheduleDataItem.TimeList.Add(Convert.ToDateTime(SstartTime).ToString("T", DateTimeFormatInfo.InvariantInfo)?.PadLeft(8, '0') + "-" + Convert.ToDateTime(EndTime).ToString("T", DateTimeFormatInfo.InvariantInfo)?.PadLeft(8, '0'));


                        }
                        return ScheduleConstraintDataItem;
                    })?.Where(x => x != null)?.ToList());
                    Results.Add(ScheduleDataItem);
                }
                return Results;
            }

            catch (Exception)
            {

                return null;
            }
        }
        /// <summary>
        /// Loads rows by their uuid instead of by schedule name; otherwise it maps groups the same
        /// way as GetModelByName and also returns null on any exception.
        /// </summary>
        public List<ScheduleData> GetModelByGuid(Guid guid)
        {
            try
            {
                var Results = new List<ScheduleData>();
                var GroupScheduleConstraintList = _scheduleDataAccess.Select(x => x.uuid == guid).GroupBy(x => x.reservedField1);

                foreach (var GroupItem in GroupScheduleConstraintList)
                {
                    {
                        var ScheduleDataItem = new ScheduleData();

                        ScheduleDataItem.Constraints = new ObservableCollection<ScheduleConstraintData>(GroupItem?.Select(x =>
                        {
                            // Runs while RelationList is null or empty, the same gate as in
                            // GetModelByName.
                            if (!(ScheduleDataItem.RelationList?.Count > 0))
                            {
                                long FileSize = 0;
                                try
                                {
                                    // A failed playlist lookup, or a null result that throws at
                                    // .uuid in the Add below, resets the size to 0.
                                    var PlayListData = PlayListModelBLL.GetInstance().GetDetailedByName(x.constraintname);
                                    FileSize += Convert.ToInt64(PlayListData?.OwnFileSize);
                                    ScheduleDataItem.RelationList.Add(new Relation_schedule2playlist
                                    {
                                        playlistuuid = PlayListData.uuid,
                                        scheduleName = GroupItem.Key,
                                        scheduleuuid = x.reservedField1
                                    });


                                }
                                catch (Exception)
                                {

                                    FileSize = 0;
                                }

                                // The RelationList kept after this block is the one this call
                                // returns: every non-Bottom link of the schedule, across all of
                                // its groups.
                                ScheduleDataItem.RelationList = GetRelationListByName(x.name);

                                ScheduleDataItem.FileSize = FileSize;//获取播放列表大小


                            }
                            ScheduleConstraintData ScheduleConstraintDataItem;
                            // Placeholder rows set the name and update time only and are then
                            // filtered out.
                            if (x.constrainCron == null)
                            {
                                ScheduleDataItem.Name = x.name;

                                ScheduleDataItem.UpdateDate = x.desktop_updateTime.ToString("yyyy-MM-dd HH:mm:ss");
                                ScheduleConstraintDataItem = null;

                            }
                            else
                            {
                                ScheduleConstraintDataItem = new ScheduleConstraintData()
                                {
                                    duration = x.constraintDuration,                              // 持续时间
                                    endTime = x.constraintEndTime, // 结束时间
                                    Id = x.constraintid ?? 0,                                          // 介质播放列表默认第一个
                                    name = x.constraintname,                                      // 介质播放列表名称
                                    repeatCount = x.constraintRepeatCount ?? 0,                        // 重复出现的次数
                                    rules = x.constraintRules,                                    // 定时规则
                                    startTime = x.constraintStartTime,// 规则开始时间
                                    uuid = x.uuid                          // 策略uuid
                                };
                                ScheduleConstraintDataItem.priority = x.constraintPriority == null ? 0 : Convert.ToInt32(x.constraintPriority); // 优先级 = 定时策略的组号 + 定时策略的编号，无小数点
                                ScheduleConstraintDataItem.cron = x.constrainCron == null ? null : new ObservableCollection<string>(JsonConvert.iJsonConvert.DeserializeObject<List<string>>(x.constrainCron));
                                // Unlike GetModelByName, this path does not copy the row's Id onto
                                // the ScheduleData.
                                ScheduleDataItem.Name = x.name;
                                ScheduleDataItem.GroupID = Convert.ToInt32(x.reservedField1);        // 定时分组
                                ScheduleDataItem.UpdateDate = GroupItem.Max(y => y.desktop_updateTime).ToString("yyyy-MM-dd HH:mm:ss");
                                string SstartTime = null;
                                string EndTime = null;

                                if (x.constraintStartTime.Contains("Z"))
                                {
                                    SstartTime = x.constraintStartTime.Substring(0, x.constraintStartTime.IndexOf("Z"));
                                }
                                if (x.constraintEndTime.Contains("Z"))
                                {
                                    EndTime = x.constraintEndTime.Substring(0, x.constraintEndTime.IndexOf("Z"));
                                }
                                ScheduleDataItem.StartDate = Convert.ToDateTime(SstartTime).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
                                ScheduleDataItem.EndDate = Convert.ToDateTime(EndTime).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
                                // Same "start-end" format as in GetModelByName; the end string is
                                // parsed with invariant rules and formatted with the current
                                // culture.
                                ScheduleDataItem.TimeList.Add(Convert.ToDateTime(SstartTime).ToString("T", DateTimeFormatInfo.InvariantInfo)?.PadLeft(8, '0') + "-" + Convert.ToDateTime(EndTime, DateTimeFormatInfo.InvariantInfo).ToString("T")?.PadLeft(8, '0'));


                            }
                            return ScheduleConstraintDataItem;
                        })?.Where(x => x != null)?.ToList());

                        Results.Add(ScheduleDataItem);
                    }

                }
                return Results;
            }
            catch (Exception)
            {

                return null;
            }
        }
        /// <summary>
        /// Lists every schedule in the table with its constraints, playlist links, size and display
        /// fields. Unlike the other readers, exceptions are rethrown to the caller, not turned into
        /// null.
        /// </summary>
        public List<ScheduleData> GetModelList()
        {
            try
            {
                var Results = new List<ScheduleData>();
                // All rows are loaded once and reused for grouping, for the per-schedule scan and
                // for the size fallback.
                var AllList = _scheduleDataAccess?.Entities;
                // Ids are numbered in the order of this call's grouping, starting at 0, and are
                // not stored anywhere.
                int ItemId = 0;
                foreach (var GroupItem in AllList.GroupBy(x => x.name))
                {
                    var ScheduleDataItem = new ScheduleData();
                    ScheduleDataItem.Id = ItemId++;
                    // Filled inside the per-row lambda and copied to FileSize after the
                    // constraints are built.
                    long ScheduleDataItemFilesize = 0;
                    ScheduleDataItem.Constraints = new ObservableCollection<ScheduleConstraintData>(GroupItem?.Select((x, i) =>
                    {
                        // The scan runs for the first row; if it finds no playlist, RelationList
                        // stays empty and the same scan repeats for the next row with the same
                        // result.
                        if (!(ScheduleDataItem.RelationList?.Count > 0))
                        {
                            //计算 定时组的文件大小
                            long FileSize = 0;                           
                            // Covers every row of the schedule, in all groups, not just the
                            // current one.
                            var TmpList = AllList.Where(y => y.name == x.name)?.ToList().GroupBy(y => y.reservedField1).ToList();
                            foreach (var iitem in TmpList)
                            {
                                foreach (var jjitem in iitem)
                                {
                                    // DateEditTag becomes 2 if any row of the schedule has tag 2;
                                    // otherwise it is left unset here.
                                    if (jjitem.dateEditTag == 2)
                                    {
                                        ScheduleDataItem.DateEditTag = jjitem.dateEditTag;
                                    }
                                    // Placeholder rows name no playlist and are skipped.
                                    if (jjitem.constraintname == null)
                                    {
                                        continue;
                                    }
                                    var tmppalylistModel = PlayListModelBLL.GetInstance().GetDetailedByName(jjitem.constraintname);
                                    if(tmppalylistModel!=null)
                                    {
                                        // Sizes add up once per row, so a playlist used by two
                                        // constraints counts twice.
                                        FileSize += Convert.ToInt64(tmppalylistModel.OwnFileSize);//获取播放列表大小
                                        ScheduleDataItem.RelationList.Add(new Relation_schedule2playlist
                                        {
                                            playlistuuid = tmppalylistModel.uuid,
                                            scheduleName = GroupItem.Key,
                                            scheduleuuid = x.reservedField1
                                        });
                                    }
                                   
                                }
                            }
                            if (ScheduleDataItem.RelationList?.Count > 0)
                            {
                                // Counts distinct playlists: links to playlists A, A and B give 2.
                                ScheduleDataItem.ConstraintCount = ScheduleDataItem.RelationList.GroupBy(xx => xx.playlistuuid).Count();
                            }
                            // A background playlist adds one more to the count.
                            if (GetBottomPlaylistModel(GroupItem.Key) != null)
                            {
                                ScheduleDataItem.ConstraintCount++;
                            }

                            ScheduleDataItemFilesize = FileSize;//获取播放列表大小


                        }
                        ScheduleConstraintData ScheduleConstraintDataItem;
                        if (x.constrainCron == null)
                        {

                            ScheduleDataItem.Name = x.name;

                            ScheduleDataItem.UpdateDate = x.desktop_updateTime.ToString("yyyy-MM-dd HH:mm:ss");
                            ScheduleConstraintDataItem = null;

                        }
                        else
                        {
                            var name = x.constraintname;
                            ScheduleConstraintDataItem = new ScheduleConstraintData()
                            {
                                duration = x.constraintDuration,                              // 持续时间
                                endTime =  x.constraintEndTime, // 结束时间
                                Id = i,
                                name = name,                                      // 介质播放列表名称
                                repeatCount = x.constraintRepeatCount ?? 0,                        // 重复出现的次数
                                rules = x.constraintRules,                                    // 定时规则
                                startTime = x.constraintStartTime,// 规则开始时间
                                uuid = x.uuid,                          // 策略uuid
                                DateEditTag = x.dateEditTag
                            };
                            ScheduleConstraintDataItem.priority = x.constraintPriority == null ? 0 : Convert.ToInt32(x.constraintPriority); // 优先级 = 定时策略的组号 + 定时策略的编号，无小数点
                            ScheduleConstraintDataItem.cron = x.constrainCron == null ? null : new ObservableCollection<string>(JsonConvert.iJsonConvert.DeserializeObject<List<string>>(x.constrainCron));
                            ScheduleDataItem.Name = x.name;
                            ScheduleDataItem.GroupID = Convert.ToInt32(x.reservedField1);        // 定时分组
                            // This path takes the creation time of the last constraint row, not
                            // the latest update time used by the other readers.
                            ScheduleDataItem.UpdateDate = x.desktop_createdTime.ToString("yyyy-MM-dd HH:mm:ss");
                            string SstartTime = null;
                            string EndTime = null;

                            // Same "Z" trimming as the other readers; a time string without "Z"
                            // becomes DateTime.MinValue.
                            if (x.constraintStartTime.Contains("Z"))
                            {
                                SstartTime = x.constraintStartTime.Substring(0, x.constraintStartTime.IndexOf("Z"));
                            }
                            if (x.constraintEndTime.Contains("Z"))
                            {
                                EndTime = x.constraintEndTime.Substring(0, x.constraintEndTime.IndexOf("Z"));
                            }

                            ScheduleDataItem.StartDate = Convert.ToDateTime(SstartTime).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
                            ScheduleDataItem.EndDate = Convert.ToDateTime(EndTime).ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);

                            ScheduleDataItem.TimeList.Add(Convert.ToDateTime(SstartTime).ToString("T", DateTimeFormatInfo.InvariantInfo)?.PadLeft(8, '0') + "-" + Convert.ToDateTime(EndTime).ToString("T", DateTimeFormatInfo.InvariantInfo)?.PadLeft(8, '0'));


                        }

                        return ScheduleConstraintDataItem;
                    })?.Where(x => x != null)?.ToList());
                    // Width and height both 0 mean the schedule has no stored size, so one is
                    // derived.
                    if (GroupItem.FirstOrDefault().height == 0 && GroupItem.FirstOrDefault().width == 0)
                    {
                        // With a group number present, the size comes from the playlist of the row
                        // with the lowest reservedField1, compared as strings, so "10" sorts
                        // before "2".
                        if (!string.IsNullOrEmpty(GroupItem.FirstOrDefault().reservedField1))
                        {
                            var palylistName = AllList?.Where(x => x.name == GroupItem.Key)?.OrderBy(y => y.reservedField1)?.FirstOrDefault()?.constraintname;
                            if (palylistName != null)
                            {
                                var model = PlayListModelBLL.GetInstance().GetModelByName(palylistName);
                                if (model != null)
                                {
                                    ScheduleDataItem.height = model.height;
                                    ScheduleDataItem.width = model.width;
                                }
                            }
                        }
                        else
                        {
                            // A schedule without a group number falls back to 400 by 400.
                            ScheduleDataItem.height = 400;
                            ScheduleDataItem.width = 400;
                        }
                       
                    }
                    else
                    {
                        ScheduleDataItem.height = GroupItem.FirstOrDefault().height;
                        ScheduleDataItem.width = GroupItem.FirstOrDefault().width;
                    }
                    // The remaining display fields come from the schedule's first row; placeholder
                    // rows carry them too, since AddOrUpdate writes them there.
                    ScheduleDataItem.remark = GroupItem.FirstOrDefault().remark;
                    ScheduleDataItem.risplayScreen = GroupItem.FirstOrDefault().risplayScreen;
                    ScheduleDataItem.equipment = GroupItem.FirstOrDefault().equipment;
                    ScheduleDataItem.Series = GroupItem.FirstOrDefault().Series;
                    ScheduleDataItem.FileSize = ScheduleDataItemFilesize;//获取播放列表大小
                    Results.Add(ScheduleDataItem);
                }
                return Results;
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        ///定时策略和介质文件关系的add和update 暂时用于底图存储介质文件
        /// </summary>
        /// <param name="inputPlaylistGuid">介质播放列表文件</param>
        /// <param name="inputName">定时策略</param>
        /// <returns></returns>
        public int AddOrUpdateBottomPlaylist(string inputName, Guid inputPlaylistGuid, ScheduleData scheduleData = null)
        {
            // A null name or an empty guid only removes the existing Bottom link, so passing
            // Guid.Empty clears the background.
            if (inputName == null || inputPlaylistGuid == default(Guid))
            {
                return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
                {
                    _relation_schedule2playlistDataAccess?.Delete(x => x.scheduleName == inputName && x.scheduleuuid == BottomPlaylistType);
                });
            }
            // Delete before insert inside one transaction keeps a single Bottom link per schedule
            // through this method.
            return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
            {
                _relation_schedule2playlistDataAccess?.Delete(x => x.scheduleName == inputName && x.scheduleuuid == BottomPlaylistType);
                _relation_schedule2playlistDataAccess.Insert(
                        new Relation_schedule2playlist()
                        {
                            scheduleuuid = BottomPlaylistType,//底图在数据库中设置为Bottom
                            playlistuuid = inputPlaylistGuid,
                            scheduleName = inputName,
                        });
            });

        }
        /// <summary>
        /// 删除底图 / 视频墙底图
        /// </summary>
        /// <param name="inputName">定时策略</param>
        /// <param name="inputPlaylistGuid">介质播放列表</param>
        /// <returns></returns>
        public int DeleteBottomPlaylist(string inputName, Guid inputPlaylistGuid)
        {
            return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
            {
                _relation_schedule2playlistDataAccess?.Delete(x => x.scheduleName == inputName && x.scheduleuuid == BottomPlaylistType);
            });
        }
        /// <summary>
        /// 获取底图播放列表名称 
        /// </summary>
        /// <param name="inputName">策略名称</param>
        /// <returns></returns>
        public string GetBottomPlaylistName(string inputName)
        {
            return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
            {
                var Models = _relation_schedule2playlistDataAccess?.Select(x => x.scheduleName == inputName && x.scheduleuuid == BottomPlaylistType);
                // The loop returns on its first item, so only one link is ever looked at.
                foreach (var item in Models)
                {
                    var ScheduleDataItem = _playlistDataAccess?.Select(x => x.uuid == item.playlistuuid)?.FirstOrDefault();
                    return ScheduleDataItem?.name;
                }
                return null;
            });

        }
        /// <summary>
        /// 获取底图播放列表实体
        /// </summary>
        /// <param name="inputName">策略名称</param>
        /// <returns></returns>
        public Playlist GetBottomPlaylistModel(string inputName)
        {
            return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
            {
                var Models = _relation_schedule2playlistDataAccess?.Select(x => x.scheduleName == inputName && x.scheduleuuid == BottomPlaylistType);
                if (Models != null)
                {
                    // The query is run a second time; its first link decides which playlist is
                    // returned.
                    var Result = _relation_schedule2playlistDataAccess?.Select(x => x.scheduleName == inputName && x.scheduleuuid == BottomPlaylistType).FirstOrDefault();
                    if (Result == null)
                    {
                        return null;
                    }
                    var ScheduleDataItem = _playlistDataAccess?.Select(x => x.uuid == Result.playlistuuid)?.FirstOrDefault();
                    return ScheduleDataItem;
                }
                return null;
            });

        }

        /// <summary>
        /// Deletes every row and every link of each listed schedule, Bottom links included, all in
        /// one transaction.
        /// </summary>
        public int Delete(List<ScheduleData> scheduleDataList)
        {
            return _relation_schedule2playlistDataAccess.RunInTransaction(() =>
            {
                foreach (var item in scheduleDataList)
                {
                    _scheduleDataAccess.Delete(x => x.name == item.Name);
                    _relation_schedule2playlistDataAccess.Delete(x => x.scheduleName == item.Name);
                }
            });
        }
        ///根据名称获取ScheduleDataItem的RelationList
        private List<Relation_schedule2playlist> GetRelationListByName(string name)
        {
            return _relation_schedule2playlistDataAccess?.Select(x => x.scheduleName == name && x.scheduleuuid != BottomPlaylistType)?.ToList();
        }

        /// <summary>
        /// 根据定时策略名称获取包含的介质所有文件夹的播放单实体 bottom也加上了
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, PlayListData> GetPlayListDataListAllByName(string name)
        {
            Dictionary<string, PlayListData> PlayListDatas = new Dictionary<string, PlayListData>();
            foreach (var GroupItem in _relation_schedule2playlistDataAccess?.Select(x => x.scheduleName == name))
            {
                // A playlist guid that GetModelByGuid cannot resolve is still added, with whatever
                // value it returns.
                PlayListDatas.Add(GroupItem.scheduleuuid, PlayListModelBLL.GetInstance().GetModelByGuid(GroupItem.playlistuuid));
            }
            return PlayListDatas;
        }
        /// <summary>
        /// 根据定时策略名称加载所属播放列表 bottom去掉了
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<PlayListData> GetPlayListDataListByName(string name)
        {
            return ScheduleBLL.GetInstance().GetPlayListDataByName(name);
        }
        /// <summary>
        /// 根据定时策略名称加载所属播放列表
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<PlayListData> GetAllPlayListDetailsDataListByName(string name)
        {
            return _relation_schedule2playlistDataAccess?.Select(x => x.scheduleName == name)?.GroupBy(x => x.playlistuuid)?.Select(x =>
            {
                var Result = PlayListModelBLL.GetInstance().GetModelByGuid(x.Key);
                return Result;
            })?.Where(x => x != null)?.Select((x, i) =>
            {
                // Overwrites Id on each returned object with its index: three resolved playlists
                // get 0, 1 and 2.
                x.Id = i;
                return x;
            })?.ToList();
        }
        /// <summary>
        /// 根据定时策略名称加载所属播放列表
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<PlayListData> GetAllPlayListDataListByName(string name)
        {
            return _relation_schedule2playlistDataAccess?.Select(x => x.scheduleName == name)?.GroupBy(x => x.playlistuuid)?.Select(x =>
            {
                var Result = PlayListModelBLL.GetInstance().GetModelByGuid(x.Key);
                return Result;
            })?.Where(x => x != null)?.Select((x, i) =>
            {
                x.Id = i;
                return x;
            })?.ToList();
        }
        /// <summary>
        /// 获取数量
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            return _scheduleDataAccess.Count();
        }


    }
}
