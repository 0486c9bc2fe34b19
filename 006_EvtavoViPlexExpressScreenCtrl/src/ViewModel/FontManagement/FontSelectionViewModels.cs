using Evtavo.Platform.BLL.Screen.ScreenCtrl;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.FontManagement
{
    /// <summary>
    /// The dialogs of the fonts page (SystemFontSelection, TerminalFontBrowse): a font list, and
    /// OK / Cancel that report to the page through OperatInfo and close the dialog (the command
    /// parameter is the dialog).
    /// </summary>
    public class FontDialogViewModelBase : ViewModelBase
    {
        public Action<bool> OperatInfo { get; set; }

        public ICommand ConfirmCommand
        {
            get { return new DelegateCommand<object>(obj => Close(obj, true), arg => true); }
        }

        public ICommand CancelCommand
        {
            get { return new DelegateCommand<object>(obj => Close(obj, false), arg => true); }
        }

        private void Close(object window, bool result)
        {
            OperatInfo?.Invoke(result);
            (window as Window)?.Close();
        }
    }

    /// <summary>
    /// The PC's fonts to choose from for sending to the terminal.
    /// </summary>
    public class SystemFontSelectionViewModel : FontDialogViewModelBase
    {
        private bool _isCheckedAll;

        public ObservableCollection<SystemFontInfo> SystemFontInfoList { get; set; } = new ObservableCollection<SystemFontInfo>();

        /// <summary>
        /// Checking or unchecking it checks or unchecks every font.
        /// </summary>
        public bool IsCheckedAll
        {
            get { return _isCheckedAll; }
            set
            {
                SetProperty(ref _isCheckedAll, value, "IsCheckedAll");
                foreach (var item in SystemFontInfoList)
                    item.IsChecked = value;
            }
        }
    }

    /// <summary>
    /// The fonts on a terminal; the custom ones can be removed from the list.
    /// </summary>
    public class TerminalFontBrowseViewModel : FontDialogViewModelBase
    {
        private string _terminalName;

        public string TerminalName
        {
            get { return _terminalName; }
            set { SetProperty(ref _terminalName, value, "TerminalName"); }
        }

        public string Sn { get; set; }

        public ObservableCollection<TerminalFontInfo> TerminalFontInfoList { get; set; } = new ObservableCollection<TerminalFontInfo>();

        public ICommand DeleteCommand
        {
            get { return new DelegateCommand<object>(OnDelete, arg => true); }
        }

        private void OnDelete(object obj)
        {
            var font = obj as TerminalFontInfo;
            if (font != null && font.IsCanDelete)
                TerminalFontInfoList.Remove(font);
        }
    }
}
