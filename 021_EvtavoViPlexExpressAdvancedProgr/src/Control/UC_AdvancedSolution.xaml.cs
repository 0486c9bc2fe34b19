/*
 * Code-behind for a view that pairs a data grid of ScheduleData rows with a list view whose items
 * can be dragged. As the grid loads each row, the row gets mouse enter and leave handlers.
 * Entering a row reveals its publish and export buttons, and both handlers record that row's
 * index. A left-button mouse move over a list item finds the item by hit-testing each generated
 * container, then starts a move drag that carries it.
 */
using Evtavo.Platform.BLL;
using Evtavo.Platform.Model.Data;
using Evtavo.ViPlex.Express.AdvancedProgram.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.AdvancedProgram.Control
{
    /// <summary>
    /// 高级方案
    /// </summary>
    public partial class UC_AdvancedSolution : UserControl
    {
        private UC_AdvancedSolutionViewModel pLEditVM;
        public UC_AdvancedSolution()
        {
            InitializeComponent();
            // The view model is read from the DataContext declared for this control, so the cast
            // must follow InitializeComponent. A DataContext of another type throws here, and a
            // missing one leaves the field null.
            pLEditVM = (UC_AdvancedSolutionViewModel)this.DataContext;
        }

        /// <summary>
        /// Index of the row the pointer last entered or left; both row handlers write it.
        /// </summary>
        private int mouseOverLine;
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            ////添加行事件，注意DataGrid定义必须以DataGrid.RowStyle定义。
            try
            {
                // Handlers are attached to each row as the grid prepares it, rather than once for
                // the whole grid.
                e.Row.MouseEnter += OnRowMouseEnter;
                e.Row.MouseLeave += OnRowMouseLeave;
            }
            catch (Exception)
            {
            }
        }

        private void OnRowMouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving Handled false lets other mouse leave handlers on the row still run.
            e.Handled = false;
            try
            {
                DataGridRow row = (DataGridRow)sender;
                mouseOverLine = row.GetIndex(); //存储行号。
            }
            catch (Exception)
            {
            }
        }

        private void OnRowMouseEnter(object sender, MouseEventArgs e)
        {
            e.Handled = false;
            try
            {
                DataGridRow row = (DataGridRow)sender;
                // Rows bound to any other item type skip the button changes but still store their
                // index.
                if (row != null && row.Item is ScheduleData)
                {
                    ScheduleData curModel = (ScheduleData)row.Item;
                    if (curModel != null)
                    {
                        // Setting the flags on the item lets the row's bindings show the buttons;
                        // the leave handler does not reset them.
                        curModel.PublishBtnVisibility = Visibility.Visible;
                        curModel.ExportBtnVisibility = Visibility.Visible;
                    }
                }
                mouseOverLine = row.GetIndex(); //存储行号。
            }
            catch (Exception)
            {
            }
        }

        #region 拖放排序

        private void PageMediaListView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Marking the move as handled stops the list's own mouse processing while dragging.
            // A mouse move with the left button down over an item starts a drag that carries
            // that item.
            if (sender is ListView view)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    // e.GetPosition is passed as the delegate so each candidate item can be tested
                    // in its own coordinates.
                    int index = GetCurrentIndex(e.GetPosition);
                    if (index >= 0)
                    {
                        e.Handled = true;
                        DragDrop.DoDragDrop(view, view.Items[index], DragDropEffects.Move);
                    }
                }
            }
        }

        private void PageMediaListView_Drop(object sender, DragEventArgs e)
        {
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Returns the index of the first list item whose container holds the pointer, or -1 when
        /// none does, including when containers are not generated yet. With three items and the
        /// pointer over the second, the loop stops at i = 1.
        /// </summary>
        private int GetCurrentIndex(GetPositionDelegate getPosition)
        {
            int index = -1;
            for (int i = 0; i < PageMediaListView.Items.Count; i++)
            {
                ListViewItem item = GetListViewItem(i);
                if (item != null && this.IsMouseOverTarget(item, getPosition))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        private ListViewItem GetListViewItem(int index)
        {
            // No container can be looked up until the generator reports ContainersGenerated, so
            // null is returned and the caller skips the item. An item whose container is not
            // realized also yields null.
            if (PageMediaListView.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;
            return PageMediaListView.ItemContainerGenerator.ContainerFromIndex(index) as ListViewItem;
        }
        private bool IsMouseOverTarget(Visual target, GetPositionDelegate getPosition)
        {
            // Bounds and pointer position are both in the target's own coordinate space, so a
            // point at (10, 5) lies inside a 200 by 30 item.
            System.Windows.Rect bounds = VisualTreeHelper.GetDescendantBounds(target);
            System.Windows.Point mousePos = getPosition((IInputElement)target);
            return bounds.Contains(mousePos);
        }
        /// <summary>
        /// Matches the signature of the mouse event's GetPosition, so that method can be passed in
        /// directly.
        /// </summary>
        private delegate Point GetPositionDelegate(IInputElement element);
    }
}
