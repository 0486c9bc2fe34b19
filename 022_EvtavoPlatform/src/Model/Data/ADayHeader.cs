/*
 * Holds a day's title and date strings for display; both setters go through the base SetProperty
 * rather than writing the fields directly.
 */
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.Data
{
    public class ADayHeader : ViewModelBase
    {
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
    }
}
