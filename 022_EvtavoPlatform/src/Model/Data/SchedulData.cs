/*
 * Sits at the top of the schedule tree: a collection of ADaySchedule entries, each holding its own
 * pages and times. The constructor starts it empty so days can be added at once.
 */
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;

namespace Evtavo.Platform.Model.Data
{
    public class SchedulData : ViewModelBase
    {
        public SchedulData()
        {
            AWeekSchedule = new ObservableCollection<ADaySchedule>();
        }
        private ObservableCollection<ADaySchedule> _aWeekSchedule;
        public ObservableCollection<ADaySchedule> AWeekSchedule
        {
            get { return _aWeekSchedule; }
            set { SetProperty(ref _aWeekSchedule, value); }
        }
    }
}
