using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.ScreenStatusControl
{
    /// <summary>
    /// Screen on/off page (navigator Tag 3); its view model is ScreenStatusViewModel.
    /// </summary>
    public partial class UC_ScreenStatus : UserControl
    {
        public UC_ScreenStatus()
        {
            InitializeComponent();
        }
    }
}
