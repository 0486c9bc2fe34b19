/*
 * Code-behind for a WPF user control that fills its seven font size pickers on Loaded rather than
 * in the constructor and shows a character count for the fixed text. On load it also shows or
 * collapses the test1 panel depending on GlobalVariable.IsDiagnose. A preview mouse handler keeps
 * an already checked ImageToggleButton from reacting to another press.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.Platform.Models;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_MediaRealTimeAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaRealTimeAttribute : UserControl
    {
        public UC_MediaRealTimeAttribute()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each picker gets the result of its own GetSimpleFontSizeList call, and because this runs
        /// on every Loaded, the sources are reassigned whenever the control is loaded again.
        /// </summary>
        public void op(){
            this.fontsize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
            this.valuefontsize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
            this.unitfontsize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
            this.test_label_fontsize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
            this.test_value_fontsize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
            this.test_unit_fontsize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
            this.test_fixedText_fontsize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
        }

        private void FixedTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.txt_fixedTextCount.Text = this.FixedTextBox.Text.Count().ToString()+"/256";
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            op();
            if (GlobalVariable.IsDiagnose)
            {
                this.test1.Visibility = Visibility.Visible;
                // The fold button's checked state is kept opposite to the panel's visibility:
                // visible means unchecked, collapsed means checked.
                this.testFoldButton.IsChecked = false;
            }
            else
            {
                this.test1.Visibility = Visibility.Collapsed;
                this.testFoldButton.IsChecked = true;
            }
        }

        private void TbAlignVTop_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ImageToggleButton button = (ImageToggleButton)sender;

            // Handling the preview press on a checked button stops the click from unchecking it,
            // while an unchecked button still gets the press.
            if(button.IsChecked==true)
                e.Handled = true;
        }
    }
}
