/*
 * Window code-behind that takes the main window as owner and handles a text box's IsEnabled change
 * by moving keyboard focus into that box.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.BrightnessAdjust
{
    /// <summary>
    /// SetAutoBrightParam.xaml 的交互逻辑
    /// </summary>
    public partial class SetAutoBrightParam : Window
    {
        public SetAutoBrightParam()
        {
            InitializeComponent();
            Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
        }

        /// <summary>
        /// The sender must be a TextBox, or the cast throws InvalidCastException.
        /// </summary>
        private void textbox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Focus moves only when the box becomes enabled, and disabling leaves focus where it
            // was.
            if (textBox.IsEnabled)
            {
                textBox.Focus();
            }
        }

    }
}
