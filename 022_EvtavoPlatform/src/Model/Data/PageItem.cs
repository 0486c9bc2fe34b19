/*
 * Pairs a page name with a list of time strings; it serves as the entry type of
 * ADaySchedule.PageInfoList and as the base of PageItemData.
 */
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;

namespace Evtavo.Platform.Model.Data
{
    public class PageItem : ViewModelBase
    {
        public PageItem()
        {
            // TimeList starts empty, never null, so times can be appended directly.
            TimeList = new ObservableCollection<string>();
        }
        private string _pageName;
        public string PageName
        {
            get { return _pageName; }
            set { SetProperty(ref _pageName, value); }
        }
        private ObservableCollection<string> _timeList;
        public ObservableCollection<string> TimeList
        {
            get { return _timeList; }
            set { SetProperty(ref _timeList, value); }
        }

    }
}
