/*
 * A WPF window that brings its owner window back to the front when it closes, and on load sets the
 * size of the element pop1 according to the language stored in the configuration.
 */
using Evtavo.Platform.Global;
using System.Windows;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.Views.View;
using System.Windows.Controls.Primitives;
using System.Net.NetworkInformation;

namespace Evtavo.Platform.DHCPServerControl.View
{
    /// <summary>
    /// DHCPSureView.xaml 的交互逻辑
    /// </summary>
    public partial class DHCPSureView : Window
    {
        public DHCPSureView()
        {
            this.InitializeComponent();
            // Owner may be null, so the null-conditional skips activation when the window was
            // shown without an owner.
            this.Closing += (sender, e) =>
            {
                Owner?.Activate();
            };
        }

        private void UserWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }

        private void UserWindow_Loaded(object sender, RoutedEventArgs e)
        {
            string strValue = ConfigFileManager.GetValueByKey("CurrentLanguage");

            // 换行处理
            if (strValue != null)
            {
                // Width is 280 in every case and only the height changes: ZH gets 70, JP 116, EN
                // 130, and ES or any other code gets 156. When the key is missing, pop1 keeps the
                // size it was given in XAML.
                switch (strValue)
                {
                    case "ZH":
                        pop1.Height = 70;
                        pop1.Width = 280;
                        break;
                    case "EN":
                        pop1.Height = 130;
                        pop1.Width = 280;
                        break;
                    case "JP":
                        pop1.Height = 116;
                        pop1.Width = 280;
                        break;
                    case "ES":
                        pop1.Height = 156;
                        pop1.Width = 280;
                        break;
                    default:
                        pop1.Height = 156;
                        pop1.Width = 280;
                        break;
                }
            }
        }
    }
}
