/*
 * Adapts a string-based StringRequest to typed objects: the request entity of type T is serialized
 * to JSON with the data contract serializer before the inner request is built, and the text that
 * comes back is deserialized into S on success or E on error before the caller's callbacks run.
 * Queue, Sequence, Timeout, IsResultInMain and Request all read and write the inner StringRequest,
 * so whatever queue processes this object sees the same state as the wrapped request. Cancel is
 * passed on to it as well.
 */
using System;

using Nova.LCT.GigabitSystem.Log;
using Evtavo.Public.Util;
using Evtavo.Public.Net.WebSock.Entity.Proto;

namespace Evtavo.Public.Net.Tcp
{
    /// <summary>
    /// 基本请求
    /// </summary>
    public class BaseObjectRequest<T, S, E> : IRequest
    {
        /// <summary>
        /// Built once in the constructor; each IRequest member below forwards to it, and its
        /// callbacks are this class's private onSuccessResult and onErrorResult.
        /// </summary>
        private StringRequest _stringRequest;
        private Action<S, int> _successResult;
        private Action<E, int> _errorResult;
        
        /// <summary>
        /// 基本请求
        /// </summary>
        /// <param name="what">请求对应service What枚举，若以Flag结尾，则请求特有Flag为0，如:MsgEnum.Sms_What.ResetDeviceFlag</param>
        /// <param name="action">请求对应service What枚举里的Action枚举，如:MsgEnum.Sms_Action.Reset</param>
        /// <param name="type">指报文类型，目前为0</param>
        /// <param name="arg">arg消息类型，JsonRequest型的消息为0x0001，JSON型消息不计算数据长度及CRC校验,HEXRequest型的消息为0x0002，XML为0x0003</param>
        /// <param name="obj">请求实体类，与对应的service 业务类型，如MsgEmtities.Sms.EmptyData</param>
        /// <param name="onSuccess">成功回调接口，带实体类</param>
        /// <param name="onError">失败回调接口，带实体类</param>
        public BaseObjectRequest(short what, byte action, byte type, short arg, T obj, Action<S, int> onSuccess, Action<E, int> onError)
        {
            _successResult = onSuccess;
            _errorResult = onError;
            // A null entity leaves the payload null, so the inner request is created with no body
            // text.
            string objStr = null;
            if (obj != null)
            {
#pragma warning disable CS0618 // 类型或成员已过时
                objStr = XBitConverter.DataContractJsonSerialize<T>(obj);
#pragma warning restore CS0618 // 类型或成员已过时
            }
            // The private handlers are passed instead of the caller's delegates, so the string
            // result is turned into S or E before the caller sees it.
            _stringRequest = new StringRequest(what, action, type, arg, objStr, onSuccessResult, onErrorResult);
        }

        /// <summary>
        /// The websocket form: the request goes from source to the local service at destination.
        /// </summary>
        public BaseObjectRequest(int destination, ProtoVersion version, int source, short what, byte action, byte type, T obj, Action<S, int> onSuccess, Action<E, int> onError)
            : this(what, action, type, 0, obj, onSuccess, onError)
        {
            // Only the websocket constructor sets Destination, and it builds the request with arg
            // fixed at 0; the other constructor leaves Destination at 0.
            Destination = destination;
        }

        public int Destination { get; }

        public RequestQueue Queue { get => _stringRequest.Queue; set { _stringRequest.Queue = value; } }

        public int Sequence { get => _stringRequest.Sequence; set { _stringRequest.Sequence = value; } }
        public long Timeout { get => _stringRequest.Timeout; set { _stringRequest.Timeout = value; } }
        public void Cancel()
        {
            if (_stringRequest != null)
            {
                _stringRequest.Cancel();
            }
        }
        private void onSuccessResult(string text, int code)
        {
            // Empty or null text still counts as success and passes default(S) with the code; text
            // that deserializes to null is logged and the success callback is not called at all.
            if (!string.IsNullOrEmpty(text))
            {
#pragma warning disable CS0618 // 类型或成员已过时
                var obj = XBitConverter.DataContractJsonDeserialize<S>(text);
#pragma warning restore CS0618 // 类型或成员已过时
                if (obj != null)
                {
                    _successResult?.Invoke(obj, code);
                }
                else
                {
                    SystemLogCtrl.Error("onSuccessResult on error");
                }
            }
            else
            {
                _successResult?.Invoke(default(S), code);
            }
        }

        /// <summary>
        /// Mirrors onSuccessResult for the error type E: empty text gives default(E), and a null
        /// deserialization result is logged without calling the error callback.
        /// </summary>
        private void onErrorResult(string text, int code)
        {
            if (!string.IsNullOrEmpty(text))
            {
#pragma warning disable CS0618 // 类型或成员已过时
                var obj = XBitConverter.DataContractJsonDeserialize<E>(text);
#pragma warning restore CS0618 // 类型或成员已过时
                if (obj != null)
                {
                    _errorResult?.Invoke(obj, code);
                }
                else
                {
                    SystemLogCtrl.Error("onSuccessResult on error");
                }
            }
            else
            {
                _errorResult?.Invoke(default(E), code);
            }
        }

        public Request Request
        {
            get
            {
                return _stringRequest.Request;
            }
        }

        public bool IsResultInMain { get => _stringRequest.IsResultInMain; set => _stringRequest.IsResultInMain = value; }
    }
}
