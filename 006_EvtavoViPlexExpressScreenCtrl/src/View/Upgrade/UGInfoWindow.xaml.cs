/*
 * A confirm dialog that shows a package's version and its size in megabytes, and invokes
 * UpgradeLoaed only when the upgrade button is pressed.
 */
using Evtavo.Platform.BLL.Screen;
using System;
using System.Windows;
using System.Windows.Data;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.Upgrade
{
    /// <summary>
    /// UGInfoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UGInfoWindow : Window
    {
        /// <summary>
        /// 升级转换事件
        /// </summary>
        public Action UpgradeLoaed;
        public UGInfoWindow(ScreenProtoModel model)
        {
            InitializeComponent();
            // The enabled state follows IsParentEnable on the DataContext in both directions.
            this.SetBinding(IsEnabledProperty, new Binding() { Path = new PropertyPath("IsParentEnable"), Mode = BindingMode.TwoWay });
            this.Owner = Application.Current.MainWindow;//子窗口背景不变灰
            PackVersion.Text = model.PkgVersionCode.ToString();
            // Bytes are divided by 1024 twice and rounded to two places: 1572864 bytes gives
            // "1.5M", and 5242880 gives "5M".
            PackSize.Text = Math.Round(Convert.ToDouble((Convert.ToDouble(model.PkgSize) / 1024 / 1024)), 2) + "M";
        }

        private void CannelButton_Click(object sender, RoutedEventArgs e)
        {
                Close();
        }

        private void UpgradButton_Click(object sender, RoutedEventArgs e)
        {
            UpgradeLoaed?.Invoke();
            Close();
        }
    }
}
