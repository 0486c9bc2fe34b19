/*
 * A window that applies the shared window-behaviour repair helper and attaches itself to the
 * application's main window; its Loaded handler does nothing.
 */
using System.Windows;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;

namespace Evtavo.ViPlex.Express.PlayList.View 
{
    public partial class SchedulInfo : Window 
    {
        public SchedulInfo() 
        {
            this.InitializeComponent();
            WindowHelper.RepairWindowBehavior(this);
            this.Owner = GlobalVariable.MainWindow;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
