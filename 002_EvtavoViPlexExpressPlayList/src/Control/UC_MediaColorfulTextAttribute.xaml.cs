/*
 * Code-behind for a WPF user control that fills its font size picker from the shared simple font
 * size list when it is built, and shows a running character count for the fixed text box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.Platform.Models;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_MediaColorfulTextAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaColorfulTextAttribute : UserControl
    {
        public UC_MediaColorfulTextAttribute()
        {
            InitializeComponent();
            this.fontsize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
        }

        

        private void ImageToggleButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void ImageToggleButton_Click_1(object sender, RoutedEventArgs e)
        {

        }

        private void WatermarkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Count() walks the string's UTF-16 chars, so "abc" shows "3/500"; the 500 is only
            // displayed, and nothing here stops longer input.
            this.txt_fixedTextCount.Text = this.fixedText.Text.Count().ToString() + "/500";
        }
    }
}
