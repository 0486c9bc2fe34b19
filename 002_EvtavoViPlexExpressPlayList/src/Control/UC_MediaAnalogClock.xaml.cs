/*
 * Sets up a WPF control's date and text font-size pickers and shows a live character counter for
 * the fixed-text box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_MediaAnalogClock.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaAnalogClock
    {
        public UC_MediaAnalogClock()
        {
            InitializeComponent();
            // InitializeComponent must run first so dateFontSize and textFontSize exist; each
            // picker gets its own GetSimpleFontSizeList() call.
            dateFontSize.ItemsSource = Platform.Models.FontSizeList.GetInstance().GetSimpleFontSizeList();
            textFontSize.ItemsSource = Platform.Models.FontSizeList.GetInstance().GetSimpleFontSizeList();
        }

        private void WatermarkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // LINQ Count() counts the string's UTF-16 characters, so "Hello" shows "5/20"; the 20
            // is only displayed.
            this.txt_fixedTextCount.Text = this.FixedTextBox.Text.Count() + "/20";
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }

    }
}
