using Evtavo.ViPlex.Express.StandAlone.ViewModel;
using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// The bar shown in place of the program window while it plays (ControlBarViewModel): play, pause, resume,
    /// stop, replay, monitor and back to editing.
    /// </summary>
    public partial class ControlBar : Window
    {
        public ControlBar()
        {
            InitializeComponent();
            Loaded += (sender, e) => ((ControlBarViewModel)DataContext).Loaded.Execute(this);
        }
    }
}
