/*
 * Holds a validity window as a start and end time plus a list of cron schedules, exposed through
 * getter and setter pairs. Until they are set, both times are DateTime.MinValue and the list is
 * null, so callers must check the list for null before iterating.
 */
using System;
using System.Collections.Generic;

namespace Evtavo.Public.Net.WebSock.Entity.Media
{
    class ConstraintOfValidTime
    {
        private DateTime startTime;

        private DateTime endTime;

        private List<CronSchedule> cronScheduleList;

        public DateTime getStartTime()
        {
            return startTime;
        }

        public void setStartTime(DateTime startTime)
        {
            this.startTime = startTime;
        }

        public DateTime getEndTime()
        {
            return endTime;
        }

        public void setEndTime(DateTime endTime)
        {
            this.endTime = endTime;
        }

        public List<CronSchedule> getCronScheduleList()
        {
            return cronScheduleList;
        }

        public void setCronScheduleList(List<CronSchedule> cronScheduleList)
        {
            this.cronScheduleList = cronScheduleList;
        }
    }
}
