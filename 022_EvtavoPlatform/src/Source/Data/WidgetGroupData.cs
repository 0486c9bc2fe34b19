/*
 * Wraps a stored widget group as an editable group whose border, animations and layout are parsed
 * from the record's JSON columns. Both constructors give contents an empty Widgets collection, and
 * neither loads member widgets, so the caller fills them. The parameterless constructor leaves
 * layout, border and both animations null.
 */
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;

namespace Evtavo.Platform.Source.Data
{
    public class WidgetGroupData : WidgetGroup
    {
        /// <summary>
        /// contents, layout and inAnimation change through SetProperty, while outAnimation, border
        /// and IsSelected assign their fields directly.
        /// </summary>
        contents _contents;
        layout _layout;
        InAnimation _inAnimation;
        outAnimation _outAnimation;
        Border _border;
        bool _isSelected;

        public WidgetGroupData()
        {
            contents = new contents()
            {
                Widgets = new System.Collections.ObjectModel.ObservableCollection<WidgetData>()
            };
        }

        public WidgetGroupData(WidgetGroup model)
        {
            uuid = model.uuid;
            desktop_createdTime = model.desktop_createdTime;
            desktop_updateTime = model.desktop_updateTime;
            Id = model.Id;

            name = model.name;
            repeatCount = model.repeatCount;

            backgroundColor = model.backgroundColor;
            backgroundDrawable = model.backgroundDrawable;
            backgroundMusic = model.backgroundMusic;

            zOrder = model.zOrder;

            // Nothing here substitutes a default when a JSON column deserializes to null.
            border = JsonConvert.iJsonConvert.DeserializeObject<Border>(model.border);
            outAnimation = JsonConvert.iJsonConvert.DeserializeObject<outAnimation>(model.outAnimation);
            inAnimation = JsonConvert.iJsonConvert.DeserializeObject<InAnimation>(model.inAnimation);
            layout = JsonConvert.iJsonConvert.DeserializeObject<layout>(model.layout);

            // A fresh empty collection is created even for a stored group, so any member widgets
            // are attached later by the caller.
            contents = new contents()
            {
                Widgets = new System.Collections.ObjectModel.ObservableCollection<WidgetData>()
            };
            
        }
      
        public contents contents
        {
            get { return _contents; }
            set { SetProperty<contents>(ref _contents, value, "contents"); }
        }
        public layout layout
        {
            get { return _layout; }
            set { SetProperty<layout>(ref _layout, value, "layout"); }
        }

        public InAnimation inAnimation
        {
            get { return _inAnimation; }
            set { SetProperty<InAnimation>(ref _inAnimation, value, "inAnimation"); }
        }
        public outAnimation outAnimation
        {
            get { return _outAnimation; }
            set { _outAnimation = value; }
        }
        public Border border
        {
            get { return _border; }
            set { _border = value; }
        }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
    }
}
