/*
 * Data contract for a terminal's video control settings: mode, source, scaling, X and Y offsets,
 * and a list of scheduled Task entries. SetVideoControlInfo sends it, and GetVideoControlInfo
 * reads it back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.VideoControl.Parameter
{
    [DataContract()]
    public class VideoControlInfo
    {
        [DataMember(Name = "videoMode")]
        public VideoMode VideoMode
        {
            get { return _videoMode; }
            set { _videoMode = value; }
        }

        [DataMember(Name = "videoSource")]
        public VideoSource VideoSource
        {
            get { return _videoSource; }
            set { _videoSource = value; }
        }

        [DataMember(Name = "isScale")]
        public bool IsScale
        {
            get { return _isScale; }
            set { _isScale = value; }
        }

        [DataMember(Name = "offsetX")]
        public int OffsetX
        {
            get { return _offsetX; }
            set { _offsetX = value; }
        }

        [DataMember(Name = "offsetY")]
        public int OffsetY
        {
            get { return _offsetY; }
            set { _offsetY = value; }
        }

        /// <summary>
        /// The Task entries are bound to the conditions key, not to a key named after the property.
        /// </summary>
        [DataMember(Name = "conditions")]
        public List<Task> TaskList
        {
            get { return _taskList; }
            set { _taskList = value; }
        }

        /// <summary>
        /// Starts as an empty list for objects built by the constructor. The public setter can
        /// still replace it with null.
        /// </summary>
        List<Task> _taskList = new List<Task>();

        public VideoControlInfo()
        {
        }

 
        private VideoMode _videoMode;
        private VideoSource _videoSource;
        private bool _isScale;
        private int _offsetX;
        private int _offsetY;
    }

    
}
