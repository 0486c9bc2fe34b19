/*
 * Backs the publish window. On close it saves the IsMoreoverChecked choice for screens that are
 * not long, asks before abandoning an active publish, and reports a close the user started through
 * the view model's Callback. The other handlers run the transcoding-source action and step the
 * terminal scroll viewer one line per wheel notch. They also open hover popups for the DataGrid
 * row under the mouse, finding that row by hit-testing and walking up the visual tree to its
 * ScreenProtoModel item.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// Publish.xaml 的逻辑代码文件
    /// </summary>
    public partial class Publish : System.Windows.Window
    {
        public Publish()
        {
            InitializeComponent();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            PublishViewModel viewmodel = (PublishViewModel)this.DataContext;
            // The viewmodel is read here without a null check, so a null DataContext throws
            // at this line.
            if (!viewmodel.IsLongScreen)
            {
                // The value is saved before any confirmation is asked, so it is kept even when the
                // close is then cancelled.
                ConfigFileManager.SetKeyAndValue("IsMoreoverChecked", viewmodel.IsMoreoverChecked.ToString());
            }
            if (viewmodel.IsPublishing)//发布时使用是否中断操作
            {
                DialogWindow m = new DialogWindow() { Owner = this };
                DialogBoxViewModel viewModelDialogBox = (DialogBoxViewModel)m.DataContext;
                viewModelDialogBox.Content = ResourceDictionaryManager.GetResource("CancelPublishTip").ToString();//取消发布吗？
                // The answer is applied while ShowDialog blocks: "-1" and "0" keep the window
                // open, and "1" stops the publish and lets the close go on.
                viewModelDialogBox.Callback = delegate (string res)//选择是否
                {
                    switch (res)
                    {
                        case "-1":
                            e.Cancel = true;
                            break;
                        case "0":
                            e.Cancel = true;//取消后中断关闭
                            break;
                        case "1":
                            viewmodel.StopPublishFunc(null);

                            break;
                    }
                };
                m.ShowDialog();
            }
            // This is reached when nothing was publishing or after a confirmed stop; a cancelled
            // close sends no callback.
            if (!e.Cancel && viewmodel != null && viewmodel.Callback != null)
            {
                if (!viewmodel.HasCloseAction)//没有关闭动作
                {
                    viewmodel.Callback(-1);//不是命令控制的关闭（点击右上角关闭）
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // InvokeAsync queues showSource on the UI dispatcher, so it runs after this click
            // handler returns rather than inside it.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                TranscodingSolution.showSource();
            });
        }

        /// <summary>
        /// 鼠标在终端中滚动
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Any positive Delta, such as one forward notch of 120, moves up exactly one line.
            // Zero or a negative value moves down, so the step ignores how far the wheel turned.
            if (e.Delta > 0)
            {
                scrollViewer.LineUp();
            }
            else
            {
                scrollViewer.LineDown();
            }
            // Marking the tunnelling event handled keeps the controls inside from scrolling as
            // well, so only this viewer moves.
            e.Handled = true;
        }
        private void a1_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.dataGrid != null)
            {
                // The hit element is usually part of a cell, so the loop climbs its parents until
                // it reaches a DataGridRow or runs out at null.
                DependencyObject i = this.dataGrid.InputHitTest(e.GetPosition(this.dataGrid)) as DependencyObject;
                while (i != null && !(i is System.Windows.Controls.DataGridRow))
                {
                    i = System.Windows.Media.VisualTreeHelper.GetParent(i);
                }
                if (i is System.Windows.Controls.DataGridRow)
                {
                    var item = (i as System.Windows.Controls.DataGridRow).Item as Platform.BLL.Screen.ScreenProtoModel;
                    if (item == null)
                    {
                        return;
                    }
                    tipDataGrid.ItemsSource = item.SpecInfo;
                    // Only Collapsed hides the tip area; Visible and Hidden both show it.
                    if (item.HiddenTipOverWindows == System.Windows.Visibility.Collapsed) {
                        Tipwimdows.Visibility = System.Windows.Visibility.Collapsed;
                    } else
                    {
                        Tipwimdows.Visibility = System.Windows.Visibility.Visible ;
                    }
                    // Closing the popup before opening it makes an already open popup open again,
                    // so it follows the newly hovered row.
                    myPopup.IsOpen = false;
                    myPopup.IsOpen = true;
                }
            }
        }
        private void a2_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.dataGrid != null)
            {
                DependencyObject i = this.dataGrid.InputHitTest(e.GetPosition(this.dataGrid)) as DependencyObject;
                while (i != null && !(i is System.Windows.Controls.DataGridRow))
                {
                    i = System.Windows.Media.VisualTreeHelper.GetParent(i);
                }
                if (i is System.Windows.Controls.DataGridRow)
                {
                    // Here the row's item is only checked for its type; none of its data is put
                    // into the second popup.
                    var item = (i as System.Windows.Controls.DataGridRow).Item as Platform.BLL.Screen.ScreenProtoModel;
                    if (item == null)
                    {
                        return;
                    }
                    myPopup2.IsOpen = false;
                    myPopup2.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// The popups close only when the pointer leaves the popup itself, not when it leaves the
        /// cell that opened it.
        /// </summary>
        private void Popup_MouseLeave(object sender, MouseEventArgs e)
        {
            myPopup.IsOpen = false;
        }

        private void myPopup2_MouseLeave(object sender, MouseEventArgs e)
        {
            myPopup2.IsOpen = false;
        }
    }
}
