/*
 * Reads back and applies one terminal's brightness settings for the brightness page. The base
 * class calls ReadBackDelegate and ApplyDelegate with a serial number, and both look the terminal
 * up in ScreenProtoStore. The callback-based BLL and DAL calls are turned into blocking ones
 * through WaitForFlag. Read-back fetches the adjust mode first, then either the manual brightness
 * or the intelligent condition list. Apply sets the mode first and then the matching value.
 * Setting IsManual or BrightnessValue enables Apply, and this also happens when read-back sets
 * them.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.BrightnessAdjusted;
using Evtavo.Platform.DAL.Player.Access.Brightness;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Helper;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.BrightnessAdjust
{
    /// <summary>
    /// Brightness page (navigator Tag 1): the adjust mode (manual or intelligent), the manual
    /// brightness and the intelligent (timed) conditions of the selected terminal.
    /// </summary>
    public class BrightnessAdjustViewModel : ScreenCtrlViewModelBase
    {
        private readonly BrightnessAdjustBLL _bll = new BrightnessAdjustBLL();
        private readonly Evtavo.Platform.DAL.Player.Access.Brightness.BrightnessAdjust _brightness = new Evtavo.Platform.DAL.Player.Access.Brightness.BrightnessAdjust();
        /// <summary>
        /// Manual is the mode until a read-back sets another.
        /// </summary>
        private bool _isManual = true;
        private int _brightnessValue;
        private ObservableCollection<IntelligentBrightnessAdjustInfo> _intellgentList = new ObservableCollection<IntelligentBrightnessAdjustInfo>();

        public BrightnessAdjustViewModel()
        {
            ReadBackDelegate = sn => ReadBackOf(ScreenProtoStore.GetInstance().GetScreen(sn));
            ApplyDelegate = sn => ApplyTo(ScreenProtoStore.GetInstance().GetScreen(sn));
        }

        /// <summary>
        /// True for manual adjustment, false for intelligent (the terminal's AUTO model).
        /// </summary>
        public bool IsManual
        {
            get { return _isManual; }
            set { SetProperty(ref _isManual, value, "IsManual"); ApplyIsEnabled = true; }
        }

        /// <summary>
        /// Manual brightness in percent (0–100).
        /// </summary>
        public int BrightnessValue
        {
            get { return _brightnessValue; }
            set { SetProperty(ref _brightnessValue, value, "BrightnessValue"); ApplyIsEnabled = true; }
        }

        public ObservableCollection<IntelligentBrightnessAdjustInfo> IntellgentList
        {
            get { return _intellgentList; }
            set { SetProperty(ref _intellgentList, value, "IntellgentList"); }
        }

        private bool? ReadBackOf(ScreenProtoModel screen)
        {
            // A null result means the failure callback ran; the nullable type lets one callback
            // carry both outcomes.
            var model = WaitForFlag.WaitFor<BrightnessAdjustModel?>(cb => _bll.GetBrightnessAdjustmentModel(screen, m => cb(m), () => cb(null)));
            if (model == null)
                return false;
            IsManual = model == BrightnessAdjustModel.MANUALLY;
            if (IsManual)
            {
                var radio = WaitForFlag.WaitFor<float?>(cb => _brightness.GetScreenBrightness(screen.Sn, r => cb(r.t?.Radio), e => cb(null), screen.Ip, screen.TerminalEntrancePortHttps, screen.token));
                if (radio == null)
                    return false;
                // The terminal reports brightness as a 0–1 ratio. For example, 0.456 becomes
                // Math.Round(45.6) = 46 percent.
                BrightnessValue = (int)System.Math.Round(radio.Value * 100);
                return true;
            }
            // This call takes only a completion callback, so it is awaited by hand. The callback
            // writes ok and the list, then sets flag to 1, and WaitForSomeFlag blocks until flag
            // is 1.
            int flag = 0;
            bool ok = false;
            _bll.GetIntellgentBrightnessAdjustParam(screen, (solution, floatSolution, success) =>
            {
                ok = success;
                var list = new ObservableCollection<IntelligentBrightnessAdjustInfo>();
                // Conditions from both solutions go into one list, the integer solution's first.
                // Each row keeps only the first argument of its condition.
                if (solution != null)
                    foreach (var c in solution.Conditions)
                        list.Add(new IntelligentBrightnessAdjustInfo { IsUsed = c.IsConditionEnable, StartDate = c.StartTime, TimedBrightValue = c.Args.FirstOrDefault().ToString() });
                if (floatSolution != null)
                    foreach (var c in floatSolution.Conditions)
                        list.Add(new IntelligentBrightnessAdjustInfo { IsUsed = c.IsConditionEnable, StartDate = c.StartTime, TimedBrightValue = c.Args.FirstOrDefault().ToString() });
                IntellgentList = list;
                flag = 1;
            });
            WaitForFlag.WaitForSomeFlag(1, ref flag);
            return ok;
        }

        private bool? ApplyTo(ScreenProtoModel screen)
        {
            // The mode is set first, and if that fails no value is sent. The value sent follows
            // the mode: 46 percent goes as 0.46 for manual, and the whole IntellgentList goes for
            // intelligent.
            if (!WaitForFlag.WaitFor<bool>(cb => _bll.SetBrightnessAdjustmentModel(screen, IsManual ? BrightnessAdjustModel.MANUALLY : BrightnessAdjustModel.AUTO, (success, r) => cb(success))))
                return false;
            return WaitForFlag.WaitFor<bool>(cb =>
            {
                if (IsManual)
                    _brightness.SetScreenBrightness(screen.Sn, BrightnessValue / 100f, r => cb(true), e => cb(false), screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
                else
                    _bll.SetIntellgentBrightnessAdjustParam(screen, IntellgentList, (success, r) => cb(success));
            });
        }
    }
}
