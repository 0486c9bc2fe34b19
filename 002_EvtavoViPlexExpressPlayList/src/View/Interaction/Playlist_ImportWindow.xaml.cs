/*
 * Hosts the playlist import dialog, which is parented to the application's main window. While an
 * import is running, it asks the user to confirm before the window closes. The closing handler
 * reads the state of the Playlist_ImportViewModel in DataContext. If an import is active, it shows
 * a modal DialogWindow and cancels the close unless the user answers yes.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.PlayList.ViewModel.Interaction;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.ComponentModel;
using System.Windows;


namespace Evtavo.ViPlex.Express.PlayList.View.Interaction
{
    /// <summary>
    /// Playlist_ImportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class Playlist_ImportWindow : Window
    {
        public Playlist_ImportWindow()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // DataContext must be a Playlist_ImportViewModel or null, because the direct cast
            // throws for any other type.
            var m = (Playlist_ImportViewModel)this.DataContext;

            // Without a view model or a CallBack, the window closes with no prompt.
            if(m!=null && m.CallBack != null)
            {
                //if you're in importing process
                if(!m.IsImporting)
                {
                    // When no import is running, the handler returns and the close goes ahead.
                    return;
                }

                var w = new DialogWindow{ Owner = this };
                var d = (DialogBoxViewModel)w.DataContext;



                //let youer confirm that you want to quit importing
                d.Content = ResourceDictionaryManager.GetResource("PlaylistImporting_Tips").ToString();
                // The callback can only veto the close if it runs before ShowDialog returns,
                // because e.Cancel is read once this handler finishes.
                d.Callback = (res) =>
                {
                    switch (res)
                    {
                        //cancel
                        case "-1":
                            // A result of "-1" (cancel) or "0" (no) keeps the window open. A
                            // result of "1" and any unknown result leave e.Cancel alone, so the
                            // window closes.
                            e.Cancel = true;
                            break;
                        //no
                        case "0":
                            e.Cancel = true;
                            break;
                        //yes
                        case "1":
                            break;
                        default:
                            break;
                    }
                };

                // The modal call blocks this Closing handler until the user has answered.
                w.ShowDialog();
                

            }
            
        }
    }
}
