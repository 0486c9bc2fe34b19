/*
 * Code-behind for a WPF user control; constructing it only loads the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.ThirdPartySoftwareManager
{
	/// <summary>
	/// UC_ThirdPartySoftwareManager.xaml 的交互逻辑
	/// </summary>
	public partial class UC_ThirdPartySoftwareManager : UserControl
    {
        public UC_ThirdPartySoftwareManager()
        {
            // Builds the XAML-defined element tree for this control.
            InitializeComponent();
        }
    }
}
