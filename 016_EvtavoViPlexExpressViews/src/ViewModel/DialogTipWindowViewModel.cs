/*
 * Backs a tip dialog with an information icon, a title, message text and a boolean IsNot flag.
 * IsContentV2 selects whether the view shows only Content or Content together with ContentV2. The
 * close command closes the window passed as its parameter and then hands IsNot to Callback,
 * documented as the hide-tip setting, so the caller learns the user's choice. The Loaded and
 * SetNotTip commands are bound, but their handlers do nothing.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{
    public class DialogTipWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets or sets 隐藏提示
        /// </summary>
        public Action<bool> Callback { get; set; }

        private string _img = @"/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/information.png";
        private Visibility _notTipVisibility;
        private string _tipKey;
        private string _content;
        private string _contentV2;
        private bool _isContentV2;
        private bool _isNot;
        /// <summary>
        /// Field initializers run before the constructor body, so the title is read from the
        /// resource dictionary first.
        /// </summary>
        private string _title = ResourceDictionaryManager.GetResource("Warning", null);

        public DialogTipWindowViewModel()
        {
            // The not-tip option is visible by default.
            NotTipVisibility = Visibility.Visible;
        }

        public Visibility NotTipVisibility
        {
            get
            {
                return _notTipVisibility;
            }
            set
            {
                SetProperty(ref _notTipVisibility, value, "NotTipVisibility");
            }
        }
        public string Img
        {
            get
            {
                return _img;
            }
            set
            {
                SetProperty(ref _img, value, "Img");
            }
        }
        public string TipKey
        {
            get
            {
                return _tipKey;
            }
            set
            {
                SetProperty(ref _tipKey, value, "TipKey");
            }
        }
        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                SetProperty(ref _content, value, "Content");
            }
        }
        public string ContentV2
        {
            get
            {
                return _contentV2;
            }
            set
            {
                SetProperty(ref _contentV2, value, "ContentV2");
            }
        }
        /// <summary>
        /// false:表示只显示说明文字（就是Content属性的内容）
        /// true:显示说明文字+具体内容（就是显示ContentV2属性）
        /// 根据是否含有ContentV2参数来判定，因为有的界面打开提示框就直接显示ContentV2的文字，缺少Content字段匹配文字
        /// </summary>
        public bool IsContentV2
        {
            get
            {
                return _isContentV2;
            }
            set
            {
                SetProperty(ref _isContentV2, value, "IsContentV2");
            }
        }

        public bool IsNot
        {
            get
            {
                return _isNot;
            }
            set
            {
                SetProperty(ref _isNot, value, "IsNot");
            }
        }
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value, "Title");
            }
        }

        /// <summary>
        /// Each read of this property builds a new DelegateCommand whose execute check always
        /// returns true; the same pattern applies to SetNotTip and CloseCommand.
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(OnLoaded, arg => true);
            }
        }
        public void OnLoaded(object obj)
        {

        }

        public ICommand SetNotTip
        {
            get
            {
                return new DelegateCommand<object>(OnSetNotTip, arg => true);
            }
        }
        public void OnSetNotTip(object obj)
        {
           
        }



        /// <summary>
        /// Gets the CloseCommand.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand<object>(OnCloseCommand, arg => true);
            }
        }

        /// <summary>
        /// 退出命令
        /// </summary>
        /// <param name="obj"></param>
        public void OnCloseCommand(object obj)
        {
            // A null parameter does nothing. Otherwise the window closes before Callback receives
            // IsNot.
            if (obj != null)
            {
                Window w = (Window)obj;
                w.Close();
                if (Callback != null)
                {
                    Callback(IsNot);
                }
            }
        }
    }
}
