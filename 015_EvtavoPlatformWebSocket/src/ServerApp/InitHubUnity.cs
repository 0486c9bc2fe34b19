using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.Platform.Global;
using Evtavo.Platform.Hub;
using Evtavo.Platform.Hub.Unity;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.WebSocket.ServerApp;

namespace Evtavo.ViPlex.Express
{
    /// <summary>
    /// Starts the local hub (called by the main window): registers the hub handlers under their
    /// Action ("0" ScreenHubDao, "1" CommonAccess), gives Startup the stored data of a terminal,
    /// and serves the hub on the address of WebsocketConfig.json (the power-control page starts
    /// another server only when another program holds that port).
    /// </summary>
    public static class InitHubUnity
    {
        public static void Init()
        {
            Bootstrapper.RegisterType<IHubDao, ScreenHubDao>(new ScreenHubDao().Action);
            Bootstrapper.RegisterType<IHubDao, CommonAccess>(new CommonAccess().Action);
            Startup.func = sn =>
            {
                ScreenProtoModel screen = ScreenProtoStore.GetInstance().GetScreen(sn);
                return screen == null ? "{}" : iJsonConvert.SerializeObject(new ScreenData() { ip = screen.Ip, port = screen.TerminalEntrancePortHttps, token = screen.token });
            };
            string ip = ConfigFileManager.GetValueByKey("IP", 2);
            string port = ConfigFileManager.GetValueByKey("Port", 2);
            if (string.IsNullOrEmpty(ip) || string.IsNullOrEmpty(port))
            {
                Startup.Start();
            }
            else
            {
                Startup.Start("ws://" + ip + ":" + port);
            }
        }
    }
}
