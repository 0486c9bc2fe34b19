/*
 * Defines a path-selection window whose constructor loads its XAML and makes the global main
 * window its owner.
 */
using Evtavo.Platform.Global;
using System.Windows;

namespace Evtavo.ViPlex.Express.PlayList.View.Interaction
{
    /// <summary>
    /// SelectPathWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SelectPathWindow : Window
    {
        public SelectPathWindow()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }
    }
}
