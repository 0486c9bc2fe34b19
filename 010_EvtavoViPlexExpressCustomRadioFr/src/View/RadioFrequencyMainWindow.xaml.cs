/*
 * Code-behind for the radio-frequency window: the constructor loads the XAML layout and makes the
 * application's main window this window's owner.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.RadioFrequency;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Custom.RadioFrequency.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using System.IO.Ports;
using System.Windows;

namespace Evtavo.ViPlex.Express.Custom.RadioFrequency.View
{
    /// <summary>
    /// RadioFrequencyMainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RadioFrequencyMainWindow :Window
    {
        public RadioFrequencyMainWindow()
        {
            InitializeComponent();
            // Assigning Owner keeps the window above the main window and has it minimized and
            // closed along with it.
            Owner = GlobalVariable.MainWindow;
            
        }
    }
}
