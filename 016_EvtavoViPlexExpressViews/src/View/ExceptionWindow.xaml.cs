/*
 * Window for an exception report whose hyperlinks open through Process.Start, with failures
 * ignored. When the window is closing, the view model has a callback and HasCloseAction is false,
 * the callback receives -1 and the close is allowed to go ahead. A null DataContext or callback
 * skips that step.
 */
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// ExceptionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ExceptionWindow :Window
    {
        public ExceptionWindow()
        {
            InitializeComponent();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;
            try
            {
                Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri));     
            }
            catch (Exception ex)
            {
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var model = (ExceptionWindowViewModel)this.DataContext;

            if (model != null && model.Callback != null)
            {
                if (!model.HasCloseAction) 
                {
                    model.Callback.Invoke(-1);
                    e.Cancel = false;
                }                
            }
        }
    }
}
