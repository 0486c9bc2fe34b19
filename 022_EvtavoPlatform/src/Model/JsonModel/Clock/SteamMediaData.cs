/*
 * Stream-media content for the clock model, where SteamMediaData wraps a SteamMediaItem holding
 * the stream address, volume and stream type. The constructor creates the item and hands it a
 * callback, so a Url change travels up to SteamMediaItemPropertyChanged and then, once
 * IsLoadingInfo is false, to UpdateConfigValue. The data's own handler does the same when a change
 * is reported under the name SteamMediaItem. IsLoadingInfo starts true, so loading can fill values
 * without calling UpdateConfigValue until a caller clears the flag.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using System;

namespace Evtavo.Platform.Model.JsonModel.Clock
{
    /// <summary>
    /// 流媒体图文数据
    /// </summary>
    public partial class SteamMediaData : ViewModelBase
    {
        public SteamMediaData()
        {
            base.PropertyChanged += SteamMediaData_PropertyChanged;
            // The callback is attached to this constructed item. An item later assigned through
            // ModelData carries whatever callback it was given.
            _modelData = new SteamMediaItem()
                { SteamMediaItemPropertyChangedAction = this.SteamMediaItemPropertyChanged };
        }

        private void SteamMediaData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SteamMediaItem):
                    if (!IsLoadingInfo)
                        UpdateConfigValue();
                    break;
            }
        }
        private void SteamMediaItemPropertyChanged()
        {
            if (!IsLoadingInfo)
                UpdateConfigValue();
        }

        [JsonIgnore]
        public bool IsLoadingInfo { get; set; } = true;

        private string _subType = "STREAM";
        [JsonProperty("subType")]
        public string SubType
        {
            get { return _subType; }
            set { SetProperty(ref _subType, value); }
        }

        private SteamMediaItem _modelData;
        [JsonProperty("modelData")]
        public SteamMediaItem ModelData
        {
            get { return _modelData; }
            set { SetProperty(ref _modelData, value);
            }
        }
    }

    public class SteamMediaItem : ViewModelBase
    {
        /// <summary>
        /// 用于流媒体图文一些属性改变的事件
        /// </summary>
        [JsonIgnore]
        public Action SteamMediaItemPropertyChangedAction;
        public SteamMediaItem()
        {
            base.PropertyChanged += SteamMediaItem_PropertyChanged;
        }

        /// <summary>
        /// Only Url changes reach the owner; Volume and the stream type properties do not trigger
        /// the callback. The null-conditional call skips a missing callback.
        /// </summary>
        private void SteamMediaItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Url):
                    SteamMediaItemPropertyChangedAction?.Invoke();
                    break;
            }
        }

        private string _url;
        /// <summary>
        /// Serialized under the key src rather than url.
        /// </summary>
        [JsonProperty("src")]
        public string Url
        {
            get { return _url; }
            set { SetProperty(ref _url, value); }
        }

        private int _volume = 100;
        /// <summary>
        /// 播放器片源默认音量 0-100
        /// </summary>
        [JsonProperty("volume")]
        public int Volume
        {
            get { return _volume; }
            set { SetProperty(ref _volume, value); }
        }

        /// <summary>
        /// These defaults describe an HLS stream in m3u8 form until JSON or a caller replaces them.
        /// </summary>
        private string _streamMediaType = "m3u8";
        [JsonProperty("stream_media_type")]
        public string StreamMediaType
        {
            get { return _streamMediaType; }
            set { SetProperty(ref _streamMediaType, value); }
        }

        private string _streamMediaProtocolType = "hls";
        [JsonProperty("stream_media_protocol_type")]
        public string StreamMediaProtocolType
        {
            get { return _streamMediaProtocolType; }
            set { SetProperty(ref _streamMediaProtocolType, value); }
        }
    }
}
