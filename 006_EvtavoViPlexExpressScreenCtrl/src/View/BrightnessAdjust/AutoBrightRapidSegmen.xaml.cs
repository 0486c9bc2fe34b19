/*
 * Window code-behind that loads its XAML, then attaches itself to the main window.
 */
using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.BrightnessAdjust
{
    /// <summary>
    /// AutoBrightRapidSegmen.xaml 的交互逻辑
    /// </summary>
    public partial class AutoBrightRapidSegmen : Window
    {
        public AutoBrightRapidSegmen()
        {
            InitializeComponent();
            // An owned window stays above its owner and closes along with it.
            Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }

    }
}
