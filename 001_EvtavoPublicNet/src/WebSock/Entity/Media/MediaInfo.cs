/*
 * Pairs a widget with start and end times in milliseconds; the constructor sets only the widget,
 * so the times stay 0 and the flag stays false.
 */
using System.Collections.Generic;

namespace Evtavo.Public.Net.WebSock.Entity.Media
{
    public class MediaInfo
    {
        public Widget widget;
        public long mStartTimeMillis;
        public long mEndTimeMillis;
        public bool mIsEndedByAbsoluteTime;
        List<ConstraintOfValidTime> constraintOfValidTimes;
        public MediaInfo(Widget widget)
        {
            this.widget = widget;
        }
    }
}
