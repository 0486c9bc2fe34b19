/*
 * Loads this window's XAML and does nothing more; no Owner is set here, so the window is not tied
 * to the main window.
 */
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.Windows;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// FoldMoreAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class FoldMoreAttribute : Window
    {
        public FoldMoreAttribute()
        {
            InitializeComponent();
        }
    }
}
