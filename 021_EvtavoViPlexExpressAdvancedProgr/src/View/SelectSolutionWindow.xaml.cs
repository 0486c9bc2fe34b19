/*
 * Code-behind for the solution selection window, owned by the main window, whose setup is left to
 * SelectSolutionViewModel's Loaded command, called with this window once it loads.
 */
using System.Windows;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views.Controls;

namespace Evtavo.ViPlex.Express.AdvancedProgram.View
{
    /// <summary>
    ///     SelectSolutionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SelectSolutionWindow : Window
    {
        public SelectSolutionWindow()
        {
            InitializeComponent();
            Owner = GlobalVariable.MainWindow;
            Loaded += (sender, e) => ((ViewModel.SelectSolutionViewModel)DataContext).Loaded.Execute(this);
        }
    }
}
