using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.NetworkConfig
{
    /// <summary>
    /// Network page (navigator Tag 11); its view model is NetworkConfigViewModel.
    /// </summary>
    public partial class UC_NetworkConfig : UserControl
    {
        public UC_NetworkConfig()
        {
            InitializeComponent();
        }
    }
}
