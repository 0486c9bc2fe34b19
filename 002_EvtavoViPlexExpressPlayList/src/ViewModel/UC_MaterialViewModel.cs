/*
 * Backs a media-library screen that shows a list of custom groups beside a paged grid of material
 * records, and lets the user add, rename and delete groups and add, delete and search materials.
 * OnLoadCommand must run first, since it creates the two BLLGeneral instances, the pagination
 * model and both lists that every other handler uses. Selecting a group or changing the search key
 * rebuilds the SQL WHERE fragment in Search, stores it on the shared SelectBuilder and reloads the
 * current page through FlushDataList. Dialog-based commands pass a callback to the dialog's view
 * model, show it modally, and then refresh the grid where needed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.BLL;
using Evtavo.Platform.Source.DBModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.ViPlex.Express.PlayList.Control;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// The ten commands are created here with an always-true can-execute predicate, so they stay
    /// enabled even before OnLoadCommand has created the objects they depend on.
    /// </summary>
    public class UC_MaterialViewModel : ViewModelBase
    {
        public UC_MaterialViewModel()
        {
            PropertyChanged += ModelPropertyChanged;
            LoadCommand = new DelegateCommand<object>(OnLoadCommand, arg => true);
            NewGroup = new DelegateCommand<object>(OnNewGroup, arg => true);
            SelectedItemChanged = new DelegateCommand<object>(OnSelectedItemChanged, arg => true);
            SearchCommand = new DelegateCommand<object>(OnSearchCommand, arg => true);
            ModifyGroup = new DelegateCommand<object>(OnModifyGroup, arg => true);
            DeleteGroup = new DelegateCommand<object>(OnDeleteGroup, arg => true);
            AddMedia = new DelegateCommand<object>(OnAddMedia,arg => true);
            DeleteMedia = new DelegateCommand<object>(OnDeleteMedia, arg => true);
            TreeViewLoaded = new DelegateCommand<object>(OnTreeViewLoaded, arg => true);
            DataContextChanged = new DelegateCommand<object>(OnDataContextChanged, arg => true);

        }

        //业务处理类
        BLLGeneral<Material> MaterialBLL;
        /// <summary>
        /// Both BLL fields stay null until OnLoadCommand, so any command or search that runs before
        /// then reaches a null reference.
        /// </summary>
        BLLGeneral<Material_customgroup> MaterialGroupBLL;

        //当前选择的媒体库
        Material_customgroup selectGroup;
        /// <summary>
        /// The group whose Id is 1 gets special handling: Search adds no customGroup filter for it,
        /// and OnDeleteGroup refuses to delete it.
        /// </summary>
        public Material_customgroup SelectGroup
        {
            get { return selectGroup; }
            set
            {
                SetProperty(ref selectGroup, value);
            }
        }

        //搜索框中的关键字
        string searchKey;
        public string SearchKey
        {
            get { return searchKey; }
            set { SetProperty(ref searchKey, value); }
        }

        //左侧媒体库列表
        ObservableCollection<Material_customgroup> groupList;
        public ObservableCollection<Material_customgroup> GroupList
        {
            get { return groupList; }
            set { SetProperty(ref groupList, value); }
        }

        //分页相关的数据
        ViewModel.UC_PaginationViewModel paginationModel;
        public ViewModel.UC_PaginationViewModel PaginationModel
        {
            get { return paginationModel; }
            set { SetProperty(ref paginationModel, value); }
        }

        //当前选择的条目（可以多选）
        List<Material> selectedMatterial;
        public List<Material> SelectedMatterial
        {
            get { return selectedMatterial; }
            set { SetProperty(ref selectedMatterial, value); }
        }

        //列表数据源
        ObservableCollection<Material> materialList;
        public ObservableCollection<Material> MaterialList
        {
            get { return materialList; }
            set { SetProperty(ref materialList, value); }
        }

        //获取分页数据并刷新
        private void FlushDataList()
        {
            int count = 0;

            // Reads the page given by SelectBuilder's current WhereSql and PagingCurrentPage,
            // replaces the whole MaterialList, and passes the total row count (not the page size)
            // to the pagination model so it can work out the page count.
            MaterialList = new ObservableCollection<Material>(MaterialBLL.GetQueryManyForPage(paginationModel.SelectBuilder, out count));
            paginationModel.TotalItemsCount = count;
        }

        //跳转后获取分页数据并刷新
        private void GetDataListByCurPage(int curPage)
        {
            // Unlike FlushDataList, this also moves the builder to curPage before reading, so the
            // grid shows that page under the same filter.
            PaginationModel.SelectBuilder.PagingCurrentPage = curPage;
            int count = 0;

            MaterialList = new ObservableCollection<Material>(MaterialBLL.GetQueryManyForPage(paginationModel.SelectBuilder, out count));
            paginationModel.TotalItemsCount = count;
        }

        //根据搜索内容或媒体库内容搜索列表数据
        private void Search()
        {
            // Builds the filter from two inputs, the search key and the selected group. For
            // example, key "a'b" with group Id 7 gives " customGroup = 7 and fileName like
            // '%a''b%'". With no group, or group Id 1, and no key, the result is an empty string,
            // which clears any earlier filter. The page number is left as it is.
            string where = null;
            if (searchKey != null)
            {
                if (searchKey.Length > 0)
                {
                    // Each single quote is doubled so that a quote typed by the user stays part of
                    // the SQL string literal instead of ending it.
                    string key = searchKey.Replace("'", "''");
                    if ((SelectGroup != null) && (SelectGroup.Id != 1))
                    {
                        where = string.Format(" customGroup = {0} and fileName like '%{1}%'", SelectGroup.Id, key);
                    }
                    else
                    {
                        where = " fileName like '%" + key + "%'";
                    }
                }
                else
                {
                    if ((SelectGroup != null) && (SelectGroup.Id != 1))
                    {
                        where = string.Format(" customGroup = {0}", SelectGroup.Id);
                    }
                    else
                    {
                        where = "";
                    }
                }
            }
            else
            {
                if ((SelectGroup != null) && (SelectGroup.Id != 1))
                {
                    where = string.Format(" customGroup = {0}", SelectGroup.Id);
                }
                else
                {
                    where = "";
                }
            }

            // The filter replaces WhereSql outright, so a search always starts fresh rather than
            // adding to text left by OnSearchCommand.
            paginationModel.SelectBuilder.WhereSql = where;
            FlushDataList();
        }

        #region UI属性值变化

        /// <summary>
        /// Subscribed in the constructor, so every SearchKey change raised through SetProperty
        /// re-runs Search immediately. If the key is set before OnLoadCommand, Search hits the
        /// still-null pagination model.
        /// </summary>
        void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SearchKey"://搜索关键字变化
                    Search();
                    break;
                case "SelectedItems":
                    break;
            }
        }

        #endregion

        #region TreeView加载完成命令

        public ICommand TreeViewLoaded { get; set; }
        public void OnTreeViewLoaded(object obj1)
        {
            if (obj1 != null)
            {
                // Casts without checking the type, so the command parameter must be a TreeView.
                // ContainerFromItem returns null while the first item's container has not been
                // generated yet, and in that case nothing is selected.
                System.Windows.Controls.TreeView tv = (System.Windows.Controls.TreeView)obj1;
                if (tv.Items.Count > 0)
                {
                    System.Windows.Controls.TreeViewItem tvi = (System.Windows.Controls.TreeViewItem)tv.ItemContainerGenerator.ContainerFromItem(tv.Items[0]);
                    if (tvi != null)
                    {
                        tvi.IsSelected = true;
                    }
                }
            }
        }
 
        #endregion

        #region TreeView选择项改变命令

        public ICommand SelectedItemChanged { get; set; }
        public void OnSelectedItemChanged(object obj)
        {

            if (obj != null)
            {
                // The parameter must be a Material_customgroup, since the cast fails on anything
                // else. Storing the group before calling Search makes the new group's Id the one
                // used in the filter.
                SelectGroup = ((Material_customgroup)obj);
                Search();
            }
        }
        #endregion

        #region TreeView数据源改变命令

        public ICommand DataContextChanged { get; set; }
        public void OnDataContextChanged(object obj)
        {

            if (obj != null)
            {
                // Only resets SelectGroup to the first group and does not run Search. It expects
                // GroupList to be loaded and non-empty, because indexing an empty list throws.
                SelectGroup = groupList[0];
            }
        }
        #endregion

        #region 删除媒体库内容

        public ICommand DeleteMedia { get; set; }
        public void OnDeleteMedia(object obj)
        {
            // The direct cast throws if the parameter is not a DataGrid, so the null check below
            // only handles a null parameter.
            System.Windows.Controls.DataGrid dg = ((System.Windows.Controls.DataGrid)obj);
            if (dg == null)
                return;
            if (dg.SelectedItems.Count > 0)
            {
                DialogBox dlg = new DialogBox();
                dlg.Owner = System.Windows.Application.Current.MainWindow;
                DialogBoxPlaylistViewModel vm = (DialogBoxPlaylistViewModel)dlg.DataContext;
                vm.Connent = "确定删除已选条目？";
                vm.groupInfoChanged = new Action<string>((res) =>
                {
                    if (res == "1")
                    {
                        // Each pass deletes the first item in SelectedItems that the database
                        // reports as deleted, removes it from MaterialList, then breaks out of the
                        // foreach. Removing an item from the grid's source changes SelectedItems,
                        // so the enumeration has to restart; the outer loop repeats until the
                        // selection is empty or a pass deletes nothing.
                        while (dg.SelectedItems.Count > 0)
                        {
                            bool deleted = false;
                            foreach (Material item in dg.SelectedItems)
                            {
                                // A positive return from Delete counts as success, and only then
                                // is the row dropped from MaterialList. If an item's delete
                                // returns zero or less, the loop moves on to the next selected
                                // item.
                                int reault = MaterialBLL.Delete(item.Id);
                                if (reault > 0)
                                {
                                    // The match is made by Id, not by reference, so this removes
                                    // the list entry for the deleted record even if it is a
                                    // different object from the grid's selected item.
                                    foreach (Material comm in materialList)
                                    {
                                        if (comm.Id == item.Id)
                                        {
                                            MaterialList.Remove(comm);
                                            break;
                                        }
                                    }

                                    deleted = true;
                                    break;
                                }

                            }
                            if (!deleted)
                                break;
                        }
                    }
                });

                dlg.Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
                dlg.ShowDialog();
                // Runs after the modal dialog closes, whether or not the user confirmed, so the
                // grid always reloads the current page and the total count from the database.
                FlushDataList();
            }

        }
        #endregion

        #region 添加媒体库内容

        public ICommand AddMedia { get; set; }
        public void OnAddMedia(object obj) 
        {
            // This check rejects group Id 0, while Search and OnDeleteGroup single out Id 1.
            // Adding media into group 1 is therefore allowed here.
            if (selectGroup != null && selectGroup.Id != 0)
            {
                View.Material_MediaInfoList dlg = new View.Material_MediaInfoList();
                Material_MediaInfoListViewModel vm = (Material_MediaInfoListViewModel)dlg.DataContext;
                vm.groupInfoChanged = new Action<string>((res) =>
                {

                    if (res == "1")
                    {
                        // Each chosen media is added to the grid first and then saved through
                        // MaterialBLL.Add. The FlushDataList call after the dialog then replaces
                        // the whole list with what the database returns.
                        foreach (Material media in vm.MediaList)
                        {
                            MaterialList.Add(media);
                            MaterialBLL.Add(media);
                        }
                    }

                });

                // The picker receives the target group before it is shown, so its view model can
                // attach the new media to that group.
                vm.SelectGroup = selectGroup;
                dlg.ShowDialog();
                FlushDataList();
            }
        }

        #endregion

        #region 搜索命令

        public ICommand SearchCommand { get; set; }
        public void OnSearchCommand(object obj)
        {
            if (searchKey != null)
            {
                if (searchKey.Length > 0)
                {
                    // Unlike Search, this adds to the existing WhereSql instead of rebuilding it.
                    // Each call that runs with a non-empty key therefore adds one more fileName
                    // condition to the filter already in place.
                    string key = searchKey.Replace("'", "''");
                    // When a filter already exists, the new condition is joined with " and ". For
                    // example, " customGroup = 7" becomes " customGroup = 7 and fileName like
                    // '%x%'".
                    if (string.IsNullOrWhiteSpace(paginationModel.SelectBuilder.WhereSql) == false)
                    {
                        if (paginationModel.SelectBuilder.WhereSql.Count() > 0)
                        {
                            paginationModel.SelectBuilder.WhereSql += " and fileName like '%" + key + "%'";
                            FlushDataList();
                            return;
                        }
                    }

                    // Reached when WhereSql is null, empty or whitespace. Adding to a null string
                    // in C# gives just the right-hand text, so the filter becomes the fileName
                    // condition alone.
                    paginationModel.SelectBuilder.WhereSql += " fileName like '%" + key + "%'";
                    FlushDataList();
                }
            }
        }

        #endregion

        #region 新建分组命令

        public ICommand NewGroup { get; set; }
        public void OnNewGroup(object obj) 
        {
            View.MaterialInfo mInfo = new View.MaterialInfo();
            MaterialInfoViewModel vm = (MaterialInfoViewModel)mInfo.DataContext;
            vm.groupInfoChanged = new Action<string>((res) =>
            {
                if (res != null)
                {
                    // The new group is ordered after every existing group. For example, if the
                    // largest iorder is 4, the new group gets 5.
                    int order = MaterialGroupBLL.MaxOf("iorder", "");
                    Material_customgroup group = new Material_customgroup();
                    group.name = res;
                    group.iorder = order + 1;
                    // A positive value returned by Add is stored as the new group's Id before the
                    // group is shown in the list. On a zero or negative result the group is
                    // neither given an Id nor added to the list.
                    int result = MaterialGroupBLL.Add(group);
                    if (result > 0)
                    {
                        group.Id = result;
                        GroupList.Add(group);
                    }
                }
            });
            mInfo.ShowDialog();

        }
        #endregion

        #region 修改分组命令

        public ICommand ModifyGroup { get; set; }
        public void OnModifyGroup(object obj) 
        {
            if (SelectGroup != null)
            {
                View.MaterialInfo mInfo = new View.MaterialInfo();
                MaterialInfoViewModel vm = (MaterialInfoViewModel)mInfo.DataContext;
                vm.Group = SelectGroup;
                vm.GroupName = SelectGroup.name;
                vm.groupInfoChanged = new Action<string>((res) =>
                {
                    if (res != null)
                    {
                        // The name is changed on the selected object before Update is called, so
                        // the in-memory group keeps the new name even if Update returns zero or
                        // less.
                        SelectGroup.name = res;
                        int result = MaterialGroupBLL.Update(SelectGroup);
                        if (result > 0)
                        {
                            // Any entry in GroupList with the selected Id gets the new name, which
                            // also covers a separate object that represents the same record.
                            foreach (Material_customgroup group in GroupList)
                            {
                                if (group.Id == selectGroup.Id)
                                {
                                    group.name = res;
                                }
                            }
                        }
                    }
                });
                mInfo.ShowDialog();
            }

        }
        #endregion

        #region 删除分组命令

        public ICommand DeleteGroup { get; set; }
        public void OnDeleteGroup(object obj) 
        {
            // The group with Id 1 can never be deleted from here, and neither can a null
            // selection.
            if (SelectGroup != null && SelectGroup.Id != 1)
            {
                DialogBox dlg = new DialogBox();
                dlg.Owner = System.Windows.Application.Current.MainWindow;
                DialogBoxPlaylistViewModel vm = (DialogBoxPlaylistViewModel)dlg.DataContext;
                vm.Connent = "确定删除已选条目？";
                vm.groupInfoChanged = new Action<string>((res) =>
                {
                    if (res == "1")
                    {
                        int result = MaterialGroupBLL.Delete(SelectGroup.Id);
                        if (result > 0)
                        {
                            // Only the list entry is removed. SelectGroup still points to the
                            // deleted group, so Search keeps filtering by its Id until another
                            // group is selected.
                            GroupList.Remove(SelectGroup);
                        }
                    }
                });

                dlg.Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
                dlg.ShowDialog();
            }
        }
        #endregion

        #region 加载完成命令

        public ICommand LoadCommand { get; set; }
        public void OnLoadCommand(object obj)
        {
            //初始化业务处理类
            MaterialBLL = BLLGeneral<Material>.GetInstance();
            MaterialGroupBLL = BLLGeneral<Material_customgroup>.GetInstance();

            //初始化分页
            PaginationModel = new UC_PaginationViewModel((c) =>
            {
                // The pagination control calls this with the page number the user picked. It moves
                // the shared builder to that page and reloads the grid, keeping the current
                // WhereSql.
                PaginationModel.SelectBuilder.PagingCurrentPage = c;
                FlushDataList();
            });

            // The shared builder is set up once, for all columns of nova_material at 30 rows per
            // page, starting on page 1. Search and OnSearchCommand later change only its WhereSql,
            // and paging changes only its current page.
            PaginationModel.SelectBuilder.From = "nova_material";
            PaginationModel.SelectBuilder.PagingItemsPerPage = 30;
            PaginationModel.SelectBuilder.Select = "*";
            PaginationModel.SelectBuilder.PagingCurrentPage = 1;
            int count = 0;
            // The first read has no WhereSql, so page 1 lists materials from every group. Then
            // every group, with no filter, is loaded for the left-hand list.
            MaterialList = new ObservableCollection<Material>(MaterialBLL.GetQueryManyForPage(PaginationModel.SelectBuilder, out count));
            PaginationModel.TotalItemsCount = count;

            //左侧媒体库列表
            GroupList = new ObservableCollection<Material_customgroup>(MaterialGroupBLL.GetModelList(null));
        }
        #endregion
    }
}
