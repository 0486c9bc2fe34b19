/*
 * Holds a type code and a duration as bindable properties and passes changes to either one on to a
 * single optional callback. The constructor subscribes the object to its own PropertyChanged
 * event. The handler matches the lowercase names "type" and "duration" and invokes
 * PropertyChangedAction when one is assigned. The finalizer detaches the handler and clears the
 * callback.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using System;
using System.ComponentModel;

namespace Evtavo.Platform.Source.JsonModel
{
    [Serializable]
    public class Animation : ViewModelBase
    {
        #region 字段          

        private int _type;         
        private Int64 _duration;

        /// <summary>
        /// Excluded from JSON so only type and duration are written; it stays null until a caller
        /// assigns it, and the handler checks for null before invoking it.
        /// </summary>
        [JsonIgnore]
        public Action PropertyChangedAction;        
        #endregion

        public Animation()
        {

            PropertyChanged += Animation_PropertyChanged;
        }
        ~Animation()
        {
            PropertyChanged -= Animation_PropertyChanged;
            if (PropertyChangedAction != null)
                PropertyChangedAction = null;
        }

        private void Animation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "type":
                case "duration":
                    if (PropertyChangedAction != null)
                        PropertyChangedAction();
                    break;
            }
        }
                
        #region 属性

        public int type
        {
            set
            {
                SetProperty(ref _type, value);
            }
            get
            {
                return _type;
            }
        }

        public long duration
        {
            set
            {
                SetProperty(ref _duration, value);
            }
            get
            {
                return _duration;
            }
        }

        #endregion
    }
}
