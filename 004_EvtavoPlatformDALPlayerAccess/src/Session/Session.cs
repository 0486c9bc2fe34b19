/*
 * ObjectRequest fixes the error payload of BaseObjectRequest to ErrorResult, whose only field is a
 * description string, and passes every argument to the base constructor unchanged.
 */
using System;
using Evtavo.Public.Net.Tcp;
using Newtonsoft.Json;
using Evtavo.Public;
namespace Evtavo.Platform.DAL.Player.Access.Session
{
    public class ErrorResult
    {
        public string errorDiscription;
    }
    public class ObjectRequest<T, S> : BaseObjectRequest<T, S, ErrorResult>
    {

        public ObjectRequest(short what, byte action, byte type, short arg, T obj, Action<S, int> onSuccess, Action<ErrorResult, int> onError)
            : base(what, action, type, arg, obj, onSuccess, onError)
        {
        }
    }
}
