/*
 * WPF user control code-behind; constructing it only loads the layout declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_SteamMediaAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_SteamMediaAttribute : UserControl
    {
        public UC_SteamMediaAttribute()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
