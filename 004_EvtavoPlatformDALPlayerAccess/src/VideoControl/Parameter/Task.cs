/*
 * Data contract for one scheduled entry of VideoControlInfo.TaskList: a cron text, a video source
 * and an enable flag.
 */
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.VideoControl.Parameter
{
    [DataContract()]
    public class Task
    {
        /// <summary>
        /// The property Corn reads and writes the cron key; the key, not the property name, is what
        /// appears in the data.
        /// </summary>
        [DataMember(Name = "cron")]
        public String Corn
        {
            get { return _corn; }
            set { _corn = value; }
        }

        [DataMember(Name = "videoSource")]
        public VideoSource VideoSource
        {
            get { return _videoSource; }
            set { _videoSource = value; }
        }

        [DataMember(Name = "enable")]
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        public Task()
        {
        }

        private String _corn;
        private VideoSource _videoSource;
        private bool _enable;
    }
}
