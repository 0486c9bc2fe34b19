/*
 * Shows publish and export buttons only on the playlist row under the mouse in a data grid. As
 * each row is prepared, enter and leave handlers are attached to it. Entering a row makes its
 * item's two button flags visible, while leaving any row collapses those flags on every item. Both
 * handlers record the row's index in mouseOverLine, and any exception inside them is discarded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtavo.Platform.Source.Data;
using Evtavo.Play;
using Evtavo.ViPlex.Express.Views;
using Evtavo.Platform.BLL;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_PlayListManage.xaml 的交互逻辑
    /// </summary>
    public partial class UC_PlayListManage : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 鼠标悬浮所在行
        /// </summary>
        private int mouseOverLine = 0;

        public UC_PlayListManage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs for each row the grid prepares, so every displayed row gets both hover handlers.
        /// </summary>
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            try
            {
                e.Row.MouseEnter += OnRowMouseEnter;
                e.Row.MouseLeave += OnRowMouseLeave;
            }
            catch (Exception)
            {
                
               
            }
        }

        void OnRowMouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // Collapses the buttons on all items rather than only the sender's, so no other
                // row keeps them shown; items that are not PlayListData are skipped.
                foreach (var item in dataGrid.Items)
                {
                    var temp = item as PlayListData;
                    if (temp != null)
                    {
                        temp.PublishBtnVisibility = Visibility.Collapsed;
                        temp.ExportBtnVisibility = Visibility.Collapsed;
                    }
                }

                // Stores the index of the row being left, the same field the enter handler writes.
                DataGridRow dgr = (DataGridRow)sender;
                mouseOverLine = dgr.GetIndex();
            }
            catch (Exception)
            {
                
               
            }
        }

        void OnRowMouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                DataGridRow dgr = (DataGridRow)sender;
                if (dgr != null)
                {
                    // Only PlayListData items carry the button visibility flags, so other item
                    // types are left unchanged.
                    if (dgr.Item is PlayListData)
                    {
                        var temp = dgr.Item as PlayListData;
                        if (temp != null)
                        {
                            temp.PublishBtnVisibility = Visibility.Visible;
                            temp.ExportBtnVisibility = Visibility.Visible;
                        }
                    }
                }
                mouseOverLine = dgr.GetIndex();
            }
            catch (Exception)
            {
                
               
            }
        }

        private void dataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

        }
    }
}
