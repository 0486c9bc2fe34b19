/*
 * Shows a window bound to a new HandyshowModel and owned by the global main window. Its button
 * closes the window and brings the owner back to the front. On load, OEM builds get handycontent1
 * collapsed.
 */
using Evtavo.Platform.DHCPServerControl;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using Evtavo.ViPlex.Express.View;
using Evtavo.ViPlex.Express.ViewModel;
using System.Windows;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// HandyShowView.xaml 的交互逻辑
    /// </summary>
    public partial class HandyShowView : Window
    {
        public HandyShowView()
        {
            InitializeComponent();
            var handyModel = new ViewModel.HandyshowModel();
            DataContext = handyModel;
            this.Owner = Platform.Global.GlobalVariable.MainWindow;
        }


      
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

            // The null-conditional covers GlobalVariable.MainWindow having been null when this
            // window was built.
            this.Owner?.Activate();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // As in HandyQrView, only the exact string "False" counts as non-OEM.
            if (Platform.Global.GlobalVariable.G_ExpressInfo.IsOEM != "False")
            {
                handycontent1.Visibility = Visibility.Collapsed;
            }
        }
    }
}
