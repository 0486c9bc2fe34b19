/*
 * Data contracts for brightness settings, mapped to JSON keys through DataContract and DataMember
 * names. FloatBrightSolution is the outer object: a type string, a Source built from platform
 * values, an enable flag, a list of FloatCondition entries, a FloatSegmentConfig and a timestamp.
 * Each condition carries its own cron list, start and end times, args, segments and failure info.
 * SegmentConfig and FloatSegmentConfig have the same shape with different segment and failure-info
 * types. Constructors fill collections up front, so a new object holds empty lists rather than
 * nulls.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Platform.JsonConvert;
using Newtonsoft.Json.Linq;
using Evtavo.Public.Net.Tcp;
using Evtavo.Platform.Gateway;

namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
    [DataContract]
    public class BrightRatio
    {
        [DataMember(Name = "ratio")]
        public float Ratio { get; set; }

        /// <summary>
        /// The only constructor takes the ratio and stores it unchanged, so code cannot build a
        /// BrightRatio without a value.
        /// </summary>
        public BrightRatio(float radio)
        {
            Ratio = radio;
        }
    }

    [DataContract]
    public class SegmentConfig
    {
        /// <summary>
        /// Lists and the failure info start filled, so code that adds args or segments to a new
        /// config needs no null check.
        /// </summary>
        public SegmentConfig()
        {
            Args = new List<float>();
            Segments = new List<Segment>();
            OpticalFailureInfo = new OpticalFailureInfo();
        }

        [DataMember(Name = "args")]
        public List<float> Args { get; set; }

        [DataMember(Name = "segments")]
        public List<Segment> Segments { get; set; }

        [DataMember(Name = "opticalFailureInfo")]
        public OpticalFailureInfo OpticalFailureInfo { get; set; }
    }

    [DataContract]
    public class FloatBrightSolution
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "source")]
        public Source Source { get; set; }

        /// <summary>
        /// Serialized under the key "enable". Each FloatCondition carries its own "enable" flag as
        /// well.
        /// </summary>
        [DataMember(Name = "enable")] public bool IsConditionsEnable { get; set; }

        [DataMember(Name = "conditions")]
        public List<FloatCondition> Conditions
        {
            get { return _conditions; }
            set { _conditions = value; }
        }

        [DataMember(Name = "segmentConfig")] public FloatSegmentConfig SegmentConfig
        {
            get { return _segmentConfig; }
            set { _segmentConfig = value; }
        }

        /// <summary>
        /// Only Source is set here. Conditions and SegmentConfig come from their field
        /// initialisers, and Type and TimeStamp stay null until assigned.
        /// </summary>
        public FloatBrightSolution(PlatFormType platFormType, PlatForm platForm)
        {
            Source = new Source(platFormType, platForm);
        }

        /// <summary>
        /// Initialised at declaration, so a new solution already has an empty condition list and an
        /// empty segment config.
        /// </summary>
        private List<FloatCondition> _conditions = new List<FloatCondition>();
        private FloatSegmentConfig _segmentConfig = new FloatSegmentConfig();

        [DataMember(Name = "timeStamp")]
        public string TimeStamp { get; set; }
    }

    [DataContract]
    public class FloatSegmentConfig
    {
        /// <summary>
        /// Same shape as SegmentConfig, but built with FloatSegment and FloatOpticalFailureInfo. A
        /// new instance starts with empty lists and a default failure-info object.
        /// </summary>
        public FloatSegmentConfig()
        {
            Args = new List<float>();
            Segments = new List<FloatSegment>();
            OpticalFailureInfo = new FloatOpticalFailureInfo();
        }

        [DataMember(Name = "args")]
        public List<float> Args { get; set; }

        [DataMember(Name = "segments")]
        public List<FloatSegment> Segments { get; set; }

        [DataMember(Name = "opticalFailureInfo")]
        public FloatOpticalFailureInfo OpticalFailureInfo { get; set; }
    }
    [DataContract]
    public class BrSendData
    {
        [DataMember(Name = "isSupportCompleteCron")]
        public bool IsSupportCompleteCron
        {
            get { return _isSupportCompleteCron; }
            set { _isSupportCompleteCron = value; }
        }

        /// <summary>
        /// Defaults to true, so a new BrSendData reports support unless the flag is cleared.
        /// </summary>
        private bool _isSupportCompleteCron = true;
    }

    [DataContract]
    public class FloatCondition
    {
        [DataMember(Name = "type")]
        public ConditionType ConditionType { get; set; }

        [DataMember(Name = "cron")]
        public List<string> Cron { get; set; }

        [DataMember(Name = "startTime")]
        public string StartTime { get; set; }

        [DataMember(Name = "endTime")]
        public string EndTime { get; set; }

        [DataMember(Name = "args")]
        public List<float> Args { get; set; }

        [DataMember(Name = "segments")]
        public List<FloatSegment> Segments { get; set; }

        [DataMember(Name = "opticalFailureInfo")]
        public FloatOpticalFailureInfo OpticalFailureInfo { get; set; }

        [DataMember(Name = "enable")]
        public bool IsConditionEnable { get; set; }

        /// <summary>
        /// The three lists and the failure info are created up front, so a new condition serializes
        /// with empty cron, args and segments instead of null.
        /// </summary>
        public FloatCondition()
        {
            Args = new List<float>();
            Segments = new List<FloatSegment>();
            Cron = new List<string>();
            OpticalFailureInfo = new FloatOpticalFailureInfo();
        }
    }

    [DataContract]
    public class OpticalFailureInfo
    {
        [DataMember(Name = "enable")]
        public bool Enable { get; set; }
        [DataMember(Name = "screenBrightness")]
        public int ScreenBrightness { get; set; }
    }

}
