/*
 * Lets the user rename a screen and checks the new alias as it is typed. Each set of Alias checks
 * the text. It then updates the border colour, the IsConfirm flag and the "n/64" character counter
 * in one pass. OnConfirm sends the screen's Sn and the current alias to ScreenMgmtBLL.Rename and
 * then closes the window passed as the command parameter. Any message that Rename reports back is
 * marshalled to the UI thread and shown in a modal system-error dialog.
 */
using System;
using System.Linq;
using Evtavo.Platform.BLL.Screen;
using System.Windows.Input;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.ComponentModel;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using System.Text.RegularExpressions;
using System.Windows;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.ViewModel;
using Newtonsoft.Json;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    public class RenameViewModel : ViewModelBase
    {
        /// <summary>
        /// The screen being renamed; the model constructor sets it, and OnLoaded and OnConfirm read
        /// its Alias and Sn.
        /// </summary>
        public ScreenProtoModel screenViewModel = null;
        private string supportedSymbolsTip = ResourceDictionaryManager.GetResource("Text_PasswordTip2") + "~、!、@、#、$、%、^、&、*、-、_、+、=";
        private string alias;
        private string borderBrushColor;
        private String inputNumbers;
        private bool isConfirm;

        public String Alias
        {
            get { return alias; }
            set
            {
                Regex regex = new Regex(@"^(?=[\u4e00-\u9fa5]*)(?=.*[A-Za-z\d]*)[\u4e00-\u9fa5A-Za-z\d~!@#$%^&*_\-+=]*$");
                // Length counts UTF-16 chars, so a two-character alias is the minimum. A null
                // value also turns the border red and disables confirm.
                if (value == null || value.Count<char>() < 2 || !regex.IsMatch(value))
                {
                    BorderBrushColor = "#FFFF0000";
                    IsConfirm = false;
                }
                else
                {
                    BorderBrushColor = "#FF808080";
                    IsConfirm = true;
                }
                // The colour and IsConfirm are set before the alias is stored, so their change
                // notifications fire before the one for Alias.
                SetProperty(ref alias, value);
                // Runs after SetProperty because it reads the alias field, which must already hold
                // the new value.
                SetInputNumbers();
            }
        }
        public String BorderBrushColor { get { return borderBrushColor; } set { SetProperty(ref borderBrushColor, value); } }
        public String InputNumbers { get { return inputNumbers; } set { SetProperty(ref inputNumbers, value); } }
        public Boolean IsConfirm { get { return isConfirm; } set { SetProperty(ref isConfirm, value); } }

        /// <summary>
        /// 设置控制的显示
        /// </summary>
        private void SetInputNumbers()
        {
            if (alias == null)
            {
                // A null alias shows a bare "0" without the "/64" suffix.
                InputNumbers = "0";
            }
            else
            {
                // Example: alias "abc" gives "3/64". The 64 appears only as text here; nothing in
                // the Alias setter rejects longer input.
                InputNumbers = alias.Count<char>().ToString() + "/64";
            }
        }

        /// <summary>
        /// 支持的特殊符号提示
        /// </summary>
        public String SupportedSymbolsTip
        {
            get { return supportedSymbolsTip; }
            set { SetProperty(ref supportedSymbolsTip, value); }
        }

        /// <summary>
        /// 确定命令
        /// </summary>
        public ICommand ConfirmCmd { get; set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCmd { get; set; }
        /// <summary>
        /// 关闭当前window命令
        /// </summary>
        public DelegateCommand<Object> CloseCommand { get; private set; }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="screenViewModel"></param>
        public RenameViewModel(ScreenProtoModel screenViewModel)
        {
            this.screenViewModel = screenViewModel;
            // Going through the Alias setter runs the validation at once, so the border colour,
            // IsConfirm and the counter match the starting name.
            Alias = screenViewModel.Alias;
            ConfirmCmd = new DelegateCommand<Object>(OnConfirm, arg => true);
            CancelCmd = new DelegateCommand<Object>(OnCancel, arg => true);
        }


        /// <summary>
        /// 加载window命令
        /// </summary>
        public ICommand Loaded { get; set; }
        /// <summary>
        /// 加载window时的逻辑
        /// </summary>
        /// <param name="obj"></param>
        public void OnLoaded(Object obj)
        {
            // Re-reads the alias from screenViewModel when the window loads, so screenViewModel
            // must be set by then.
            Alias = screenViewModel.Alias;
        }

        public RenameViewModel()
        {
            this.ConfirmCmd = new DelegateCommand<Object>(this.OnConfirm, arg => true);
            this.CancelCmd = new DelegateCommand<Object>(this.OnCancel, arg => true);
            // Only this constructor wires Loaded; the model constructor leaves it null.
            this.Loaded = new DelegateCommand<Object>(this.OnLoaded, arg => true);
        }

        /// <summary>
        /// 确认操作
        /// </summary>
        /// <param name="obj"></param>
        public void OnConfirm(Object obj)
        {
            //执行重命名并获取结果（失败的消息在 UI 线程上显示）
            ScreenMgmtBLL bll = new ScreenMgmtBLL();
            // Failure messages come back through the callback and are queued on the UI thread,
            // because the dialog must be created there.
            bll.Rename(screenViewModel.Sn, this.alias, msg => DispatcherHelper.InvokeAsync(() => OnEventOccure(msg)));
            if (obj != null)
            {
                // The command parameter is expected to be the hosting Window.
                Window win = obj as Window;
                win.Close();
            }
        }
        /// <summary>
        /// 取消操作
        /// </summary>
        /// <param name="obj"></param>
        private void OnCancel(Object obj)
        {
            if (obj != null)
            {
                Window win = obj as Window;
                win.Close();
            }
        }
        
        /// <summary>
        /// 属性改变事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 属性名称为propertyName值
        /// </summary>
        /// <param name="propertyName"></param>
        public void NotifyPropertyChanged(String propertyName)
        {
            // The setters in this class raise changes through SetProperty, not through this
            // method.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnEventOccure(string msg)
        {
            // The dialog's DataContext is cast to DialogBoxViewModel so that the error type and
            // message can be set before it opens as a modal window.
            DialogWindow win = new DialogWindow();
            (win.DataContext as DialogBoxViewModel).SetDialogType(DialogTypeEnum.SystemError, msg);
            win.ShowDialog();
        }
    }
}
