/*
 * Code-behind for a WPF user control that loads the simple font size list into its picker on
 * construction and shows a live character count for the fixed text.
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
    /// UC_MediaCountdownAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaCountdownAttribute : UserControl
    {
        public UC_MediaCountdownAttribute()
        {
            InitializeComponent();
            this.fontsize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
        }

        private void FixedTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // For example, seven typed characters display as "7/20".
            this.txt_fixedTextCount.Text = this.FixedTextBox.Text.Count().ToString() + "/20";
        }
    }
}
