using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenCtrl {
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application {
    }
}
