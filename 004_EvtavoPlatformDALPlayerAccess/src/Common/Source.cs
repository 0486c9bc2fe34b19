using System;
using System.Runtime.Serialization;
using Evtavo.Platform.DAL.Player.Access.Common;

namespace Evtavo.Platform.DAL.Player.Access
{
    /// <summary>
    /// 指定数据来源
    /// </summary>
    [DataContract()]
    public class Source
    {
        /// <summary>
        /// Defaults to the Nova variant, so a Source built with the parameterless constructor, or
        /// deserialized without "type", still carries a platform type.
        /// </summary>
        private PlatFormType _type = PlatFormType.Nova_PlatForm;
        /// <summary>
        /// 指定平台变种类型
        /// </summary>
        [DataMemberAttribute(Name = "type")]
        public PlatFormType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Defaults to MobileTerminal, because this layer is used by the mobile terminal when it
        /// builds requests.
        /// </summary>
        private PlatForm _platForm = PlatForm.MobileTerminal;
        /// <summary>
        /// 指定数据来源的设备平台
        /// </summary>
        [DataMemberAttribute(Name="platform")]
        public PlatForm PlatForm
        {
            get { return _platForm; }
            set { _platForm = value; }
        }

        /// <summary>
        /// PlatForm under the name callers read (not serialized twice).
        /// </summary>
        public PlatForm Platform
        {
            get { return PlatForm; }
            set { PlatForm = value; }
        }

        /// <summary>
        /// 构造数据来源对象
        /// </summary>
        /// <param name="type">平台变种类型</param>
        /// <param name="platform">平台类型</param>
        public Source(PlatFormType type, PlatForm platform)
        {
            // Assigned through the properties, so the defaults above are replaced by the caller's
            // values.
            this.Type = type;
            this.PlatForm = platform;
        }

        /// <summary>
        /// 数据来源构造函数
        /// </summary>
        public Source(){}
    }
}
