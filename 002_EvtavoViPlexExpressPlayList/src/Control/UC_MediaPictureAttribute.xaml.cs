/*
 * Code-behind for a WPF user control that holds no logic of its own; the constructor only calls
 * InitializeComponent to build the XAML-defined elements.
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
    /// UC_MediaPictureAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaPictureAttribute : UserControl
    {
        public UC_MediaPictureAttribute()
        {
            InitializeComponent();
           
        }
    }
}
