/*
 * Network detection settings: a global enable flag and a list of entries, each with an integer
 * type, its own enable flag and an address.
 */
using System.Collections.Generic;

namespace Evtavo.Platform.DAL.Player.Access.Network
{
    public class NetworkDetection
    {
        /// <summary>
        /// The constructor sets enable to true and creates an empty list, so entries can be added
        /// without a null check.
        /// </summary>
        public NetworkDetection()
        {
            enable = true;
            networkConfigs = new List<networkConfig>();
        }
        public bool enable
        {
            get;
            set;
        }
        public List<networkConfig> networkConfigs
        {
            get;
            set;
        }
    }

    public class networkConfig
    {
        public int type
        {
            get;
            set;
        }
        public bool enable
        {
            get;
            set;
        }
        public string address
        {
            get;
            set;
        }
    }
}
