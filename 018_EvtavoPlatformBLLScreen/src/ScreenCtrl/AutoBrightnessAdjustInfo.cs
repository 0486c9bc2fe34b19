/*
 * Holds the settings of one ambient-light brightness strategy as a view model: ranges for ambient
 * and screen brightness, a segment count, two segment lists and two light-sensor failure objects.
 * Each setter passes the new value to SetProperty from ViewModelBase. The constructor fills all
 * four reference members with empty instances, so callers can add to or read them without a null
 * check.
 */
#region ------------------------- 命名空间 -------------------------
using System.Collections.Generic;
using Evtavo.Platform.DAL.Player.Access.Brightness;
using Evtavo.Platform.ViewModel;
#endregion

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl
{
    /// <summary>
    /// 亮度策略
    /// </summary>
    public class AutoBrightnessAdjustInfo : ViewModelBase
    {
        /// <summary>
        /// 最大环境亮度值
        /// </summary>
        private float _maxInvirBrightValue = 65534;
        /// <summary>
        /// The field starts at 65534 and the minimum starts at 0, so a new strategy covers ambient
        /// values 0 to 65534 until it is changed.
        /// </summary>
        public float MaxInvirBrightValue
        {
            get { return _maxInvirBrightValue; }
            set { SetProperty(ref _maxInvirBrightValue, value); }
        }

        /// <summary>
        /// 最小环境亮度值
        /// </summary>
        private float _minInvirBrightValue;
        public float MinInvirBrightValue
        {
            get { return _minInvirBrightValue; }
            set { SetProperty(ref _minInvirBrightValue, value); }
        }

        /// <summary>
        /// 最大屏幕亮度值
        /// </summary>
        private float _maxScreenBrightValue = 100;
        /// <summary>
        /// The field starts at 100 and the minimum starts at 0, so screen brightness spans 0 to 100
        /// by default.
        /// </summary>
        public float MaxScreenBrightValue
        {
            get { return _maxScreenBrightValue; }
            set { SetProperty(ref _maxScreenBrightValue, value); }
        }

        /// <summary>
        /// 最小屏幕亮度值
        /// </summary>
        private float _minScreenBrightValue;
        public float MinScreenBrightValue
        {
            get { return _minScreenBrightValue; }
            set { SetProperty(ref _minScreenBrightValue, value); }
        }

        /// <summary>
        /// 分段个数
        /// </summary>
        private float _segmentNum = 10;
        /// <summary>
        /// Held as a float even though it counts segments, and it starts at 10. Nothing in this
        /// class ties it to the number of entries in SegmentList.
        /// </summary>
        public float SegmentNum
        {
            get { return _segmentNum; }
            set { SetProperty(ref _segmentNum, value); }
        }

        /// <summary>
        /// 分段
        /// </summary>
        public List<Segment> SegmentList
        {
            get { return _segmentList; }
            set { SetProperty(ref _segmentList, value); }
        }
        private List<Segment> _segmentList;

        /// <summary>
        /// 感光故障
        /// </summary>
        public OpticalFailureInfo OpticalFailureInfo
        {
            get { return _opticalFailureInfo; }
            set { SetProperty(ref _opticalFailureInfo, value); }
        }
        private OpticalFailureInfo _opticalFailureInfo;

        /// <summary>
        /// 是否設置過感光故障
        /// </summary>
        public bool HasSeted
        {
            get { return _hasSeted; }
            set { SetProperty(ref _hasSeted, value); }
        }
        private bool _hasSeted;


        /// <summary>
        /// Kept alongside SegmentList with no link between them, so each list has to be filled on
        /// its own.
        /// </summary>
        public List<FloatSegment> FloatSegmentList
        {
            get { return _floatSegmentList; }
            set { SetProperty(ref _floatSegmentList, value); }
        }
        private List<FloatSegment> _floatSegmentList;


        public FloatOpticalFailureInfo FloatOpticalFailureInfo
        {
            get { return _floatOpticalFailureInfo; }
            set { SetProperty(ref _floatOpticalFailureInfo, value); }
        }
        private FloatOpticalFailureInfo _floatOpticalFailureInfo;

        /// <summary>
        /// 普通亮度策略
        /// </summary>
        public AutoBrightnessAdjustInfo()
        {
            // Assigning through the properties rather than the fields means the new instances also
            // pass through SetProperty.
            SegmentList = new List<Segment>();
            OpticalFailureInfo = new OpticalFailureInfo();
            FloatSegmentList = new List<FloatSegment>();
            FloatOpticalFailureInfo = new FloatOpticalFailureInfo();
        }
    }

}
