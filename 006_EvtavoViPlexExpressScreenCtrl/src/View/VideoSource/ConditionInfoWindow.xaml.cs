/*
 * A dialog that grows by 86 when the repeat-way grid's height becomes 76 and shrinks by 86 when it
 * becomes 0. Any other height resets the window to 263, and after every size change the window is
 * centred on the primary screen.
 */
using System;
using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.VideoSource
{
    /// <summary>
    /// ConditionInfoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ConditionInfoWindow : Window
    {
        public ConditionInfoWindow()
        {
            InitializeComponent();
            this.Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
            repeatWayGrid.SizeChanged += RepeatWayGrid_SizeChanged;
        }

        private void RepeatWayGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.HeightChanged)
            {
                switch ((int)e.NewSize.Height)
                {
                    case 0:
                        window.Height = window.Height - 86;
                        break;
                    case 76:
                        window.Height = window.Height + 86;
                        break;
                    default:
                        window.Height = 263;
                        break;
                }
            }
            FlushXYWH();
        }
        /// <summary>
        /// 设置窗体位置
        /// </summary>
        private void FlushXYWH()
        {
            var width = SystemParameters.PrimaryScreenWidth;
            var height = SystemParameters.PrimaryScreenHeight;
            window.Left = (width) / 2 - Convert.ToInt32(window.Width) / 2;
            // Each half size comes from converting to an integer and then dividing with integer
            // division. For example, a 263-high window on a 1080-high screen gets Top = 540 − 131
            // = 409.
            window.Top = (height) / 2 - Convert.ToInt32(window.Height) / 2;
        }
    }
}
