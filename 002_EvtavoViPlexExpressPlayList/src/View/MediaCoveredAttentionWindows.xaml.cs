/*
 * A dialog that attaches itself to the main window and lets its single radio button be switched
 * off again by clicking it, tracking that state in a private flag.
 */
using Evtavo.Platform.Global;
using System.Windows;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    public partial class MediaCoveredAttentionWindows : Window
    {
        private bool _radioButtonChecked = false;

        public MediaCoveredAttentionWindows()
        {
            this.InitializeComponent();

            if (Owner == null && this != GlobalVariable.MainWindow) Owner = GlobalVariable.MainWindow;
        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            // A WPF RadioButton does not uncheck itself when clicked, so the flag holds the last
            // state and the handler flips it by hand.
            if (_radioButtonChecked)
            {
                noWarningButton.IsChecked = false;
                _radioButtonChecked = false;
            }
            else
            {
                noWarningButton.IsChecked = true;
                _radioButtonChecked = true;
            }
        }
    }
}
