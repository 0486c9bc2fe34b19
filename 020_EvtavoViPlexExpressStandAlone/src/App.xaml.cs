using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Not the program's application: 008 starts the program and opens V mode's VModeMainWindow.
        /// </summary>
        public App()
        {
        }
    }
}
