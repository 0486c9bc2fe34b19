/*
 * Code-behind for a WPF user control that does nothing beyond InitializeComponent; everything it
 * shows and does is declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.Platform.Models;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_MediaHTMLAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaHTMLAttribute : UserControl
    {
        public UC_MediaHTMLAttribute()
        {
            InitializeComponent();
        }
    }
}
