/*
 * A WPF window that serves as a toolbar for picking a crop aspect ratio and for sending rotate,
 * close and complete commands to its owner. The seven ratio buttons behave as one exclusive group
 * through SwichBtn. SwichBtn unchecks every button, checks and highlights the one that matches the
 * chosen ScreenProportion, saves the choice in Config.ScreenProportion and reports it through
 * KeepAction. The other three buttons report through TurnImage, passing 90, -1 or 0. When the
 * window loads, InitAllControl applies optional tooltip text and repaints the buttons with the
 * brushes from Config.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace RisCaptureLib
{
    public partial class SizeToolBarControl : Window
    {
        /// <summary>
        /// The xuanzhuan button passes 90, Close passes -1 and buttonComplete passes 0. While this
        /// is null, those three clicks do nothing.
        /// </summary>
        public System.Action<int> TurnImage;

        /// <summary>
        /// SwichBtn invokes this after every selection. The call made from the constructor runs
        /// before any caller can assign this field, so the initial selection is never reported
        /// here.
        /// </summary>
        public System.Action<ScreenProportion> KeepAction;

        public SizeToolBarControl()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent because SwichBtn uses the named controls. It
            // restores the saved ratio and writes that same value back to Config.
            SwichBtn(Config.ScreenProportion);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        public void SetTheOkBtnIsEanble(bool isEnable)
        {
            this.buttonComplete.IsEnabled = isEnable;
        }
        /// <summary>
        /// Each lookup key is a fixed string. A key that is missing leaves that control's tooltip
        /// unchanged, and a null or empty dictionary skips the tooltip step entirely.
        /// </summary>
        public Dictionary<String, String> TooltipList { get; set; }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            InitAllControl();
        }

        public void InitAllControl()
        {
            // A null dictionary makes the lifted comparison false, so no explicit null check is
            // needed.
            if (TooltipList?.Count > 0)
            {
                if (TooltipList.TryGetValue(@"size16_9ToolTip", out var value1))
                {
                    this.size16_9.ToolTip = value1;
                }
                if (TooltipList.TryGetValue(@"size3_4ToolTip", out var value2))
                {
                    this.size3_4.ToolTip = value2;
                }

                if (TooltipList.TryGetValue(@"size4_3ToolTip", out var value3))
                {
                    this.size4_3.ToolTip = value3;
                }

                if (TooltipList.TryGetValue(@"size9_16ToolTip", out var value4))
                {
                    this.size9_16.ToolTip = value4;
                }

                if (TooltipList.TryGetValue(@"buttonFreeToolTip", out var value5))
                {
                    this.buttonFree.ToolTip = value5;
                }

                if (TooltipList.TryGetValue(@"button11ToolTip", out var value6))
                {
                    this.button11.ToolTip = value6;
                }

                if (TooltipList.TryGetValue(@"sizeOriToolTip", out var value7))
                {
                    this.sizeOri.ToolTip = value7;
                }

                if (TooltipList.TryGetValue(@"CloseToolTip", out var value8))
                {
                    this.Close.ToolTip = value8;
                }

                if (TooltipList.TryGetValue(@"buttonCompleteToolTip", out var value9))
                {
                    this.buttonComplete.ToolTip = value9;
                }
            }

            
            // Backgrounds are derived from the current IsChecked state. The button that SwichBtn
            // selected keeps the selection brush, and all the others get the toolbar brush.
            var backGroud = Config.ToolBarBackgroudBrush;
            this.size16_9.Background = this.size16_9.IsChecked == true ? Config.SelectionBackgroudBrush : backGroud;
            this.size3_4.Background = this.size3_4.IsChecked == true ? Config.SelectionBackgroudBrush : backGroud;
            this.size4_3.Background = this.size4_3.IsChecked == true ? Config.SelectionBackgroudBrush : backGroud;
            this.size9_16.Background = this.size9_16.IsChecked == true ? Config.SelectionBackgroudBrush : backGroud;
            this.buttonFree.Background = this.buttonFree.IsChecked == true ? Config.SelectionBackgroudBrush : backGroud;
            this.button11.Background = this.button11.IsChecked == true ? Config.SelectionBackgroudBrush : backGroud;
            this.sizeOri.Background = this.sizeOri.IsChecked == true ? Config.SelectionBackgroudBrush : backGroud;

            // Close and complete are not part of the ratio group, so they always get the plain
            // toolbar brush.
            this.Close.Background = backGroud;
            this.buttonComplete.Background = backGroud;

            this.border1.BorderBrush = Config.BorderBrush;
        }

        private void toolbarButton_Loaded(object sender, RoutedEventArgs e)
        {
            // This handler expects to be attached only to ToolBar elements, because toolBar is
            // dereferenced without a null check.
            ToolBar toolBar = sender as ToolBar; 
            // FindName searches the applied control template. If the template has no part with
            // that name, the pattern match fails and the step is skipped. Collapsing the overflow
            // grid hides the toolbar's overflow area.
            if (toolBar.Template.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }
            if (toolBar.Template.FindName("MainPanelBorder", toolBar) is FrameworkElement mainPanelBorder)
            {
                // A zero margin removes the spacing that the template puts around the main panel.
                mainPanelBorder.Margin = new Thickness(0);
            }
        }



        /// <summary>
        /// Example: passing W4H3 resets all seven buttons, then checks size4_3, gives it the
        /// selection brush, stores W4H3 in Config and passes W4H3 to KeepAction.
        /// </summary>
        private void SwichBtn(ScreenProportion key)
        {
            var backGroud = Config.ToolBarBackgroudBrush;
            this.size16_9.Background = backGroud;
            this.size3_4.Background = backGroud;
            this.size4_3.Background = backGroud;
            this.size9_16.Background = backGroud;
            this.buttonFree.Background = backGroud;
            this.button11.Background = backGroud;
            this.sizeOri.Background = backGroud;

            // Every button is cleared before one is set, which keeps at most one selected. A value
            // that no case handles leaves all seven unchecked, but it is still stored and
            // reported.
            this.size16_9.IsChecked = false;
            this.size3_4.IsChecked = false;
            this.size4_3.IsChecked = false;
            this.size9_16.IsChecked = false;
            this.buttonFree.IsChecked = false;
            this.button11.IsChecked = false;
            this.sizeOri.IsChecked = false;
            switch (key)
            {
                case ScreenProportion.Free:
                    this.buttonFree.IsChecked = true;
                    this.buttonFree.Background = Config.SelectionBackgroudBrush;
                    break;
                case ScreenProportion.Original:
                    this.sizeOri.IsChecked = true;
                    this.sizeOri.Background = Config.SelectionBackgroudBrush;
                    break;
                case ScreenProportion.W16H9:
                    this.size16_9.IsChecked = true;
                    this.size16_9.Background = Config.SelectionBackgroudBrush;
                    break;
                case ScreenProportion.W9H16:
                    this.size9_16.IsChecked = true;
                    this.size9_16.Background = Config.SelectionBackgroudBrush;
                    break;
                case ScreenProportion.W4H3:
                    this.size4_3.IsChecked = true;
                    this.size4_3.Background = Config.SelectionBackgroudBrush;
                    break;
                case ScreenProportion.W3H4:
                    this.size3_4.IsChecked = true;
                    this.size3_4.Background = Config.SelectionBackgroudBrush;
                    break;
                case ScreenProportion.W1H1:
                    this.button11.IsChecked = true;
                    this.button11.Background = Config.SelectionBackgroudBrush;
                    break;
                default:
                    break;
            }
            // Storing the choice in Config lets the next toolbar instance start with the same
            // selection, because the constructor reads it back.
            Config.ScreenProportion = key;
            KeepAction?.Invoke(key);
        }

        /// <summary>
        /// Each ratio click handler maps its button to exactly one ScreenProportion value and sends
        /// it through SwichBtn.
        /// </summary>
        private void buttonFree_Click(object sender, RoutedEventArgs e)
        {
            SwichBtn(ScreenProportion.Free);
        }

        private void button11_Click(object sender, RoutedEventArgs e)
        {
            SwichBtn(ScreenProportion.W1H1);
        }

        private void size16_9_Click(object sender, RoutedEventArgs e)
        {
            SwichBtn(ScreenProportion.W16H9);
        }

        private void size9_16_Click(object sender, RoutedEventArgs e)
        {
            SwichBtn(ScreenProportion.W9H16);
        }

        private void size4_3_Click(object sender, RoutedEventArgs e)
        {
            SwichBtn(ScreenProportion.W4H3);
        }

        private void size3_4_Click(object sender, RoutedEventArgs e)
        {
            SwichBtn(ScreenProportion.W3H4);
        }

        private void sizeOri_Click(object sender, RoutedEventArgs e)
        {
            SwichBtn(ScreenProportion.Original);
        }

        /// <summary>
        /// The owner receives the 90 through TurnImage, and this toolbar keeps no rotation state of
        /// its own.
        /// </summary>
        private void xuanzhuan_Click(object sender, RoutedEventArgs e)
        {
            TurnImage?.Invoke(90);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // This uses the same callback as rotation, so the owner must tell the -1 code apart
            // from 90 and 0.
            TurnImage?.Invoke(-1);
        }

        private void buttonComplete_Click(object sender, RoutedEventArgs e)
        {
            // This sends 0. SetTheOkBtnIsEanble can disable this button, so the click cannot fire
            // while it is disabled.
            TurnImage?.Invoke(0);
        }
    }
}
