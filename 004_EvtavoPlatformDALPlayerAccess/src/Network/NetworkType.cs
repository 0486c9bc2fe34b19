/*
 * Data contract holding one integer network type, which defaults to 0.
 */
using System;
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    [DataContractAttribute]
    public class NetworkType
    {
        private int type = 0;

        /// <summary>
        /// The serialized key is "networkTYpe", exactly as written.
        /// </summary>
        [DataMemberAttribute(Name = "networkTYpe")]
        public int Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
    }
}
