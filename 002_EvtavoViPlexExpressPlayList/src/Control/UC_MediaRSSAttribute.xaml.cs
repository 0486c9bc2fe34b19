/*
 * Builds a WPF control from XAML and then gives its title, time and text font-size pickers the
 * simple size list.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_MediaRSSAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaRSSAttribute : System.Windows.Controls.UserControl
    {
        public UC_MediaRSSAttribute()
        {
            InitializeComponent();
            // These assignments must follow InitializeComponent, which creates the three combo
            // boxes; each one gets its own GetSimpleFontSizeList() call.
            titleFontsize.ItemsSource = Platform.Models.FontSizeList.GetInstance().GetSimpleFontSizeList();
            timeFontsize.ItemsSource = Platform.Models.FontSizeList.GetInstance().GetSimpleFontSizeList();
            textFontsize.ItemsSource = Platform.Models.FontSizeList.GetInstance().GetSimpleFontSizeList();
        }

    }
}
