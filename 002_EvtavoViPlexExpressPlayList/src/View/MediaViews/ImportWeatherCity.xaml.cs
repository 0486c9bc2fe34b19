/*
 * Loads the window's XAML and attaches it to the main window as owner, so it stays above and
 * closes with it.
 */
using System.Windows;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.PlayList.View.MediaViews
{
    /// <summary>
    /// ImportWeatherCity.xaml 的交互逻辑
    /// </summary>
    public partial class ImportWeatherCity : Window
    {
        public ImportWeatherCity()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }
    }
}
