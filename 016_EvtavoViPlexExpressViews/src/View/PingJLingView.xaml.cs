/*
 * A dialog owned by the main window: its button closes it and reactivates the owner, and a
 * hyperlink opens its URI through the system shell.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// Interaction logic for PingJLingView.xaml
    /// </summary>
    public partial class PingJLingView
    {
        public PingJLingView()
        {
            InitializeComponent();
            Owner = GlobalVariable.MainWindow;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
            // Activating the owner after Close hands focus back to the main window.
            Owner?.Activate();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var hyperlink = sender as Hyperlink;
            // Any failure is swallowed, including a sender that is not a Hyperlink, so a bad link
            // click simply does nothing.
            try
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo((hyperlink).NavigateUri.AbsoluteUri));
            }
            catch (System.Exception)
            {
            }
        }
    }
}
