/*
 * Code-behind for a WPF user control whose constructor just calls InitializeComponent, leaving its
 * content and layout entirely to the XAML markup.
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
    /// UC_MediaOffice.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaOffice : UserControl
    {
        public UC_MediaOffice()
        {
            InitializeComponent();
        }
    }
}
