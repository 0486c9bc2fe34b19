/*
 * Code-behind for a WPF settings window whose constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// DefaultTimeSpanSetting.xaml 的交互逻辑
    /// </summary>
    public partial class DefaultTimeSpanSetting : Window
    {
        public DefaultTimeSpanSetting()
        {
            InitializeComponent();
        }
    }
}
