/*
 * Opens a push channel for one what code on a terminal's session and turns each pushed text into a
 * typed result for the caller.
 */
using System;
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// 在终端会话上为某 what 开一个推送通道（如 0x301 WiFi 列表变化）
    /// </summary>
    public class PostChannelCreator
    {
        /// <summary>
        /// T 是调用方收到的 ResultInfo&lt;X&gt;：推送的 JSON 成为它的 t，Sn 为该终端。没有会话时返回 null。
        /// </summary>
        public PostChannel CreateAutoPost<T>(string sn, LoginType type, short what, Action<T> onUpdate) where T : class
        {
            PostQueue queue = CommonUtils.FetchPostQueueBy(sn, type);
            if (queue == null)
            {
                return null;
            }
            PostChannel channel = queue.CreateChannel(what);
            channel.Bind(new StringPost((w, arg, text) =>
            {
                // The envelope is built as text: sn A1 and text {"x":1} give
                // {"Sn":"A1","t":{"x":1}}, and empty text gives t null. The text must be a JSON
                // value, or deserializing throws inside the handler.
                string json = "{\"Sn\":" + Newtonsoft.Json.JsonConvert.ToString(sn) + ",\"t\":" + (string.IsNullOrEmpty(text) ? "null" : text) + "}";
                onUpdate?.Invoke(Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json));
            }));
            return channel;
        }
    }
}
