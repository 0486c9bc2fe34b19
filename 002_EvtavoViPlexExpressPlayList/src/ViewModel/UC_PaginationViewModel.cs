/*
 * Pager state for a list owned by someone else. The commands only compute a target page number and
 * pass it on. The owner's callback does the reload and updates SelectBuilder and TotalItemsCount.
 * GoTo never writes PagingCurrentPage itself, so Previous and Next work from whatever page the
 * owner last stored.
 */
using System;
using System.Windows.Input;
using Evtavo.Platform.DAL.Helper;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// View model of the pager: it keeps the paged query (SelectBuilder) and hands each page the user moves to
    /// to the owner's callback, which reloads the data and sets TotalItemsCount.
    /// </summary>
    public class UC_PaginationViewModel : ViewModelBase
    {
        /// <summary>
        /// Called with the target page; may be null, in which case the buttons do nothing.
        /// </summary>
        private readonly Action<int> pageChanged;

        public UC_PaginationViewModel(Action<int> pageChanged)
        {
            this.pageChanged = pageChanged;
            SelectBuilder = new SelectBuilder();
            FirstPage = new DelegateCommand<object>(o => GoTo(1), arg => true);
            PreviousPage = new DelegateCommand<object>(o => GoTo(SelectBuilder.PagingCurrentPage - 1), arg => true);
            NextPage = new DelegateCommand<object>(o => GoTo(SelectBuilder.PagingCurrentPage + 1), arg => true);
            LastPage = new DelegateCommand<object>(o => GoTo(PageCount), arg => true);
        }

        //分页查询条件
        public SelectBuilder SelectBuilder { get; set; }

        //总条数
        private int totalItemsCount;
        public int TotalItemsCount
        {
            get { return totalItemsCount; }
            set
            {
                // PageCount is computed from this value, so its change is raised here for
                // bindings.
                SetProperty(ref totalItemsCount, value);
                RaisePropertyChanged(nameof(PageCount));
            }
        }

        //总页数
        public int PageCount
        {
            get
            {
                int perPage = SelectBuilder.PagingItemsPerPage;
                // Ceiling division with a floor of 1: 45 items at 20 per page gives (45+19)/20 =
                // 3, and 0 items still gives 1 page; a non-positive page size also yields 1.
                return perPage <= 0 ? 1 : Math.Max(1, (totalItemsCount + perPage - 1) / perPage);
            }
        }

        public ICommand FirstPage { get; set; }
        public ICommand PreviousPage { get; set; }
        public ICommand NextPage { get; set; }
        public ICommand LastPage { get; set; }

        private void GoTo(int page)
        {
            // Out-of-range targets and the current page are ignored, so First on page 1 or Next on
            // the last page do not trigger a reload.
            if (page < 1 || page > PageCount || page == SelectBuilder.PagingCurrentPage)
                return;
            pageChanged?.Invoke(page);
        }
    }
}
