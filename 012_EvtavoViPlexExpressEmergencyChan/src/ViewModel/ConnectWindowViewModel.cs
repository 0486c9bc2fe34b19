/*
 * Holds a user name and a filtered password for a dialog, and offers confirm and cancel commands.
 * Each command only closes the Window passed as its parameter and reads neither value.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;


namespace Evtavo.ViPlex.Express.EmergencyChannel.ViewModel
{
    public class ConnectWindowViewModel: ViewModelBase
    {
        #region Psot属性
        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value); }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                // A value is kept only if every character is printable ASCII from 0x21 to 0x7E, so
                // a space fails, and it contains no CJK ideograph. For example, "a1!" is stored,
                // while "a b" is ignored and the previous password stays.
                Regex regex = new Regex(@"^[a-zA-Z0-9\x21-\x7e]*$");
                Regex regex_n = new Regex("[\u4e00-\u9fa5]");
                if (!regex.IsMatch(value) || regex_n.IsMatch(value))
                    return;
                SetProperty(ref _password, value);
            }
        }
        #endregion
        #region 构造
        public ConnectWindowViewModel()
        {
        }
        #endregion
        #region 确认按钮事件

        /// <summary>
        /// The getter builds a new command on every read, and the command can always execute; a
        /// null parameter is ignored.
        /// </summary>
        public ICommand ConfirmCmd { get { return new DelegateCommand<object>(OnConfirm, arg => { return true; }); } }

        public void OnConfirm(object obj)
        {
            if (obj != null)
            {
                (obj as Window).Close();
            }
        }

        #endregion
        #region 取消按钮事件
        public ICommand CancelCmd { get { return new DelegateCommand<object>(OnCancel, arg => { return true; }); } }

        public void OnCancel(object obj)
        {
            if (obj != null)
            {
                (obj as Window).Close();
            }
        }
        #endregion
    }
}
