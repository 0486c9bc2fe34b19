using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.ServerConfig;
using Evtavo.Platform.Model.JsonModel.ServerConfig;
using Evtavo.ViPlex.Express.ScreenCtrl.View.ServerConfig;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ServerConfig;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.CustomServers
{
    /// <summary>
    /// Server page (navigator Tag 12, the CustomerServer window): which cloud server and account
    /// the selected terminal is bound to, read back and bound through ServerConfigBLL.
    /// </summary>
    public class CustomerServerViewModel : ScreenCtrlViewModelBase
    {
        private readonly ServerConfigBLL _bll = new ServerConfigBLL();
        private ServerAddress _selectedServer;
        private string _userName;
        private string _password;
        private string _readUrl;
        private string _readUserName;

        public CustomerServerViewModel()
        {
            _bll.ChangeSelectEvent += (address, result) => { if (address != null) SelectedServer = address; };
            ReadBackDelegate = sn =>
            {
                var config = new VnnoxConfigJSON();
                _bll.GetVnnoxConfigFromTerminal(ScreenProtoStore.GetInstance().GetScreen(sn), config, ServerList);
                for (int i = 0; i < 100 && !config.IsComplete; i++)
                    Thread.Sleep(100);
                if (!config.IsComplete || config.IsFailed)
                    return false;
                UserName = config.UserName;
                Password = config.Password;
                _readUrl = config.BaseUrl;
                _readUserName = config.UserName;
                return true;
            };
            ApplyDelegate = sn => Bind(ScreenProtoStore.GetInstance().GetScreen(sn));
        }

        public ObservableCollection<ServerAddress> ServerList { get; } = new ObservableCollection<ServerAddress>();

        public ObservableCollection<ServerAddress> CareServerList { get; } = new ObservableCollection<ServerAddress>();

        public ServerAddress SelectedServer
        {
            get { return _selectedServer; }
            set { SetProperty(ref _selectedServer, value, "SelectedServer"); ApplyIsEnabled = true; }
        }

        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value, "UserName"); ApplyIsEnabled = true; }
        }

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value, "Password"); ApplyIsEnabled = true; }
        }

        /// <summary>
        /// Loads the known servers (fixed list and the user's own, from the database).
        /// </summary>
        public ICommand Loaded
        {
            get { return new DelegateCommand<object>(obj => _bll.GetServerList(ServerList, CareServerList, list => { }), arg => true); }
        }

        /// <summary>
        /// Opens AddUserDefinedServer over the page (parameter: the page's window); a server it saves
        /// is listed at once.
        /// </summary>
        public ICommand AddServerCommand
        {
            get { return new DelegateCommand<object>(OnAddServer, arg => true); }
        }

        private void OnAddServer(object obj)
        {
            var window = new AddUserDefinedServer() { Owner = obj as Window };
            // The dialog saves on a worker thread (WaitingBox): it is closed and the list read again on its own thread.
            ((AddUserDefinedServerViewModel)window.DataContext).ResultInfo = result =>
            {
                if (result == "1")
                    window.Dispatcher.Invoke(() => { window.Close(); Loaded.Execute(null); });
            };
            window.ShowDialog();
        }

        /// <summary>
        /// True while the server and account are those read back from the terminal.
        /// </summary>
        public bool CheckIsSame()
        {
            return SelectedServer?.Url == _readUrl && UserName == _readUserName;
        }

        /// <summary>
        /// Logs in to the chosen server with the account, then binds the terminal to it under the
        /// terminal's name.
        /// </summary>
        private bool? Bind(ScreenProtoModel screen)
        {
            if (SelectedServer == null)
                return false;
            var players = _bll.GetPlayerList(SelectedServer.Url, new GetPlayerInfo() { UserName = UserName, Password = Password });
            if (players?.Data == null)
                return false;
            var config = new VnnoxConfigJSON() { BaseUrl = SelectedServer.Url, UserName = UserName, Password = Password, Data = players.Data };
            config.SelectedPlayer = new PlayerJSON() { Name = screen.Alias };
            bool? result = null;
            ServerConfigBLL.BindingVnnoxHandler done = (ok, description) => result = ok;
            _bll.BindingVnnoxEvent += done;
            _bll.BindVnnoxServer(screen, config, true);
            _bll.BindingVnnoxEvent -= done;
            if (result == true)
            {
                _readUrl = config.BaseUrl;
                _readUserName = UserName;
            }
            return result == true;
        }
    }
}
