/*
 * Represents one font installed on a terminal as a selectable list row with an order number, name,
 * type and a flag saying whether it may be deleted.
 */
#region ------------------------- 命名空间 -------------------------
using Evtavo.Platform.ViewModel;
#endregion

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl
{
    public class TerminalFontInfo : ViewModelBase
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
        public int SerialNum
        {
            get { return _serialNum; }
            set { SetProperty(ref _serialNum, value); }
        }

        /// <summary>
        /// 是否可删除
        /// </summary>
        private bool _isCanDelete;
        /// <summary>
        /// Set from the constructor's isEnable argument. A row made with the parameterless
        /// constructor starts with this false.
        /// </summary>
        public bool IsCanDelete
        {
            get { return _isCanDelete; }
            set { SetProperty(ref _isCanDelete, value); }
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
        /// 字体类型
        /// </summary>
        private string _fontType;
        public string FontType
        {
            get { return _fontType; }
            set { SetProperty(ref _fontType, value); }
        }

        /// <summary>
        /// Leaves every field at its default: strings null, flags false, order number 0.
        /// </summary>
        public TerminalFontInfo()
        {
            
        }

        /// <summary>
        /// 初始化终端字体传名称及是否可删除
        /// </summary>
        /// <param name="num">序号</param>
        /// <param name="name">名称</param>
        /// <param name="isEnable">是否可删除</param>
        /// <param name="fontType">字体类型</param>
        public TerminalFontInfo(int num,string name,bool isEnable,string fontType)
        {
            SerialNum = num;
            FontName = name;
            // The isEnable argument becomes the delete permission for this row.
            IsCanDelete = isEnable;
            FontType = fontType;
        }
    }
}
