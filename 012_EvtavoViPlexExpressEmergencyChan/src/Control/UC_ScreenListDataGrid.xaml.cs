/*
 * Code-behind for a screen list grid. When the control is loaded, it runs its view model's Loaded
 * command. Two sort handlers then replace the grid's items with a fresh copy of the shared screen
 * store's list, ordered by alias or by IP.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.ViPlex.Express.Views.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.EmergencyChannel.Control
{
    /// <summary>
    /// UC_ScreenListDataGrid.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ScreenListDataGrid : UserControl
    {
        public UC_ScreenListDataGrid()
        {
            InitializeComponent();
            // The list loads (and searches) when the control is shown.
            Loaded += (s, e) => (DataContext as EmergencyChannel.ViewModel.UC_ScreenListDataGridViewModel)?.Loaded.Execute(null);
        }

        /// <summary>
        /// Each sort change rebuilds ItemsSource from the store's Screenlist, not from the rows on
        /// show. Default restores the store's own order, while ASC and DES order the screens by
        /// Alias.
        /// </summary>
        private void AliasSort_SortWayChangedEvent(object Sender, SortEnum e)
        {
            switch (e)
            {
                case SortEnum.Default:
                    // The ObservableCollection copies the items, so later changes to the store's
                    // list only appear after the next sort.
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>
                            (ScreenProtoStore.GetInstance().Screenlist.ToList());
                    break;
                case SortEnum.ASC:
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>
                        (ScreenProtoStore.GetInstance().Screenlist.ToList().OrderBy(x => x.Alias));
                    break;
                case SortEnum.DES:
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>
                        (ScreenProtoStore.GetInstance().Screenlist.ToList().OrderByDescending(x => x.Alias));
                    break;
                // Any other SortEnum value leaves the current items unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// This mirrors the alias sort but is keyed on Ip. OrderBy is stable, so screens with equal
        /// Ip keep the store's order, not an earlier alias sort.
        /// </summary>
        private void ScreenIpSort_SortWayChangedEvent(object Sender, SortEnum e)
        {
            switch (e)
            {
                case SortEnum.Default:
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>
                        (ScreenProtoStore.GetInstance().Screenlist.ToList());
                    break;
                case SortEnum.ASC:
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>
                        (ScreenProtoStore.GetInstance().Screenlist.ToList().OrderBy(x => x.Ip));
                    break;
                case SortEnum.DES:
                    dataGrid.ItemsSource = new ObservableCollection<ScreenProtoModel>
                        (ScreenProtoStore.GetInstance().Screenlist.ToList().OrderByDescending(x => x.Ip));
                    break;
                default:
                    break;
            }
        }
    }
}
