using System;

namespace Evtavo.Platform.Hub
{
    public interface IHubDao
    {
        string Action { get; set; }
        /// <summary>
        /// Replies go through callBack, which may be invoked once per outgoing packet set, each
        /// with its own target Key.
        /// </summary>
        void SendMessage(TProtocols tProtocols, Action<TProtocols> callBack);
    }
}
