/*
 * A ToolTip subclass whose preview mouse-wheel, left-button-down and left-button-up overrides each
 * only forward to the ToolTip base handler, so input behaves as on a plain ToolTip.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class CustomToolTip : ToolTip
    {
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
        }
    }
}
