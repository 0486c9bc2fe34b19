/*
 * Bindable background-music settings: a text-sync flag and a long duration, each assigned through
 * ViewModelBase.SetProperty.
 */
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.JsonModel
{
    /// <summary>
    /// 背景音乐数据类
    /// </summary>
    public class BGMusic : ViewModelBase
    {
        private bool _isTextSync;

        public bool isTextSync
        {
            get { return _isTextSync; }
            set { SetProperty(ref _isTextSync, value); }
        }

        private long _duration;
        public long duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value); }
        }
    }
}
