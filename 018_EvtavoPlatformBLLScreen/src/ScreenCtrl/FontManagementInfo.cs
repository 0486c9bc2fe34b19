/*
 * Combines one screen's connection and login data, which it inherits from ScreenProtoModel, with
 * the per-row state the font-library page shows for that screen. The page state covers selection,
 * status and result text, update percent, progress-bar visibility, text colour and whether the row
 * is enabled. One constructor builds a row from a plain screen and keeps that screen in
 * ScreenInfo. The other duplicates an existing row, including its page state, but does not carry
 * ScreenInfo over.
 */
#region ------------------------- 命名空间 -------------------------
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Evtavo.Platform.DAL.Player.Access.FontManagement;
#endregion

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl
{
    /// <summary>
    /// 字库管理页面显示的屏幕列表
    /// </summary>
    public class FontManagementInfo : ScreenProtoModel
    {
        /// <summary>
        /// 是否勾选
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// Marks whether this screen is selected on the page. It starts false in every constructor
        /// except the copy constructor, which takes the value from its source.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set { SetProperty(ref _isChecked, value); }
        }

        /// <summary>
        /// 该屏幕状态
        /// </summary>
        private string _fontInfoString;
        public string FontInfoString
        {
            get { return _fontInfoString; }
            set { SetProperty(ref _fontInfoString, value); }
        }

        /// <summary>
        /// 字库更新结果
        /// </summary>
        private string _updateResultInfo;
        public string UpdateResultInfo
        {
            get { return _updateResultInfo; }
            set { SetProperty(ref _updateResultInfo, value); }
        }

        /// <summary>
        /// 字库更新百分比
        /// </summary>
        private string _updateFontPercent;
        /// <summary>
        /// Held as text rather than a number, so callers format the percent before assigning it.
        /// </summary>
        public string UpdateFontPercent
        {
            get { return _updateFontPercent; }
            set { SetProperty(ref _updateFontPercent, value); }
        }

        /// <summary>
        /// 进度条是否显示
        /// </summary>
        private Visibility _isVisibility;
        /// <summary>
        /// Visibility.Visible is the enum's zero value. A row made with the parameterless
        /// constructor therefore shows its progress bar, while the screen-based constructor hides
        /// it.
        /// </summary>
        public Visibility IsVisibility
        {
            get { return _isVisibility; }
            set { SetProperty(ref _isVisibility, value); }
        }

        /// <summary>
        /// 状态栏文字颜色
        /// </summary>
        private Brush _resultInfoColor = new SolidColorBrush(Colors.White);
        /// <summary>
        /// Every row gets its own white brush at construction. The copy constructor replaces it
        /// with the source row's brush object.
        /// </summary>
        public Brush ResultInfoColor 
        {
            get { return _resultInfoColor; }
            set { SetProperty(ref _resultInfoColor, value); }
        }

        /// <summary>
        /// 是否可用
        /// </summary>
        private bool _isEnabled=true;
        /// <summary>
        /// Starts true, so a new row can be used until something disables it.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }

        /// <summary>
        /// 字库名称集合
        /// </summary>
        public List<SupportFontInfo> FontNameList { get; set; }

        /// <summary>
        /// 原有屏幕信息
        /// </summary>
        public ScreenProtoModel _screenInfo;
        /// <summary>
        /// Set only by the screen-based constructor. It refers to the same screen object that was
        /// passed in, so that object can still be reached after its fields are copied.
        /// </summary>
        public ScreenProtoModel ScreenInfo
        {
            get { return _screenInfo; }
            set { SetProperty(ref _screenInfo, value); }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public FontManagementInfo()
        {
            FontNameList = new List<SupportFontInfo>();
        }

        /// <summary>
        /// 使用父类信息初始化
        /// </summary>
        /// <param name="model">父类model</param>
        public FontManagementInfo(ScreenProtoModel model)
        {
            // Only the base members assigned below are copied. Any base member not listed keeps
            // its default value on this row, and the values held by the source screen can still be
            // read through ScreenInfo.
            ScreenInfo = model;
            FontNameList = new List<SupportFontInfo>();
            Sn = model.Sn;
            Passwd = model.Passwd;
            Percent = model.Percent;
            HasUserLogined = model.HasUserLogined;
            Height = model.Height;
            Ip = model.Ip;
            Key = model.Key;
            Alias = model.Alias;
            BusinessPort = model.BusinessPort;
            FtpPort = model.FtpPort;
            Width = model.Width;
            SyssetFtpPort = model.SyssetFtpPort;
            SysSetPort = model.SysSetPort;
            SyssetTcpPort = model.SyssetTcpPort;
            UnbindingFlag = model.UnbindingFlag;
            User = model.User;
            LoginedUsernames = model.LoginedUsernames;
            State = model.State;
            ModuleId = model.ModuleId;
            // The progress bar stays hidden until some other code changes this value.
            IsVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// 通过FontManagementInfo创建新的FontManagementInfo
        /// </summary>
        /// <param name="FontInfo"></param>
        public FontManagementInfo(FontManagementInfo FontInfo)
        {
            FontNameList = new List<SupportFontInfo>();
            // The row now shares the source row's list object. Fonts added to or removed from
            // either row therefore show up in both.
            FontNameList = FontInfo.FontNameList;
            // ScreenInfo is not assigned in this constructor, so it stays null on the new row.
            Sn = FontInfo.Sn;
            Passwd = FontInfo.Passwd;
            Percent = FontInfo.Percent;
            HasUserLogined = FontInfo.HasUserLogined;
            Height = FontInfo.Height;
            Ip = FontInfo.Ip;
            Key = FontInfo.Key;
            Alias = FontInfo.Alias;
            BusinessPort = FontInfo.BusinessPort;
            FtpPort = FontInfo.FtpPort;
            Width = FontInfo.Width;
            SyssetFtpPort = FontInfo.SyssetFtpPort;
            SysSetPort = FontInfo.SysSetPort;
            SyssetTcpPort = FontInfo.SyssetTcpPort;
            UnbindingFlag = FontInfo.UnbindingFlag;
            User = FontInfo.User;
            LoginedUsernames = FontInfo.LoginedUsernames;
            State = FontInfo.State;
            ModuleId = FontInfo.ModuleId;
            IsChecked = FontInfo.IsChecked;
            FontInfoString = FontInfo.FontInfoString;
            UpdateResultInfo = FontInfo.UpdateResultInfo;
            UpdateFontPercent = FontInfo.UpdateFontPercent;
            IsVisibility = FontInfo.IsVisibility;
            // Both rows share the same brush object from here on.
            ResultInfoColor = FontInfo.ResultInfoColor;
            IsEnabled = FontInfo.IsEnabled;
        }
    }
}
