/*
 * Splits TcpSession traffic into requests, posts and responses using the header's type field:
 * Request, Post and Response put the matching constant there and pass the caller's what and
 * argument through, and incoming packets are routed by the same field to OnRequest, OnPost or
 * OnResponse. Subclasses override those three hooks; the dispatcher itself is sealed.
 */
using Nova.LCT.GigabitSystem.Log;

namespace Evtavo.Public.Net.Tcp
{
    public class WiseTcpSession : TcpSession
    { 
        public WiseTcpSession(bool isPrivate)
            : base(isPrivate)
        {
        }

        #region 请求类型
        /// <summary>
        /// Written at header offset 8 by SendPacket and read back there as the packet type.
        /// </summary>
        private const short WHAT_REQUEST = 0x5251; // "RQ"
        private const short WHAT_POST = 0x504F;    // "PO"
        private const short WHAT_REPONSE = 0x5250; // "RP"
        #endregion

        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="sequence">序列号</param>
        /// <param name="type">类型</param>
        /// <param name="what">操作</param>
        /// <param name="arg">参数</param>
        /// <param name="buffer">数据</param>
        /// <param name="offset">偏移</param>
        /// <param name="count">数据大小</param>
        protected sealed override void OnPacketReceived(int sequence, short type, short what, int arg, 
            byte[] buffer, int offset, int count)
        {
            // Packets whose type matches none of the three constants are dropped without any
            // callback.
            if (type == WHAT_POST)
            {

                OnPost(sequence, what, arg, buffer, offset, count);
            }
            else if (type == WHAT_REPONSE)
            {
                OnResponse(sequence, what, arg, buffer, offset, count);
            }
            else if (type == WHAT_REQUEST)
            {
                OnRequest(sequence, what, arg, buffer, offset, count);
            }
        }

        #region 下发数据

        /// <summary>
        /// The what and param values here are the ones the sender passed to Request, Post or
        /// Response; buffer is null for header-only packets.
        /// </summary>
        protected virtual void OnResponse(int sequence, short what, int param,
            byte[] buffer, int offset, int count)
        {
        }

        protected virtual void OnPost(int sequence, short what, int param,
            byte[] buffer, int offset, int count)
        {
        }

        #endregion

        #region 上报数据

        protected virtual void OnRequest(int sequence, short what, int param,
            byte[] buffer, int offset, int count)
        {
        }

        #endregion

        #region 请求(上行)

        /// <summary>
        /// Sends a 24-byte header-only frame; like every sender here it returns the bytes written,
        /// or -1 when not connected or the write fails.
        /// </summary>
        public int Request(int sequence, short what, int arg1)
        {
            return SendPacket(sequence, WHAT_REQUEST, what, arg1, null, 0, 0);
        }

        /// <summary>
        /// buffer must hold count bytes from offset when count is positive.
        /// </summary>
        public int Request(int sequence, short what, int arg1, byte[] buffer, int offset, int count)
        {
            return SendPacket(sequence, WHAT_REQUEST, what, arg1, buffer, offset, count);
        }

        #endregion

        #region 推送通知(下行)

        public int Post(int sequence, short what, int arg1)
        {
            return SendPacket(sequence, WHAT_POST, what, arg1, null, 0, 0);
        }

        public int Post(int sequence, short what, int arg1, byte[] buffer, int offset, int count)
        {
            return SendPacket(sequence, WHAT_POST, what, arg1, buffer, offset, count);
        }

        #endregion

        #region 请求回复(下行)

        public int Response(int sequence, short what, int arg1)
        {
            return SendPacket(sequence, WHAT_REPONSE, what, arg1, null, 0, 0);
        }

        public int Response(int sequence, short what, int arg1, byte[] buffer, int offset, int count)
        {
            return SendPacket(sequence, WHAT_REPONSE, what, arg1, buffer, offset, count);
        }

        #endregion
    }
}
