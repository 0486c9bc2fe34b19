/*
 * Loads the window's XAML and gives it GlobalVariable.MainWindow as owner, so it sits above the
 * main window, minimizes with it and closes when it closes.
 */
using Evtavo.ViPlex.Express.PlayList.ViewModel.Interaction;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.Windows;
using System.Windows.Controls;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.PlayList.View.Interaction
{
    /// <summary>
    /// Playlist_ExportSettingsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class Playlist_ExportSettingsWindow : Window
    {
        public Playlist_ExportSettingsWindow()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }
    }
}
