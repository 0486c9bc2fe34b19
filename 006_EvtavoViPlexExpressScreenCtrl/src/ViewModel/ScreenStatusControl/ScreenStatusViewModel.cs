using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.ScreenPower;
using Evtavo.Platform.Helper;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ScreenStatusControl.Model;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ScreenStatusControl
{
    /// <summary>
    /// Screen on/off page (navigator Tag 3): turns the selected terminal's screen on or off now
    /// (ScreenPower manual state) and reads its state back.
    /// </summary>
    public class ScreenStatusViewModel : ScreenCtrlViewModelBase
    {
        private readonly ScreenPower _screenPower = new ScreenPower();
        private bool _isScreenOn = true;

        public ScreenStatusViewModel()
        {
            ReadBackDelegate = sn =>
            {
                var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
                string state = WaitForFlag.WaitFor<string>(cb => _screenPower.GetManualScreenState(sn, r => cb(r.t), e => cb(null), screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
                if (state == null)
                    return false;
                IsScreenOn = state == ScreenState.OPEN.ToString();
                return true;
            };
            ApplyDelegate = sn =>
            {
                var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
                return WaitForFlag.WaitFor<bool>(cb => _screenPower.SetManualScreenState(sn, IsScreenOn ? ScreenState.OPEN : ScreenState.CLOSE, r => cb(true), e => cb(false), screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
            };
        }

        /// <summary>
        /// How the screen is driven here: by hand (on/off now).
        /// </summary>
        public ScreenStatusType StatusType { get; } = ScreenStatusType.Manual;

        public bool IsScreenOn
        {
            get { return _isScreenOn; }
            set { SetProperty(ref _isScreenOn, value, "IsScreenOn"); ApplyIsEnabled = true; }
        }
    }
}
