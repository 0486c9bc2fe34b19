/*
 * Data contract for one timed power condition: cron strings, the power action to apply, and an
 * enable flag, serialized under the keys cron, action and enable.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.ScreenPower
{
    [DataContract]
    public class ScreenCondition
    {

        #region field
        /// <summary>
        /// A new condition starts as CLOSE and disabled until a caller sets these.
        /// </summary>
        private ScreenState _openState = ScreenState.CLOSE;
        private bool _isConditionEnable = false;
        #endregion

        #region property
        /// <summary>
        /// 定时源
        /// </summary>
        [DataMember(Name = "cron")]
        public string[] Cron
        {
            // Cron is neither checked nor defaulted, so a null array serializes as null.
            get;
            set;
        }
        [DataMember(Name = "action")]
        public ScreenState OpenState
        {
            get { return _openState; }
            set { _openState = value; }
        }
        [DataMember(Name = "enable")]
        public bool IsConditionEnable
        {
            get { return _isConditionEnable; }
            set { _isConditionEnable = value; }
        }
        #endregion
    }

}
