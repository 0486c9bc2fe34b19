/*
 * Shows the About window, owned by the global main window. Clicking a hyperlink opens its
 * NavigateUri through Process.Start, and any failure to launch is ignored.
 */
using Evtavo.Platform.BLL.OnlineUG;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ViewModel;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;


namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// AboutView.xaml 的交互逻辑
    /// </summary>
    public partial class AboutView : Window
    {
        public AboutView()
        {
            InitializeComponent();
            this.Owner = Platform.Global.GlobalVariable.MainWindow;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var hypText = (sender as Hyperlink);
            try
            {
                // AbsoluteUri needs an absolute NavigateUri. An exception from a relative URI, a
                // sender that is not a Hyperlink, or the launch itself lands in the empty catch.
                Process.Start(new ProcessStartInfo(hypText.NavigateUri.AbsoluteUri));
            }
            catch (Exception) { }
        }
    }
}
