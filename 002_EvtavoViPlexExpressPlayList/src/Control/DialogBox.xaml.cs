/*
 * A WPF dialog that takes the main window as owner when it can. When it closes, it sends "-1" to
 * its view model's groupInfoChanged callback, unless the view model's HasCloseAction is set.
 */
using System.Windows;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.PlayList.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// DialogBox.xaml 的交互逻辑
    /// </summary>
    public partial class DialogBox : Window
    {
        public DialogBox()
        {
            InitializeComponent();
            // WPF throws if a window that has never been shown is set as Owner, so ownership is
            // taken only while the main window is visible; otherwise the dialog stays unowned.
            if (GlobalVariable.MainWindow.IsVisible)
            {
                Owner = GlobalVariable.MainWindow;
            }
        }

        private void GroupWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The cast throws if DataContext holds another type; a null DataContext skips the
            // notification.
            var dataContext = (DialogBoxPlaylistViewModel) DataContext;
            if (dataContext != null&& dataContext.groupInfoChanged!=null)
                             {
                                  if (!dataContext.HasCloseAction)
                                  {
                                       dataContext.groupInfoChanged("-1");
                                   }
                 }
        }
    }
}
