using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.Model.Bll.ScreenControl;
using Evtavo.Platform.Source.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.VideoSource
{
    /// <summary>
    /// Video source page (navigator Tag 2, UC_HDMIConfig): the output mode (auto follows the HDMI
    /// source, custom uses the width and height given here) and the HDMI resolution, through
    /// VideoSourceBLL.
    /// </summary>
    public class HDMIConfigViewModel : ScreenCtrlViewModelBase
    {
        /// <summary>
        /// Until a read back, the mode is AUTO with a custom size of 1920 x 1080.
        /// </summary>
        private VideoSouthModes _videoSouthMode = VideoSouthModes.AUTO;
        private ObservableCollection<string> _resolutionList = new ObservableCollection<string>();
        private string _selectedResolution;
        private int _widthV2 = 1920;
        private int _heightV2 = 1080;
        private bool _isWidthV2Tip;
        private bool _isHeightV2Tip;
        private string _widthV2Tip;
        private string _heightV2Tip;
        private ObservableCollection<MemberValue> _sourceFPSList = new ObservableCollection<MemberValue>();
        private MemberValue _selectedSourceFPS;

        public HDMIConfigViewModel()
        {
            // Only the sourceFPS flag has any effect in RefreshList; here it fills the frame rates
            // at construction.
            RefreshList(true, true, true, true);
            ReadBackDelegate = sn =>
            {
                var mode = VideoSourceBLL.GetInstance().GetVideoSouthMode(sn);
                // A null mode means the read failed; the resolution list and selection are left as
                // they were.
                if (mode == null)
                    return false;
                VideoSouthMode = mode.mode;
                // A null display list from the terminal becomes an empty list.
                ResolutionList = new ObservableCollection<string>(VideoSourceBLL.GetInstance().GetAllDisplay(sn) ?? new List<string>());
                SelectedResolution = VideoSourceBLL.GetInstance().GetDisplay(sn);
                return true;
            };
            ApplyDelegate = sn =>
            {
                // The mode is set first, and a failure stops before any size or resolution is
                // sent.
                if (VideoSourceBLL.GetInstance().SetVideoSouthMode(sn, VideoSouthMode) != 1)
                    return false;
                // In CUSTOM mode only WidthV2 x HeightV2 is sent and SelectedResolution is
                // ignored.
                if (VideoSouthMode == VideoSouthModes.CUSTOM)
                    return VideoSourceBLL.GetInstance().SetCustomDisplay(sn, WidthV2, HeightV2) == 1;
                // With no resolution chosen, applying the mode alone counts as success.
                return SelectedResolution == null || VideoSourceBLL.GetInstance().SetDisplay(sn, SelectedResolution) == 1;
            };
        }

        /// <summary>
        /// Limits of the terminal's HDMI input used by the frame-rate calculation (0 = no limit).
        /// </summary>
        public AdvanceFeatureManager.HdmiInfo HdmiInfo { get; set; } = new AdvanceFeatureManager.HdmiInfo();

        public VideoSouthModes VideoSouthMode
        {
            get { return _videoSouthMode; }
            // Setting the mode, resolution, width or height enables Apply, even when read back
            // does it.
            set { SetProperty(ref _videoSouthMode, value, "VideoSouthMode"); ApplyIsEnabled = true; }
        }

        /// <summary>
        /// Called by the view's Auto and Custom buttons.
        /// </summary>
        public void SetVideoSouthMode(VideoSouthModes mode)
        {
            VideoSouthMode = mode;
        }

        public ObservableCollection<string> ResolutionList
        {
            get { return _resolutionList; }
            set { SetProperty(ref _resolutionList, value, "ResolutionList"); }
        }

        public string SelectedResolution
        {
            get { return _selectedResolution; }
            set { SetProperty(ref _selectedResolution, value, "SelectedResolution"); ApplyIsEnabled = true; }
        }

        public int WidthV2
        {
            get { return _widthV2; }
            set { SetProperty(ref _widthV2, value, "WidthV2"); ApplyIsEnabled = true; }
        }

        public int HeightV2
        {
            get { return _heightV2; }
            set { SetProperty(ref _heightV2, value, "HeightV2"); ApplyIsEnabled = true; }
        }

        public bool IsWidthV2Tip
        {
            get { return _isWidthV2Tip; }
            set { SetProperty(ref _isWidthV2Tip, value, "IsWidthV2Tip"); }
        }

        public bool IsHeightV2Tip
        {
            get { return _isHeightV2Tip; }
            set { SetProperty(ref _isHeightV2Tip, value, "IsHeightV2Tip"); }
        }

        public string WidthV2Tip
        {
            get { return _widthV2Tip; }
            set { SetProperty(ref _widthV2Tip, value, "WidthV2Tip"); }
        }

        public string HeightV2Tip
        {
            get { return _heightV2Tip; }
            set { SetProperty(ref _heightV2Tip, value, "HeightV2Tip"); }
        }

        public ObservableCollection<MemberValue> SourceFPSList
        {
            get { return _sourceFPSList; }
            set { SetProperty(ref _sourceFPSList, value, "SourceFPSList"); }
        }

        public MemberValue SelectedSourceFPS
        {
            get { return _selectedSourceFPS; }
            set { SetProperty(ref _selectedSourceFPS, value, "SelectedSourceFPS"); }
        }

        /// <summary>
        /// Refills the lists asked for; the view refills the frame rates before it removes those the
        /// input cannot carry at the chosen size.
        /// </summary>
        public void RefreshList(bool resolution, bool videoType, bool sourceFPS, bool internalResolution)
        {
            if (sourceFPS)
                SourceFPSList = new ObservableCollection<MemberValue>(new[] { "24", "25", "30", "50", "60" }.Select(x => new MemberValue() { Member = x, Mvalue = int.Parse(x) }));
        }
    }
}
