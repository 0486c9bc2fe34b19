/*
 * Shows, in a window owned by the main window, the Version string that callers assign before the
 * window loads; Loaded copies it into the version text block.
 */
using Evtavo.Platform.Global;
using System;
using System.Windows;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// NoUGView.xaml 的交互逻辑
    /// </summary>
    public partial class NoUGView : Window
    {
        public string Version { get; set; }
        public NoUGView()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.version.Text = Version;
        }
    }
}
