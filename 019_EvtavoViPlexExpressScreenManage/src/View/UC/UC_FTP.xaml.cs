/*
 * Tracks which FtpFile row of the grid the pointer is over and uses that to tailor the right-click
 * menu. Each row gets enter and leave handlers as it loads, and these share the hovered file and
 * an on-row flag. A right-button press then reads that state to select the file in the view model
 * and to choose the menu items.
 */
using Evtavo.Public.Net.Ftp;
using Evtavo.ViPlex.Express.ScreenManage.ViewModel.UC;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DragEventArgs = System.Windows.DragEventArgs;

namespace Evtavo.ViPlex.Express.ScreenManage.View.UC
{
    /// <summary>
    /// UC_FTP.xaml 的交互逻辑
    /// </summary>
    public partial class UC_FTP
    {
        public UC_FTP()
        {
            InitializeComponent();
            // Row handlers are attached as each row is created, so every row the grid loads
            // updates the hover state.
            dataGrid.LoadingRow += OnDataGridLoadingRow;
        }

        private bool _isOnRow;
        private FtpFile _file;
        private void OnDataGridLoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.MouseEnter += OnRowMouseEnter;
            e.Row.MouseLeave += OnRowMouseLeave;
        }

        private void OnRowMouseLeave(object sender, MouseEventArgs e)
        {
            var row = (DataGridRow) sender;
            _file = row.Item as FtpFile;
            // The flag is cleared but _file keeps this row's item; with the flag false, a
            // right-click hides both menu items.
            _isOnRow = false;
        }

        private void OnRowMouseEnter(object sender, MouseEventArgs e)
        {
            var row = (DataGridRow)sender;
            _file = row.Item as FtpFile;
            // A row whose item is not an FtpFile, such as a placeholder row, counts as not being
            // on a row.
            if (_file == null)
            {
                _isOnRow = false;
                return;
            }
            _isOnRow = true;
        }

        private void dataGrid_DragEnter(object sender, DragEventArgs e)
        {

        }

        private void dataGrid_DragOver(object sender, DragEventArgs e)
        {
        }

        private void dataGrid_DragLeave(object sender, DragEventArgs e)
        {

        }

        private void dataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The cast assumes the DataContext is a UC_FTPViewModel; any other context throws
            // here.
            if (_isOnRow)
            {
                ((UC_FTPViewModel)DataContext).SelectedItem = _file;
                // Directories show only the open item, and plain files show only the save item.
                if (_file.IsDirectory)
                {
                    menu_open.Visibility = Visibility.Visible;
                    menu_save.Visibility = Visibility.Collapsed;
                }
                else
                {
                    menu_open.Visibility = Visibility.Collapsed;
                    menu_save.Visibility = Visibility.Visible;
                }
            }
            else
            {
                menu_open.Visibility = Visibility.Collapsed;
                menu_save.Visibility = Visibility.Collapsed;
            }
        }
    }
}
