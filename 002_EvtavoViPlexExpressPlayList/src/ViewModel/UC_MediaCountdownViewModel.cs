/*
 * Edits the settings of a countdown widget. The view model wraps a WidgetData whose metadata is a
 * CountdownMediaInfo. The Loaded command copies that object's countdown type and font into
 * bindable properties, and later user changes are written straight back into the same object. Mode
 * and font-name changes are applied by its own PropertyChanged handler, while bold and italic are
 * applied only when the FontStyleSelected command runs. An isLoading flag keeps the initial copy
 * from being written back as a font change.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.JsonModel.CountDown;
using Evtavo.Platform.Source;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_MediaCountdownViewModel : FormViewModelBase
    {
        /// <summary>
        /// Metadata object shared with WidgetModel; every edit below changes it in place. It stays
        /// null when the parameterless constructor is used.
        /// </summary>
        private CountdownMediaInfo _countdownMediaInfo;

        #region 指向倒计时及迟到倒计时
        /// <summary>
        /// Starts true so a new view shows the countdown mode, matching the initial TagPrefix,
        /// until OnLoaded reads the stored type.
        /// </summary>
        private bool _isCheckedCountdown = true;
        private String _tagPrefix = ResourceDictionaryManager.GetResource("Arrive");

        public UC_MediaCountdownViewModel()
            : base("UC_MediaCountdownAttribute")
        {
        }

        public UC_MediaCountdownViewModel(WidgetData widgetData)
            : base("UC_MediaCountdownAttribute")
        {
            WidgetModel = widgetData;
            // The cast needs the widget's metadata to be a CountdownMediaInfo; any other type
            // throws InvalidCastException here.
            _countdownMediaInfo = (CountdownMediaInfo)WidgetModel.metadata;

            // Only this constructor subscribes, so a view model built without a widget never
            // pushes mode or font changes anywhere.
            this.PropertyChanged += UC_MediaCountdownViewModel_PropertyChanged;

            // 700 is both the starting panel height and the height OnButtonClick restores after a
            // collapse.
            tempHeight = GridHeight = 700;
        }

        private void UC_MediaCountdownViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsCheckedCountdown":
                    // Only the option that became true acts; the one turning false is ignored. The
                    // two booleans therefore work as a radio pair, and the last one set to true
                    // decides CountdownType and the label prefix.
                    if (IsCheckedCountdown)
                    {
                        TagPrefix = ResourceDictionaryManager.GetResource("Arrive");
                        _countdownMediaInfo.CountdownType = CountdownType.Countdown;
                    }
                    break;
                case "IsCheckedTiming":
                    if (IsCheckedTiming)
                    {
                        TagPrefix = ResourceDictionaryManager.GetResource("Start");
                        _countdownMediaInfo.CountdownType = CountdownType.Timing;
                    }
                    break;
                case "SelectedFontName":
                    SetFontFamily();
                    break;
            }
        }

        /// <summary>
        /// model
        /// </summary>
        private WidgetData _widgetModel;
        public WidgetData WidgetModel
        {
            get { return _widgetModel; }
            set
            {
                SetProperty(ref _widgetModel, value);
            }
        }

        /// <summary>
        /// 指向倒计时
        /// </summary>
        public bool IsCheckedCountdown
        {
            get
            {
                return this._isCheckedCountdown;
            }
            set
            {
                SetProperty(ref _isCheckedCountdown, value);
            }
        }
        /// <summary>
        /// 开始倒计时
        /// </summary>
        private bool _isCheckedTiming;
        public bool IsCheckedTiming
        {
            get { return _isCheckedTiming; }
            set
            {
                SetProperty(ref _isCheckedTiming, value);
            }
        }
        /// <summary>
        /// 字体
        /// </summary>
        private string _selectedFontName;
        public string SelectedFontName
        {
            get { return _selectedFontName; }
            set { SetProperty(ref _selectedFontName, value); }
        }
        /// <summary>
        /// 加粗
        /// </summary>
        private bool _boldFSCheck;
        public bool BoldFSCheck
        {
            get { return _boldFSCheck; }
            set { SetProperty(ref _boldFSCheck, value); }
        }
        /// <summary>
        /// 倾斜
        /// </summary>
        private bool _italicFSCheck;
        public bool ItalicFSCheck
        {
            get { return _italicFSCheck; }
            set { SetProperty(ref _italicFSCheck, value); }
        }
        #endregion

        #region 主加载
        /// <summary>
        /// True only while OnLoaded copies model values into properties; SetFontFamily checks it so
        /// that loading the font name does not build a new FontFamily and write it back.
        /// </summary>
        private bool isLoading;
        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(OnLoaded,
                                                   arg =>
                                                   true);
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="obj"></param>
        private void OnLoaded(object obj)
        {
            // WidgetModel is null after the parameterless constructor, so loading does nothing
            // then.
            if (WidgetModel != null)
            {
                isLoading = true;//表示正在加载字体
                // The handler that reacts to these assignments only writes back the CountdownType
                // just read, so loading keeps the stored type while TagPrefix follows it.
                IsCheckedCountdown = _countdownMediaInfo.CountdownType == CountdownType.Countdown ? true : false;
                IsCheckedTiming = _countdownMediaInfo.CountdownType == CountdownType.Timing ? true : false;
                SelectedFontName = _countdownMediaInfo.FontFamily.Source;
                // Bold and italic come from comparing string forms; italic is recognised only as
                // Oblique, the value SetFontStyle writes. These assignments do not call
                // SetFontStyle.
                BoldFSCheck = _countdownMediaInfo.FontWeight.ToString() == FontWeights.Bold.ToString() ? true : false;
                ItalicFSCheck = _countdownMediaInfo.FontStyle.ToString() == FontStyles.Oblique.ToString() ? true : false;

                isLoading = false;//表示加载完毕
            }

        }

        #endregion

        /// <summary>
        /// 选择字体样式后改变数据
        /// </summary>
        public ICommand FontStyleSelected
        {
            get
            {
                return new DelegateCommand<object>(OnFontStyleSelected,
                                                   arg =>
                                                   true);
            }
        }
        /// <summary>
        /// Only an argument whose string form is "0" or "1" applies the style, and either one
        /// applies the whole bold and italic state; any other argument is ignored.
        /// </summary>
        private void OnFontStyleSelected(object obj)
        {
            switch (obj.ToString())
            {
                case "0":
                case "1":
                    SetFontStyle();
                    break;
            }
            
        }
        #region 折叠栏

        public ICommand ButtonClick
        {
            get
            {
                return new DelegateCommand<object>(OnButtonClick,
                                                   arg =>
                                                   true);
            }
        }

        private bool _isChecked;
        private int _gridHeight;
        public int GridHeight
        {
            get { return _gridHeight; }
            set { SetProperty(ref _gridHeight, value); }
        }
        public bool IsChecked
        {
            get { return _isChecked; }
            set { SetProperty(ref _isChecked, value); }
        }

        private int tempHeight;

        public string TagPrefix
        {
            get
            {
                return _tagPrefix;
            }

            set
            {
                SetProperty(ref _tagPrefix, value);
            }
        }

        /// <summary>
        /// IsChecked true collapses the panel to 0; otherwise tempHeight is restored, which is 700
        /// after the widget constructor and 0 after the parameterless one.
        /// </summary>
        public void OnButtonClick(object obj)
        {
            if (IsChecked)
            {
                GridHeight = 0;
            }
            else
            {
                GridHeight = tempHeight;
            }
        }
        #endregion

        #region 功能函数
        /// <summary>
        /// 设置字体(斜体和加粗需单独设置)
        /// </summary>
        private void SetFontFamily()
        {
            //正在加载的情况下不执行设置字体
            if (!isLoading)
            {
                // Built from the name alone; bold and italic stay as SetFontStyle last set them.
                _countdownMediaInfo.FontFamily = new FontFamily(SelectedFontName);
            }

        }
        /// <summary>
        /// 设置字体样式
        /// </summary>
        private void SetFontStyle()
        {
            // Keeps the WPF FontStyle and FontWeight in step with the JSON TextInfo.Font.Style.
            // For example, bold plus italic gives BOLD_ITALIC, Oblique and Bold, while neither
            // gives NORMAL, Normal and Normal.
            if (BoldFSCheck)
            {
                _countdownMediaInfo.TextInfo.Font.Style = Evtavo.Platform.Source.JsonModel.CustomFontStyle.BOLD;
                if (ItalicFSCheck)
                {
                    _countdownMediaInfo.TextInfo.Font.Style = Evtavo.Platform.Source.JsonModel.CustomFontStyle.BOLD_ITALIC;
                    _countdownMediaInfo.FontStyle = FontStyles.Oblique;
                }
                else
                {
                    _countdownMediaInfo.FontStyle = FontStyles.Normal; 
                }
                _countdownMediaInfo.FontWeight = FontWeights.Bold;
            }
            else
            {
                if (ItalicFSCheck)
                {
                    _countdownMediaInfo.FontStyle = FontStyles.Oblique;
                    _countdownMediaInfo.TextInfo.Font.Style = Evtavo.Platform.Source.JsonModel.CustomFontStyle.ITALIC;
                }
                else
                {
                    _countdownMediaInfo.FontStyle = FontStyles.Normal;
                    _countdownMediaInfo.TextInfo.Font.Style = Evtavo.Platform.Source.JsonModel.CustomFontStyle.NORMAL; ;
                }
                _countdownMediaInfo.FontWeight = FontWeights.Normal;
            }
        }



        #endregion
    }
}
