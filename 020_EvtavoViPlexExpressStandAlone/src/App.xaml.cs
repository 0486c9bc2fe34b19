using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Startup work is left to MainWindow, which StartupUri in App.xaml opens.
        /// </summary>
        public App()
        {
        }
    }
}
