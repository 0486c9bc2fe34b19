/*
 * Holds one program entry's state for binding: its identifier, name, load progress text, selection
 * and download-failure flags, and a display text with its colour. Every setter passes its backing
 * field by ref to the base class's SetProperty, and ShowPercent is the only property whose getter
 * reshapes the stored value.
 */
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.Bll.ScreenControl
{
    /// <summary>
    /// 节目数据实体
    /// </summary>
    public class ProgramData:ViewModelBase
    {
        private string _uuid;

        /// <summary>
        /// 节目唯一标识
        /// </summary>
        public string UUID
        {
            get { return _uuid; }
            set { SetProperty(ref _uuid, value); }
        }

        private string _programName;
        /// <summary>
        /// 节目名称
        /// </summary>
        public string ProgramName
        {
            get { return _programName; }
            set { SetProperty(ref _programName, value); }
        }

        /// <summary>
        /// Progress is kept as text rather than a number, so whoever sets it decides the format.
        /// </summary>
        private string _percent;
        /// <summary>
        /// 加载进度。
        /// </summary>
        public string Percent
        {
            get { return _percent; }
            set { SetProperty(ref _percent, value); }
        }

        private bool _isSelected;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        private bool _isFail;
        /// <summary>
        /// 是否下载失败
        /// </summary>
        public bool IsFail
        {
            get { return _isFail; }
            set { SetProperty(ref _isFail, value); }
        }

        private string _showText;
        /// <summary>
        /// 显示的文本
        /// </summary>
        public string ShowText
        {
            get { return _showText; }
            set { SetProperty(ref _showText, value); }
        }

        /// <summary>
        /// The colour is held as a string, not a brush or colour type, so any conversion happens
        /// wherever it is consumed.
        /// </summary>
        private string _showTextColor;
        /// <summary>
        /// 显示的文本的颜色
        /// </summary>
        public string ShowTextColor
        {
            get { return _showTextColor; }
            set { SetProperty(ref _showTextColor, value); }
        }


        private string _showPercent;
        /// <summary>
        /// 是否显示下载进度
        /// </summary>
        public string ShowPercent
        {
            get
            {
                // Null, blank and "Collapsed" all read back as "Collapsed"; any other stored text,
                // e.g. "Visible" or "abc", reads back as "Visible", so a binding only ever sees
                // these two values.
                if (string.IsNullOrWhiteSpace(_showPercent) || _showPercent == "Collapsed")
                {
                    return "Collapsed";
                }
                else
                    return "Visible";
            }
            set
            {
                // The value is stored as given, so the field can hold text that the getter never
                // returns.
                SetProperty(ref _showPercent, value);
            }
        }
    }
}
