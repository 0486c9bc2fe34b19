using Evtavo.Platform.Hub.Server;

namespace Evtavo.Platform.Hub
{
    public class HubAction
    {
        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="serverModel"></param>
        /// <returns></returns>
        public int Register(ServerModel serverModel)
        {
            // This always returns 0, because no work is done between here and the return.
            int _i = 0;



            return _i;
        }


        /// <summary>
        /// 注销
        /// </summary>
        /// <param name="serverModel"></param>
        /// <returns></returns>
        public int Logout(ServerModel serverModel)
        {
            // This always returns 0, like Register.
            int _i = 0;



            return _i;
        }

    }
}
