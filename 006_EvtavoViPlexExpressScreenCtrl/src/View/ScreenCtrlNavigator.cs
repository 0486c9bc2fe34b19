/*
 * A navigation control that shows or hides its terminal-control menu buttons from the shared
 * menu-display settings in DataUtil.terminalControlMenuDisplay.
 */
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View
{
    /// <summary>
    /// ScreenCtrlNavigator
    /// </summary>
    public partial class ScreenCtrlNavigator : UserControl
    {
        public ScreenCtrlNavigator()
        {
            InitializeComponent();
            // This runs after InitializeComponent because the named buttons only exist from then
            // on. The settings are read once here, so later changes to them do not reach a
            // navigator that already exists.
            BlockMenu(DataUtil.terminalControlMenuDisplay);
        }
        /// <summary>
        /// 隐藏需要屏蔽的功能按钮
        /// </summary>
        /// <param name="terminalControlMenuDisplay"></param>
        private void BlockMenu(TerminalControlMenuDisplay terminalControlMenuDisplay)
        {
            // Each setting is assigned straight to a button's Visibility, so the settings must
            // hold values that Visibility accepts. Buttons not listed here keep the visibility set
            // in XAML.
            BrightnessAdjust.Visibility = terminalControlMenuDisplay.IsDisplayBrightnessAdjustment;
            ScreenOnOffCtrl.Visibility = terminalControlMenuDisplay.IsDisplayScreenStatusControl;
            On_OffManagement.Visibility = terminalControlMenuDisplay.IsDisplayOnOrOff;
            ColorTemperature.Visibility = terminalControlMenuDisplay.IsDisplayColorTemperature;
            RFManagement.Visibility = terminalControlMenuDisplay.IsDisplayRFManagement;
            Sensor.Visibility = terminalControlMenuDisplay.IsDisplaySensor;
            PowerControl.Visibility = terminalControlMenuDisplay.IsPowerManager;
            StartingUpLogo.Visibility = terminalControlMenuDisplay.IsBootAnimation;
            StandAlonePlay.Visibility = terminalControlMenuDisplay.IsSimpleUDiskProgram;
            AutoSplice.Visibility = terminalControlMenuDisplay.IsAutoSplice;//自动拼接配置显示隐藏
            PublicnetConfig.Visibility = terminalControlMenuDisplay.IsPublicnetConfig;// 公网配置;
        }
    }
}
