using System.Windows;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.LayerRequestFormulatingControl;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.LayerRequestFormulatingControl.Network.Util.Utils;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.LayerRequestFormulatingControl.Network.Control;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.LayerRequestFormulatingControl.ViewModel;
using Evtavo.Platform.OnlineResource.ServiceInterface.RestfulFul;
using Evtavo.Platform.BLL.Screen.Service;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.LayerRequestFormulatingControl.Network.Handle;
using Evtavo.ViPlex.Express.ScreenCtrl.Control.LayerRequestFormulatingControl.Offline.Util.Utils;
using Evtavo.Platform.Model.ScreenManage.DataEntity;
using Evtavo.Platform.Model.ScreenManage.RequestObject;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.ThirdPartySoftwareManager
{
	/// <summary>
	/// UC_ThirdPartySoftwareManager.xaml 的交互逻辑
	/// </summary>
	public partial class UC_ThirdPartySoftwareManager : UserControl
    {
        public UC_ThirdPartySoftwareManager()
        {
            InitializeComponent();
        }
    }
}
