/*
 * Fetches a list of cloud time-server addresses with one request to a fixed JSON URL through
 * HttpHelper, then deserializes the body into a ServerAddressList.
 */
using System.Windows.Forms;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.ServerConfig;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.JsonModel.ServerConfig;
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.TimeManage
{
    /// <summary>
    /// 时间管理类
    /// </summary>
    public class TimeManagerBLL
    {
        //时间服务器列表地址
        private const string SOLIDVNNOXSERVERURL = "http://download.timehost.example/api_host/timehost.json";
     
        /// <summary>
        /// 获取云端时间地址
        /// </summary>
        public ServerAddressList GetCloudNTPServerList()
        {
            HttpHelper httpHelper = new HttpHelper();
            string str = httpHelper.SendRequest(SOLIDVNNOXSERVERURL, "", "");
            // Only an exactly empty response is reported as null. Any other text, valid JSON or
            // not, goes to the deserializer.
            if (str == string.Empty)
            {
                return null;
            }
            else
            {
                return iJsonConvert.DeserializeObject<ServerAddressList>(str);
            }
        }

    }
}
