/*
 * Bindable paging state: page-number toggle buttons, total page count, current page index and
 * total item count. None of it is computed here: nothing derives pages from items or keeps the
 * index in range, so whoever sets these values must keep them consistent. The PropertyChanged
 * handler and the RunCmd handler both do nothing.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    /// <summary>
    /// 布局控件模块界面Model基类
    /// </summary>
    public class UC_PagingControlViewModel : ViewModelBase
    {

        public UC_PagingControlViewModel()
        {
            // The class listens to its own changes, but the handler takes no action for any name,
            // including "SelectScreenList".
            this.PropertyChanged += ModelPropertyChanged;
        }

        private void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectScreenList":
                    {
                        break;
                    }
                default:

                    break;
            }
        }

        #region Field

        /// <summary>
        /// 第一层页码按钮容器
        /// </summary>
        protected ObservableCollection<ToggleButton> _pageBtnList;
        /// <summary>
        /// 分页总数
        /// </summary>
        protected int _totalPageCount;

        /// <summary>
        /// 当前页数索引
        /// </summary>
        protected int _currentPageIndex;

        /// <summary>
        /// 分页项数量
        /// </summary>
        protected int _totalItemCount;
        #endregion

        #region Protery
        public ICommand RunCmd
        {
            get
            {
                // Each read builds a new, always-executable command whose handler ignores its
                // argument and does nothing.
                return new DelegateCommand<object>(this.OnRunCmd, arg => true);
            }
        }
        public void OnRunCmd(object obj)
        {

        }

        /// <summary>
        /// 第一层页码按钮容器
        /// </summary>
        public ObservableCollection<ToggleButton> PageBtnList
        {
            get
            {
                return _pageBtnList;
            }
            set
            {
                SetProperty(ref _pageBtnList, value, "PageBtnList");
            }
        }

        /// <summary>
        /// 分页总数
        /// </summary>
        public int TotalPageCount
        {
            get
            {
                return _totalPageCount;
            }
            set
            {
                SetProperty(ref _totalPageCount, value, "TotalPageCount");
            }
        }

        /// <summary>
        /// 当前页数索引
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return _currentPageIndex;
            }
            set
            {
                SetProperty(ref _currentPageIndex, value, "CurrentPageIndex");
            }
        }

        /// <summary>
        /// 分页项数量
        /// </summary>
        public int TotalItemCount
        {
            get
            {
                return _totalItemCount;
            }
            set
            {
                SetProperty(ref _totalItemCount, value, "TotalItemCount");
            }
        }
        #endregion
    }
}
