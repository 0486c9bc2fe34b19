/*
 * Models a week of page rows: ASchedulOfWeek holds a collection of PageItemData, and PageItemData
 * extends PageItem with a Visible flag.
 */
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;

namespace Evtavo.Platform.Model.Data
{
    public class ASchedulOfWeek : ViewModelBase
    {
        public ASchedulOfWeek()
        {
            // The row collection starts empty, never null, so rows can be appended straight away.
            AWeekSchedul = new ObservableCollection<PageItemData>();
        }
        private ObservableCollection<PageItemData> _aWeekSchedul;
        public ObservableCollection<PageItemData> AWeekSchedul
        {
            get { return _aWeekSchedul; }
            set { SetProperty(ref _aWeekSchedul, value); }
        }
    }
    public class PageItemData : PageItem
    {
        public PageItemData()
        {
            // The PageItem constructor has already run and created a TimeList, so this line
            // replaces it with another empty collection; either way a new row starts with no
            // times.
            TimeList = new ObservableCollection<string>();
        }
        private bool _visible;
        public bool Visible
        {
            get { return _visible; }
            set { SetProperty(ref _visible, value); }
        }
    }

}
