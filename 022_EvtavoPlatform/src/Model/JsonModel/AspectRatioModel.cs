/*
 * Holds a program's aspect ratio and whether display must follow it, serialized as "type" and
 * "isLocked". Both setters go through ViewModelBase.SetProperty. The class subscribes to its own
 * PropertyChanged and runs the optional PropertyChangedAction only when the changed property is
 * Type.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Evtavo.Platform.Enums;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.JsonModel
{
    [Serializable]
    public class AspectRatioModel : ViewModelBase
    {
        public AspectRatioModel()
        {
            // The defaults are 4:3 and locked. They are written to the fields, not the properties,
            // so construction raises no change notification.
            _type = AspectRatioEnum.As4_3;
            _isLocked = true;
            PropertyChanged += AspectRatio_PropertyChanged;
        }

        private void AspectRatio_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to IsLocked never reaches the callback. The match is on the literal name
            // "Type".
            if (e.PropertyName == "Type" && PropertyChangedAction != null)
            {
                PropertyChangedAction.Invoke();
            }
        }

        ~AspectRatioModel()
        {
            PropertyChanged -= AspectRatio_PropertyChanged;
            if (PropertyChangedAction != null)
            {
                PropertyChangedAction = null;
            }
        }


        private AspectRatioEnum _type;

        /// <summary>
        /// 节目的宽高比
        /// </summary>
        [JsonProperty("type")]
        public AspectRatioEnum Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        private bool _isLocked; // 是否强制必须遵守按照宽高比去显示

        /// <summary>
        /// 是否锁定宽高比
        /// </summary>
        [JsonProperty("isLocked")]
        public bool IsLocked
        {
            get { return _isLocked; }
            set { SetProperty(ref _isLocked, value); }
        }

        /// <summary>
        /// Not serialized. The owner assigns it to react to aspect-ratio changes.
        /// </summary>
        [JsonIgnore]
        public Action PropertyChangedAction;
    }
}
