/*
 * Code-behind for a window listing material media info; it only calls InitializeComponent and adds
 * no handlers or state of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// Material_MediaInfoList.xaml 的交互逻辑
    /// </summary>
    public partial class Material_MediaInfoList : Window
    {
        public Material_MediaInfoList()
        {
            InitializeComponent();
        }
    }
}
