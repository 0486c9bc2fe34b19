/*
 * Code-behind for a user control with no logic beyond loading its XAML-defined content in the
 * constructor.
 */
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls.Common
{
    /// <summary>
    /// DefaultPage_Unconnected.xaml 的交互逻辑
    /// </summary>
    public partial class DefaultPage_Unconnected : UserControl
    {
        public DefaultPage_Unconnected()
        {
            InitializeComponent();
        }
    }
}
