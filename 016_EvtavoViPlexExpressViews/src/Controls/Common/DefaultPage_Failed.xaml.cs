/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls.Common
{
    /// <summary>
    /// DefaultPage_Failed.xaml 的交互逻辑
    /// </summary>
    public partial class DefaultPage_Failed : UserControl
    {
        public DefaultPage_Failed()
        {
            InitializeComponent();
        }
    }
}
