/*
 * Modal message dialog owned by the main window that reports how it was dismissed through a string
 * callback: "0" from the cancel button, "1" from the confirm button and "-1" for any other close.
 * Callers set CenterText, Type and Callback before showing it. Type is read once on Loaded to
 * decide whether the confirm button appears. The private IsUserClosing flag links the button
 * handlers to the Closing handler so that each of these closes reports a single code.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// DialgAndUrl.xaml 的交互逻辑
    /// </summary>
    public partial class DialgAndUrl
    {
        public DialgAndUrl()
        {
            InitializeComponent();
           this.Owner = GlobalVariable.MainWindow;
        }
        #region 事件

        /// <summary>
        /// 取消按钮触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close() so that GroupWindow_Closing, which runs during Close(), does not
            // also report "-1".
            IsUserClosing = true;
            Callback?.Invoke("0");
            Close();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 消息
        /// </summary>
        public string CenterText
        {
            set { this.CenterTextBlock.Text = value; }
        }

        public Action<string> Callback { set; get; }
        #endregion

        /// <summary>
        /// 类型变量 提高可扩展性
        /// </summary>
        public int Type { set; get; }

        /// <summary>
        /// 点击超级链接事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = sender as Hyperlink;
            try
            {
             // Opens the link's absolute URI through the shell; any exception, including one from
             // a sender that is not a Hyperlink, is caught and ignored.
             Process.Start(new ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// loaded事件监视类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Type 1 shows btnConfirm; 0 and any other value leave it as declared in XAML.
            switch (Type)
            {
                case 0:
                    break;

                case 1:
                    btnConfirm.Visibility = Visibility.Visible;
                    break;

                default:

                    break;
            }
        }

        private bool IsUserClosing { set; get; }

        /// <summary>
        /// 窗体关闭前触发器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Reached by a close the buttons did not start, such as the title bar's close button,
            // so the caller still gets one answer.
            if (!IsUserClosing)
            {
                Callback?.Invoke("-1");
            }
        }

        /// <summary>
        /// 二次确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            IsUserClosing = true;
            Callback?.Invoke("1");
            Close();
        }
    }
}
