/*
 * Holds the date part of an analog clock as a JSON-mapped model: an enable flag, a regular string,
 * default text styling and a list of week templates, each under a lower-case JSON key. The
 * constructor subscribes the object to its own PropertyChanged event. An owner that assigns
 * PropertyChangedAction is therefore called back only when a notification names IsEnable. Changes
 * to the other three properties are not forwarded.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Newtonsoft.Json;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// 时钟的日期
    /// </summary>
    public class AnalogClockDate : ViewModelBase
    {
        /// <summary>
        /// Callback for the owning object. JsonIgnore keeps it out of the serialized JSON, and
        /// while it is null the handler skips the call.
        /// </summary>
        [JsonIgnore]
        public System.Action PropertyChangedAction;

        public AnalogClockDate()
        {
            PropertyChanged += AnalogClockDate_PropertyChanged;
        }

        private void AnalogClockDate_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is matched as a literal string, so renaming IsEnable without updating this
            // text silently stops the callback.
            if (e.PropertyName == "IsEnable")
            {
                if (PropertyChangedAction != null)
                {
                    PropertyChangedAction();
                }
            }
        }
        /// <summary>
        /// 是否启用
        /// </summary>
        private bool _enable;
        [JsonProperty("enable")]
        public bool IsEnable
        {
            get { return _enable; }
            set
            {

                SetProperty(ref _enable, value);
            }
        }


        /// <summary>
        ///模板 为  任意模式
        ///  影响 解析及显示。
        /// </summary>
        private string _regular;

        [JsonProperty("regular")]
        public string Regular
        {
            get { return _regular; }
            set
            {
                SetProperty(ref _regular, value);
            }
        }

        /// <summary>
        /// 默认文字样式属性
        /// </summary>
        private TextProperty _textAttributes;

        /// <summary>
        /// 默认文字样式属性
        /// </summary>
        [JsonProperty("textAttributes")]
        public TextProperty TextAttributes
        {
            get { return _textAttributes; }
            set
            {
                SetProperty(ref _textAttributes, value);
            }
        }




        /// <summary>
        /// 星期模板 单独产生编辑框, 日期值只能是int型
        /// </summary>
        private ObservableCollection<string> _weekTemplates;

        /// <summary>
        /// 星期模板 单独产生编辑框, 日期值只能是int型
        /// </summary>
        [JsonProperty("weekTemplates")]
        public ObservableCollection<string> WeekTemplates
        {
            get { return _weekTemplates; }
            // Replacing the whole collection goes through SetProperty. Adding or removing items
            // inside it only raises the collection's own events, not a change of this property.
            set
            {
                SetProperty(ref _weekTemplates, value);
            }
        }
    }
}
