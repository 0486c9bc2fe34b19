using System.Threading;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.DAL.Player.Access.Common;
using UdpScreenSearcher = Evtavo.Platform.DAL.Player.Access.SysOuter.UdpScreenSearcher;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Tests.P022;
using Evtavo.Tests.PTerm;
using Xunit;
using static Evtavo.Tests.PTerm.Answer;

namespace Evtavo.Tests.P012
{
    [Collection("Terminal stand-in")]
    public class EmergencyChannelTests
    {
        // J12.1-J12.4: a known terminal that answers the settings search can be connected there (LOGOUT on that
        // channel); it logs in on the settings channel alone, and the page's USB and RS-485 toggles go over that
        // session and read back; over the gateway, with the token of that login (not logged in on the list).
        [Theory]
        [InlineData("0")]
        [InlineData("16674")]
        public void ConnectedOverTheSettingsChannelAndTogglesReadBack(string gatewayPort)
        {
            using (new StandInTerminal("--sn", "PE-A", "--password", "pw-e", "--tcp-port", "16633", "--sysset-port", "16635", "--gateway-port", gatewayPort))
            {
                Assert.Equal("LOGOUT True LOGIN|True 1", LocalDatabaseRun.Run(ConnectToggleReadBack));
            }
        }

        private static void ConnectToggleReadBack()
        {
            new ScreenProtoModel("PE-A", "127.0.0.1", 1920, 1080, "Gate", "admin", null, 16635, 16633, ScreenStateEnum.LOGIN, "", null, false, 0, 16635, 0, 0);
            var store = ScreenProtoStore.GetInstance();
            store.SortEnum = SortEnum.ASC;
            store.LoadScreenlist();
            var screen = store.GetScreen("PE-A");
            // The page's list refresh.
            for (int i = 0; i < 20 && screen.SysScreenState != ScreenStateEnum.LOGOUT; i++)
            {
                new ScreenMgmtBLL().SearchSys();
                Thread.Sleep(250);
            }
            var found = screen.SysScreenState;
            // The terminal list's next search update lists it with its gateway port, not logged in (no password kept).
            new ScreenMgmtBLL().Search();
            for (int i = 0; i < 20 && screen.State != ScreenStateEnum.LOGOUT; i++)
                Thread.Sleep(250);

            var connecter = new SystemConnecter();
            bool connected = Wait<bool>(done =>
            {
                connecter.CompleteEvent += (sn, isSuc, description) => done(isSuc);
                connecter.Connect("PE-A", "admin", "pw-e");
            });
            var m = new AdvanceFeatureManager();
            Wait<ResultInfo<object>>(done => m.SetUSBState("PE-A", true, done, done, screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
            Wait<ResultInfo<object>>(done => m.SetEnable485Port("PE-A", 1, done, done, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
            var usb = Wait<USBState>(done => m.GetUSBState("PE-A", r => done(r.t), e => done(null), screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
            var rs485 = Wait<AdvanceFeatureManager.SensorBoard>(done => m.GetEnable485Port("PE-A", r => done(r.obj as AdvanceFeatureManager.SensorBoard),
                e => done(null), null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
            Searcher.Close(UdpScreenSearcher.GetInstance(null));
            LocalDatabaseRun.Result($"{found} {connected} {screen.SysScreenState}|{usb?.IsEnable} {rs485?.value}");
        }
    }
}
