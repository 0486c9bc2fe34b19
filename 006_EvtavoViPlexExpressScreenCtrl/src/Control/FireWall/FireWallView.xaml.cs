/*
 * Code-behind for a window that loads its markup and then makes the application's main window,
 * held in GlobalVariable, its owner.
 */
using System.Windows;
using System.Windows.Controls;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.FireWall;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.FireWall
{
    /// <summary>
    /// FireWallView.xaml 的交互逻辑
    /// </summary>
    public partial class FireWallView : Window
    {
        public FireWallView()
        {
            InitializeComponent();
            Owner = GlobalVariable.MainWindow;
        }
    }
}
