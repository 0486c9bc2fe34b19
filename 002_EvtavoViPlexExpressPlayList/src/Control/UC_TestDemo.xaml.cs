/*
 * Code-behind for a demo user control whose only logic here is loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_TestDemo.xaml 的交互逻辑
    /// </summary>
    public partial class UC_TestDemo : UserControl
    {
        public UC_TestDemo()
        {
            // Hooks up named elements and event handlers declared in markup.
            InitializeComponent();
        }
    }
}
