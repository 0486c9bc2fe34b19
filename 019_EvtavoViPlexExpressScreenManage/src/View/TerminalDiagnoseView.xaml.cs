using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.ViPlex.Express.ScreenManage.View.UC.ScreenSshManager;
using Evtavo.ViPlex.Express.ScreenManage.View.UC.SSHResource.Data;
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;
using Evtavo.ViPlex.Express.ScreenManage.ViewModel.UC;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenManage.View
{
    /// <summary>
    /// Diagnose window of one terminal (diagnose mode only): its files over FTP, and commands over
    /// SSH (the terminal's SSH service is switched on in DebuggingPortSwitchView). Open windows are
    /// kept in ScreenMgmtViewModel._tvmList until they close.
    /// </summary>
    public partial class TerminalDiagnoseView : Window
    {
        private readonly ScreenProtoModel _model;

        public TerminalDiagnoseView(ScreenProtoModel model)
        {
            InitializeComponent();
            _model = model;
            Title = model.Alias + " " + model.Ip;
            ftp.DataContext = new UC_FTPViewModel(model);
            ScreenMgmtViewModel._tvmList.Add(this);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (UC_FTPViewModel)ftp.DataContext;
            Task.Run(() => vm.Open(null)).ContinueWith(t => Dispatcher.Invoke(() => output.Text = t.Exception?.InnerException?.Message ?? ""));
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ScreenMgmtViewModel._tvmList.Remove(this);
        }

        /// <summary>
        /// Opens the SSH session with the terminal's login account on first use (a terminal not
        /// logged in asks for its password first; cancelling leaves SSH off), then runs the typed
        /// command.
        /// </summary>
        private void SshButton_Click(object sender, RoutedEventArgs e)
        {
            if (_model.State != ScreenStateEnum.LOGIN)
            {
                new ConnectView(new List<ScreenProtoModel>() { _model }, true, () => output.Text = "SSH: " + _model.State).ShowDialog();
                if (_model.State != ScreenStateEnum.LOGIN)
                    return;
            }
            string sn = _model.Sn, text = command.Text;
            var settings = new ConnectionSettings() { ServerAddress = _model.Ip, ServerPort = 22, Username = _model.User, Password = _model.Passwd };
            Task.Run(() =>
            {
                string result = SshConnector.Run(sn, text);
                if (result == null)
                {
                    SshConnector.Connect(sn, settings);
                    result = SshConnector.Run(sn, text);
                }
                return result;
            }).ContinueWith(t => Dispatcher.Invoke(() => output.Text = t.Exception?.InnerException?.Message ?? t.Result));
        }
    }
}
