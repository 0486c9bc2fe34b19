/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent, so the XAML
 * markup alone defines its elements and layout.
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
    /// UC_MediaHDMIAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaHDMIAttribute : UserControl
    {
        public UC_MediaHDMIAttribute()
        {
            InitializeComponent();
        }
    }
}
