/*
 * Describes one time zone for display, with names in several languages and two offset strings.
 * When Global.DataUtil.SelectTime falls in daylight saving time for TimeZoneID, as judged by
 * java.util.TimeZone, Offset and UTCOffset report one hour more than stored. NormalOffset and the
 * setters work with the stored text unchanged.
 */
using System;
using java.util;
using Evtavo.Platform.DAL.Player.Access.Version;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.TimeManage.Model
{
    public class CustomeTimeZone
    {
        private string offSet;
        private string uctOffset;

        public string TimeZoneID { get; set; }
        public string ChineseName { get; set; }
        public string JPName { get; set; }

        /// <summary>
        /// The stored text must look like three letters, a sign and hours, then a colon and
        /// minutes. Substring(3) keeps the signed hours. In daylight time, "GTM+08:00" reads as
        /// "GTM+09:00" and "GTM-05:30" as "GTM-04:30". The prefix is always rebuilt as "GTM", and a
        /// parse failure propagates from the getter.
        /// </summary>
        public string Offset
        {
            get
            {
                if (IsDaylightTime)
                {
                    var offsetArray = offSet.Split(new[] { ':' });
                    var hOffset = Int32.Parse(offsetArray[0].Substring(3));
                    var mOffset = Int32.Parse(offsetArray[1]);
                   hOffset++;
                    if (hOffset >= 0)
                    {
                        return "GTM+" + hOffset.ToString().PadLeft(2, '0') + ":" + mOffset.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        return "GTM-" + Math.Abs(hOffset).ToString().PadLeft(2, '0') + ":" + mOffset.ToString().PadLeft(2, '0');
                    }
                }
                else
                {
                    return offSet;
                }
            }
            set
            {
                offSet = value;
             
            }
        }

        /// <summary>
        /// This returns the stored offset without the daylight adjustment.
        /// </summary>
        public string NormalOffset
        {
            get { return offSet; }
        }

        /// <summary>
        /// This uses the same parsing and one-hour shift as Offset, on its own stored string, and
        /// rebuilds the prefix as "UCT".
        /// </summary>
        public string UTCOffset
        {
            get
            {
                if (IsDaylightTime)
                {
                    var offsetArray = uctOffset.Split(new[] {':' });
                    var hOffset = Int32.Parse(offsetArray[0].Substring(3));
                    var mOffset = Int32.Parse(offsetArray[1]);
                    hOffset++;
                    if (hOffset >= 0)
                    {
                        return "UCT+" + hOffset.ToString().PadLeft(2, '0') + ":" + mOffset.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        return "UCT-" + Math.Abs(hOffset).ToString().PadLeft(2, '0') + ":" + mOffset.ToString().PadLeft(2, '0');
                    }
                }
                else
                {
                    return uctOffset;
                }
            }
            set
            {
                uctOffset = value;
                
            }
        }
        /// <summary>
        /// This is computed on every read, so a change to DataUtil.SelectTime changes Offset and
        /// UTCOffset. Any exception gives false.
        /// </summary>
        public bool IsDaylightTime
        {
            get
            {
                try
                {
                    // java.util.Date counts years from 1900 and months from zero, hence the
                    // subtractions.
                    Date date = new Date(Global.DataUtil.SelectTime.Year - 1900, Global.DataUtil.SelectTime.Month - 1, Global.DataUtil.SelectTime.Day,
                     Global.DataUtil.SelectTime.Hour,
                    Global.DataUtil.SelectTime.Minute, Global.DataUtil.SelectTime.Second);
                    // Java maps an unknown ID to GMT, which has no daylight time, so such a zone
                    // never reports daylight time.
                    java.util.TimeZone timezone = java.util.TimeZone.getTimeZone(TimeZoneID);
                    if (timezone.useDaylightTime() && timezone.inDaylightTime(date))
                    {
                        return true;
                    }

                    return false;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// This stored flag is separate from IsDaylightTime, which does not read it.
        /// </summary>
        public bool SupportDaylightTime { get; set; }
        public string ESName { get; set; }
        public string FRName { get; set; }
        public string KRName { get; set; }

    }
}
