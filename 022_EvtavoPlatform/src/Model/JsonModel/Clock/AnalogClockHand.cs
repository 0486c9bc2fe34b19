/*
 * Describes one analog clock hand as a JSON-mapped model with an optional enable flag, a color
 * string and a drawable string. The object subscribes to its own PropertyChanged event in the
 * constructor. It invokes the owner's PropertyChangedAction only for notifications named Color.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// 时针
    /// </summary>
    public class AnalogClockHand : ViewModelBase
    {
        [JsonIgnore]
        public System.Action PropertyChangedAction;

        public AnalogClockHand()
        {
            PropertyChanged += AnalogClockHand_PropertyChanged;
        }

        private void AnalogClockHand_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Color")
            {
                if (PropertyChangedAction != null)
                {
                    PropertyChangedAction();
                }
            }
        }
        /// <summary>
        /// Nullable, so a JSON null or an omitted "enable" key leaves the flag unset instead of
        /// turning it into false.
        /// </summary>
        private bool? _isEnable;
        /// <summary>
        /// 是否启用
        /// </summary>  
        [JsonProperty("enable")]
        public bool? IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }

        private string _color;
        /// <summary>
        /// 指针颜色
        /// </summary>
        [JsonProperty("color")]
        public string Color
        {
            get { return _color; }
            set { SetProperty(ref _color, value); }
        }

        /// <summary>
        /// Changes here go through SetProperty but never reach PropertyChangedAction, because the
        /// handler filters on Color alone.
        /// </summary>
        private string _drawable;
        /// <summary>
        /// 指针图形
        /// </summary>
        [JsonProperty("drawable")]
        public string Drawable
        {
            get { return _drawable; }
            set { SetProperty(ref _drawable, value); }
        }
    }
}
