/*
 * Builds a WPF control from XAML and then fills its font-size combo box from FontSizeList's simple
 * size list.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_MediaClockAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaClockAttribute : System.Windows.Controls.UserControl
    {
        public UC_MediaClockAttribute()
        {
            InitializeComponent();
            // This runs after InitializeComponent, because cbxFontSize is null until the XAML is
            // loaded.
            cbxFontSize.ItemsSource = Platform.Models.FontSizeList.GetInstance().GetSimpleFontSizeList();
        }

    }
}
