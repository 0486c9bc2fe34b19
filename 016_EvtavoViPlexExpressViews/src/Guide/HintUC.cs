/*
 * Shows a guide hint with a text message and an arrow placed by a HintUCPosition, then reports the
 * user's choice and closes its window. The constructor lays out the arrow parts through FlushUI,
 * keeps the callback and sets the text. Each click handler calls that callback with a code and
 * then closes the hosting window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Guide
{
    /// <summary>
    /// 操作指引提示控件
    /// </summary>
    public partial class HintUC : UserControl
    {
        /// <summary>
        /// Receives 0 from the confirm button or 1 from the hyperlink. It may be null, and then a
        /// click only closes the window.
        /// </summary>
        private Action<int> noTipAction;

        /// <summary>
        /// The size defaults to 260 by 117, and height is applied only for the two bottom
        /// positions.
        /// </summary>
        public HintUC(string orderNum, string content, HintUCPosition ucType, Action<int> noTip, int width = 260, int height = 117)
        {
            InitializeComponent();
            FlushUI(ucType, width, height);
            noTipAction = noTip;
            tb_text.Text = content;
        }

        /// <summary>
        /// 根据方位刷新UI
        /// </summary>
        private void FlushUI(HintUCPosition ucType,int width,int height)
        {
            // Top positions show the top strip and hide the bottom one, and bottom positions do
            // the reverse. Any value outside the four cases changes nothing, so the layout from
            // InitializeComponent remains.
            switch (ucType)
            {
                case HintUCPosition.LeftTop:
                     Width = width;
                    leftTop.Visibility = Visibility.Visible;
                    rightTop.Visibility = Visibility.Hidden;
                    top.Visibility = Visibility.Visible;
                    Bottom.Visibility = Visibility.Hidden;
                    break;
                case HintUCPosition.RightTop:
                    Width = width;
                    leftTop.Visibility = Visibility.Hidden;
                    rightTop.Visibility = Visibility.Visible;
                    top.Visibility = Visibility.Visible;
                    Bottom.Visibility = Visibility.Hidden;
                    break;
                case HintUCPosition.LeftBottom:
                    Width = width;
                    Height = height;
                    leftBottom.Visibility = Visibility.Visible;
                    top.Visibility = Visibility.Hidden;
                    Bottom.Visibility = Visibility.Visible;
                    break;
                case HintUCPosition.RightBottom:
                    Width = width;
                    Height = height;
                    leftBottom.Visibility = Visibility.Hidden;
                    top.Visibility = Visibility.Hidden;
                    Bottom.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The control must sit inside a Window, because the window found by Window.GetWindow is
        /// closed after the callback returns.
        /// </summary>
        private void Bt_confirm_Click(object sender, RoutedEventArgs e)
        {
            noTipAction?.Invoke(0);
            Window.GetWindow(this).Close();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            noTipAction?.Invoke(1);
            Window.GetWindow(this).Close();
        }
    }

    /// <summary>
    /// 箭头方位
    /// </summary>
    public enum HintUCPosition
    {
        /// <summary>
        /// 左上
        /// </summary>
        LeftTop,
        /// <summary>
        /// 右上
        /// </summary>
        RightTop,
        /// <summary>
        /// 左下
        /// </summary>
        LeftBottom,
        /// <summary>
        /// 右下
        /// </summary>
        RightBottom,
        // Names some callers use: the arrow at the left bottom, or at the right top.
        LeftDown = LeftBottom,
        /// <summary>
        /// These aliases share their values, so FlushUI handles LeftDown exactly as LeftBottom and
        /// Right exactly as RightTop.
        /// </summary>
        Right = RightTop
    }
}
