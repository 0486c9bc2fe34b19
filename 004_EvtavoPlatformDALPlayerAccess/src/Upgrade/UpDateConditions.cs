/*
 * Holds one upgrade condition: a start time, an end time and a set of trigger strings.
 */
using System;
namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    public class UpDateConditions
    {
        public DateTime StartTime;
        public string[] TriggerConditions;
        public DateTime EndTime;

        public UpDateConditions(DateTime startTime,string[] triggerConditions, DateTime endTime)
        {
            this.StartTime = startTime;
            // The array is stored by reference, so later changes the caller makes to it show here.
            this.TriggerConditions = triggerConditions;
            this.EndTime = endTime;
        }
    }
}
