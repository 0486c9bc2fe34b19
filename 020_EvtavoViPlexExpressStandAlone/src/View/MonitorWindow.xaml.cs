using Evtavo.ViPlex.Express.StandAlone.ViewModel;
using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// Shows what the play window shows (MonitorWindowViewModel copies its area of the screen every 50 ms).
    /// </summary>
    public partial class MonitorWindow : Window
    {
        public MonitorWindow()
        {
            InitializeComponent();
            Loaded += (sender, e) => ((MonitorWindowViewModel)DataContext).Loaded.Execute(this);
            Closed += (sender, e) => ((MonitorWindowViewModel)DataContext).Closed.Execute(this);
        }
    }
}
