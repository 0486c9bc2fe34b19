/*
 * Code-behind for a window that loads its XAML; its key handler marks routed events as handled
 * when they come straight from a Button or Page, which stops further routing.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.StandAlone.View.PlayLog
{
    /// <summary>
    /// PlayLogMainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PlayLogMainWindow : Window
    {
        public PlayLogMainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        //将button事件不进行本文自动转换（前台由于无配置错误而出现）
        private void Button_PreviewKeyDown(object sender, RoutedEventArgs e)
        {
            // Types are compared by simple name, so a subclass of Button, which has a different
            // name, is not matched.
            if (e.OriginalSource.GetType().Name == typeof(Button).Name || e.OriginalSource.GetType().Name == typeof(Page).Name)
            {
                e.Handled = true;
            }
        }

    }
}
