/*
 * Bindable audio playlist data: a play-policy string plus an observable list of AudioDetail items.
 * Each item holds two ints, a name, two source strings and a duration. Every property is set
 * through ViewModelBase.SetProperty, so bound views see replacements.
 */
using System.Collections.ObjectModel;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.JsonModel
{
    public class AudioListData : ViewModelBase
    {
        public AudioListData()
        {
            // Goes through the property, not the field, so the default "ORDER" is set via
            // SetProperty during construction.
            playPolicy = "ORDER";
            // Starts empty so callers can add without a null check. Adding raises
            // CollectionChanged, while replacing the whole list through the setter raises
            // PropertyChanged.
            _audioList = new ObservableCollection<AudioDetail>();
        }

        private string _playPolicy;

        public string playPolicy
        {
            get { return _playPolicy; }
            set { SetProperty(ref _playPolicy, value); }
        }

        private ObservableCollection<AudioDetail> _audioList;
        public ObservableCollection<AudioDetail> audioList
        {
            get { return _audioList; }
            set { SetProperty(ref _audioList, value); }
        }
    }

    /// <summary>
    /// One audio entry. dataSource and originalDataSource are independent strings, and nothing here
    /// keeps them in step.
    /// </summary>
    public class AudioDetail : ViewModelBase
    {
        private int _id;
        public int id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        private int _mid;
        public int mid
        {
            get { return _mid; }
            set { SetProperty(ref _mid, value); }
        }

        private string _name;
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private string _dataSource;
        public string dataSource
        {
            get { return _dataSource; }
            set { SetProperty(ref _dataSource, value); }
        }

        private string _originalDataSource;
        public string originalDataSource
        {
            get { return _originalDataSource; }
            set { SetProperty(ref _originalDataSource, value); }
        }


        /// <summary>
        /// Stored as int, whereas BGMusic keeps its duration as long.
        /// </summary>
        private int _duration;
        public int duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value); }
        }
    }
}
