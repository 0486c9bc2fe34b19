/*
 * Backs a general-purpose dialog with an icon, a title, a message, an optional tip and two
 * buttons, and reports the user's choice through a string Callback. Setting ImageFlag, directly or
 * through SetDialogType, runs LoadFlag via the class's own PropertyChanged handler. LoadFlag picks
 * the icon, title and button texts for the Notice, Warning and Error types. The Loaded command
 * applies the same mapping again when the view opens. SaveCommand, CloseCommand and Closing each
 * close the window passed as the command parameter and report "1", "0" or "-1" respectively.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.Enum;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{
    /// <summary>
    /// 对话框视图模型
    /// </summary>
    public class DialogBoxViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the current dialog type; any change to it is routed to LoadFlag through
        /// ModelPropertyChanged.
        /// </summary>
        private DialogTypeEnum _imageFlage;
        /// <summary>
        /// Pack URI of an icon inside this assembly's resources. The question icon shows until a
        /// type is applied.
        /// </summary>
        private string _imagSource = @"/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/question.png";
        private string _content;
        private string _contentTip;
        private Visibility _tipsVisibility = Visibility.Collapsed;
        private string _urlContent;

        private string _title;
        private string _leftButtonText;
        private string _rightButtomText;
        private Visibility _leftButtonIsVisial;

        /// <summary>
        /// Public field that starts false and is set true by the commands that close the window.
        /// This lets code handling the window's close tell a command-driven close from other
        /// closes.
        /// </summary>
        public bool HasCloseAction;
        /// <summary>
        /// 初始化对话框视图模型
        /// </summary>
        public DialogBoxViewModel()
        {
            // Defaults before any type is applied: a warning title, confirm and cancel texts, and
            // both buttons visible.
            Title = ResourceDictionaryManager.GetResource("Warning",null);
            LeftButtonText = ResourceDictionaryManager.GetResource("DialogTitle_Confirm",null);
            RightButtomText = ResourceDictionaryManager.GetResource("DialogTitle_Cancel",null);
            LeftButtonIsVisible = Visibility.Visible;
            SaveCommand = new DelegateCommand<object>(OnSaveCommand, arg => true);
            CloseCommand = new DelegateCommand<object>(OnCloseCommand, arg => true);
            Loaded = new DelegateCommand<object>(OnLoaded,(arg)=>true);
            Closing = new DelegateCommand<object>(OnClosing, (arg) => true);
            HasCloseAction = false;
            // From here on, every ImageFlag change re-runs LoadFlag, which restyles the dialog.
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ModelPropertyChanged);
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch ( e.PropertyName )
            {
                // Only ImageFlag reacts; every other property name is ignored.
                case "ImageFlag": LoadFlag(this.ImageFlag); break;
                default: break;
            }
        }
        /// <summary>
        /// 获取或设置图片表志
        /// </summary>
        public DialogTypeEnum ImageFlag
        {
            get { return _imageFlage; }
            set { SetProperty(ref _imageFlage, value, "ImageFlag"); }
        }

        /// <summary>
        /// 获取或设置标志的图片
        /// </summary>
        public string ImagSource
        {
            get { return _imagSource; }
            set { SetProperty(ref _imagSource, value, "ImagSource"); }
        }

        /// <summary>
        /// 获取或设置对话框内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value, "Content"); }
        }


        /// <summary>
        /// 获取或设置告警提示信息
        /// </summary>
        public string ContentTip
        {
            get { return _contentTip; }
            set { SetProperty(ref _contentTip, value, "ContentTip"); }
        }

        public Visibility TipsVisibility
        {
            get
            {
                return _tipsVisibility;
            }
            set
            {
                SetProperty(ref _tipsVisibility, value, "TipsVisibility");
            }
        }

        /// <summary>
        /// 获取或设置含有URL的内容
        /// </summary>
        public string UrlContent
        {
            get { return _urlContent; }
            set { SetProperty(ref _urlContent, value, "UrlContent"); }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, "Title"); }
        }

        public string LeftButtonText
        {
            get { return _leftButtonText; }
            set { SetProperty(ref _leftButtonText, value, "LeftButtonText"); }
        }

        public string RightButtomText
        {
            get { return _rightButtomText; }
            set { SetProperty(ref _rightButtomText, value, "RightButtomText"); }
        }

        public Visibility LeftButtonIsVisible
        {
            get { return _leftButtonIsVisial; }
            set { SetProperty(ref _leftButtonIsVisial, value, "LeftButtonIsVisible"); }
        }

        private string groupName;

        public string GroupName
        {
            get { return groupName; }
            set { SetProperty(ref groupName, value, "GroupName"); }
        }

        /// <summary>
        /// 设置对话框的显示类别
        /// </summary>
        /// <param name="type"></param>
        /// <param name="content"></param>
        public void SetDialogType(DialogTypeEnum type, string content)
        {
            // ImageFlag is set first and can run LoadFlag, which rewrites the title and, for
            // Warning and Error, the right button text. Any custom texts should therefore be set
            // after this call.
            ImageFlag = type;
            Content = content;
        }

        /// <summary>
        /// Receives "1" from SaveCommand, "0" from CloseCommand and "-1" from Closing. It may be
        /// left null, in which case nothing is reported.
        /// </summary>
        public Action<string> Callback { get; set; }
        /// <summary>
        /// Gets 装载事件
        /// </summary>
        public ICommand Loaded { get; set; }
        /// <summary>
        /// 装载
        /// </summary>
        /// <param name="obj"></param>
        public void OnLoaded(object obj)
        {
            // Re-applies the current type when the view loads, so a type set before binding still
            // styles the dialog.
            LoadFlag(this.ImageFlag);
        }

        /// <summary>
        /// 根据不同的标志
        /// </summary>
        /// <param name="f"></param>
        private void LoadFlag(DialogTypeEnum f)
        {
            // Notice keeps caller-set button texts and fills them only when they are blank.
            // Warning and Error hide the left button and turn the right one into a confirm button;
            // Hidden keeps the button's layout space. UserDefined and any other value leave
            // everything as the caller set it.
            switch (f)
            {
                case DialogTypeEnum.Notice:
                    ImagSource = @"/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/question.png"; Title = ResourceDictionaryManager.GetResource("DialogTitle_Notice",null);
                    if(string.IsNullOrWhiteSpace(LeftButtonText))
                    {
                        LeftButtonText = ResourceDictionaryManager.GetResource("DialogTitle_Confirm",null);
                    }
                    if(string.IsNullOrWhiteSpace(RightButtomText))
                    {
                        RightButtomText = ResourceDictionaryManager.GetResource("DialogTitle_Cancel",null);
                    }
                    LeftButtonIsVisible = Visibility.Visible;
                    break;
                case DialogTypeEnum.Warning:
                    ImagSource = @"/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/waring.png"; Title = ResourceDictionaryManager.GetResource("DialogTitle_Warning",null);
                    LeftButtonIsVisible = Visibility.Hidden;
                    RightButtomText = ResourceDictionaryManager.GetResource("DialogTitle_Confirm",null);
                    break;
                case DialogTypeEnum.Error:
                    ImagSource = @"/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/error.png"; Title = ResourceDictionaryManager.GetResource("DialogTitle_Error",null);
                    LeftButtonIsVisible = Visibility.Hidden;
                    RightButtomText = ResourceDictionaryManager.GetResource("DialogTitle_Confirm", null);
                    break;
                case DialogTypeEnum.UserDefined:
                    break;
                default: break;
            }
        }

        #region 提交
        /// <summary>
        /// Gets 提交命令
        /// </summary>
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// 提交命令
        /// </summary>
        /// <param name="obj"></param>
        public void OnSaveCommand(object obj)
        {
            // The parameter must be the dialog Window. Null does nothing, and a non-Window value
            // throws InvalidCastException at the cast.
            if(obj!=null)
            {
                HasCloseAction = true;
                Window w = (Window)obj;
                // The window closes before the callback runs, so the callback sees the dialog
                // already closed.
                w.Close();
                if(Callback!=null)
                {
                    Callback("1");
                }
            }
        }
        #endregion

        #region 退出
        /// <summary>
        /// Gets the CloseCommand.
        /// </summary>
        public ICommand CloseCommand { get; set; }

        /// <summary>
        /// 退出命令
        /// </summary>
        /// <param name="obj"></param>
        public void OnCloseCommand(object obj)
        {
            if(obj!=null)
            {
                HasCloseAction = true;
                Window w = (Window)obj;
                w.Close();
                if (Callback != null)
                {
                    Callback("0");
                }
            }
        }
        #endregion

        #region 关闭
        /// <summary>
        /// Gets the Closing command.
        /// </summary>
        public ICommand Closing { get; set; }

        /// <summary>
        /// 关闭命令
        /// </summary>
        /// <param name="obj"></param>
        public void OnClosing(object obj)
        {
            // Reports "-1". Unlike the two button commands, HasCloseAction changes here only when
            // a Callback is present.
            if (obj != null)
            {
                Window w = (Window)obj;
                w.Close();
                if (Callback != null)
                {
                    HasCloseAction = true;
                    Callback("-1");
                }
            }
        }
        #endregion
    }
}
