/*
 * Session request whose success and error callbacks both receive the reply type S; both
 * constructors forward straight to BaseObjectRequest.
 */
using Evtavo.Public.Net.Tcp;
using System;

namespace Evtavo.Platform.DAL.Player.Access.Session
{
    public class NewObjectRequest<T, S> : BaseObjectRequest<T, S, S>
    {
        private Action<S> _onSuccess;

        private Action<String, int> _onError;

        public NewObjectRequest(short what, byte action, byte type, short arg, T obj, Action<S, int> onSuccess, Action<S, int> onError)
            : base(what, action,type,arg,obj, onSuccess, onError)
        {

        }

        /// <summary>
        /// what given as an unsigned code (the task-array CommandE codes).
        /// </summary>
        public NewObjectRequest(ushort what, byte action, byte type, short arg, T obj, Action<S, int> onSuccess, Action<S, int> onError)
            : base((short)what, action, type, arg, obj, onSuccess, onError)
        {
        }
    }
}
