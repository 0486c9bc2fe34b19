/*
 * An empty UserControl whose constructor does nothing, not even loading XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class WidgetPictrueGroup : UserControl
    {
        public WidgetPictrueGroup()
        {
        }
    }
}
