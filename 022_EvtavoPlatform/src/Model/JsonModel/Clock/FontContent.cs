/*
 * Font settings for clock text, serialized to JSON as family, style, size and isUnderline, with
 * change notifications from ViewModelBase. The class listens to its own PropertyChanged and calls
 * the optional PropertyChangedAction when Family or Size changes, so an owner can react without
 * subscribing to the event. Assigning Family also copies its first entry into FontText.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    public class FontContent : ViewModelBase
    {
        [JsonIgnore]
        public Action PropertyChangedAction;
        public FontContent()
        {
            this.PropertyChanged += FontContent_PropertyChanged;
        }
        /// <summary>
        /// Runs at finalization, detaching the self-subscription and clearing the callback
        /// reference.
        /// </summary>
        ~FontContent()
        {
            this.PropertyChanged -= FontContent_PropertyChanged;
            if(PropertyChangedAction!=null)
            {
                PropertyChangedAction = null;
            }
        }
        /// <summary>
        /// Changes to Style, IsUnderline or FontText do not reach the callback. Nothing is called
        /// when PropertyChangedAction is null.
        /// </summary>
        private void FontContent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Family):
                case nameof(Size):
                    if(PropertyChangedAction!=null)
                    {
                        PropertyChangedAction();
                    }
                    break;
            }
        }


        private ObservableCollection<string> _family;
        [JsonProperty("family")]
        public ObservableCollection<string> Family
        {
            get { return _family; }
            set
            {
                SetProperty(ref _family, value);
                // Example: setting Family to ["Arial", "SimSun"] sets FontText to "Arial". A null
                // or empty list leaves FontText as it was.
                if (Family != null && Family.Count > 0)
                    FontText = Family[0];
            }
        }

        private string _fontText;
        public string FontText
        {
            get { return _fontText; }
            set { SetProperty(ref _fontText, value); }
        }


        [JsonIgnore]
        public bool IsLoadingInfo = true;
        private CustomFontStyle _style;
        [JsonProperty("style")]
        public CustomFontStyle Style
        {
            get { return _style; }
            set { SetProperty(ref _style, value); }
        }

        /// <summary>
        /// The default of 13 applies until JSON or a caller assigns Size.
        /// </summary>
        private int _size = 13;
        [JsonProperty("size")]
        public int Size
        {
            get { return _size; }
            set { SetProperty(ref _size, value); }
        }

        private bool _isUnderline;
        [JsonProperty("isUnderline")]
        public bool IsUnderline
        {
            get { return _isUnderline; }
            set { SetProperty(ref _isUnderline, value); }
        }
    }
}
