/*
 * Manages the time zone, clock and NTP server list of terminals. The constructor fills
 * TimeZoneList from TimeZoneTool once. Read-back maps the terminal's zone id onto an entry of that
 * list, and apply sends the selected entry's id. The zone is read through one of two Sysset calls,
 * chosen by whether the terminal's HTTPS entrance port equals the gateway port constant. Clock
 * calibration fans out to all selected terminals and waits for every answer; the NTP list is
 * loaded from TimeManagerBLL on demand.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TimeManage;
using Evtavo.Platform.DAL.Player.Access.Sysset;
using Evtavo.Platform.Gateway;
using Evtavo.Platform.Helper;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Time.Model;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Time
{
    /// <summary>
    /// Time page (navigator Tag 5): the terminal's time zone (read back and set through Sysset),
    /// setting the terminal's clock from this PC, and the cloud NTP server list.
    /// </summary>
    public class TimeManagerViewModel : ScreenCtrlViewModelBase
    {
        private readonly Sysset _sysset = new Sysset();
        private ObservableCollection<TimeZoneForUI> _timeZoneList = new ObservableCollection<TimeZoneForUI>();
        private TimeZoneForUI _selectedTimeZone;
        private ObservableCollection<string> _ntpServerList = new ObservableCollection<string>();

        public TimeManagerViewModel()
        {
            // Id keeps the zone id that read-back compares and apply sends; Name prefixes that id
            // with the UTC offset in parentheses.
            foreach (var zone in TimeZoneTool.GetTimeZoneList())
                TimeZoneList.Add(new TimeZoneForUI() { Id = zone.TimeZoneID, Name = $"({zone.UTCOffset}) {zone.TimeZoneID}", Gmt = zone.Offset });
            ReadBackDelegate = sn =>
            {
                var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
                // Terminals on the gateway port are asked with address and token, and the id is
                // taken from the returned zone's TimeZone. Others use the Sn-only call, which
                // hands the id straight back. An error in either gives null.
                string zoneId = screen.TerminalEntrancePortHttps == GatewayHttpRequest.SGPT_PORT_16674
                    ? WaitForFlag.WaitFor<string>(cb => _sysset.GetZone(sn, screen.Ip, screen.TerminalEntrancePortHttps, screen.token, z => cb(z?.TimeZone), (message, code) => cb(null)))
                    : WaitForFlag.WaitFor<string>(cb => _sysset.GetZone(sn, cb, (message, code) => cb(null)));
                if (zoneId == null)
                    return false;
                // A zone id missing from the list sets SelectedTimeZone to null, yet the read
                // still counts as success. Through the setter it also turns ApplyIsEnabled on.
                SelectedTimeZone = TimeZoneList.FirstOrDefault(x => x.Id == zoneId);
                return true;
            };
            ApplyDelegate = sn =>
            {
                var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
                // With no zone selected, null is sent as the id.
                return WaitForFlag.WaitFor<bool>(cb => _sysset.SetZone(sn, SelectedTimeZone?.Id, screen.Ip, screen.TerminalEntrancePortHttps, screen.token, () => cb(true), (message, code) => cb(false)));
            };
        }

        public ObservableCollection<TimeZoneForUI> TimeZoneList
        {
            get { return _timeZoneList; }
            set { SetProperty(ref _timeZoneList, value, "TimeZoneList"); }
        }

        public TimeZoneForUI SelectedTimeZone
        {
            get { return _selectedTimeZone; }
            set { SetProperty(ref _selectedTimeZone, value, "SelectedTimeZone"); ApplyIsEnabled = true; }
        }

        public ObservableCollection<string> NtpServerList
        {
            get { return _ntpServerList; }
            set { SetProperty(ref _ntpServerList, value, "NtpServerList"); }
        }

        /// <summary>
        /// Sets each selected terminal's clock to this PC's time.
        /// </summary>
        public ICommand CalibrateTimeCommand
        {
            // Enabled only while at least one terminal is selected; a null list compares as false.
            get { return new DelegateCommand<object>(OnCalibrateTime, arg => SelectScreenList?.Count > 0); }
        }

        private void OnCalibrateTime(object obj)
        {
            var snList = SelectScreenList.Select(x => x.Sn).ToList();
            ShowSetting(() =>
            {
                int flag = 0, failed = 0;
                // Each Sn is looked up in ScreenProtoStore for address, port and token. flag
                // counts answers and failed counts errors, so two terminals with one failure give
                // -1.
                foreach (var screen in snList.Select(ScreenProtoStore.GetInstance().GetScreen))
                    _sysset.CalibrateTime(screen.Sn, screen.Ip, screen.TerminalEntrancePortHttps, screen.token, () => flag++, (message, code) => { failed++; flag++; });
                return WaitForFlag.WaitForSomeFlag(snList.Count, ref flag) && failed == 0 ? 1 : -1;
            });
        }

        /// <summary>
        /// Loads the NTP servers offered by the cloud (TimeManagerBLL).
        /// </summary>
        public ICommand LoadNtpServersCommand
        {
            get { return new DelegateCommand<object>(OnLoadNtpServers, arg => true); }
        }

        private void OnLoadNtpServers(object obj)
        {
            var list = new TimeManagerBLL().GetCloudNTPServerList();
            // A null result or null address list gives an empty list instead of an exception; only
            // each entry's Url is kept.
            NtpServerList = new ObservableCollection<string>(list?.EnAddressList?.Select(x => x.Url) ?? Enumerable.Empty<string>());
        }
    }
}
