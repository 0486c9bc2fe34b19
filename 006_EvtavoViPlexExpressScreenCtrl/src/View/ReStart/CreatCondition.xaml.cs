/*
 * A dialog that resizes itself as the repeat-way grid shows or hides, then re-centres vertically
 * on the primary screen. Its owner is the main window, and the grid's SizeChanged handler is
 * hooked up after InitializeComponent, once the named elements exist.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using System;
using System.Windows;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.ReStart
{
    /// <summary>
    /// CreatCondition.xaml 的交互逻辑
    /// </summary>
    public partial class CreatCondition : Window
    {
        public CreatCondition()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
            repeatWayGrid.SizeChanged += RepeatWayGrid_SizeChanged;
        }

        private void RepeatWayGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(e.HeightChanged)
            {
                switch ((int)e.NewSize.Height)
                {
                    // If the grid collapses to height 0, the window loses 86. A grid height of 76
                    // adds the 86 back, and any other height resets the window to 229.
                    case 0:
                        window.Height = window.Height - 86;
                        break;
                    case 76:
                        window.Height = window.Height + 86;
                        break;
                    default:
                        window.Height = 229;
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
            var height = SystemParameters.PrimaryScreenHeight;
            window.Top = (height) / 2 - Convert.ToInt32(window.Height) / 2;
        }
    }
}
