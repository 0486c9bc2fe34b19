/*
 * Code-behind for the video source timing control; a constructor flag decides whether NS2Kgrid is
 * shown.
 */
using System.Windows;
using System.Windows.Controls;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.VideoSource {
    /// <summary>
    /// UC_VideoTimingConfig.xaml 的交互逻辑
    /// </summary>
    public partial class UC_VideoSourceTiming : UserControl {
        public UC_VideoSourceTiming(bool isShow) {
            InitializeComponent();
            // Both collapsed and set to zero height, so the hidden grid takes up no layout space.
            if (!isShow) {
                NS2Kgrid.Visibility = Visibility.Collapsed;
                NS2Kgrid.Height = 0;
            }
        }
    }
}
