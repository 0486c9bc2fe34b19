/*
 * Provides a compact navigation menu for terminal control. At construction, each listed menu entry
 * is shown or hidden from DataUtil.terminalControlMenuDisplay. Mouse-wheel events from the grid
 * are turned into manual scrolling of the scroll viewer. Clicking an entry writes the number in
 * the button's Tag to SelectedViewIndex and closes the popup if it is open. Both values are
 * dependency properties, so a parent can bind to them to switch views and track the popup.
 */
using Evtavo.Platform.BLL;
using Evtavo.Platform.Global;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View {
    /// <summary>
    ///     ScreenCtrlNavigatorMini.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenCtrlNavigatorMini : UserControl {
        #region DependencyProperty

        /// <summary>
        /// The default is 0, so index 0 stays selected until a button sets another.
        /// </summary>
        public static readonly DependencyProperty SelectedViewIndexProperty =
            DependencyProperty.Register("SelectedViewIndex",
                typeof(int), typeof(ScreenCtrlNavigatorMini),
                new PropertyMetadata(default(int)));

        /// <summary>
        ///     获取或者设置子项
        /// </summary>
        public int SelectedViewIndex {
            get { return (int)GetValue(SelectedViewIndexProperty); }
            set { SetValue(SelectedViewIndexProperty, value); }
        }

        /// <summary>
        /// Starts false, and PlayManagement_Click sets it back to false after a choice.
        /// </summary>
        public static readonly DependencyProperty PopupIsOpenProperty =
            DependencyProperty.Register("PopupIsOpen",
                typeof(bool), typeof(ScreenCtrlNavigatorMini),
                new PropertyMetadata(false));

        /// <summary>
        ///     获取或者设置popup窗口是否打开
        /// </summary>
        public bool PopupIsOpen {
            get { return (bool)GetValue(PopupIsOpenProperty); }
            set { SetValue(PopupIsOpenProperty, value); }
        }

        #endregion //DependencyProperty

        #region ctor

        public ScreenCtrlNavigatorMini() {
            this.InitializeComponent();
            // Visibility is applied once, here, from the shared settings object, so later changes
            // to that object do not reach an existing control.
            this.BlockMenu(DataUtil.terminalControlMenuDisplay);
            // Passing true makes the handler run even for wheel events that inner controls have
            // already marked handled.
            this.grid.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(treeview_MouseWheel), true);
        }

        #endregion ctor

        #region 显示菜单设置
        /// <summary>
        ///  显示菜单设置
        /// </summary>
        /// <param name="terminalControlMenuDisplay"></param>
        private void BlockMenu(TerminalControlMenuDisplay terminalControlMenuDisplay) {
            // Each flag is assigned straight to Visibility, so the settings object must supply
            // Visibility values. Only these eleven entries are controlled, and the other entries
            // keep their XAML visibility.
            this.BrightnessAdjust.Visibility = terminalControlMenuDisplay.IsDisplayBrightnessAdjustment;
            this.ScreenOnOffCtrl.Visibility = terminalControlMenuDisplay.IsDisplayScreenStatusControl;
            this.OnOffManager.Visibility = terminalControlMenuDisplay.IsDisplayOnOrOff;
            this.ColorTemperature.Visibility = terminalControlMenuDisplay.IsDisplayColorTemperature;
            this.RFManagement.Visibility = terminalControlMenuDisplay.IsDisplayRFManagement;
            this.Sensor.Visibility = terminalControlMenuDisplay.IsDisplaySensor;
            this.PowerControl.Visibility = terminalControlMenuDisplay.IsPowerManager;
            this.StartingUpLogo.Visibility = terminalControlMenuDisplay.IsBootAnimation;
            this.StandAlonePlay.Visibility = terminalControlMenuDisplay.IsSimpleUDiskProgram;
            this.AutoSplice.Visibility = terminalControlMenuDisplay.IsAutoSplice;
            this.PublicnetConfig.Visibility = terminalControlMenuDisplay.IsPublicnetConfig;
        }
        #endregion

        #region mouse wheel event

        private void treeview_MouseWheel(object sender, MouseWheelEventArgs e) {
            try {
                // Subtracting Delta moves the content down when the wheel turns toward the user.
                // For example, a Delta of -120 raises the offset by 120. Any exception here is
                // ignored.
                if (this.scrollViewer != null)
                    this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset - e.Delta);
            } catch (Exception) {
            }
        }

        #endregion mouse wheel event

        #region Event Handler

        private void PlayManagement_Click(object sender, RoutedEventArgs e) {
            var btn = (Button)sender;
            // Tag must hold integer text, so a Tag of "3" selects index 3. A null Tag throws
            // NullReferenceException, non-numeric text throws FormatException, and a sender that
            // is not a Button fails the cast.
            this.SelectedViewIndex = Convert.ToInt32(btn.Tag.ToString());
            if (this.PopupIsOpen)
                this.PopupIsOpen = false;
        }

        #endregion //Event Handler
    }
}
