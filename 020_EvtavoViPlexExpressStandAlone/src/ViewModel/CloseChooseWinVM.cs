/*
 * Runs a dialog that asks how to close, and each command receives the window itself as its
 * parameter. The two close commands record the chosen CloseTypeEnum value, close the window and
 * report "1" to Callback. Cancel closes the window and reports "0". HasCloseAction is the flag
 * they share: once a close choice or a cancel has reported, no further cancel reports again.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Model.Data.VMode;
using Evtavo.Platform.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    /// <summary>
    /// 关闭选择窗口的那个VM
    /// </summary>
    public class CloseChooseWinVM : ViewModelBase
    {
        public CloseChooseWinVM()
        {
            // Starts with no choice recorded, so a dialog dismissed through cancel leaves
            // CloseType at None.
            CloseType = CloseTypeEnum.None;
            HasCloseAction = false;
        }

        CloseTypeEnum _closeType;
        public CloseTypeEnum CloseType
        {
            get => _closeType;
            set
            {
                SetProperty(ref _closeType, value);
            }
        }

        public Action<string> Callback { get; set; }
        public bool HasCloseAction;

        public ICommand CloseWin
        {
            get
            {
                return new DelegateCommand<object>(OnCloseWin);
            }
        }
        /// <summary>
        /// A null parameter does nothing, because the window to close comes in as the parameter.
        /// The window is closed before Callback runs.
        /// </summary>
        private void OnCloseWin(object obj)
        {
            if (obj != null)
            {
                CloseType = CloseTypeEnum.Close;
                // Set before Close, so that if closing the window leads to CancelCommand, the
                // cancel path sees true and does not also report "0".
                HasCloseAction = true;
                ((Window)obj).Close();
                Callback?.Invoke("1");
            }
        }

        public ICommand CloseWinAndOpen
        {
            get
            {
                return new DelegateCommand<object>(OnCloseWinAndOpen);
            }
        }

        private void OnCloseWinAndOpen(object obj)
        {
            if (obj != null)
            {
                // Same flow as closing, but records that the start page should open after it.
                CloseType = CloseTypeEnum.CloseAndOpenStartupPage;
                HasCloseAction = true;
                ((Window)obj).Close();
                Callback?.Invoke("1");
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand<object>(OnCancelCommand);
            }
        }
        private void OnCancelCommand(object obj)
        {
            if (obj != null)
            {
                ((Window)obj).Close();
                // Only the first cancel reports "0". Any later cancel, or one after a close
                // choice, just closes the window.
                if (Callback != null && HasCloseAction == false)
                {
                    HasCloseAction = true;
                    Callback("0");
                }
            }
        }
    }
}
