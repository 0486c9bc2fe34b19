/*
 * Code-behind for the solution editing window; loading is handed to
 * AdvancedSolutionEditViewModel's Loaded command and the data grid rows are numbered.
 */
using System.Windows;
using System.Windows.Controls;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.AdvancedProgram.View
{
    /// <summary>
    ///     AdvancedSolutionEdit.xaml 的交互逻辑
    /// </summary>
    public partial class AdvancedSolutionEdit : Window
    {
        public AdvancedSolutionEdit()
        {
            InitializeComponent();
            Owner = GlobalVariable.MainWindow;
            Loaded += (sender, e) => ((ViewModel.AdvancedSolutionEditViewModel)DataContext).Loaded.Execute(this);
        }

        private void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
    }
}
