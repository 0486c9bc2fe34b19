/*
 * ListBox subclass that adds only an empty constructor, behaving exactly like ListBox.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class SearchListBox : ListBox
    {
        public SearchListBox() { }
    }
}
