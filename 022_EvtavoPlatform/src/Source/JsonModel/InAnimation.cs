/*
 * Bindable entry animation with a type code and a duration, written to JSON as "type" and
 * "duration". It subscribes to its own PropertyChanged event and forwards changes named "Type" or
 * "Duration" to PropertyChangedAction when one is assigned. The finalizer detaches the handler and
 * clears that callback.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using System;
using System.ComponentModel;

namespace Evtavo.Platform.Source.JsonModel
{
    /// <summary>
    /// 素材进入动画
    /// </summary>
    [Serializable]
    public class InAnimation : ViewModelBase
    {        
        #region 字段        
        private int _type;
        
        private Int64 _duration;
        [JsonIgnore]
        public Action PropertyChangedAction;
        #endregion

        public InAnimation()
        {
            // Defaults are type 0 and duration 1000, written straight to the fields, so no
            // notification or callback fires for them.
            _type =0;            
            _duration = 1000;

            PropertyChanged += InAnimation_PropertyChanged;
        }

        private void InAnimation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Type":
                case "Duration":
                    if (PropertyChangedAction != null)
                        PropertyChangedAction();
                    break;
            }
        }

        ~InAnimation()
        {
            PropertyChanged -= InAnimation_PropertyChanged;
            if (PropertyChangedAction != null)
                PropertyChangedAction = null;
        }

        #region 属性
        [JsonProperty("type")]
        public int Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }
        [JsonProperty("duration")]
        public Int64 Duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value); }
        }
        #endregion
    }
}
