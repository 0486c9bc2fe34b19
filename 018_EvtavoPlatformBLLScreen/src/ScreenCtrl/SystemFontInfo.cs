/*
 * Represents one font built into a terminal as a row on the font-library page, with a selection
 * flag, order number, name, path, size text and a FontInfo object. Every constructor gives the row
 * a new FontInfo, so FontInfo is never null after construction. The copy constructor builds its
 * FontInfo from the source's through FontInfo's own constructor instead of sharing the source's
 * object.
 */
#region ------------------------- 命名空间 -------------------------
using Evtavo.Platform.DAL.Player.Access.FontManagement;
using Evtavo.Platform.ViewModel;
#endregion

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl
{
    /// <summary>
    /// 字库管理页面终端内部字库.
    /// </summary>
    public class SystemFontInfo : ViewModelBase
    {
        /// <summary>
        /// 是否勾选
        /// </summary>
        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set { SetProperty(ref _isChecked, value); }
        }

        /// <summary>
        /// 序号
        /// </summary>
        private int _serialNum;
        /// <summary>
        /// Order number shown for the row. It is set only through the constructors or by callers.
        /// </summary>
        public int SerialNum
        {
            get { return _serialNum; }
            set { SetProperty(ref _serialNum, value); }
        }

        /// <summary>
        /// 字体名字
        /// </summary>
        private string _fontName;
        public string FontName
        {
            get { return _fontName; }
            set { SetProperty(ref _fontName, value); }
        }

        /// <summary>
        /// 字体路径
        /// </summary>
        private string _fontPath;
        public string FontPath
        {
            get { return _fontPath; }
            set { SetProperty(ref _fontPath, value); }
        }

        /// <summary>
        /// 字体大小
        /// </summary>
        private string _fontSize;
        /// <summary>
        /// Held as display text, not as a number.
        /// </summary>
        public string FontSize
        {
            get { return _fontSize; }
            set { SetProperty(ref _fontSize, value); }
        }

        /// <summary>
        /// 字体信息
        /// </summary>
        private FontInfo _fontInfo;
        public FontInfo FontInfo
        {
            get { return _fontInfo; }
            set { SetProperty(ref _fontInfo, value); }
        }

        /// <summary>
        /// 系统字体
        /// </summary>
        public SystemFontInfo()
        {
             FontInfo=new FontInfo();
        }

        /// <summary>
        /// 系统字体
        /// </summary>
        /// <param name="num">序号</param>
        /// <param name="name">字库名</param>
        /// <param name="size">字库大小</param>
        public SystemFontInfo(int num,string name,string size)
        {
            // FontPath is not set here, so it stays null until a caller assigns it.
            SerialNum = num;
            FontName = name;
            FontSize = size;
             FontInfo=new FontInfo();
        }

        /// <summary>
        /// 系统字体 使用对象初始化
        /// </summary>
        /// <param name="systemFontInfo">对象</param>
        public SystemFontInfo(SystemFontInfo systemFontInfo)
        {
            // FontPath is not copied, so a copied row starts with a null path.
            IsChecked = systemFontInfo.IsChecked;
            SerialNum = systemFontInfo.SerialNum;
            FontName = systemFontInfo.FontName;
            FontSize = systemFontInfo.FontSize;

            // The copied row gets its own FontInfo object, so replacing one row's FontInfo does
            // not affect the other.
            FontInfo = new FontInfo(systemFontInfo.FontInfo);

            
        }
    }
}
