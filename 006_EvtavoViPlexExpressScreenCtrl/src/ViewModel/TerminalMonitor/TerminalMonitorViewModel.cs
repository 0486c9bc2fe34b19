/*
 * Shows load and storage figures for one terminal, and runs media clearing and the self-test on
 * the selected ones. ReadMonitor, the read-back, starts four requests whose callbacks write
 * formatted strings into the shared Info object and count answers; it then waits for all four.
 * Clearing media opens ClearMediaDialogWindow, whose callback clears each selected terminal in
 * turn and shows a result for each.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TerminalMonitored;
using Evtavo.Platform.Helper;
using Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalMonitor;
using Evtavo.ViPlex.Express.Views.View;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.TerminalMonitor
{
    /// <summary>
    /// Terminal monitor page (navigator Tag 8): CPU use and temperature, free memory and disk size
    /// of the selected terminal; clearing its media (ClearMediaDialogWindow) and its self-test
    /// (EquipmentSelfTestWindow).
    /// </summary>
    public class TerminalMonitorViewModel : ScreenCtrlViewModelBase
    {
        private readonly Evtavo.Platform.DAL.Player.Access.TerminalMonitor.TerminalMonitor _monitor = new Evtavo.Platform.DAL.Player.Access.TerminalMonitor.TerminalMonitor();
        private readonly TerminalMonitorBLL _bll = new TerminalMonitorBLL();

        public TerminalMonitorViewModel()
        {
            ReadBackDelegate = ReadMonitor;
        }

        /// <summary>
        /// Info is never replaced; each read overwrites its properties.
        /// </summary>
        public TerminalMonitorInfo Info { get; } = new TerminalMonitorInfo();

        private bool? ReadMonitor(string sn)
        {
            int flag = 0, failed = 0;
            // A null result gives just "%" (null concatenates as empty), and the answer still
            // counts toward flag.
            _monitor.GetCPUSize(sn, r => { Info.CPUHasUsed = r.t?.Value + "%"; flag++; }, e => { failed++; flag++; });
            _monitor.GetCPUTemp(sn, r => { Info.CPUTemperature = r.t?.Value + "℃"; flag++; }, e => { failed++; flag++; });
            // A null result is converted as 0 by ConvertToShow rather than failing.
            _monitor.GetAvailableMemory(sn, r => { Info.MemoryHasUsed = _bll.ConvertToShow((long)(r.t?.Value ?? 0)); flag++; }, e => { failed++; flag++; });
            _monitor.GetTerminalDiskSize(sn, r => { Info.DiskSize = _bll.ConvertToShow((long)(r.t?.DiskTotalSize ?? 0)); flag++; }, e => { failed++; flag++; });
            // Any error callback makes the read false even when all four answers arrived.
            return WaitForFlag.WaitForSomeFlag(4, ref flag) && failed == 0;
        }

        /// <summary>
        /// Asks which media to clear ("1" some, "2" all, as ClearMediaDialogWindowModel answers)
        /// and clears them on each selected terminal.
        /// </summary>
        public ICommand ClearMediaCommand
        {
            // Enabled only while at least one terminal is selected; a null list compares as false.
            get { return new DelegateCommand<object>(OnClearMedia, arg => SelectScreenList?.Count > 0); }
        }

        private void OnClearMedia(object obj)
        {
            var window = new ClearMediaDialogWindow();
            var vm = (ClearMediaDialogWindowModel)window.DataContext;
            vm.OnLoaded(window);
            // The answer "2" clears all media; any other answer clears some.
            vm.Callback = answer =>
            {
                foreach (var screen in SelectScreenList)
                {
                    // Each terminal is cleared and waited for in turn, so one result message
                    // appears per terminal.
                    bool ok = WaitForFlag.WaitFor<bool>(cb =>
                    {
                        if (answer == "2")
                            _bll.ClearAllMedias(screen.Sn, (success, r) => cb(success));
                        else
                            _bll.ClearSomeMedias(screen.Sn, (success, r) => cb(success));
                    });
                    WaitingBox.ShowResource(ok ? "UC_Reastart_SetSuccess" : "UC_Reastart_SetError", ok);
                }
            };
            window.ShowDialog();
        }

        public ICommand SelfTestCommand
        {
            // Enabled only with exactly one terminal selected, and that terminal is the one passed
            // to the self-test window.
            get { return new DelegateCommand<object>(obj => new EquipmentSelfTestWindow(SelectScreenList[0]).ShowDialog(), arg => SelectScreenList?.Count == 1); }
        }
    }
}
