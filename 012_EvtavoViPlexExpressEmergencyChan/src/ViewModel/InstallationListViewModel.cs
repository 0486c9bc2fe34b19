/*
 * Has one command, InstallComplete, which closes the Window passed as its parameter and does
 * nothing when the parameter is null. The class keeps no state.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.EmergencyChannel.ViewModel
{
    public class InstallationListViewModel: ViewModelBase
    {
        #region 构造
        public InstallationListViewModel()
        {
        }
        #endregion
        #region 安装完成按钮事件
        /// <summary>
        /// A new command is built on every read and can always execute.
        /// </summary>
        public ICommand InstallComplete { get { return new DelegateCommand<object>(OnInstallComplete, arg => { return true; }); } }

        public void OnInstallComplete(object obj)
        {
            if (obj != null)
            {
                (obj as Window).Close();
            }
        }

        #endregion

    }
}
