/*
 * Holds one module's IMEI and alias as bindable properties; each carries a Description attribute
 * whose text is a key, ExportImei or ExportAlias.
 */
using Evtavo.Platform.ViewModel;
using System.ComponentModel;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage.Model
{
    public class ExportModuleInfo : ViewModelBase
    {
        private string _imei;
        [Description("ExportImei")]
        public string IMEI
        {
            get { return _imei; }
            set { SetProperty(ref _imei, value); }
        }
        private string _name;
        [Description("ExportAlias")]
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
    }
}
