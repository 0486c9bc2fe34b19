/*
 * Code-behind for a user control that only loads its XAML-defined content, with no handlers or
 * state.
 */
using Evtavo.ViPlex.Express.ViewModel.Control_ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.MediaLog
{
    /// <summary>
    /// UC_MediaLog.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaLog : UserControl
    {
        public UC_MediaLog()
        {
            // Creates the elements declared in the XAML.
            InitializeComponent();
        }

    }
}
