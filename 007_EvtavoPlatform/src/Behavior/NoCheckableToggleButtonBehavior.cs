/*
 * Clicking the attached ToggleButton checks it, and the Checked handler below sets it back to
 * false at once, so it never stays checked after a click.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace Evtavo.Platform.Behavior
{
    public class NoCheckableToggleButtonBehavior : System.Windows.Interactivity.Behavior<ToggleButton>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Checked += AssociatedObject_Checked;
        }

        private void AssociatedObject_Checked(object sender, RoutedEventArgs e)
        {
            // Setting false here raises the button's Unchecked event as well, so both Checked and
            // Unchecked fire for each click.
            AssociatedObject.IsChecked = false;
        }
    }
}
