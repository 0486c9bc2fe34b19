/*
 * Turns a stored widget container into an observable container with parsed layout, border and fold
 * data, or builds a fresh container seeded with default values. The default constructor takes its
 * border from DfValueManager and sets an export layout sized to the largest 16-bit values. The
 * record constructor parses the layout and border JSON and copies the fold from the border. In
 * both paths a non-null border ends with IsNotInit set, and contents starts as an empty contents
 * object.
 */
using System;
using System.Windows;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Global;
using Newtonsoft.Json;

namespace Evtavo.Platform.Source.Data
{
    public class WidgetContainerData : DBModel.WidgetContainer
    {
        public WidgetContainerData()
        {
            _layout = new layout();
            // Both screen dimensions are UInt16.MaxValue, which is 65535. The record constructor
            // never sets ExportLayout, so there it stays null.
            _Exlayout = new layout { screenHeight = UInt16.MaxValue, screenWidth = UInt16.MaxValue };

            #region 参考DfValueManager
            Border dfBorder = DfValueManager.GetTheDfValue<Border>();
            if (dfBorder != null)
            {
                // A default border whose Style is 102 takes its StyleForExpress value instead; any
                // other Style is kept.
                if (dfBorder.Style == 102)
                {
                    dfBorder.Style = dfBorder.StyleForExpress;
                }
                // The defaulted border gets a new empty audio list and no fold, so these are not
                // carried over from the default value. The container's own Fold is also cleared
                // below.
                dfBorder.AudioListData = new Model.JsonModel.AudioListData();
                dfBorder.Fold = null;
                _border = dfBorder;
            }
            else
            {
                // With no default available a plain Border is used, so _border is never null after
                // this constructor.
                _border = new Border();
            }
            _border.IsNotInit = true;
            #endregion

            _contents = new contents();
            _fold = null;
        }

        public WidgetContainerData(DBModel.WidgetContainer DBWidget)
        {
            uuid = DBWidget.uuid;
            backgroundColor = DBWidget.backgroundColor;
            backgroundDrawable = DBWidget.backgroundDrawable;
            desktop_createdTime = DBWidget.desktop_createdTime;
            desktop_updateTime = DBWidget.desktop_updateTime;
            Id = DBWidget.Id;
            name = DBWidget.name;
            zOrder = DBWidget.zOrder;
            enable = DBWidget.enable;

            layout = JsonConvert.iJsonConvert.DeserializeObject<layout>(DBWidget.layout);
            border = JsonConvert.iJsonConvert.DeserializeObject<Border>(DBWidget.border);
            // Fold mirrors the parsed border's fold and is null when the border JSON yields null.
            this.Fold = this.border?.Fold;
            
            WCtype = DBWidget.WCtype;
            DuritionType = DBWidget.DuritionType;

            contents = new contents();

            // Guarded because deserializing may yield a null border, unlike the default
            // constructor, where a border always exists.
            if (border != null)
            {
                border.IsNotInit = true;
            }
        }
        int? _zorder;
        public int? zOrder
        {
            get { return _zorder; }
            set { SetProperty<int?>(ref _zorder, value, "zOrder"); }
        }





        layout _Exlayout;
        public layout ExportLayout
        {
            get { return _Exlayout; }
            set { SetProperty<layout>(ref _Exlayout, value, "ExportLayout"); ; }
        }


        layout _layout;
        public layout layout
        {
            get { return _layout; }
            set { SetProperty<layout>(ref _layout, value, "layout"); }
        }
        Model.JsonModel.FoldModel _fold;
        [Newtonsoft.Json.JsonProperty("fold")]
        public Model.JsonModel.FoldModel Fold
        {
            get { return _fold; }
            set { SetProperty<Model.JsonModel.FoldModel>(ref _fold, value, "Fold"); }
        }
        Border _border;
        public Border border
        {
            get { return _border; }
            set { SetProperty<Border>(ref _border, value, "border"); }
        }

        bool _isSelected;
        [JsonIgnore]
        public bool IsSelected
        {
            get { return _isSelected; }
            // IsSelected, contents, pickPolicy and PCType assign their fields directly instead of
            // through SetProperty, unlike most other properties here.
            set { _isSelected = value; }
        }

        contents _contents;
        public contents contents
        {
            get { return _contents; }
            set { _contents = value; }
        }

        string _pickPolicy;
        /// <summary>
        /// 窗口内组件的取用顺序（如 "ORDER" 依次）
        /// </summary>
        public string pickPolicy
        {
            get { return _pickPolicy; }
            set { _pickPolicy = value; }
        }

        int _type;
        public int PCType
        {
            get { return _type; }
            set { _type = value; }
        }

        object _selectWidget;
        [Newtonsoft.Json.JsonIgnore]
        public object SelectWidget
        {
            get { return _selectWidget; }
            set { SetProperty<object>(ref _selectWidget, value, "SelectWidget"); }
        }

        string _audioGroup;
        public string audioGroup
        {
            get { return _audioGroup; }
            set { SetProperty<string>(ref _audioGroup, value, "audioGroup"); }
        }

        string _wctype;
        public string WCtype
        {
            get { return _wctype; }
            set { SetProperty<string>(ref _wctype, value, "WCtype"); }
        }

        int _duritionType;
        public int DuritionType
        {
            get { return _duritionType; }
            set { SetProperty<int>(ref _duritionType, value, "DuritionType"); }
        }
    }
}
