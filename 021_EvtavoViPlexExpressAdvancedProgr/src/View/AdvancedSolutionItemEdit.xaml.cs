/*
 * Code-behind for the solution item editor, which resizes and recentres itself on the primary
 * screen as its effective-date area and repeat-way grid collapse or expand, then hands loading to
 * its view model.
 */
using System;
using System.Windows;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model;
using Evtavo.ViPlex.Express.Views.Controls;

namespace Evtavo.ViPlex.Express.AdvancedProgram.View
{
    /// <summary>
    ///     AdvancedSolutionItemEdit.xaml 的交互逻辑
    /// </summary>
    public partial class AdvancedSolutionItemEdit : Window
    {
        public AdvancedSolutionItemEdit()
        {
            InitializeComponent();
            Owner = GlobalVariable.MainWindow;
            repeatWayGrid.SizeChanged += RepeatWayGrid_SizeChanged;
            effectDate.SizeChanged += EffectDate_SizeChanged;
            // Loaded handlers run in subscription order, so the window is centred before the view
            // model's Loaded command runs.
            Loaded += AdvancedSolutionItemEdit_Loaded;
            Loaded += (sender, e) => ((ViewModel.AdvancedSolutionItemEditViewModel)DataContext).Loaded.Execute(this);
        }

        private void AdvancedSolutionItemEdit_Loaded(object sender, RoutedEventArgs e)
        {
            FlushXYWH();
        }


        /// <summary>
        /// Only heights 0 and 46, after truncation to int, change the window height; every call
        /// recentres.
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
        /// Shrinks by 86 at height 0 but grows by 86 only when the grid reaches exactly 76.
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
        /// Uses the width and height rounded to integers and halved with integer division, e.g.
        /// height 401 on a 1080-high screen gives Top 540 - 200 = 340.
        /// </summary>
        private void FlushXYWH()
        {
            double w = SystemParameters.PrimaryScreenWidth;
            double h = SystemParameters.PrimaryScreenHeight;

            window.Left = w / 2 - Convert.ToInt32(window.Width) / 2;
            window.Top = h / 2 - Convert.ToInt32(window.Height) / 2;
        }
    }
}
