using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Model.Bll.ScreenControl;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;

namespace Evtavo.ViPlex.Express.ViewModel
{
    /// <summary>
    /// Colour temperature page (navigator Tag 7): reads the selected terminal's colour temperature
    /// and sets it through ColorTemperatureBLL.
    /// </summary>
    public class ColorTemperatureViewModel : ScreenCtrlViewModelBase
    {
        private int _colorTemperature = 6500;

        public ColorTemperatureViewModel()
        {
            ReadBackDelegate = sn =>
            {
                int value = -1;
                bool ok = ColorTemperatureBLL.GetInstance().GetColorTemperature(ScreenProtoStore.GetInstance().GetScreen(sn), ref value) == 1;
                if (ok)
                    ColorTemperature = value;
                return ok;
            };
            ApplyDelegate = sn => ColorTemperatureBLL.GetInstance().SetColorTemperature(ScreenProtoStore.GetInstance().GetScreen(sn), ColorTemperature) == 1;
        }

        /// <summary>
        /// Colour temperature in kelvin; a change enables Apply.
        /// </summary>
        public int ColorTemperature
        {
            get { return _colorTemperature; }
            set
            {
                SetProperty(ref _colorTemperature, value, "ColorTemperature");
                ApplyIsEnabled = true;
            }
        }
    }
}
