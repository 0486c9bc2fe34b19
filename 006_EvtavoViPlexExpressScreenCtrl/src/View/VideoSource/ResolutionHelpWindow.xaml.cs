/*
 * A help window backed by a new ResolutionHelpWindowViewModel and owned by the main window.
 */
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.VideoSource
{
    /// <summary>
    /// ResolutionHelpWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ResolutionHelpWindow : Window
    {
        public ResolutionHelpWindow()
        {
            // The DataContext is set before InitializeComponent, so bindings built from XAML find
            // it straight away.
            this.DataContext = new ResolutionHelpWindowViewModel();
            InitializeComponent();
            if (this.Owner == null && this != Evtavo.Platform.Global.GlobalVariable.MainWindow)
                this.Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }
    }
}
