/*
 * Holds the list of playback exception records that a view shows, plus a flag for the no-data
 * hint. Assigning a new list raises change notification, but adding items to the existing List
 * does not, because List<T> has no change events.
 */
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using System.Collections.Generic;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{
    public class ErrorDetailsViewModel : ViewModelBase
    {
        // 控制返回数据的显示List
        private List<PlayExceptionData> _playExceptionList = new List<PlayExceptionData>();
        public List<PlayExceptionData> PlayExceptionList
        {
            get { return _playExceptionList; }
            set { SetProperty(ref _playExceptionList, value, "PlayExceptionList"); }
        }

        // 无数据提示
        private bool _isNoDataVisible;
        public bool IsNoDataVisible
        {
            get { return _isNoDataVisible; }
            set { SetProperty(ref _isNoDataVisible, value, "IsNoDataVisible"); }
        }
    }
}
