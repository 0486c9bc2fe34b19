/*
 * A dialog view model that lets the user pick one of two radio options and hands that choice to
 * Callback on save. The choice is kept as a string in _commandStr: "1" for the clearSome_UC radio
 * and "2" for clearAll_UC. OnLoaded captures the window and preselects "1". OnSwichRadioButton
 * records each later pick and keeps the two radios opposite. Save closes the window and then
 * invokes Callback with the stored string; Close only closes it. Save and Close take the window
 * itself as their command parameter.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalMonitor;
using System;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    /// <summary>
    /// 弹出Dialog的ViewModel
    /// </summary>
    public class ClearMediaDialogWindowModel : ViewModelBase
    {
        /// <summary>
        /// Set only in OnLoaded; until then it is null, and a radio switch records the value but
        /// leaves the radio controls untouched.
        /// </summary>
        ClearMediaDialogWindow _viewWin;
        /// <summary>
        /// Holds the value that Save will pass to Callback; it stays null until OnLoaded or a radio
        /// switch sets it.
        /// </summary>
        private string _commandStr;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClearMediaDialogWindowModel() 
        {
            // Both commands can always execute; a null parameter makes their handlers do nothing.
            SaveCommand = new DelegateCommand<object>(this.OnSaveCommand, arg => true);
            CloseCommand = new DelegateCommand<object>(this.OnCloseCommand, arg => true);

            Loaded = new DelegateCommand<object>(this.OnLoaded, arg => true);
        }

        /// <summary>
        /// 发命令回调
        /// </summary>
        public Action<string> Callback { get; set; }

        /// <summary>
        /// 保存命令
        /// </summary>
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="obj"></param>
        public void OnSaveCommand(object obj)
        {
            if (obj != null)
            {
                // The parameter must be a Window for this cast. The window closes before Callback
                // runs, so the callback sees the dialog already gone.
                Window win = (Window)obj;
                win.Close();
                Callback?.Invoke(_commandStr);
            }             
        }

        /// <summary>
        /// 关闭命令
        /// </summary>
        public ICommand CloseCommand { get; set; }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="obj"></param>
        public void OnCloseCommand(object obj)
        {
            if (obj != null)
            {
                Window win = (Window)obj;
                win.Close();
            }
        }

        /// <summary>
        /// 窗口载入命令
        /// </summary>
        public ICommand Loaded { get; set; }

        /// <summary>
        /// 窗口载入
        /// </summary>
        /// <param name="obj"></param>
        public void OnLoaded(object obj)
        {
            if (obj != null)
            {
                // Preselecting "1" here means a Save with no radio click still sends "1".
                _viewWin = obj as ClearMediaDialogWindow;
                _viewWin.clearSome_UC.IsChecked = true;
                _commandStr = "1";
                _viewWin.clearAll_UC.IsChecked = false;
            }          
        }

        /// <summary>
        /// 切换RadioButton命令
        /// </summary>
        public ICommand SwichRadioButton
        {
            get
            {
                // Each read of this property builds a new, always-executable command instance.
                return new DelegateCommand<object>(this.OnSwichRadioButton, arg => true);
            }
        }
        private void OnSwichRadioButton(object sValue)
        {
            if (sValue == null)
                return;
            // The value is stored before the switch, so a string other than "1" or "2" is still
            // what Save passes on, even though the radios keep their state.
            _commandStr = sValue?.ToString();
            switch (sValue as string)
            {
                case "1":
                     if(_viewWin != null)
                        {
                        _viewWin.clearSome_UC.IsChecked = true;
                        _viewWin.clearAll_UC.IsChecked = false;
                        }
                    break;
                case "2":
                    if (_viewWin != null)
                        {
                        _viewWin.clearSome_UC.IsChecked = false;
                        _viewWin.clearAll_UC.IsChecked = true;
                        }
                    break;
                default:
                    break;
            }
        }
    }
}
