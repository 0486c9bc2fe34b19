/*
 * Code-behind for a page with two alternative timeout messages. The general message shows by
 * default, and SwitchtoServerDisplay hides it and shows the server message instead. Its hyperlink
 * opens a help page chosen by the current language.
 */
using Evtavo.Platform.Global;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls.Common
{
    /// <summary>
    /// DefaultPage_ReadOvertime.xaml 的交互逻辑
    /// </summary>
    public partial class DefaultPage_ReadOvertime : UserControl
    {
        public DefaultPage_ReadOvertime()
        {
            InitializeComponent();
            OverTimeTB.Visibility = Visibility.Visible;
            ServerOverTimeTB.Visibility = Visibility.Collapsed;
        }

        public void SwitchtoServerDisplay()
        {
            OverTimeTB.Visibility = Visibility.Collapsed;
            ServerOverTimeTB.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Only the language code "ZH" picks the first address; every other value picks the second.
        /// Launch errors are swallowed, so a failed open does nothing.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var urlChinese = "http://docs.example/pages/viewpage.action?pageId=60688742 ";
            var urlEngish = "http://docs.example/pages/viewpage.action?pageId=60688917 ";
            var language = GlobalVariable.CurrentLanguage;
            try
            {
                if (language == "ZH") Process.Start(new ProcessStartInfo(urlChinese));
                else Process.Start(new ProcessStartInfo(urlEngish));

            }
            catch (Exception)
            {
            }
        }
    }
}
