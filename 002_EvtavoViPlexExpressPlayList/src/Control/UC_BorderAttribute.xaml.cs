/*
 * Code-behind for a border-attribute user control; the constructor only loads the content defined
 * in its XAML.
 */
using Evtavo.ViPlex.Express.Views.ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_BorderAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_BorderAttribute : System.Windows.Controls.UserControl
    {
        public UC_BorderAttribute()
        {
            InitializeComponent();
        }
    }
}
