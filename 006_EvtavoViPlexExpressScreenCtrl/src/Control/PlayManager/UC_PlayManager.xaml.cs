/*
 * Code-behind for the play manager control: it loads its XAML and moves keyboard focus from the
 * number box to XuNiBox when Enter is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.PlayManager {
    /// <summary>
    /// UC_PlayManager.xaml 的交互逻辑
    /// </summary>
    public partial class UC_PlayManager : UserControl {
        public UC_PlayManager() {
            InitializeComponent();
        }

        /// <summary>
        /// Key.Return is the Enter key. The event is not marked handled, so the key press still
        /// reaches the box itself.
        /// </summary>
        private void VNumber_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                XuNiBox.Focus();
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        }
    }
}
