using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// The countdown widget on the playlist canvas. Its DataContext is the widget, whose metadata
    /// (a CountdownMediaInfo) the template shows: the fixed text, then the day, hour, minute and
    /// second fields its format has, in the widget's font.
    /// </summary>
    public class CountdownMediaControl : Control
    {
        static CountdownMediaControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CountdownMediaControl), new FrameworkPropertyMetadata(typeof(CountdownMediaControl)));
        }
    }
}
