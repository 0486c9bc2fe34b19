using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control {
    /// <summary>
    /// Header of a control page: terminal name, local time and terminal time, from its own
    /// UC_DeviceControlHeadViewModel (the pages call UpDeviceControlHeadView on it).
    /// </summary>
    public partial class UC_DeviceControlHead : UserControl {
        public UC_DeviceControlHead() {
            InitializeComponent();
        }
    }
}
