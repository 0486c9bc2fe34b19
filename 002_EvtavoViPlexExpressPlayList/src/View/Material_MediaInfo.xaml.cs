/*
 * Code-behind for a material media info window whose constructor only builds the XAML-defined
 * content; it adds no handlers or state of its own.
 */
using Evtavo.Platform.Global;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using Evtavo.Play;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.Drawing;
namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// Material_MediaInfo.xaml 的交互逻辑
    /// </summary>
    public partial class Material_MediaInfo : Window
    {
        public Material_MediaInfo()
        {
            InitializeComponent();
        }
    }
}
