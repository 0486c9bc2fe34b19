/*
 * Code-behind for the feedback QR popup window, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// FeedbackQrView.xaml 的交互逻辑
    /// </summary>
    public partial class FeedbackQrView : Window
    {
        public FeedbackQrView()
        {
            InitializeComponent();
        }
    }
}
