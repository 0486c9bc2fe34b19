/*
 * Maps a LoginType to one of three session managers of SessionGroupManager, and from there to a
 * terminal's request or push queue.
 */
using Evtavo.Platform.DAL.Player.Access.Model;
using Evtavo.Platform.DAL.Player.Access.Session;
using Evtavo.Public.Net.Tcp;

namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// 按登录类型取会话集合管理器及某终端的请求、推送队列
    /// </summary>
    public static class CommonUtils
    {
        public static SessionManager FetchSessionManagerBy(string sn, LoginType type)
        {
            switch (type)
            {
                case LoginType.BizLogic:
                    return SessionGroupManager.Instance.MainBusinessSessionManager;
                case LoginType.Sysset:
                    return SessionGroupManager.Instance.SyssetSessionManager;
                case LoginType.Lct:
                    return SessionGroupManager.Instance.LCTSessionManager;
                // Any other LoginType gives null, and both fetch methods then return null as well,
                // which TerminalRequest and PostChannelCreator treat as having no session.
                default:
                    return null;
            }
        }

        public static RequestQueue FetchRequestQueueBy(string sn, LoginType type)
        {
            return FetchSessionManagerBy(sn, type)?.GetRequestQueue(sn);
        }

        public static PostQueue FetchPostQueueBy(string sn, LoginType type)
        {
            return FetchSessionManagerBy(sn, type)?.GetPostQueue(sn);
        }
    }
}
