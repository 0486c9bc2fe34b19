/*
 * Describes a border decoration as bindable, JSON-mapped properties: colours, width, thickness,
 * corner radius, style codes, a nested scroll effect, source paths, fold and aspect-ratio models
 * and audio data. Notifications for ForegroundColor, Width, BackgroundColor, Style or Effects, and
 * watched changes inside the nested ScrollEffect, call DfValueManager.SetTheDfValue for this
 * border, but only once IsNotInit is true. The constructor builds the nested objects, calls
 * DfValueManager.InitTheDfValue and only then subscribes the handler, so notifications raised
 * before that subscription never reach the handler.
 */
using System;
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Model;
using System.ComponentModel;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.Source.JsonModel
{
    [Serializable]
    public class Border : ViewModelBase
    {
        #region 字段             
        private FoldModel _fold;

        private AspectRatioModel _aspectRatio;
        private string name;
        private string borderThickness;
        private string cornerRadius;
        /// <summary>
        /// Default colour strings, used until JSON or a caller sets the colour properties.
        /// </summary>
        private string backgroundColor = "#FFFF0000";
        private string _foregroundColor = "#FF008000";
        private int _width = 1;
        private int style;
        private ScrollEffect effects;
        private string _originalBorderSource;
        private string _borderSource;
        private int _styleForExpress;
        private AudioListData _audioListData;
        #endregion
        /// <summary>
        /// IsNotInit is false throughout construction, so neither the effect callback nor the
        /// handler can call SetTheDfValue here; a caller must set IsNotInit to true to enable those
        /// calls.
        /// </summary>
        public Border()
        {
            _audioListData = new AudioListData();
            _aspectRatio = new AspectRatioModel();
            // Only this ScrollEffect instance gets the callback. An object assigned later through
            // Effects is seen by the handler's "Effects" case, but its own inner changes reach
            // SetTheDfValue only if it carries its own PropertyChangedAction.
            effects = new ScrollEffect()
            {
                MoveType = MoveType.CLOCK_WISE,
                PropertyChangedAction = () =>
                {
                if (IsNotInit)
                    DfValueManager.SetTheDfValue<Border>(this);
            }
            };
            DfValueManager.InitTheDfValue<Border>(this);
            // _fold is already null by default, so Fold stays null until set and readers of Fold
            // must allow for null.
            _fold = null;           
            this.PropertyChanged += Border_PropertyChanged;
        }

        /// <summary>
        /// Name, BorderThickness, CornerRadius, StyleForExpress, the source paths and the nested
        /// models are not in this switch, so changing them never calls SetTheDfValue from here.
        /// </summary>
        private void Border_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ForegroundColor":
                case "Width":
                case "BackgroundColor":
                case "Style":
                case "Effects":
                    if (IsNotInit)
                        DfValueManager.SetTheDfValue<Border>(this);
                    break;               
            }
        }

        #region 数据写入时不保存

        [JsonProperty("fold")]
        public FoldModel Fold
        {
            get => _fold;
            set => SetProperty(ref _fold, value);
        }

        [JsonProperty("aspectRatio")]
        public AspectRatioModel AspectRatio
        {
            get { return _aspectRatio; }
            set { SetProperty(ref _aspectRatio, value); }
        }
        /// <summary>
        /// Excluded from JSON and false after construction; it gates every SetTheDfValue call in
        /// this class.
        /// </summary>
        [JsonIgnore]
        public Boolean IsNotInit { get; set; }
        [JsonProperty("originalBorderSource")]
        public String OriginalBorderSource
        {
            get { return _originalBorderSource; }
            set { SetProperty(ref _originalBorderSource, value); }
        }
        [JsonProperty("borderSource")]
        public String BorderSource
        {
            get { return _borderSource; }
            set { SetProperty(ref _borderSource, value); }
        }
        #endregion
        #region 属性
        /// <summary>
        /// 前景色
        /// </summary>
        [JsonProperty("foregroundColor")]
        public String ForegroundColor
        {
            get { return _foregroundColor; }
            set { SetProperty(ref _foregroundColor, value); }
        }

        /// <summary>
        /// 边框宽度
        /// </summary>
        [JsonProperty("width")]
        public Int32 Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }

        /// <summary>
        /// 边框名称
        /// </summary>
        [JsonProperty("name")]
        public String Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }
        [JsonProperty("borderThickness")]
        public String BorderThickness
        {
            get { return borderThickness; }
            set { SetProperty(ref borderThickness, value); }
        }
        [JsonProperty("cornerRadius")]
        public String CornerRadius
        {
            get { return cornerRadius; }
            set { SetProperty(ref cornerRadius, value); }
        }

        [JsonProperty("backgroundColor")]
        public String BackgroundColor
        {
            get { return backgroundColor; }
            set { SetProperty(ref backgroundColor, value); }
        }
        /// <summary>
        /// Plain auto-property: setting it raises no change notification and never triggers
        /// SetTheDfValue.
        /// </summary>
        public String TempBorderBackgroud { get; set; }
        [JsonProperty("style")]
        public int Style
        {
            get { return style; }
            set { SetProperty(ref style, value); }
        }
        [JsonProperty("styleForExpress")]
        public int StyleForExpress
        {
            get { return _styleForExpress; }
            set { SetProperty(ref _styleForExpress, value); }
        }
        [JsonProperty("effects")]
        public ScrollEffect Effects
        {
            get { return effects; }
            set { SetProperty(ref effects, value); }
        }
        /// <summary>
        /// Created in the constructor, so it is non-null until replaced; "AudioListData" is not a
        /// name the handler watches.
        /// </summary>
        public AudioListData AudioListData
        {
            get { return _audioListData; }
            set { SetProperty(ref _audioListData, value); }
        }

        #endregion
    }
}
