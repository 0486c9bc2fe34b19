/*
 * Code-behind for an About window owned by the application's main window; clicking a hyperlink
 * hands its absolute URI to Process.Start, and any exception from that launch is caught and
 * ignored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Evtavo.ViPlex.Express.Views.ViewModel;
using Evtavo.Platform.Global;
using System.Diagnostics;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// AboutView.xaml 的交互逻辑
    /// </summary>
    public partial class AboutView : System.Windows.Window
    {
        public AboutView()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;
            try
            {
                Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri));
            }
            catch (Exception ex)
            {
            }
        }
    }
}
