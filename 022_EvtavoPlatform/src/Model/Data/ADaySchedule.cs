/*
 * Holds one day's schedule: a title and date string plus the list of pages for that day as
 * PageItem entries. The constructor creates an empty PageInfoList, so pages can be added at once
 * without a null check. Replacing the whole collection goes through SetProperty, like the two
 * strings.
 */
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;

namespace Evtavo.Platform.Model.Data
{
    public class ADaySchedule : ViewModelBase
    {
        public ADaySchedule()
        {
            PageInfoList = new ObservableCollection<PageItem>();
        }
        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        private string _date;
        public string Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value); }
        }
        private ObservableCollection<PageItem> _pageInfoList;
        public ObservableCollection<PageItem> PageInfoList
        {
            get { return _pageInfoList; }
            set { SetProperty(ref _pageInfoList, value); }
        }
    }
}
