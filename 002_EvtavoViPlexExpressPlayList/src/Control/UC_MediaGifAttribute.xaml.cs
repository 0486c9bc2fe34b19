/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_MediaGifAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaGifAttribute : UserControl
    {
        public UC_MediaGifAttribute()
        {
            InitializeComponent();
        }
    }
}
