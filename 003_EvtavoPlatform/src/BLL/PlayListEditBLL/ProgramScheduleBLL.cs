/*
 * Builds a seven-day schedule table, Sunday to Saturday, from a playlist's scenes and their time
 * constraints, one displayed week at a time. GetLoadScheduleData sets the default week to the
 * current week; if no constraint touches it, it jumps to the week of the earliest later
 * constraint. GetDefultScheduleData, GetNextScheduleData and GetLastScheduleData then rebuild the
 * table for the default, following or previous week. The shown week lives in _curWeekDateSpan and
 * is moved in place, so results depend on call order, and GetLoadScheduleData must run first
 * because only it fills the default week.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using System;
using System.Collections.Generic;

namespace Evtavo.Platform.BLL.PlayListEditBLL
{
    public class ProgramScheduleBLL
    {
        /// <summary>
        /// Sunday-to-Saturday span of the current week, set only by InitDefultWeekDateSpan during
        /// GetLoadScheduleData.
        /// </summary>
        private WeekDateSpan _defultWeekDateSpan;
        /// <summary>
        /// Week currently shown; the next and last steps shift it by seven days in place, and the
        /// load and default paths reset it.
        /// </summary>
        private WeekDateSpan _curWeekDateSpan;
       
        private PlayListData _playListData;
        /// <summary>
        /// Start and end of the last index-0 constraint passed to AddPageData, whose dates the
        /// later constraints of the same scene take over.
        /// </summary>
        private WeekDateSpan _firstConstraintDateSpan;

        public PlayListData PlayListData
        {
            get { return _playListData; }
            set { _playListData = value; }
        }
        
        public ProgramScheduleBLL()
        {
            _defultWeekDateSpan = new WeekDateSpan();
            _curWeekDateSpan = new WeekDateSpan();
            _firstConstraintDateSpan = new WeekDateSpan();
            PlayListData = new PlayListData();
        }

        public SchedulData GetDefultScheduleData()
        {
            // Resets the shown week so that later next and last calls step from the default week.
            _curWeekDateSpan.StartDate = _defultWeekDateSpan.StartDate;
            _curWeekDateSpan.EndDate = _defultWeekDateSpan.EndDate;
            return GetSpecifyDateRangeScheduleConstraint(_defultWeekDateSpan);
        }

        /// <summary>
        /// 获取加载Schedule 的数据集
        /// </summary>
        /// <returns>存储Schedule 数据结构的 SchedulData</returns>
        public SchedulData GetLoadScheduleData()
        {
            return InitPlayListDataScheduleConstraints();
        }

        public SchedulData GetNextScheduleData()
        {
            return GetSpecifyDateRangeScheduleConstraint(GetNextWeekDateSpan());
        }

        public SchedulData GetLastScheduleData()
        {
            return GetSpecifyDateRangeScheduleConstraint(GetLastWeekDateSpan());
        }

        private SchedulData InitPlayListDataScheduleConstraints()
        {
            SchedulData schedulData = InitScheduleData();

            bool isNotForeverCommonExit = false;
        
           

            if (PlayListData == null)
            {
                return schedulData;
            }


            //判断是否存在不是 Forever exceed 约束条件，首先初始化默认周约束时间
            InitDefultWeekDateSpan();

            //记录第一个页面结束日期最靠前的一个约束日期，用来在没有Forever 以及没有显示周的时间的页面时，显示该页面所在的周
            DateTime tempEarlyDateTime = DateTime.Now;
            // First pass over the default week. Forever constraints are always added, and dated
            // ones only if their range overlaps the week. Among ranges lying wholly after the
            // week, the earliest start date is kept for the fallback pass.
            foreach (SceneData item in PlayListData?.sceneItems)
            {
                //由于这信息是 在创建 页面时候保存到PlayListData中，所以对此数据结构的 start 和 end 不需要去除 时分秒
                //首先处理第一个约束
                DateTime startDateTime = new DateTime();
                DateTime endDateTime = new DateTime();
                
                // Only constraint 0 supplies the dates compared below, so all constraints of a
                // scene pass or fail the week check together. AddPageData therefore always sees a
                // scene's constraint 0 before its later ones.
                for (int i = 0; i < item?.constraints.Count; i++)
                {
                    if (i == 0)
                    {
                        startDateTime = DateTime.Parse(item?.constraints[i].startTime.Split('T')[0]);
                        endDateTime = DateTime.Parse(item?.constraints[i].endTime.Split('T')[0]);
                    }

                    
                    // The forever flag of constraint 0 is copied onto every constraint of the
                    // scene and written back into PlayListData, so a scene is treated as wholly
                    // forever or wholly dated.
                    item.constraints[i].isNotForever = item?.constraints[0].isNotForever;
                    if (!(item?.constraints[i].isNotForever).Value)
                    {
                        //首先判断约束是否为Forever

                        //是Forever，第一个约束的时间一定符合当前的周约束时间,只需要在当前周约束数据结构中加入对应数据即可
                        //同时，既然可以加入数据，那么一定存在不符合的条件
                        AddPageData(i,schedulData, item?.page.name, item?.constraints[i], _defultWeekDateSpan);
                        isNotForeverCommonExit = true;
                    }
                    else//第一个约束不是Forever
                    {

                        //判断起始时间
                        if (_defultWeekDateSpan.StartDate.Date.CompareTo(endDateTime) > 0)
                        {
                            // The range ended before the week's Sunday, so this scene has nothing
                            // to show in it.
                            continue;
                        }
                
                        //判断结束时间
                        if (_defultWeekDateSpan.EndDate.Date.CompareTo(startDateTime) < 0)
                        {
                            //页面最早出现在显示周，记录该时间，然后可能需要显示该周
                            //若tempEarlyDateTime 不为空，只需加入[比tempEarlyDateTime更靠前的日期]
                            if (tempEarlyDateTime.Date == DateTime.Now.Date)
                            {
                                // tempEarlyDateTime starts at the current time, and a date equal
                                // to today counts as not yet set; after that, an earlier or equal
                                // start replaces it. Example: ranges starting in three and in ten
                                // days leave the one in three days.
                                tempEarlyDateTime = startDateTime;
                            }
                            else if (tempEarlyDateTime.Date.CompareTo(startDateTime) >= 0)
                            {
                                tempEarlyDateTime = startDateTime;
                            }
                            continue;
                        }
                        
                        //表示第一个约束条件在显示周内，直接进行后续工作即可
                        AddPageData(i, schedulData, item?.page.name, item?.constraints[i], _defultWeekDateSpan);
                        isNotForeverCommonExit = true;
                    }
                }

                // Reset after every scene, so the shown week equals the default week unless the
                // fallback pass below moves it.
                _curWeekDateSpan.StartDate = _defultWeekDateSpan.StartDate;
                _curWeekDateSpan.EndDate = _defultWeekDateSpan.EndDate;
            }

            //不存在页面约束时间在默认显示周内，这时不需要管该页面第二个约束，本次不显示 该页面
            if (!isNotForeverCommonExit)
            {
                // Reached only when the first pass added nothing, so no scene here is forever and
                // every check below is a plain date-overlap test.
                bool isShowExist = false;
                // If no start lay after the default week, tempEarlyDateTime still holds the
                // current time, and this picks the current week again.
                InitWeekDateSpan(tempEarlyDateTime);

                foreach (SceneData item in PlayListData?.sceneItems)
                {
                    DateTime startDateTime = new DateTime();
                    DateTime endDateTime = new DateTime();
                    for (int i = 0; i < item?.constraints.Count; i++)
                    {
                        if (i == 0)
                        {
                            startDateTime = DateTime.Parse(item?.constraints[i].startTime.Split('T')[0]);
                            endDateTime = DateTime.Parse(item?.constraints[i].endTime.Split('T')[0]);
                        }

                        //判断显示周的起始时间
                        if (_curWeekDateSpan.StartDate.Date.CompareTo(endDateTime) > 0)
                        {
                            continue;
                        }

                        //判断显示周的结束时间
                        if (_curWeekDateSpan.EndDate.Date.CompareTo(startDateTime) < 0)
                        {
                            continue;
                        }
                        
                        // Adds against _curWeekDateSpan, so the day cells follow the week that is
                        // titled below.
                        AddPageData(i, schedulData, item?.page.name, item?.constraints[i], _curWeekDateSpan);
                        isShowExist = true;
                    }
                }

                //若不存在最小约束时间的周的页面约束时间
                //则本次选中的时间周不 不符合条件，选中为默认周
                if (!isShowExist)
                {
                    // Nothing overlaps the earliest-start week either, so the shown week falls
                    // back to the default and the table stays empty.
                    _curWeekDateSpan.StartDate = _defultWeekDateSpan.StartDate;
                    _curWeekDateSpan.EndDate = _defultWeekDateSpan.EndDate;
                }
            }

            // Titles come from _curWeekDateSpan, the week the rows were built for.
            InitWeekTitle(schedulData, _curWeekDateSpan);

            return schedulData;
        }

        /// <summary>
        /// Rebuilds the table for a given week in one pass: titles first, then each scene's
        /// constraints. Forever constraints are added regardless of dates, and dated ones only if
        /// they overlap the week. Unlike the load path, this never moves the shown week.
        /// </summary>
        private SchedulData GetSpecifyDateRangeScheduleConstraint(WeekDateSpan weekDateSpan)
        {
            SchedulData schedulData = InitScheduleData();
           
            InitWeekTitle(schedulData, weekDateSpan);

            if (PlayListData == null)
            {
                return schedulData;
            }

            foreach (SceneData item in PlayListData?.sceneItems)
            {
                //由于这信息是 在创建 页面时候保存到PlayListData中，所以对此数据结构的 start 和 end 不需要去除 时分秒
                //首先处理第一个约束
                DateTime startDateTime = new DateTime();
                DateTime endDateTime = new DateTime();
                for (int i = 0; i < item?.constraints.Count; i++)
                {
                    if (i == 0)
                    {
                        startDateTime = DateTime.Parse(item?.constraints[i].startTime.Split('T')[0]);
                        endDateTime = DateTime.Parse(item?.constraints[i].endTime.Split('T')[0]);
                    }
                    
                    // Copies the forever flag from constraint 0 as the load path does, so later
                    // constraints follow the first.
                    item.constraints[i].isNotForever = item?.constraints[0].isNotForever;
                    //首先判断约束是否为Forever,是Forever,则直接加入event组中
                    if (!(item?.constraints[i].isNotForever).Value)
                    {
                        AddPageData(i, schedulData, item?.page.name, item?.constraints[i], weekDateSpan);
                    }
                    else//不是Forever,则存在startDatetime和end DateTime，若当前约束条件不符合周条件，则忽略
                    {
                        //判断显示周的起始时间
                        if (weekDateSpan.StartDate.Date.CompareTo(endDateTime) > 0)
                        {
                            // Skipped when the first constraint's range ends before the week's
                            // Sunday or, below, starts after its Saturday; a range that only
                            // touches either end still counts as overlapping.
                            continue;
                        }

                        //判断显示周的结束时间
                        if (weekDateSpan.EndDate.Date.CompareTo(startDateTime) < 0)
                        {
                            continue;
                        }

                        AddPageData(i, schedulData, item?.page.name, item?.constraints[i], weekDateSpan);
                    }
                }
            }

            return schedulData;
        }

        /// <summary>
        /// The default week is always the Sunday-to-Saturday week around the present moment, with
        /// the time of day kept.
        /// </summary>
        private void InitDefultWeekDateSpan()
        {
            _defultWeekDateSpan.StartDate = GetDateTimeWeekFirstDaySun(DateTime.Now);
            _defultWeekDateSpan.EndDate = GetDateTimeWeekLastDaySat(DateTime.Now);
        }
        private void InitWeekDateSpan(DateTime date)
        {
            _curWeekDateSpan.StartDate = GetDateTimeWeekFirstDaySun(date);
            _curWeekDateSpan.EndDate = GetDateTimeWeekLastDaySat(date);
        }
        /// <summary>
        /// Moves the shared shown week forward in place and returns the same object, so repeated
        /// calls keep stepping.
        /// </summary>
        private WeekDateSpan GetNextWeekDateSpan()
        {
            _curWeekDateSpan.StartDate = _curWeekDateSpan.StartDate.AddDays(7);
            _curWeekDateSpan.EndDate = _curWeekDateSpan.EndDate.AddDays(7);
            return _curWeekDateSpan;
        }

        /// <summary>
        /// Steps back the same way and also strips the time of day from both ends.
        /// </summary>
        private WeekDateSpan GetLastWeekDateSpan()
        {
            _curWeekDateSpan.StartDate = _curWeekDateSpan.StartDate.Date.AddDays(-7);
            _curWeekDateSpan.EndDate = _curWeekDateSpan.EndDate.Date.AddDays(-7);
            return _curWeekDateSpan;
        }

        /// <summary>
        /// DayOfWeek counts Sunday as 0, so subtracting its value lands on Sunday of the same week;
        /// a Wednesday (3) goes back three days. The time of day is kept, and if anything throws,
        /// the current time is returned.
        /// </summary>
        private DateTime GetDateTimeWeekFirstDaySun(DateTime dateTime)
        {
            DateTime startTime = DateTime.Now;
            try
            {
                int weekNum = Convert.ToInt32(dateTime.DayOfWeek);
                startTime = dateTime.AddDays(-1 * weekNum);
            }
            catch 
            {
            }
          
            return startTime;
        }

        /// <summary>
        /// 获取一周最后一天
        /// </summary>
        /// <param name="dateTime"></param>
        private DateTime GetDateTimeWeekLastDaySat(DateTime dateTime)
        {
            DateTime endTime = DateTime.Now;
            try
            {
                int weekNum = Convert.ToInt32(dateTime.DayOfWeek);
                // Adds 6 minus the day number: a Wednesday (3) moves 7-3-1 = 3 days ahead to
                // Saturday, and a Saturday (6) stays put.
                endTime = dateTime.AddDays(7 - weekNum - 1);
            }
            catch 
            {
            }
           
            return endTime;
        }

        /// <summary>
        /// Expands one constraint into the seven day rows: cron[0] gives the weekdays and the start
        /// and end give the date range. Each matching day in range, or every matching day for a
        /// forever constraint, gets an "HH:mm - HH:mm" entry under the page's name.
        /// </summary>
        private void AddPageData(int constraintNum,SchedulData schedulData, string pageName, constraints constraint, WeekDateSpan weekDateSpan)
        {
             WeekEnum pageWeek = WeekEnumHelper.GetWeekByAllDayCorn(constraint.cron[0]);
             
             // 24:00:00 is not a valid DateTime time, so an end of day becomes 23:59:59 before
             // parsing and is displayed as 23:59.
             string endTimeString = constraint.endTime.Replace("24:00:00", "23:59:59");
             
             //将时间转换成Data，Time分开集合
             DateTime startDate = DateTime.Parse(constraint.startTime.Split('T')[0]);
             // Swapping T for a space and cutting at Z turns the stored form into a parseable date
             // and time.
             DateTime startTime = DateTime.Parse(constraint.startTime.Replace('T', ' ').Split('Z')[0]);
             DateTime endDate = DateTime.Parse(endTimeString.Split('T')[0]);
             DateTime endTime = DateTime.Parse(endTimeString.Replace('T', ' ').Split('Z')[0]);

            // Constraint 0 records its full start and end, while later constraints reuse its dates
            // and keep only their own time of day. Example: a second constraint of 14:00 to 16:00
            // yields 14:00 to 16:00 on the first constraint's dates.
            if (constraintNum==0)
            {
                _firstConstraintDateSpan.StartDate = startTime;
                _firstConstraintDateSpan.EndDate = endTime;
            }
            else
            {
                // Truncating first makes the time added below replace the first constraint's time
                // of day rather than add to it.
                _firstConstraintDateSpan.StartDate = _firstConstraintDateSpan.StartDate.Date;
                _firstConstraintDateSpan.EndDate = _firstConstraintDateSpan.EndDate.Date;
                startDate = _firstConstraintDateSpan.StartDate.Date;
                startTime = _firstConstraintDateSpan.StartDate.AddHours(startTime.Hour).AddMinutes(startTime.Minute).AddSeconds(startTime.Second);
                endDate = _firstConstraintDateSpan.EndDate.Date;
                endTime = _firstConstraintDateSpan.EndDate.AddHours(endTime.Hour).AddMinutes(endTime.Minute).AddSeconds(endTime.Second);
            }

            //将我们特有的 枚举 Enum 按照 周几 存储
            List<WeekEnum> everyWeekEnum = new List<WeekEnum>()
            { WeekEnum.Sunday,WeekEnum.Monday,WeekEnum.Tuesday,WeekEnum.Wendnesday,WeekEnum.Thursday,WeekEnum.Friday,WeekEnum.Saturday};

            int dataCount = 7;
            //每一天的数据
            for (int i = 0; i < dataCount; i++)
            {
                // Row i is the week start plus i days, and every week used here starts on Sunday,
                // so index i lines up with everyWeekEnum[i] and the title order.
                DateTime tempDt = weekDateSpan.StartDate.AddDays(i);

                //如果Schedule周横标题 当天 超出了约束日期，并且不是 Forever 约束，则当天舍弃                                       
                if(tempDt.Date.CompareTo(startDate.Date)<0||tempDt.Date.CompareTo(endDate.Date) > 0)
                {
                    // Days outside the range are skipped only for dated constraints; a forever
                    // constraint lands on every matching weekday.
                    if((constraint.isNotForever).Value)
                    continue;
                }
                
                //根据 Schedule周横标题 当天  对应数据中周几CornJson的周几enum  ，进行添加数据
                if (pageWeek.HasFlag(everyWeekEnum[i]))
                {
                    // 如果当天的 Abschedule 页面列表中已经存在当前页面数据，则更新该页面数据
                    if (!IsPageExist(schedulData.AWeekSchedule[i], pageName))
                    {
                        // A page's first time on a day creates its item, and further times for the
                        // same page that day are appended to its TimeList in the else branch, so
                        // one row holds all of that page's times.
                        PageItem tempItem = new PageItem();
                        tempItem.PageName = pageName;
                        //只存储 时分字符串
                        string tempDateString = startTime.ToString("HH:mm") + " - " + endTime.ToString("HH:mm");
                        tempItem.TimeList.Add(tempDateString);
                        schedulData.AWeekSchedule[i].PageInfoList.Add(tempItem);
                    }
                    else//若已经存在改页面的时间表，则直接更改就行
                    {
                        PageItem tempItem = GetAlreadExistPage(schedulData.AWeekSchedule[i], pageName);
                        string tempDateString = startTime.ToString("HH:mm") + " - " + endTime.ToString("HH:mm");
                        tempItem.TimeList.Add(tempDateString);
                    }
                }
            }

        }

        /// <summary>
        /// Linear scan by exact, case-sensitive page name that keeps going after a match.
        /// </summary>
        private bool IsPageExist(ADaySchedule aDaySchedule, string pageName)
        {  
            bool isPageExit = false;
            foreach (PageItem item in aDaySchedule.PageInfoList)
            {
                if(item.PageName.Equals(pageName))
                {
                    isPageExit = true;
                }
            }

            return isPageExit;
        }

        /// <summary>
        /// Returns the last item with the name, or a new PageItem outside the list when none
        /// matches; AddPageData calls it only after IsPageExist returned true.
        /// </summary>
        private PageItem GetAlreadExistPage(ADaySchedule aDaySchedule, string pageName)
        {
            PageItem pageItem = new PageItem();

            foreach (PageItem item in aDaySchedule.PageInfoList)
            {
                if (item.PageName.Equals(pageName))
                {
                    pageItem = item;
                }
            }

            return pageItem;
        }

        /// <summary>
        /// Seven empty day rows, index 0 for Sunday, in the order AddPageData and InitWeekTitle
        /// rely on.
        /// </summary>
        private SchedulData InitScheduleData()
        {
            int dataCount = 7;
            SchedulData schedulData = new SchedulData();

            for (int i = 0; i < dataCount; i++)
            {
                schedulData.AWeekSchedule.Add(new ADaySchedule());
            }

            return schedulData;
        }

        /// <summary>
        /// Sets each row's title to the localized name looked up by its English day-name key, and
        /// its date to yyyy-MM-dd, counting from the week's Sunday.
        /// </summary>
        private void InitWeekTitle(SchedulData schedulData, WeekDateSpan date)
        {
            int dataCount = 7;
            List<string> dateString = new List<string>()
            { "Sunday","Monday","Tuesday","Wednesday","Thursday","Friday","Saturday"};

            for (int i = 0; i < dataCount; i++)
            {
                DateTime tempDt = date.StartDate.AddDays(i);
                string tempString = Global.ResourceDictionaryManager.GetResource(dateString[i]);
                schedulData.AWeekSchedule[i].Title = tempString;
                schedulData.AWeekSchedule[i].Date = tempDt.Date.ToString("yyyy-MM-dd");
            }
        }


    }
}
