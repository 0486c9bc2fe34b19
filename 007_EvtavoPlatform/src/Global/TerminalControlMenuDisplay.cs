/*
 * Holds one WPF Visibility flag per terminal control menu entry. Each flag starts as Collapsed, so
 * an entry stays hidden until other code sets it to Visible.
 */
using System.Windows;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// Each instance keeps its own public fields and nothing in this class changes them, so callers
    /// decide which menu entries show.
    /// </summary>
    public class TerminalControlMenuDisplay
    {
        //亮度调节精细
        public Visibility IsDisplayBrightnessAdjustment = Visibility.Collapsed;

        //屏幕状态控制
        public Visibility IsDisplayScreenStatusControl = Visibility.Collapsed;

        //色温 
        public Visibility IsDisplayColorTemperature = Visibility.Collapsed;
        //开关机及定时
        public Visibility IsDisplayOnOrOff = Visibility.Collapsed;
        //射频管理
        public Visibility IsDisplayRFManagement = Visibility.Collapsed;
        //传感器管理
        public Visibility IsDisplaySensor = Visibility.Collapsed;
        //电源管理
        public Visibility IsPowerManager= Visibility.Collapsed;
        //简易U盘播放器
        public Visibility IsSimpleUDiskProgram = Visibility.Collapsed;
        //开机动画
        public Visibility IsBootAnimation = Visibility.Collapsed;
        //拼接矫正
        public Visibility IsAutoSplice = Visibility.Collapsed;
        /// <summary>
        /// This entry also starts Collapsed, like every field above.
        /// </summary>
        public Visibility IsPublicnetConfig = Visibility.Collapsed;
    }
}
