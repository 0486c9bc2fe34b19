/*
 * Wraps an inner Request so callers can send and receive text instead of bytes. The constructor
 * UTF-8 encodes the text and gives the inner request this class's two private handlers. Those
 * handlers decode the response bytes back into a string before calling the caller's callbacks.
 * Queue, Sequence, Timeout, IsResultInMain and Cancel all forward to the inner request, so the
 * wrapper keeps no request state beyond the two callbacks.
 */
using System.Collections.Generic;
using System.Text;

namespace Evtavo.Public.Net.Tcp
{
    /// <summary>
    /// 字符串请求
    /// </summary>
    public class StringRequest : IRequest
    {
        /// <summary>
        /// 内部请求
        /// </summary>
        private readonly Request _request;

        /// <summary>
        /// 成功反馈方法，反馈String
        /// </summary>
        private StringRequestResult _successResult;

        /// <summary>
        /// 失败反馈方法，反馈String
        /// </summary>
        private StringRequestResult _errorResult;

        /// <summary>
        /// 构造请求
        /// </summary>
        public StringRequest(
            short what,             // 应用层使用的代码
	        byte action,		    // 命令的动作
            byte type,              // 压缩类型
            short arg,              // 附加数据
	        string text,             // 发送数据的内容
	        StringRequestResult onSuccess,     // 成功回调
	        StringRequestResult onError)      // 失败回调
        {
            // Null or empty text leaves dataBytes null and the length 0, so the inner request gets
            // no payload rather than an empty array.
            byte[] dataBytes = null;
            int dataLength = 0;
            if (!string.IsNullOrEmpty(text))
            {
                dataBytes = System.Text.Encoding.UTF8.GetBytes(text);
                if (dataBytes != null)
                {
                    // The length passed on is the UTF-8 byte count, not the character count: "é"
                    // is one character but two bytes.
                    dataLength = dataBytes.Length;
                }
            }

            _successResult = onSuccess;
            _errorResult = onError;

            // The private handlers are passed instead of the caller's callbacks, so decoding
            // always happens before the caller sees a result.
            _request = new Request(what, action, type, arg, dataBytes, dataLength, onSuccessResult, onErrorResult);
        }

        /// <summary>
        /// 成功反馈
        /// </summary>
        private void onSuccessResult(NetworkResponse response)
        {
            if (_successResult != null)
            {
                if (response.Data != null)
                {
                    // Only the first DataLength bytes are decoded, so a buffer larger than the
                    // payload adds no trailing characters.
                    string text = System.Text.Encoding.UTF8.GetString(response.Data, 0, response.DataLength);
                    _successResult(text, response.Arg);
                }
                else
                {
                    // Missing data reaches the caller as a null string, not an empty one, and Arg
                    // is still delivered.
                    _successResult(null, response.Arg);
                }
            }
        }

        /// <summary>
        /// 失败反馈
        /// </summary>
        private void onErrorResult(NetworkResponse response)
        {
            // Same decoding as the success path; with no error callback set, the error response is
            // ignored.
            if (_errorResult != null)
            {
                if (response.Data != null)
                {
                    string text = System.Text.Encoding.UTF8.GetString(response.Data, 0, response.DataLength);
                    _errorResult(text, response.Arg);
                }
                else
                {
                    _errorResult(null, response.Arg);
                }
            }
        }

        /// <summary>
        /// 返回请求队列对象，输入请求队列对象
        /// </summary>
        public RequestQueue Queue
        {
            // These values live on the inner request, so reading them through either object gives
            // the same result.
            get { return _request.Queue; }
            set { _request.Queue = value; }
        }

        /// <summary>
        /// 返回请求的顺序号
        /// </summary>
        public int Sequence
        {
            get { return _request.Sequence; }
            set { _request.Sequence = value; }
        }

        /// <summary>
        /// 等待超时值
        /// </summary>
        public long Timeout
        {
            get { return _request.Timeout; }
            set { _request.Timeout = value; }
        }

        /// <summary>
        /// 当前请求对象
        /// </summary>
        public Request Request
        {
            get { return _request; }
        }

        /// <summary>
        /// 取消请求
        /// </summary>
        public void Cancel()
        {
            if (_request != null)
            {
                _request.Cancel();
            }
        }

        public bool IsResultInMain
        {
            get { return _request.IsResultInMain; }
            set { _request.IsResultInMain = value; }
        }
    }
}
