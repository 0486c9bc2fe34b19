/*
 * Builds and runs a dialog for entering the height or width of each item in a list of layouts. The
 * caller fills LayoutBaseList and calls SetTips to choose the dimension and its upper limit. When
 * the view's Loaded command fires, OnLoaded adds one numbered input row per layout, bound directly
 * to that layout's property, and sizes the window for the row count. Save and Close report "1" or
 * "0" through ClickAction and then close the window captured during loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.PlayList.View;
using Evtavo.ViPlex.Express.Views.Controls;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class FoldMoreAttributeViewModel : ViewModelBase
    {
        private string _topTips;

        private List<LayoutBase> _layoutBaseList = new List<LayoutBase>();
        private int _windowsTop = 300;
        private int _windowHeight = 300;
        public FoldMoreAttributeViewModel()
        {
            PropertyChanged += ModelPropertyChanged;
            // Starts in height mode with an upper limit of 10 until the caller calls SetTips with
            // real values.
            SetTips(10);
        }

        //TipsType  0 设置高度提示 1 设置宽度提示
        private int TipsType { get; set; }

        /// <summary>
        /// maxWH becomes the MaxValue of every input row, and type picks the bound property: 0 for
        /// Height, 1 for Width. Any other type keeps the previous TopTips text and makes OnLoaded
        /// create rows with no binding. Call this before the Loaded command, because rows read
        /// these values only when they are created.
        /// </summary>
        public void SetTips(int maxWH, int type = 0)
        {
            MaxWidth = maxWH;
            TipsType = type;
            if (type == 0)
            {
                TopTips = ResourceDictionaryManager.GetResource("Fold_More_Tips_h") as string;
            }
            else if (type == 1)
            {
                TopTips = ResourceDictionaryManager.GetResource("Fold_More_Tips_w") as string;

            }
        }






        public List<LayoutBase> LayoutBaseList
        {
            get => _layoutBaseList;
            set => SetProperty(ref _layoutBaseList, value);
        }

        



        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        public int WindowsTop
        {
            get => _windowsTop;
            set => SetProperty(ref _windowsTop, value);
        }

        public int WindowHeight
        {
            get => _windowHeight;
            set => SetProperty(ref _windowHeight, value);
        }


        //最大宽高
        public int MaxWidth { get; set; }

        

        



        public string TopTips
        {
            get { return _topTips; }
            set { SetProperty(ref _topTips, value); }
        }

        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(OnLoaded, arg => true);
            }
        }

        private FoldMoreAttribute SelfWindow { get; set; }


        public void OnLoaded(object obj)
        {
            if (obj is FoldMoreAttribute)
            {
                SelfWindow = (FoldMoreAttribute)obj;
                // Rows go into the FoldLayoutList panel of the window passed in; if that panel is
                // absent, nothing is built and the window size is left unchanged.
                StackPanel panel = SelfWindow?.FoldLayoutList;
                if (panel == null)
                {
                    return;
                }
                
                panel.HorizontalAlignment = HorizontalAlignment.Center;
                for (int i = 0; i < LayoutBaseList.Count; i++)
                {

                    //创建一个stakpanel   add ：ucinfo 序号 NumericControl  单位


                    StackPanel stackPanel = new StackPanel();
                    stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
                    stackPanel.Margin = new Thickness(0, 18, 0, 0);
                    stackPanel.Orientation = Orientation.Horizontal;


                    TextBlock txt = new TextBlock();
                    txt.Style = ResourceDictionaryManager.GetResourceObj("UcInfo") as Style;
                    txt.Text = (i + 1).ToString();
                    stackPanel.Children.Add(txt);

                    var card = new NumericControl();
                    card.Margin = new Thickness(16, 0, 0, 0);
                    card.MinValue = 1;
                    card.Width = 250;
                    card.Height = 30;
                    // The input accepts values from 1 up to the limit set through SetTips.
                    card.MaxValue = MaxWidth;
                    card.UnitText = "px";
                    stackPanel.Children.Add(card);

                    panel.Children.Add(stackPanel);

                    if (TipsType == 0)
                    {
                        // TwoWay with PropertyChanged writes each edit into the LayoutBase at
                        // once, so the layouts already hold the new values when Save or Close
                        // runs; Close does not restore the old ones.
                        var binding = new Binding()
                        {
                            Source = LayoutBaseList[i],
                            Path = new PropertyPath("Height"),
                            Mode = BindingMode.TwoWay,
                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                        };
                        card.SetBinding(NumericControl.ValueProperty, binding);
                    }
                    else if (TipsType == 1)
                    {
                        var binding = new Binding()
                        {
                            Source = LayoutBaseList[i],
                            Path = new PropertyPath("Width"),
                            Mode = BindingMode.TwoWay,
                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                        };
                        card.SetBinding(NumericControl.ValueProperty, binding);
                    }
                }
                
            }

            // Height grows by 48 per row on a base of 170; for example, 3 layouts give 314.
            WindowHeight = 170 + 48 * LayoutBaseList.Count;
            if (LayoutBaseList.Count > 8)
            {
                // Past 8 rows, the window moves up 40 per extra row from the current WindowsTop;
                // for example, 10 layouts starting from 300 give 220.
                WindowsTop = WindowsTop - 40 * (LayoutBaseList.Count - 8);
            }
        }




        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand<object>(OnCloseCommand, arg => true);
            }
        }

        public Action<string> ClickAction { get; set; }

        public void OnCloseCommand(object obj)
        {
            // The result is reported before the window closes. SelfWindow is set only once
            // OnLoaded has received the window, so before that, nothing is closed.
            ClickAction?.Invoke("0");
            if (SelfWindow != null)
            {
                SelfWindow?.Close();
            }
        }
        public ICommand SaveCommand
        {
            get
            {
                return new DelegateCommand<object>(OnSaveCommand, arg => true);
            }
        }
        public void OnSaveCommand(object obj)
        {
            ClickAction?.Invoke("1");
            if (SelfWindow != null)
            {
                SelfWindow?.Close();
            }
        }
    }
    
}
