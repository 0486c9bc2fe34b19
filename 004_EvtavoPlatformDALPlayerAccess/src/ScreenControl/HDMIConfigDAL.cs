/*
 * Reads and writes a terminal's HDMI source configuration and its EDID settings through
 * TerminalRequest.Send. Each call differs only in the type (1 for the source, 2 for EDID), the
 * action and the route. The UI edits HDMIConfigData, and SetHDMIConfig converts it to
 * AccessHDMIConfigData for sending. EDID data is not part of that conversion and must be sent
 * separately with SetEDIDConfig. Unmapped JSON fields are kept in extension-data dictionaries, so
 * fields the terminal sends that this code doesn't know about still go back on write.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.VideoControl.Parameter;
using Evtavo.Platform.Gateway;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.ScreenControl
{
    /// <summary>
    /// 一条定时切换信源的规则；终端给的其他字段原样保留并回写
    /// </summary>
    public class TimingCondition
    {
        [JsonProperty("cron")]
        public string[] Cron { get; set; }

        [JsonProperty("videoSource")]
        public VideoSource VideoSource { get; set; }

        [JsonProperty("enable")]
        public bool Enable { get; set; }

        /// <summary>
        /// On read, Newtonsoft puts every property not mapped above into this dictionary, and on
        /// write it emits them again beside the mapped ones.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, JToken> Others { get; set; }
    }

    /// <summary>
    /// HDMI 输入的 EDID（分辨率、帧率）配置：整体在终端与界面之间转交，字段原样保留
    /// </summary>
    public class EDIDConfig
    {
        /// <summary>
        /// With no mapped members, the whole JSON object passes through this dictionary untouched
        /// in both directions.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; }
    }

    /// <summary>
    /// 终端上的 HDMI 信源配置（与 VideoControlInfo 同样的信源字段，另有 type、source 与定时条件）
    /// </summary>
    public class AccessHDMIConfigData
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// The default applies when the JSON has no source key, so a read object still has a
        /// Source.
        /// </summary>
        [JsonProperty("source")]
        public Source Source { get; set; } = new Source(PlatFormType.Nova_PlatForm, PlatForm.ComputerTerminal);

        [JsonProperty("videoMode")]
        public VideoMode VideoMode { get; set; }

        [JsonProperty("videoSource")]
        public VideoSource VideoSource { get; set; }

        [JsonProperty("isScale")]
        public bool IsScale { get; set; }

        [JsonProperty("offsetX")]
        public int OffsetX { get; set; }

        [JsonProperty("offsetY")]
        public int OffsetY { get; set; }

        [JsonProperty("conditions")]
        public List<TimingCondition> Conditions { get; set; } = new List<TimingCondition>();
    }

    /// <summary>
    /// 界面编辑的 HDMI 配置：信源配置加 EDID
    /// </summary>
    public class HDMIConfigData
    {
        public string Type { get; set; }
        public Source Source { get; set; }
        public VideoMode VideoMode { get; set; }
        public VideoSource VideoSource { get; set; }
        public bool IsScale { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        /// <summary>
        /// An ObservableCollection raises change notifications when items are added or removed.
        /// </summary>
        public ObservableCollection<TimingCondition> Conditions { get; set; } = new ObservableCollection<TimingCondition>();
        public EDIDConfig EDIDConfigData { get; set; }
    }

    /// <summary>
    /// HDMI 信源与 EDID：TCP what 39（WHAT_VIDEO_CONTROL）type 1 信源配置、2 EDID，action 5 读、4 设；
    /// 网关 /terminal/core/v1/video/source/info/old/protocol 与 /terminal/core/v1/video/source/hdmi/resolution(/get)。
    /// </summary>
    public class HDMIConfigDAL
    {
        public IRequest GetHDMIConfig(string sn, Action<ResultInfo<AccessHDMIConfigData>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // Type 1 selects the source configuration; GetEDIDConfig uses type 2 on the same what.
            return TerminalRequest.Send<object, AccessHDMIConfigData>(sn, Contract.WHAT_VIDEO_CONTROL, Contract.ACTION_GET, 1, "GET", Url.GetHDMIConfig, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest SetHDMIConfig(string sn, HDMIConfigData config, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // config must not be null. A null Source falls back to the same default as the
            // property initializer. Conditions are copied into a new list, but the TimingCondition
            // objects themselves are shared with the UI's collection, and a null Conditions
            // collection makes the List constructor throw. EDIDConfigData is dropped here.
            var data = new AccessHDMIConfigData()
            {
                Type = config.Type,
                Source = config.Source ?? new Source(PlatFormType.Nova_PlatForm, PlatForm.ComputerTerminal),
                VideoMode = config.VideoMode,
                VideoSource = config.VideoSource,
                IsScale = config.IsScale,
                OffsetX = config.OffsetX,
                OffsetY = config.OffsetY,
                Conditions = new List<TimingCondition>(config.Conditions)
            };
            // The gateway route is called with PUT, while the TCP side uses ACTION_SET.
            return TerminalRequest.Send<AccessHDMIConfigData, object>(sn, Contract.WHAT_VIDEO_CONTROL, Contract.ACTION_SET, 1, "PUT", Url.SetHDMIConfig, data, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest GetEDIDConfig(string sn, Action<ResultInfo<EDIDConfig>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            return TerminalRequest.Send<object, EDIDConfig>(sn, Contract.WHAT_VIDEO_CONTROL, Contract.ACTION_GET, 2, "GET", Url.GetEDIDConfig, null, onSuccess, onError, obj, ip, port, token);
        }

        public IRequest SetEDIDConfig(string sn, EDIDConfig config, Action<ResultInfo<object>> onSuccess, Action<ResultInfo<object>> onError, object obj, string ip, int port, string token)
        {
            // The config, including its extension data, is sent exactly as received from
            // GetEDIDConfig or the UI.
            return TerminalRequest.Send<EDIDConfig, object>(sn, Contract.WHAT_VIDEO_CONTROL, Contract.ACTION_SET, 2, "PUT", Url.SetEDIDConfig, config, onSuccess, onError, obj, ip, port, token);
        }
    }
}
