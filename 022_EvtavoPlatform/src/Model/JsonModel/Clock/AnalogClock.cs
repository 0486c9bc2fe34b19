/*
 * Models the analog clock widget for JSON: a time zone ID and a GMT label as plain strings, plus
 * hour-scale, date and text sub-objects, while the preview-only members come from ClockPreview.
 * Every setter goes through the inherited SetProperty, and the JSON keys come from the
 * JsonProperty attributes, so renaming a C# property leaves the output unchanged.
 */
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// 模拟时钟组件的属性（widget metadata）。The display texts only drive the editor preview and stay out of the JSON.
    /// </summary>
    public class AnalogClock : ClockPreview
    {
        private string _timeZone;
        /// <summary>
        /// 时区 ID
        /// </summary>
        [JsonProperty("timeZone")]
        public string TimeZone
        {
            get { return _timeZone; }
            set { SetProperty(ref _timeZone, value); }
        }

        private string _gmt;
        /// <summary>
        /// 如 "GMT+08:00"
        /// </summary>
        [JsonProperty("gmt")]
        public string Gmt
        {
            get { return _gmt; }
            set { SetProperty(ref _gmt, value); }
        }

        /// <summary>
        /// The three sub-objects are built with the instance, so a new clock has non-null
        /// HourScale, Date and Text, while TimeZone and Gmt stay null until assigned.
        /// </summary>
        private AnalogClockScale _hourScale = new AnalogClockScale();
        [JsonProperty("hourScale")]
        public AnalogClockScale HourScale
        {
            get { return _hourScale; }
            set { SetProperty(ref _hourScale, value); }
        }

        private AnalogClockDate _date = new AnalogClockDate();
        [JsonProperty("date")]
        public AnalogClockDate Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value); }
        }

        private AnalogClockText _text = new AnalogClockText();
        [JsonProperty("text")]
        public AnalogClockText Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }
    }
}
