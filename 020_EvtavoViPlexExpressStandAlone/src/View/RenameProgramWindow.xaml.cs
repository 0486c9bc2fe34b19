using Evtavo.ViPlex.Express.StandAlone.ViewModel;
using System;
using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// Renames the program (RenameProgramViewModel strips the characters a name may not hold); OK hands a
    /// non-empty name to OnProgramNameChanged.
    /// </summary>
    public partial class RenameProgramWindow : Window
    {
        public event Action<string> OnProgramNameChanged;

        public RenameProgramWindow(string name)
        {
            InitializeComponent();
            RenameProgramViewModel vm = new RenameProgramViewModel { ProgramName = name };
            DataContext = vm;
            Loaded += (sender, e) => vm.Loaded.Execute(this);
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            string name = ((RenameProgramViewModel)DataContext).ProgramName;
            if (!string.IsNullOrEmpty(name))
            {
                OnProgramNameChanged?.Invoke(name);
                Close();
            }
        }
    }
}
