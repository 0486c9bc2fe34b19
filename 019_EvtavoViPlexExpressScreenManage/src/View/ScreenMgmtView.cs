/*
 * Drives the screen list grid. The hover handlers record the row under the mouse in mouseOverLine
 * and show that row's operate buttons, while dataGrid_SelectionChanged copies the grid selection
 * into the shared ScreenProtoStore models and into ScreenMgmtViewModel. The multi-select state
 * that the hover handlers read is rebuilt each time the selection changes. Typing in the search
 * box filters the grid by alias and re-runs the selection logic. Other handlers open help and link
 * pages, hide a banner and remember that choice, and disable the refresh link for ten seconds.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenManage.View
{
    /// <summary>
    /// screenmgmtview.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenMgmtView : System.Windows.Controls.UserControl
    {
        public ScreenMgmtView()
        {
            this.InitializeComponent();
            // Each generated row gets its own hover handlers, so the sender in those handlers is
            // the row itself.
            this.dataGrid.LoadingRow += this.OnDataGridLoadingRow;
        }

        /// <summary>
        /// Written by both hover handlers and read by the right-click handler, which checks whether
        /// the row under the cursor is selected.
        /// </summary>
        private int mouseOverLine;
        private void OnDataGridLoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.MouseEnter += this.OnRowMouseEnter;
            e.Row.MouseLeave += this.OnRowMouseLeave;
        }

        private void OnRowMouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // Every row's buttons are hidden first, so after this handler no row shows its
                // operate buttons.
                foreach (var item in dataGrid.Items)
                {
                    if (item is ScreenProtoModel)
                    { ((ScreenProtoModel)item).IsOperateButtonVisible = false; }
                }
                var r = sender as DataGridRow;
                if (r != null)
                {
                    if (r.Item is ScreenProtoModel)
                    {
                        ScreenProtoModel rr = (ScreenProtoModel)r.Item;
                        if (rr != null)
                        {
                            rr.IsOperateButtonVisible = false;
                        }
                    }
                    // Leaving a row also records its index, so the value still names the last row
                    // touched after the cursor leaves the grid.
                    this.mouseOverLine = r.GetIndex();
                }
                
            }
            catch(Exception ee)
            {
                
            }
        }

        private void OnRowMouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                foreach (var item in dataGrid.Items)
                {
                    if (item is ScreenProtoModel)
                    { ((ScreenProtoModel)item).IsOperateButtonVisible=false; }
                }
                var r = sender as DataGridRow;
                ScreenProtoModel model = ((ScreenProtoModel)r.Item);
                // With one screen or none selected, the hovered row always shows its buttons. In
                // multi-select, a selected row keeps them hidden and an unselected row shows them:
                // with A and B selected, hovering A hides them and hovering C shows them.
                if (_isMutiSelect == false)
                {
                    model.IsOperateButtonVisible = true;
                }
                else
                {
                    if (_selectedScreenList.Where(x => x.Sn == model.Sn).Count() > 0)
                    {
                        model.IsOperateButtonVisible = false;
                    }
                    else
                    {
                        model.IsOperateButtonVisible = true;
                    }
                }
                this.mouseOverLine = r.GetIndex();

                
            }
            catch (Exception ee)
            {

            }
        }

        #region
        private void dataGrid_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGrid dg = (DataGrid)sender;
            // The menu stays collapsed unless the selection handler runs below, so right-clicking
            // an unselected row shows no menu.
            dg.ContextMenu.Visibility = Visibility.Collapsed;
            // This check rejects an index left over from a longer list, for example after a search
            // has shortened the grid.
            if (mouseOverLine >= dg.Items.Count)
            {
                return;
            }
            if (dg.Items.Count == 0)
            {
                return;
            }
            if (dg.Items.Count > 0 && mouseOverLine >= 0 && mouseOverLine <= dg.Items.Count && dg.Items[mouseOverLine] != null)
            {
                if (!(dg.Items[mouseOverLine] is ScreenProtoModel))
                {
                    return;
                }
                if (((ScreenProtoModel)dg.Items[mouseOverLine]).IsSelected)
                {
                    // The selection handler is passed a null event argument because it only reads
                    // sender; it rebuilds the selection, refreshes the menu and makes the menu
                    // visible again.
                    dataGrid_SelectionChanged(sender,null);
                }
            }            
        }
        #endregion

        #region 搜索
        private void WatermarkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string key = this.SearchTextBox.Text;
            // An empty search restores the full store list and sets the no-data flag from the
            // grid's item count.
            if (string.IsNullOrEmpty(key))
            {
                dataGrid.ItemsSource = ScreenProtoStore.GetInstance().Screenlist;
                var fullContext = this.DataContext as ScreenMgmtViewModel;
                if (fullContext != null)
                {
                    fullContext.IsNoDataVisible = dataGrid.Items.Count == 0;
                }
                dataGrid_SelectionChanged(dataGrid, null);
                return;
            }
            List<ScreenProtoModel> list = new List<ScreenProtoModel>();
            foreach (ScreenProtoModel m in ScreenProtoStore.GetInstance().Screenlist)
            {
                // string.Contains matches a case-sensitive substring, so the key "Lobby" matches
                // "Lobby 2" but not "lobby".
                if (m.Alias.Contains(key))
                {
                    list.Add(m);
                }
            }
            dataGrid.ItemsSource = list;
            var context = this.DataContext as ScreenMgmtViewModel;
            if (context != null)
            {
                context.IsNoDataVisible = list.Count == 0;
                // Only the filtered list is re-sorted by name; the empty-search branch leaves the
                // order unchanged.
                context.OnNameSortCommand();
            }
            dataGrid_SelectionChanged(dataGrid, null);
        }
        #endregion

        /// <summary>
        /// This flag is true only when more than one screen is selected, and the list holds that
        /// selection.
        /// </summary>
        private bool _isMutiSelect = false;
        private List<ScreenProtoModel> _selectedScreenList;
        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid dataGrid=(DataGrid)sender;

            ScreenMgmtViewModel context =(ScreenMgmtViewModel)this.DataContext;
            List<ScreenProtoModel> list_selected = new List<ScreenProtoModel>();
            // Each selected item is checked again against the trimmed search text, so only
            // matching items are kept in the selection.
            foreach (ScreenProtoModel model in dataGrid.SelectedItems)
            {
                if (!string.IsNullOrEmpty(this.SearchTextBox.Text.Trim()))
                {
                    if (model.Alias.Contains(this.SearchTextBox.Text.Trim()))
                    {
                        list_selected.Add(model);
                    }
                }
                else
                {
                    list_selected.Add(model);
                }
            }
            //先把所有的IsSeleced设置成false，再把选中的设置成true
            foreach (ScreenProtoModel m in ScreenProtoStore.GetInstance().Screenlist)
            { m.IsSelected = false; }
            //将选择的屏幕列表置为空
            _isMutiSelect = false;

            // The old list is cleared before it is replaced. The view model holds that same
            // instance, so its previous list also becomes empty.
            if (_selectedScreenList != null)
            { _selectedScreenList.Clear();}
            _selectedScreenList = new List<ScreenProtoModel>(list_selected);
            
            // When two or more screens are selected, the operate buttons on all selected rows are
            // hidden.
            if (_selectedScreenList.Count > 1)
            {
                _isMutiSelect = true;
                foreach(ScreenProtoModel model in _selectedScreenList)
                {
                    model.IsOperateButtonVisible = false;
                }
            }
            foreach (ScreenProtoModel model in _selectedScreenList)
            { model.IsSelected = true; }
            // The view model receives the new list first, so the context menu it rebuilds matches
            // the selection before the menu is shown.
            context.SelectedScreenList = _selectedScreenList;
            context.SetRightButtonMenu();

            if (dataGrid.ContextMenu != null)
            {
                dataGrid.ContextMenu.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The Chinese help page opens when the current language is "ZH"; any other language opens
        /// the English page.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string simpUrl = "http://docs.example/pages/viewpage.action?pageId=22840472 ";
            string engUrl = "http://docs.example/display/EN/1++Getting+Started ";
            string cur = GlobalVariable.CurrentLanguage;
            try
            {
                if (cur == "ZH")
                { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(simpUrl)); }
                else
                { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(engUrl)); }
            }
            catch (Exception ec)
            {
            }
        }

        private void pingJlBanerButton_Click(object sender, RoutedEventArgs e)
        {
            this.pingjlBannder.Visibility = Visibility.Collapsed;
            // The dismissal is saved to the configuration under the banner key as "false".
            ConfigFileManager.SetKeyAndValue("PingjlBannerVisible", "false", 0);
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Documents.Hyperlink hyperlink = sender as System.Windows.Documents.Hyperlink;
            try
            {
                // The hyperlink's absolute URI is handed to the shell, which opens it with the
                // default handler.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri));
            }
            catch (Exception ec)
            {
            }
        }

        private void Hyperlink_Click_1(object sender, RoutedEventArgs e)
        {
            // The refresh link is disabled and shows the searching text until a background task
            // has slept for ten seconds. The task then restores the link through the application
            // dispatcher, because WPF controls may only be changed on the UI thread.
            this.RefreshHyperlink.IsEnabled = false;
            this.RefreshText.Text = ResourceDictionaryManager.GetResource("Searching");
            this.RefreshIcon.Visibility = Visibility.Collapsed;
            Task task = Task.Run(() =>
            {
                Thread.Sleep(10000);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    this.RefreshHyperlink.IsEnabled = true;
                    this.RefreshText.Text = ResourceDictionaryManager.GetResource("Refresh");
                    this.RefreshIcon.Visibility = Visibility.Visible;
                });

            });
        }
    }
}
