/*
 * Data contract for a timed power schedule: a fixed SCREENPOWER type tag, a source, a
 * schedule-level enable flag and a list of ScreenCondition entries, serialized as type, source,
 * enable and conditions. SetTimingScreenState sends it and GetTimingScreenState reads it back. The
 * constructors let a caller supply the source and flag, and optionally the condition list.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ScreenPower
{
    [DataContract]
    public class TimingScreenState
    {

        #region field

        private string _type = "SCREENPOWER";        
        private Source _source = new Source();
        /// <summary>
        /// Starts as an empty list, so a schedule built without conditions serializes an empty list
        /// rather than null.
        /// </summary>
        private List<ScreenCondition> _conditions = new List<ScreenCondition>();
        #endregion

        #region property
        [DataMember(Name = "type")]
        public string Type
        {
            get { return _type; }
        }
        /// <summary>
        /// 屏体开关状态源
        /// </summary>
        [DataMember(Name = "source")]
        public Source Source
        {
            get { return _source; }
            set { _source = value; }
        }
        /// <summary>
        /// Uses the same key, enable, as each ScreenCondition's own flag, but applies to the whole
        /// schedule.
        /// </summary>
        [DataMember(Name = "enable")]
        public bool IsConditionEanble
        {
            get; set;
        }
        [DataMember(Name = "conditions")]
        public List<ScreenCondition> Conditions
        {
            get { return _conditions; }
            set { _conditions = value; }
        }
        #endregion

        public TimingScreenState()
        {

        }
        public TimingScreenState(Source source, bool IsConditionEnable)
        {
            Source = source;
            IsConditionEanble = IsConditionEnable;
        }
        /// <summary>
        /// The given list replaces the default one, so passing null leaves Conditions null.
        /// </summary>
        public TimingScreenState(Source source, bool IsConditionEnable, List<ScreenCondition> conditions)
        {
            Source = source;
            IsConditionEanble = IsConditionEnable;
            Conditions = conditions;
        }
    }

}
