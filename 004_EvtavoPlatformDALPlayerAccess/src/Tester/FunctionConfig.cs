/*
 * Pairs a function type with an enable flag, serialized under the keys type and enable.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Tester
{
    [DataContract]
    public class FunctionConfig
    {
        [DataMember(Name = "type")]
        public FunctionType FunctionType { set; get; }

        [DataMember(Name = "enable")]
        public bool Enable { set; get; }

        /// <summary>
        /// This is the only constructor, and it needs both values.
        /// </summary>
        public FunctionConfig(FunctionType functionType, bool enable)
        {
            this.FunctionType = functionType;
            this.Enable = enable;
        }
    }
}
