/*
 * Shows a modal results dialog over the main window, but only when its view model has at least one
 * terminal entry.
 */
using System.Windows;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.Views.View
{
    public partial class MutiSetResultView
    {
        public MutiSetResultView()
        {
            InitializeComponent();
            Owner = GlobalVariable.MainWindow;
        }

        public int ShowWindow()
        {
            var model = (MutiSetResultViewModel)DataContext;
            // -1 means no dialog was shown: the model, its list or the list's entries are missing.
            if (model?.TerminalInfoList == null || model.TerminalInfoList.Count == 0)
            {
                return -1;
            }
            model.SetFailedNum(model.TerminalInfoList.Count);
            ShowDialog();
            return 1;
        }
    }
}
