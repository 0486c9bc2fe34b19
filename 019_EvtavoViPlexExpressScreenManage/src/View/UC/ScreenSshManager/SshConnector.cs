using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ScreenManage.View.UC.SSHResource.Data;
using Renci.SshNet;

namespace Evtavo.ViPlex.Express.ScreenManage.View.UC.ScreenSshManager
{
    /// <summary>
    /// SSH sessions to terminals. A client is kept per SN in DataUtil.sshClients, where the main
    /// window disconnects them all on exit; connecting again to the same SN replaces it.
    /// </summary>
    public static class SshConnector
    {
        public static SshClient Connect(string sn, ConnectionSettings settings)
        {
            SshClient client = string.IsNullOrEmpty(settings.KeyFilePath)
                ? new SshClient(settings.ServerAddress, settings.ServerPort, settings.Username, settings.Password)
                : new SshClient(settings.ServerAddress, settings.ServerPort, settings.Username,
                    new PrivateKeyFile(settings.KeyFilePath, settings.KeyFilePassphrase));
            client.Connect();
            lock (DataUtil.sshClients)
            {
                if (DataUtil.sshClients.TryGetValue(sn, out SshClient old))
                {
                    old?.Disconnect();
                }
                DataUtil.sshClients[sn] = client;
            }
            return client;
        }

        /// <summary>
        /// Runs one command on the terminal's open session and returns its output and error text.
        /// </summary>
        public static string Run(string sn, string command)
        {
            SshClient client;
            lock (DataUtil.sshClients)
            {
                DataUtil.sshClients.TryGetValue(sn, out client);
            }
            if (client == null || !client.IsConnected)
            {
                return null;
            }
            using (SshCommand cmd = client.RunCommand(command))
            {
                return cmd.Result + cmd.Error;
            }
        }
    }
}
