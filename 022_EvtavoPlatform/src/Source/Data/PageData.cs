/*
 * Wraps a stored page record as an editable, observable page that holds its widgets, widget
 * containers and widget groups in observable collections. One constructor starts empty. The other
 * copies the scalar fields from a Page and turns its border and animation JSON strings into
 * objects. Both leave the three collections empty for the caller to fill. Selection changes are
 * passed to the SelectedChanged callback with the previous and new values, and IsExistsBlankPage
 * reports whether the page has no widgets and no containers.
 */
using System;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Evtavo.Platform.Source.Data
{
    public class PageData : Page
    {
        public PageData()
        {
            // The collections are created here so that IsExistsBlankPage and callers can read
            // Count on a fresh page; the setters can still replace them later.
            _widgets = new ObservableCollection<WidgetData>();
            _widgetContainers = new ObservableCollection<WidgetContainerData>();
            _widgetGroups = new ObservableCollection<WidgetGroupData>();

            PropertyChanged += PageData_PropertyChanged;
        }

        public PageData(Page model)
        {
            // border, inAnimation and outAnimation are held in the model as JSON text and are
            // deserialized here; the widget collections below start empty whatever the model
            // holds.
            border = JsonConvert.iJsonConvert.DeserializeObject<Border>(model.border);
            inAnimation = JsonConvert.iJsonConvert.DeserializeObject<InAnimation>(model.inAnimation);
            outAnimation = JsonConvert.iJsonConvert.DeserializeObject<outAnimation>(model.outAnimation);

            viewOrder = model.viewOrder;
            uuid = model.uuid;
            desktop_createdTime = model.desktop_createdTime;
            desktop_updateTime = model.desktop_updateTime;
            Id = model.Id;
            isdelete = model.isdelete;
            
            name = model.name;
            thumbpath = model.thumbpath;

            _widgets = new ObservableCollection<WidgetData>();
            _widgetContainers = new ObservableCollection<WidgetContainerData>();
            _widgetGroups = new ObservableCollection<WidgetGroupData>();
            PropertyChanged += PageData_PropertyChanged;
        }

        /// <summary>
        /// Runs for every change notification but acts only on "IsSelected". It passes tempSelected
        /// (the value before the set) and the current IsSelected, and does nothing when
        /// SelectedChanged has no subscriber.
        /// </summary>
        void PageData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                if (SelectedChanged != null)
                {
                    SelectedChanged(tempSelected, IsSelected);
                }
            }
        }

        [JsonIgnore]
        bool tempSelected;
        [JsonIgnore]
        public Action<bool, bool> SelectedChanged;

        long _fileSize;
        [JsonIgnore]
        public long FileSize
        {
            get { return _fileSize; }
            set { SetProperty<long>(ref _fileSize, value, "FileSize"); }
        }

        Guid _sceneItemsGuid;
        [JsonIgnore]
        public Guid sceneItemsGuid
        {
            get { return _sceneItemsGuid; }
            set { SetProperty<Guid>(ref _sceneItemsGuid, value, "sceneItemsGuid"); }
        }
        Border _border;
        public Border border
        {
            get { return _border; }
            set { _border = value; }
        }

        outAnimation _outAnimation;
        public outAnimation outAnimation
        {
            get { return _outAnimation; }
            set { _outAnimation = value; }
        }

        InAnimation _inAnimation;
        public InAnimation inAnimation
        {
            get { return _inAnimation; }
            set { SetProperty<InAnimation>(ref _inAnimation, value, "inAnimation"); }
        }

        string _ownFileSize;
        [Newtonsoft.Json.JsonIgnore]
        public string OwnFileSize
        {
            get { return _ownFileSize; }
            set { SetProperty<string>(ref _ownFileSize, value, "OwnFileSize"); }
        }

        bool _isSelected;
        [Newtonsoft.Json.JsonIgnore]
        public bool IsSelected
        {
            get { return _isSelected; }
            set {
                // The old value is saved before SetProperty overwrites the field, which is how the
                // handler can report the previous state.
                tempSelected = _isSelected;
                SetProperty<bool>(ref _isSelected, value, "IsSelected"); }
        }

        ObservableCollection<WidgetData> _widgets;
        public ObservableCollection<WidgetData> widgets
        {
            get { return _widgets; }
            set
            {
                SetProperty<ObservableCollection<WidgetData>>(
                                ref _widgets, value, "widgets");
            }
        }

        ObservableCollection<WidgetContainerData> _widgetContainers;
        public ObservableCollection<WidgetContainerData> widgetContainers
        {
            get { return _widgetContainers; }
            set
            {
                SetProperty<ObservableCollection<WidgetContainerData>>(
                                ref _widgetContainers, value, "widgetContainers");
            }
        }

        ObservableCollection<WidgetGroupData> _widgetGroups;
        [JsonProperty("widgetGroups")]
        public ObservableCollection<WidgetGroupData> widgetGroups
        {
            get { return _widgetGroups; }
            set
            {
                SetProperty<ObservableCollection<WidgetGroupData>>(
                                ref _widgetGroups, value, "widgetGroups");
            }
        }

        bool _isExistsBlankPage = false;
        [JsonIgnore]
        public bool IsExistsBlankPage
        {
            // Recomputed on every read, so a value stored through the setter only lasts until the
            // next get.
            get
            {
                _isExistsBlankPage = GetIsExistsBlankPage(this);
                return _isExistsBlankPage;
            }
            set
            {
                _isExistsBlankPage = value;
            }
        }

        private bool GetIsExistsBlankPage(PageData model)
        {
            bool isExistsBlank = false;
            // Blank means zero widgets and zero containers. Widget groups are not counted, so a
            // page holding only groups is still reported as blank.
            if (model.widgets.Count == 0 && model.widgetContainers.Count == 0)
                isExistsBlank = true;
            return isExistsBlank;
        }

    }
}
