using System;

namespace Evtavo.Platform.Hub
{
    public interface IHubDao
    {
        string Action { get; set; }
        /// <summary>
        /// Replies go through callBack, which may be invoked once per outgoing packet set, each
        /// with its own target Key. modelDate is the stored data (ip, port, token) of the terminal
        /// named by the first transaction's Sn, empty when there is none.
        /// </summary>
        void SendMessage(TProtocols tProtocols, string modelDate, Action<TProtocols> callBack);
    }
}
