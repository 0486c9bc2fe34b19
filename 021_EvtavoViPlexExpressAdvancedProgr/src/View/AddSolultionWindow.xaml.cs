/*
 * Dialog for adding a solution item that stays centred on the primary screen: when the
 * effective-date area or the repeat-way grid collapses or expands, the window height shrinks or
 * grows to match and FlushXYWH recentres it.
 */
using System;
using System.Xml.Serialization;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model;
using System.Windows;

namespace Evtavo.ViPlex.Express.AdvancedProgram.View
{
    /// <summary>
    ///     AddSolutionItem.xaml 的交互逻辑
    /// </summary>
    public partial class AddSolutionItem : Window
    {
        public AddSolutionItem()
        {
            InitializeComponent();
            Owner = GlobalVariable.MainWindow;
            Loaded += AdvancedSolutionItemEdit_Loaded;
        }

        private void AdvancedSolutionItemEdit_Loaded(object sender, RoutedEventArgs e)
        {
            FlushXYWH();
        }


        /// <summary>
        /// Only the exact heights 0 and 46 change the window; the int cast truncates, so any other
        /// height leaves it as is, but the window is still recentred.
        /// </summary>
        private void EffectDate_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.HeightChanged)
            {
                var val = (int) e.NewSize.Height;
                switch (val)
                {
                    case 0:
                        window.Height -= 46;
                        break;
                    case 46:
                        window.Height += 46;
                        break;
                }
            }

            FlushXYWH();
        }

        /// <summary>
        /// Collapsing to 0 removes 86 and reaching exactly 76 adds 86; other heights change
        /// nothing.
        /// </summary>
        private void RepeatWayGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.HeightChanged)
            {
                var val = (int) e.NewSize.Height;
                switch (val)
                {
                    case 0:
                        window.Height -= 86;
                        break;
                    case 76:
                        window.Height += 86;
                        break;
                }
            }

            FlushXYWH();
        }

        /// <summary>
        /// Width and height are rounded to integers and halved with integer division: a 501-wide
        /// window on a 1920-wide screen gets Left 960 - 250 = 710.
        /// </summary>
        private void FlushXYWH()
        {
            double w = SystemParameters.PrimaryScreenWidth;
            double h = SystemParameters.PrimaryScreenHeight;

            window.Left = w / 2 - Convert.ToInt32(window.Width) / 2;
            window.Top = h / 2 - Convert.ToInt32(window.Height) / 2;
        }

        void Button_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
