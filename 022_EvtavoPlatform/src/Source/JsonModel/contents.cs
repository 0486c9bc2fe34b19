/*
 * Widget content holder with three bindable collections (widgets, widget groups and widget
 * containers), mapped to the JSON keys "widgets", "widgetGroups" and "widgetContainer".
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Source.JsonModel
{
    [System.Serializable]
    public class contents : WidgetContainer
    {
        private ObservableCollection<WidgetGroupData> _widgetGroups;
        private ObservableCollection<WidgetData> _widgets;
        private ObservableCollection<WidgetContainerData> _widgetContainer;
        /// <summary>
        /// Creates all three collections empty, so the getters of a new instance return non-null
        /// collections until a setter replaces one.
        /// </summary>
        public contents()
        {
            _widgetContainer = new ObservableCollection<WidgetContainerData>();
          _widgets = new ObservableCollection<WidgetData>();
          _widgetGroups = new ObservableCollection<WidgetGroupData>();
        }

        /// <summary>
        /// Replacing a whole collection goes through SetProperty; adding items to the existing
        /// collection changes the collection, not this property.
        /// </summary>
        [JsonProperty("widgets")]
        public ObservableCollection<WidgetData> Widgets
        {
            get { return _widgets; }
            set { SetProperty(ref _widgets, value); }
        }

        [JsonProperty("widgetGroups")]
        public ObservableCollection<WidgetGroupData> WidgetGroups
        {
            get { return _widgetGroups; }
            set { SetProperty(ref _widgetGroups, value); }
        }

        [JsonProperty("widgetContainer")]
        public ObservableCollection<WidgetContainerData> WidgetContainer
        {
            get { return _widgetContainer; }
            set { SetProperty(ref _widgetContainer, value); }
        }
    }
}
