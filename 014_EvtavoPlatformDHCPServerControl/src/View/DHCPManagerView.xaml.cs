/*
 * Code-behind of the DHCP settings window. It attaches a DHCPManagerViewModel, sets the main
 * window as owner and reactivates the owner on close, and sizes the pop1 popup for the configured
 * language. When closing with WIFI_CheckBox ticked, it asks for confirmation and may stop the
 * static DHCPServerManager. A mouse-up on the tree runs the view model's command.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Evtavo.Platform.Global;
using Evtavo.Platform.DHCPServerControl.ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.Platform.DHCPServerControl.View
{
    /// <summary>
    /// DHCPManagerView.xaml 的交互逻辑
    /// </summary>
    public partial class DHCPManagerView : Window
    {
        public DHCPManagerView()
        {
            InitializeComponent();
            this.DataContext = new DHCPManagerViewModel();
            this.Owner = GlobalVariable.MainWindow;
            this.Closing += (sender, e) =>
            {
                // Brings the owner back to the front after this window closes.
                this.Owner?.Activate();
            };


            // A null setting keeps the popup size from XAML. ES and any unknown language share the
            // largest height.
            var ll = ConfigFileManager.GetValueByKey("CurrentLanguage");
            switch (ll)
            {
                case null:
                    break;
                case "ZH":
                    pop1.Height = 70;
                    pop1.Width = 280;
                    break;
                case "EN":
                    pop1.Height = 130;
                    pop1.Width = 280;
                    break;
                case "JP":
                    pop1.Height = 116;
                    pop1.Width = 280;
                    break;
                case "ES":
                    pop1.Height = 156;
                    pop1.Width = 280;
                    break;
                default:
                    pop1.Height = 156;
                    pop1.Width = 280;
                    break;
            }
        }

        /// <summary>
        /// With the checkbox clear the window closes without a prompt. The outcome depends on the
        /// dialog callback setting e.Cancel before this handler returns.
        /// </summary>
        private void UserWindow_Closing(object sender, CancelEventArgs e)
        {
            if (WIFI_CheckBox.IsChecked == true)
            {
                // The dialog is owned by this window's owner, not by this window.
                var dw = new DialogWindow() {Owner = Owner};
                if (dw.DataContext is DialogBoxViewModel dbvm)
                {
                    dbvm.Content = ResourceDictionaryManager.GetResource("DHCP_Tips4");
                    dbvm.Callback = res =>
                    {
                        // Runs the decision on the UI thread. "1" stops the static server and
                        // allows closing, "-1" and "0" keep the window open, and any other result
                        // only reactivates the owner, leaving e.Cancel unchanged.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            switch (res)
                            {
                                case "-1":
                                    e.Cancel = true;
                                    break;
                                case "1":
                                    DHCPServerManager.Stop();
                                    e.Cancel = false;
                                    break;
                                case "0":
                                    e.Cancel = true;
                                    break;
                                default:
                                    Owner.Activate();
                                    break;
                            }
                        });
                    };
                    // ShowDialog blocks until the dialog closes, so the callback's choice on
                    // e.Cancel applies to this close.
                    dw.ShowDialog();
                };
            }
        }

        private void UserWindow_Loaded(object sender, RoutedEventArgs e)
        {

        }

        // The click has selected the row by now; the view model enables the switch for an address row.
        private void treeView_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            (DataContext as DHCPManagerViewModel)?.MouseLeftButtonUpCommand.Execute(null);
        }
    }
}
