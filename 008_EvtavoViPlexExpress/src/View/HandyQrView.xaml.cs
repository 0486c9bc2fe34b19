/*
 * Shows a QR window bound to a new HandyshowModel and owned by the global main window. On load,
 * OEM builds get the product name in the qrcontent2 text replaced with a generic word.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.Model;
using Evtavo.Platform.Model.Data;
using System;
using System.Windows;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// HandyQrView.xaml 的交互逻辑
    /// </summary>
    public partial class HandyQrView : Window
    {

        public HandyQrView()
        {
            InitializeComponent();
            var handyModel = new ViewModel.HandyshowModel();
            DataContext = handyModel;
            this.Owner = Platform.Global.GlobalVariable.MainWindow;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // IsOEM is compared as a case-sensitive string, so any value other than exactly
            // "False" counts as OEM, including null or "false".
            if (Platform.Global.GlobalVariable.G_ExpressInfo.IsOEM != "False")
            {
                //如果是OEM设备则不显示相关产品名称
                qrcontent2.Text = qrcontent2.Text.Replace("ViPlex Handy","APP");

            }
        }
    }
}
