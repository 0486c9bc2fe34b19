/*
 * Holds a header text and a command parameter as bindable properties, plus a RunCmd command whose
 * handler does nothing. Every read of RunCmd builds a new command that can always execute.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    /// <summary>
    /// 屏通讯模块界面Model
    /// </summary>
    public class ScreenViewModel : ViewModelBase
    {
        public ScreenViewModel()
        {
           
        }

        #region Field
        protected string _header;

        protected object _runCmdParameter;
        #endregion

        #region Protery
        public ICommand RunCmd
        {
            get
            {
                return new DelegateCommand<object>(this.OnRunCmd, arg => true);
            }
        }

        /// <summary>
        /// OnRunCmd ignores its argument and does not read RunCmdParameter. Executing RunCmd
        /// therefore changes nothing, and the parameter is only stored and announced as a change.
        /// </summary>
        public void OnRunCmd(object obj)
        {
            
        }

       

        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                SetProperty(ref _header, value, "Header");
            }
        }

        public object RunCmdParameter
        {
            get
            {
                return _runCmdParameter;
            }
            set
            {
                SetProperty(ref _runCmdParameter, value, "RunCmdParameter");
            }
        }

        #endregion
    }
}
