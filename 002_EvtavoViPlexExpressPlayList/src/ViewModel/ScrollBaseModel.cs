using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// Base of the view models with a scrolling effect: the move types and the speed, by level or by pixels.
    /// </summary>
    public class ScrollBaseModel : ViewModelBase
    {
        public ObservableCollection<MemberValue> ScrollType2 { get; set; } = new MemberValue().GetScrollType2();

        private bool _isPxVisible;
        /// <summary>
        /// 速度按像素设置
        /// </summary>
        public bool IsPxVisible
        {
            get { return _isPxVisible; }
            set { SetProperty(ref _isPxVisible, value, nameof(IsPxVisible)); }
        }

        private int _scrollSpeedType1;
        /// <summary>
        /// 速度类型：0 按级别，1 按像素
        /// </summary>
        public int ScrollSpeedType1
        {
            get { return _scrollSpeedType1; }
            set
            {
                SetProperty(ref _scrollSpeedType1, value, nameof(ScrollSpeedType1));
                IsPxVisible = value == 1;
            }
        }

        private int _speedLevel;
        public int SpeedLevel
        {
            get { return _speedLevel; }
            set { SetProperty(ref _speedLevel, value, nameof(SpeedLevel)); }
        }

        private int _speedPx;
        public int SpeedPx
        {
            get { return _speedPx; }
            set { SetProperty(ref _speedPx, value, nameof(SpeedPx)); }
        }
    }
}
