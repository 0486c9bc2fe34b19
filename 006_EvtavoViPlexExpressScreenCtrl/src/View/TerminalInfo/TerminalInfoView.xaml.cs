/*
 * Terminal information page that hides a section while its text box is empty. The constructor
 * hooks TextChanged on the hardware, player and log boxes. Each handler sets its matching panel to
 * Hidden when the text is empty and to Visible otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ScreenCtrl.Control;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.TerminalInfo;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalInfo
{
    /// <summary>
    /// TerminalInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class TerminalInfoView : UserControl
    {

        public TerminalInfoView()
        {
            InitializeComponent();
            // The handlers are attached after InitializeComponent, so text set while the markup
            // loads does not trigger them; the panels keep their markup visibility until the first
            // change.
            hardware.TextChanged += Hardware_TextChanged;
            player.TextChanged += Player_TextChanged;
            log.TextChanged += Log_TextChanged;
        }

        private void Log_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Hidden rather than Collapsed keeps the panel's space, so the layout does not shift
            // when the log empties.
            if (tb.Text == "")
            {
                SPlog.Visibility = Visibility.Hidden;
            }
            else
                SPlog.Visibility = Visibility.Visible;
        }

        private void Player_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The sender is the player box, the only box wired to this handler.
            TextBox tb = sender as TextBox;
            if (tb.Text == "")
            {
                SPplayer.Visibility = Visibility.Hidden;
            }
            else
                SPplayer.Visibility = Visibility.Visible;
        }

        private void Hardware_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the hardware box is wired here, so the cast to TextBox always succeeds.
            TextBox tb = sender as TextBox;
            if (tb.Text == "")
            {
                SPhardware.Visibility = Visibility.Hidden;
            }
            else
                SPhardware.Visibility = Visibility.Visible;
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
    }
}
