/*
 * Code-behind whose only work is building the window from its XAML through InitializeComponent.
 */
using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// 播放窗口设置 (PlaySettingViewModel).
    /// </summary>
    public partial class PlaySettingWindow : Window
    {
        public PlaySettingWindow()
        {
            InitializeComponent();
        }
    }
}
