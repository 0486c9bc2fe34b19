/*
 * Code-behind for a WPF user control that loads its XAML layout, then hides the Ns2kgrid element
 * when the caller passes false.
 */
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.VideoSource
{
    /// <summary>
    /// UC_VideoSource.xaml 的交互逻辑
    /// </summary>
    public partial class UC_VideoSource : UserControl
    {
        public UC_VideoSource(bool isShow)
        {
            // Must run first, because Ns2kgrid is only assigned by this call.
            InitializeComponent();
            if (isShow==false)
            {
                // Hidden still reserves the grid's layout space; when isShow is true, the
                // visibility set in the XAML stays.
                this.Ns2kgrid.Visibility = System.Windows.Visibility.Hidden;
            }
        }
    }
}
