/*
 * Text styling for clock content, serialized as background and text colors, a nested font and
 * shadow settings. The constructor subscribes to its own PropertyChanged, and only a TextColor
 * change is forwarded to PropertyChangedAction, which receives the new color as an object. Font
 * starts as a fresh FontContent, so it is non-null unless a caller or JSON assigns null.
 */
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using System;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    public class TextAttributesContent : ViewModelBase
    {
        public TextAttributesContent()
        {
            this.PropertyChanged += TextProperty_PropertyChanged;
        }
        /// <summary>
        /// Example: setting TextColor to "#FF0000" calls PropertyChangedAction("#FF0000"). With no
        /// callback set, nothing happens.
        /// </summary>
        private void TextProperty_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TextColor) && this.PropertyChangedAction != null)
                this.PropertyChangedAction(this.TextColor);
        }
        [JsonIgnore]
        public Action<object> PropertyChangedAction;
        /// <summary>
        /// Excluded from JSON and defaults to true, like the loading flags on the other clock
        /// content types.
        /// </summary>
        [JsonIgnore]
        public bool IsLoadingInfo = true;
        private string _backgroundColor;

        [JsonProperty("backgroundColor")]
        public string BackgroundColor
        {
            get { return _backgroundColor; }
            set { SetProperty(ref _backgroundColor, value); }
        }

        private string _textColor;
        [JsonProperty("textColor")]
        public string TextColor
        {
            get { return _textColor; }
            set { SetProperty(ref _textColor, value); }
        }

        private FontContent _font = new FontContent();
        [JsonProperty("font")]
        public FontContent Font
        {
            get { return _font; }
            set { SetProperty(ref _font, value); }
        }

        private bool _shadowEnable;
        [JsonProperty("shadowEnable")]
        public bool ShadowEnable
        {
            get { return _shadowEnable; }
            set { SetProperty(ref _shadowEnable, value); }
        }

        private int _shadowRadius;
        [JsonProperty("shadowRadius")]
        public int ShadowRadius
        {
            get { return _shadowRadius; }
            set { SetProperty(ref _shadowRadius, value); }
        }

        /// <summary>
        /// Shadow values are stored as given with no range checks. ShadowEnable is a separate
        /// switch, so these values stay in place while it is false.
        /// </summary>
        private int _shadowDx;
        [JsonProperty("shadowDx")]
        public int ShadowDx
        {
            get { return _shadowDx; }
            set { SetProperty(ref _shadowDx, value); }
        }

        private int _shadowDy;
        [JsonProperty("shadowDy")]
        public int ShadowDy
        {
            get { return _shadowDy; }
            set { SetProperty(ref _shadowDy, value); }
        }

        private string _shadowColor;
        [JsonProperty("shadowColor")]
        public string ShadowColor
        {
            get { return _shadowColor; }
            set { SetProperty(ref _shadowColor, value); }
        }
    }
}
