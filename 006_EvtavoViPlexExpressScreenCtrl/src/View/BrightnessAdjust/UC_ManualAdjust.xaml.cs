/*
 * On the manual brightness view, pressing Enter in the number box moves focus to XuNiBox.
 */
namespace Evtavo.ViPlex.Express.ScreenCtrl.View.BrightnessAdjust
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class UC_ManualAdjust
    {
        public UC_ManualAdjust()
        {
            this.InitializeComponent();
        }

        private void NumBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Moving focus away takes it out of the number box.
                XuNiBox.Focus();
            }
        }
    }
}
