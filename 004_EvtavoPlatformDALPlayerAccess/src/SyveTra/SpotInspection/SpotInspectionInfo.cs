/*
 * Data contracts for a spot inspection payload: a ScreenBean naming the screen, an ExtendBean of
 * chip and detection options, and an ordered list of CmdBean commands. Only DataMember-marked
 * properties are serialized, each under the lower-camel key shown.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.SpotInspection
{
    [DataContract]
    public class SpotInspectionInfo
    {
        [DataMember(Name = "screen")]
        public ScreenBean Screen { get; set; }

        [DataMember(Name = "extend")]
        public ExtendBean Extend { get; set; }

        /// <summary>
        /// The list is serialized in list order, so commands appear in the order they were added.
        /// </summary>
        [DataMember(Name = "cmdBeanList")]
        public List<CmdBean> CmdBeanList { get; set; }
    }

    [DataContract]
    public class ScreenBean
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "number")]
        public int Number { get; set; }
    }

    [DataContract]
    public class ExtendBean
    {
        [DataMember(Name = "chipType")]
        public int ChipType { get; set; }

        [DataMember(Name = "isVRedEnable")]
        public bool IsVRedEnable { get; set; }

        [DataMember(Name = "isDetectBlue")]
        public bool IsDetectBlue { get; set; }

        [DataMember(Name = "isUsedGain")]
        public bool IsUsedGain { get; set; }

        /// <summary>
        /// Held as a long, as is CmdBean.nextDelayTime; no unit is set here.
        /// </summary>
        [DataMember(Name = "delayTime")]
        public long DelayTime { get; set; }
    }

    [DataContract]
    public class CmdBean
    {
        [DataMember(Name = "address")]
        public int Address { get; set; }

        [DataMember(Name = "type")]
        public int Type { get; set; }

        [DataMember(Name = "code")]
        public int Code { get; set; }

        [DataMember(Name = "dataLen")]
        public int DataLen { get; set; }

        /// <summary>
        /// Data is sent as a string alongside an int DataLen, and nothing here checks that the two
        /// agree.
        /// </summary>
        [DataMember(Name = "data")]
        public string Data { get; set; }

        [DataMember(Name = "recoverEnable")]
        public bool RecoverEnable { get; set; }

        [DataMember(Name = "nextDelayTime")]
        public long nextDelayTime { get; set; }
    }
}
