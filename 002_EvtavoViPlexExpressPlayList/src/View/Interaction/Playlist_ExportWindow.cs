/*
 * Asks for confirmation before closing while a playlist export is running. Closing goes ahead
 * untouched when DataContext is null, its CallBack is null or IsExporting is false. Otherwise a
 * modal dialog shows the PlaylistExporting_Tips text, and the answer decides whether the close
 * goes on.
 */
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.PlayList.ViewModel.Interaction;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.View.Interaction
{
    /// <summary>
    /// Playlist_ExportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class Playlist_ExportWindow : Window
    {
        public Playlist_ExportWindow()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The direct cast assumes DataContext is either a Playlist_ExportViewModel or null.
            var view = (Playlist_ExportViewModel)this.DataContext;
            if (view != null && view.CallBack != null)
            {
                if (!view.IsExporting)
                {
                    return;
                }
                DialogWindow d = new DialogWindow { Owner = this };
                DialogBoxViewModel viewModelDialogBox = (DialogBoxViewModel)d.DataContext;
                viewModelDialogBox.Content = ResourceDictionaryManager.GetResource("PlaylistExporting_Tips").ToString();
                // ShowDialog blocks, and WPF reads e.Cancel only after this handler returns, so
                // the answer must arrive while the dialog is open; only "1" lets the window close.
                viewModelDialogBox.Callback = delegate (string res)
                    {
                        switch (res)
                        {
                            case "-1":
                                e.Cancel = true;
                                break;
                            case "0":
                                e.Cancel = true;//取消后中断关闭
                                break;
                            case "1":
                                break;
                        }
                    };
                d.ShowDialog();
            }
        }
    }
}
