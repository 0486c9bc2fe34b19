/*
 * Static helpers that open the playlist editor and build or adjust ScheduleData objects for
 * putting a playlist on a schedule. EditPlayList looks up a playlist by id and hands it to
 * EditPlaylist. EditPlaylist reloads the playlist, sizes it for a folded screen when the first
 * page border carries fold data, and shows the editor as a modal window that becomes
 * GlobalVariable.MainWindow. GetResultModel builds a new schedule and BuildAllTimeResultModel
 * rewrites an existing one in place; both produce one constraint that fires daily at midnight.
 * FlushGroupID renumbers a list of schedules by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Newtonsoft.Json;

using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.BLL.ReportData;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.DBModel.Model;
using Evtavo.ViPlex.Express.AdvancedProgram.ViewModel;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.Views.View;

namespace Evtavo.ViPlex.Express.AdvancedProgram
{
    internal static class UtilHelper
    {
        /// <summary>
        /// Quartz-style cron with fields for second, minute, hour, day of month, month and day of
        /// week. It fires at 00:00:00 on all seven weekdays, and the "?" leaves day of month unset.
        /// </summary>
        internal static string CronStrDefault = "0 0 0 ? * 1,2,3,4,5,6,7";

        #region 节目单调整大小

        /// <summary>
        /// 编辑指定的节目单
        /// </summary>
        /// <param name="obj">节目单ID</param>
        internal static void EditPlayList(Guid obj, Action action)
        {
            // If no playlist has this id, no editor opens and no usage report is sent.
            PlayListData playList = PlayListModelBLL.GetInstance().GetModelByGuid(obj);
            if (playList != null)
            {
                EditPlaylist(playList, action);
                // Runs only after the editor has closed, because EditPlaylist blocks on
                // ShowDialog.
                ReportUserData.ProgramMgReport("express_program_management", playList.name, "Express编辑节目", true);
            }
        }

        /// <summary>
        /// 播放列表界面渲染
        /// </summary>
        internal static void EditPlaylist(PlayListData pm, Action action, PlaylistEditViewType viewType = PlaylistEditViewType.OnlyPlaylist, bool isInterrupt = false)
        {
            try
            {
                // Unless an interrupt playlist is being inserted, the model is reloaded by uuid,
                // so the editor works on the stored copy and not on the object passed in.
                // Interrupt playlists are used exactly as given.
                if (!isInterrupt)
                {
                    pm = PlayListModelBLL.GetInstance().GetModelByGuid(pm.uuid);
                }
                // Any scene without a page stops the method before a window is created, showing
                // the ErrorCodeInfo21 resource text in red in the waiting box.
                foreach (var item in pm?.sceneItems)
                {
                    if (item.page == null)
                    {
                        WaitingBox.ShowResource("ErrorCodeInfo21", Colors.Red, 5);
                        return;
                    }
                }
                try
                {
                    FoldModel screenFoldInfoModel = null;
                    if (screenFoldInfoModel != null)
                    {
                        pm.sceneItems.FirstOrDefault().page.border.Fold = screenFoldInfoModel as FoldModel;
                        if (screenFoldInfoModel.Orientation == "VERTICAL")
                        {
                            pm.width = screenFoldInfoModel.RealWidth / screenFoldInfoModel.Count;
                            pm.height = screenFoldInfoModel.RealHeight * screenFoldInfoModel.Count;
                        }
                        else
                        {
                            pm.height = screenFoldInfoModel.RealHeight / screenFoldInfoModel.Count;
                            pm.width = screenFoldInfoModel.RealWidth * screenFoldInfoModel.Count;
                        }
                        screenFoldInfoModel = null;
                    }
                    else
                    {
                        FoldModel boundsModel = null;
                        try
                        {
                            // Fold data is read from the page border of the first scene. A missing
                            // scene, page or border leaves boundsModel null through the catch, and
                            // the playlist is then edited as a normal one.
                            if (pm.sceneItems.FirstOrDefault().page.border != null)
                            {
                                boundsModel = pm.sceneItems.FirstOrDefault().page.border.Fold;
                            }
                        }
                        catch (Exception)
                        {
                            boundsModel = null;
                        }
                        // Fold data switches the view to FoldScreen and resizes the playlist. For
                        // example, a VERTICAL fold with RealWidth 1920, RealHeight 540 and Count 2
                        // gives width 960 and height 1080. Any other orientation divides the
                        // height by Count and multiplies the width by it instead.
                        if (boundsModel != null)
                        {
                            viewType = PlaylistEditViewType.FoldScreen;
                            if (boundsModel.Orientation == "VERTICAL")
                            {
                                pm.width = boundsModel.RealWidth / boundsModel.Count;
                                pm.height = boundsModel.RealHeight * boundsModel.Count;
                            }
                            else
                            {
                                pm.height = boundsModel.RealHeight / boundsModel.Count;
                                pm.width = boundsModel.RealWidth * boundsModel.Count;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // The caller's action is handed to the editor through CloedExpansion.
                Evtavo.ViPlex.Express.PlayList.View.PlayList_EditWindow _playList = new Evtavo.ViPlex.Express.PlayList.View.PlayList_EditWindow();
                (_playList as Evtavo.ViPlex.Express.PlayList.View.PlayList_EditWindow).CloedExpansion = action;
                GlobalVariable.PlayListEditWindow = _playList;

                // The editor opens 10 units right of and below the top-left corner of the main
                // window.
                _playList.Left = GlobalVariable.MainWindow.Left + 10;
                _playList.Top = GlobalVariable.MainWindow.Top + 10;
                var model = _playList.DataContext as PlaylistViewModelBase;
                model.IsInsertPlay = isInterrupt;
                model.PlayListModel = pm;
                model.ViewType = viewType;
                // A JSON snapshot of the playlist as it stood when the editor opened is kept
                // alongside the live model.
                model.TempPlayListModel = iJsonConvert.SerializeObject(pm);

                // Owner is set from the current main window before GlobalVariable.MainWindow is
                // replaced by the editor. Reversing the two steps would point Owner at the editor
                // itself.
                _playList.Owner = GlobalVariable.MainWindow;
                GlobalVariable.MainWindow = _playList;

                // ShowDialog blocks until the user closes the editor.
                _playList.ShowDialog();
                bool isChanged = model.IsChangedPlaylistItem;
                
            }
            catch (Exception)
            {
                // The outer catch rethrows unchanged, so any failure in loading or showing the
                // editor reaches the caller.
                throw;
            }
        }

        /// <summary>
        /// 获取节目分享排期的结果Model
        /// </summary>
        /// <param name="scheduleName"></param>
        /// <param name="playList"></param>
        /// <param name="isAllEffective">是否全部有效</param>
        /// <returns></returns>
        internal static ScheduleData GetResultModel(string scheduleName, PlayListData playList, bool isAllEffective = false)
        {
            // The single relation ties the new schedule to the playlist through the playlist uuid
            // and the schedule name.
            ScheduleData result_scheduleData = new ScheduleData() { Name = scheduleName };
            result_scheduleData.RelationList = new List<Relation_schedule2playlist>
                {
                    new Relation_schedule2playlist
                    {
                        playlistuuid = playList.uuid,
                        scheduleName = scheduleName
                    }
                };
            #region 每天0点立即执行一次 

            var dailyCron = CronStrDefault;

            // One NORMAL constraint named after the playlist, with rule TIMES, repeatCount 1 and
            // priority 1000.
            var dCons = new ScheduleConstraintData()
            {
                name = playList.name,
                type = "NORMAL",
                rules = "TIMES",
                repeatCount = 1,
                priority = 1000
            };
            // The default range runs from the fixed far-past start to the far-future end. The
            // schedule's date strings and the constraint's times are set as pairs so that they
            // agree.
            result_scheduleData.StartDate = "1970-01-01";
            dCons.startTime = DateTimeHelper.GetDateTime("1970-01-01", "00:00:00");

            result_scheduleData.EndDate = "4012-01-01";
            dCons.endTime = DateTimeHelper.GetDateTime("4012-01-01", "23:59:59");
            // Without isAllEffective, the range starts today instead of 1970. The start date is
            // kept the same on the schedule and on the constraint.
            if (!isAllEffective)
            {
                result_scheduleData.StartDate = DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                dCons.startTime = DateTimeHelper.GetDateTime(result_scheduleData.StartDate, "00:00:00");
            }
            // The constraint carries the daily midnight cron, and the constraint is the only entry
            // in Constraints.
            dCons.cron.Add(dailyCron);
            result_scheduleData.Constraints.Add(dCons);

            //为兼容之前的查询页面，需要的方式
            result_scheduleData.DateEditTag = 0;

            #endregion
            // DateEditTag 0 marks the schedule as the simple, unedited kind. This is what the
            // publish-notes converter shows as "/".
            return result_scheduleData;
        }

        /// <summary>
        /// 构建全时段方式
        /// </summary>
        /// <param name="scheduleData"></param>
        internal static ScheduleData BuildAllTimeResultModel(ScheduleData scheduleData)
        {
            // Changes and returns the same instance. TimeList is cleared and every existing
            // constraint is replaced by one all-time constraint.
            scheduleData.TimeList = null;
            #region 每天0点立即执行一次 

            var dailyCron = "0 0 0 ? * 1,2,3,4,5,6,7";

            // The new constraint keeps only the name of the first existing constraint, so that
            // name is read before the Clear below removes it.
            var dCons = new ScheduleConstraintData()
            {
                name = scheduleData.Constraints.FirstOrDefault().name,
                type = "NORMAL",
                rules = "TIMES",
                repeatCount = 1,
                priority = 1000
            };
            scheduleData.Constraints.Clear();
            scheduleData.StartDate = "1970-01-01";
            dCons.startTime = DateTimeHelper.GetDateTime("1970-01-01", "00:00:00");

            scheduleData.EndDate = "4012-01-01";
            dCons.endTime = DateTimeHelper.GetDateTime("4012-01-01", "23:59:59");

            // The cron text is the same daily-midnight value as CronStrDefault.
            dCons.cron.Add(dailyCron);
            scheduleData.Constraints.Add(dCons);

            //为兼容之前的查询页面，需要的方式
            scheduleData.DateEditTag = 0;
            #endregion
            return scheduleData;
        }

        /// <summary>
        /// 刷新GroupID
        /// </summary>
        /// <param name="schedulDatas"></param>
        internal static void FlushGroupID(List<ScheduleData> schedulDatas)
        {
            // For example, three schedules get GroupID 1, 2 and 3 in list order. The scheduleuuid
            // of each relation becomes "1", "2" or "3" to match, except relations marked "Bottom",
            // which keep that value.
            int groupId = 1;
            foreach (var item in schedulDatas)
            {
                item.GroupID = groupId;
                // Select returns the same relation objects, so they are changed in place and
                // ToList only builds a new list holding them.
                item.RelationList = item.RelationList.Select(x =>
                {
                    if (x.scheduleuuid != "Bottom")
                        x.scheduleuuid = groupId.ToString();
                    return x;
                })?.ToList();
                groupId++;
            }
        }
        #endregion
    }
}
