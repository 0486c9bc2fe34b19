using System;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Session
{
    public class ErrorResult
    {
        public string errorDiscription;
    }

    /// <summary>
    /// Fixes the error type to ErrorResult, so every onError callback receives one.
    /// </summary>
    public class ObjectRequest<T ,S> : BaseObjectRequest<T,S,ErrorResult>
    {
        public ObjectRequest(short what, byte action, byte type, short arg, T obj, Action<S, int> onSuccess, Action<ErrorResult, int> onError) : base(what, action, type, arg, obj, onSuccess, onError)
        {
        }

        /// <summary>
        /// Same request with action and type given as short codes (the protocol enums cast to short).
        /// </summary>
        public ObjectRequest(short what, short action, short type, short arg, T obj, Action<S, int> onSuccess, Action<ErrorResult, int> onError) : base(what, (byte)action, (byte)type, arg, obj, onSuccess, onError)
        {
        }
    }

}
