/*
 * Builds the VNNOX and Care server lists shown to the user, stores user-defined servers, and talks
 * to a screen terminal to read or apply its VNNOX binding and Care configuration. Server lists
 * come from two cloud host endpoints and are merged with user-defined rows from two database
 * tables. The file host.json beside the executable is a two-line cache: line one holds VNNOX hosts
 * and line two Care nodes. The cache is read when a request returns an empty string and rewritten
 * when it succeeds. Terminal calls go through VnnoxManager and CareManager, which answer through
 * callbacks that copy results into the caller's VnnoxConfigJSON or CareInfo, set its IsComplete
 * flag and raise the selection events. The bind and apply methods then block the calling thread,
 * polling a finish flag once a second for up to ten seconds.
 */
using Evtavo.Platform.Helper;
using System;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Evtavo.Platform.Model.JsonModel.ServerConfig;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Evtavo.Platform.DAL.Player.Access.Vnnox;
using Evtavo.Platform.DAL;
using Evtavo.Platform.Model.DBModel;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Global;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.Care;
using Evtavo.Platform.Log.LogForNet;
namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.ServerConfig
{
    /// <summary>
    /// Per-instance fields carry state from each public entry method to its private callbacks.
    /// _vnnoxInfo, _vnnoxServerList, _careInfo and _onCareApplyResult are captured by the entry
    /// method and later read by the callback. A second call made before the first callback arrives
    /// replaces the object that the first callback will write to.
    /// </summary>
    public class ServerConfigBLL
    {
        #region 常量

        /// <summary>
        /// 获取播放器列表请求地址
        /// </summary>
        private const string GETPLAYERLISTURL = "/Rest/Players";
        /// <summary>
        /// 获取播放是否绑定请求地址
        /// </summary>
        private const string GETPLAYEREXISTURL = "/Rest/playerExist";
        /// <summary>
        /// 检查请求地址
        /// </summary>
        private const string CHECKURL = "/Rest/Host";
        /// <summary>
        /// 获取播放器id请求地址
        /// </summary>
        private const string GETIDENTIFIERLISTURL = "/Rest/playerIdentifier";
        /// <summary>
        /// 默认云服务列表
        /// </summary>
        private const string SOLIDVNNOXSERVERURL = "http://download.signage-cloud.example/api_host/host.json";
        /// <summary>
        /// 默认CARE服务列表
        /// </summary>
        private const string SOLIDCARESERVERURL = "http://care.monitor-cloud.example/api/service/nodes";

        private const string SOLIDCARESERVERURL1 = "http://care-us.monitor-cloud.example/api/service/nodes";

        /// <summary>
        /// 英文数据
        /// </summary>
        private const string ENDATA = "{\"lang\":\"en\",\"debug\":0}";
        /// <summary>
        /// 中文数据
        /// </summary>
        private const string ZHDATA = "{\"lang\":\"zh-cn\",\"debug\":0}";

        /// <summary>
        /// Request data for the Care node list when CurrentLanguage is JP, chosen in GetServerList
        /// like the other language bodies.
        /// </summary>
        private const string JPDATA = "{\"lang\":\"jp\",\"debug\":0}";

        /// <summary>
        /// Request data for the Care node list when CurrentLanguage is KR.
        /// </summary>
        private const string KRDATA = "{\"lang\":\"kr\",\"debug\":0}";
        /// <summary>
        /// 西语数据
        /// </summary>
        private const string ESDATA = "{\"lang\":\"es\",\"debug\":0}";
        /// <summary>
        /// 法语数据
        /// </summary>
        private const string FRDATA = "{\"lang\":\"fr\",\"debug\":0}";
        #endregion

        /// <summary>
        /// Callback shape for a server choice: failure paths pass a null address with result false,
        /// while success paths rely on the default of true.
        /// </summary>
        public delegate void ChangeSelecthandler(ServerAddress address, bool result = true);
        /// <summary>
        /// Reports a VNNOX bind outcome; on failure the description is the numeric error code
        /// followed directly by the error text.
        /// </summary>
        public delegate void BindingVnnoxHandler(bool result, string description);
        /// <summary>
        /// Raised with the VNNOX server matching the terminal's current binding, or with null and
        /// false when the terminal could not be read.
        /// </summary>
        public event ChangeSelecthandler ChangeSelectEvent;
        /// <summary>
        /// Raised with the terminal's Care node URL, or with null and false when reading the Care
        /// configuration failed.
        /// </summary>
        public event ChangeSelecthandler ChangeCareSelectEvent;
        public event BindingVnnoxHandler BindingVnnoxEvent;
        /// <summary>
        /// Updated in place by the VNNOX callbacks, so the caller reads the results through the
        /// same object it passed in.
        /// </summary>
        private VnnoxConfigJSON _vnnoxInfo;
        private CareInfo _careInfo;
        /// <summary>
        /// List searched for the terminal's bound URL, captured by GetVnnoxConfigFromTerminal for
        /// use in its success callback.
        /// </summary>
        private ObservableCollection<ServerAddress> _vnnoxServerList;
        /// <summary>
        /// Result callback for SetIcareConfigInfo; both Care apply callbacks do nothing at all when
        /// it is null, including leaving _isCareBindFinish untouched.
        /// </summary>
        private Action<bool, string> _onCareApplyResult;

        /// <summary>
        /// Set to true on the dispatcher by either VNNOX bind callback; BindVnnoxServer polls it to
        /// stop waiting early.
        /// </summary>
        private bool _isVnnoxBindFinish = false;
        /// <summary>
        /// Set by the Care apply callbacks and polled by SetIcareConfigInfo to end its wait.
        /// </summary>
        private bool _isCareBindFinish = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ServerConfigBLL()
        {

        }
        /// <summary>
        /// 获取服务器列表
        /// </summary>
        /// <param name="vnnoxServerList">云服务列表</param>
        public void GetServerList(ObservableCollection<ServerAddress> vnnoxServerList, ObservableCollection<ServerAddress> careServerList, Action<ObservableCollection<ServerAddress>> needCheckList)
        {
            // Both lists are cleared first because every call rebuilds them completely from the
            // cloud, the cache and the database.
            vnnoxServerList.Clear();
            careServerList.Clear();
            
            //获取云服务器列表地址（没有时只列出用户定义的服务器）
            ServerAddressList cloudList = GetCloudList() ?? new ServerAddressList();

            //获取用户定义的服务器
            List<CustomServer> userDefinedServerList = GetServerListFromDB();
            List<ServerAddress> found = new List<ServerAddress>();

            // data is the language body sent for the Care node list; type becomes 1 only in the
            // fallback branch.
            string data = "";
            int type = 0;

            //根据当前语言，从云服务器列表中加载服务器列表
            if (ConfigFileManager.GetValueByKey("CurrentLanguage") == "ZH")
            {
                // Each CurrentLanguage value picks both the VNNOX host group and the matching Care
                // request body. Any value other than ZH, JP, KR, ES or FR, including EN, falls
                // through to the English group.
                found = cloudList.CnAddressList;
                data = ZHDATA;
            }
            else if (ConfigFileManager.GetValueByKey("CurrentLanguage") == "JP")
            {
                found = cloudList.JPAddressList;
                data = JPDATA;
            }
            else if (ConfigFileManager.GetValueByKey("CurrentLanguage") == "KR")
            {
                found = cloudList.KRAddressList;
                data = KRDATA;
            }
            else if (ConfigFileManager.GetValueByKey("CurrentLanguage") == "ES")
            {
                found = cloudList.ESAddressList;
                data = ESDATA;
            }
            else if (ConfigFileManager.GetValueByKey("CurrentLanguage") == "FR")
            {
                found = cloudList.FRAddressList;
                data = FRDATA;
            }
            else
            {
                found = cloudList.EnAddressList;
                data = ENDATA;
                type = 1;
            }

            // Cloud Care nodes are added first, so the user-defined Care servers inserted at index
            // 0 below end up ahead of them.
            foreach(var item in GetCareCloudList(data,type))
            {
                careServerList.Add(item);
            }

            //添加用户定义的服务器
            if (userDefinedServerList.Where(x => x.type == 0).Count() != 0)
            {
                // User-defined VNNOX servers (type 0) keep their URL exactly as stored and are
                // added before the cloud hosts.
                foreach (var item in userDefinedServerList.Where(x => x.type == 0).ToList())
                {
                    ServerAddress temp = new ServerAddress();
                    temp.Name = item.name;
                    temp.Url = item.address;
                    temp.IsUserDefined = true;
                    vnnoxServerList.Add(temp);
                }
            }
            if (userDefinedServerList.Where(x => x.type == 1).Count() != 0)
            {
                foreach (var item in userDefinedServerList.Where(x => x.type == 1).ToList())
                {
                    ServerAddress temp = new ServerAddress();
                    temp.Name = item.name;
                    temp.Url = item.address;
                    if (temp.Url.StartsWith("http://"))
                        temp.Url = temp.Url.Substring(7, temp.Url.Length - 7);
                    if (temp.Url.StartsWith("https://"))
                        temp.Url = temp.Url.Substring(8, temp.Url.Length - 8);
                    temp.IsUserDefined = true;
                    // Inserting at index 0 reverses database order: rows A then B end up as B, A,
                    // followed by the cloud nodes.
                    careServerList.Insert(0, temp);
                }
            }


            //添加服务器DefinedServer

            foreach (var item in found)
            {
                item.Url = "https://" + item.Url;
                vnnoxServerList.Add(item);
            }

            // The callback receives only the VNNOX list, and only after every entry has been
            // added.
            if (needCheckList != null)
            {
                //只有vnnox的才需要检查新旧服务器
                needCheckList(vnnoxServerList);
            }

        }
        /// <summary>
        /// 获取云服务器列表
        /// </summary>
        /// <returns></returns>
        private ServerAddressList GetCloudList()
        {
            // Fetches the VNNOX host list and falls back to the first cached line of host.json
            // when the response is empty.
            HttpHelper oHttpHelper = new HttpHelper();
            string result = oHttpHelper.SendRequest(SOLIDVNNOXSERVERURL, "", "");
            // host.json lives in the startup folder and holds two lines, VNNOX host JSON and then
            // Care node JSON; CreateHostJson writes the same layout.
            string filePath = System.Windows.Forms.Application.StartupPath + "\\host.json";

            string lastVnnoxDataStr = "";
            string lastCareDataStr = "";
            // A missing or unreadable file is ignored and leaves both cached strings empty.
            try
            {
                StreamReader sr = new StreamReader(filePath);
                //根据新的文件结构，调取想要
                lastVnnoxDataStr = sr.ReadLine();
                lastCareDataStr = sr.ReadLine();
                sr.Close();
            }
            catch(Exception ex)
            {
            }

            // An empty response counts as a failed request, so the cached VNNOX line is used
            // instead. A fresh response rewrites the file with the new line one and the old line
            // two, which keeps the Care cache intact.
            if (result == "")
                result = lastVnnoxDataStr;
            else
            {
                try
                {
                    //此时就需要要把新的信息写入json文件
                    string[] dataList = new string[2] { result, lastCareDataStr };
                    File.WriteAllLines(filePath, dataList);
                }
                catch(Exception ex)
                {
                }
            }

            // When both the request and the cache are empty this can yield null; GetServerList
            // substitutes an empty ServerAddressList.
            return iJsonConvert.DeserializeObject<ServerAddressList>(result);
        }

        /// <summary>
        /// 获取Care服务器列表
        /// </summary>
        /// <returns></returns>
        private List<ServerAddress> GetCareCloudList(string data,int type = 0)
        {
            string result = "";
            HttpHelper oHttpHelper = new HttpHelper();
            // Sends the language body chosen in GetServerList as the request data.
            result = oHttpHelper.SendRequest(SOLIDCARESERVERURL, data, "");

            // Reads the same host.json as GetCloudList: evtavoDataStr receives line one (VNNOX
            // hosts) and vnnoxDataStr receives line two (Care nodes).
            string filePath = System.Windows.Forms.Application.StartupPath + "\\host.json";
            
            string evtavoDataStr = "";
            string vnnoxDataStr = "";
            try
            {
                StreamReader sr = new StreamReader(filePath);
                //根据新的文件结构，调取想要
                evtavoDataStr = sr.ReadLine();
                vnnoxDataStr = sr.ReadLine();
                sr.Close();
            }
            catch(Exception ex)
            {
            }

            // A non-empty response replaces line two and keeps line one; an empty response falls
            // back to the cached Care line.
            if (result != "")
            {
                try
                {
                    //此时就需要要把新的信息写入json文件
                    string[] dataList = new string[2] { evtavoDataStr, result };
                    File.WriteAllLines(filePath, dataList);
                }
                catch(Exception ex)
                {
                }
            }
            else
                result = vnnoxDataStr;


            // A null deserialization result or a null AddressList both yield an empty list, so
            // GetServerList can enumerate the result without a null check.
            return iJsonConvert.DeserializeObject<CareServerData>(result)?.AddressList ?? new List<ServerAddress>();
        }
        /// <summary>
        /// 从数据库获取服务器列表
        /// </summary>
        /// <returns></returns>
        private List<CustomServer> GetServerListFromDB()
        {
            // 用户服务器在 AddServer / AddCareServer 写入的表里：VNNOX 为 type 0，Care 为 type 1
            List<CustomServer> VnnoxServerList = DALGeneral<VnnoxServer_UserDefinedServer>.GetInstance().GetModelList().ConvertAll(x => new CustomServer(x.id, x.name, 0, x.url, DateTime.Now));
            // VNNOX rows come first and Care rows are appended after them; DateTime.Now fills the
            // time argument of each CustomServer.
            VnnoxServerList.AddRange(GetCareServerListFromDB().ConvertAll(x => new CustomServer(x.id, x.name, 1, x.url, DateTime.Now)));
            return VnnoxServerList;
        }

        private List<CareServer_UserDefinedServer> GetCareServerListFromDB()
        {
            return DALGeneral<CareServer_UserDefinedServer>.GetInstance().GetModelList();
        }
        /// <summary>
        /// 获取上次添加的server
        /// </summary>
        /// <returns></returns>
        public string GetLastServerNameFromDB()
        {
            // Takes the row with the highest id as the most recently added. serverList[0] is read
            // before the loop, so the table must hold at least one row.
            List<VnnoxServer_UserDefinedServer> serverList = DALGeneral<VnnoxServer_UserDefinedServer>.GetInstance().GetModelList();
            VnnoxServer_UserDefinedServer lastServerModel = serverList[0];
            foreach (var item in serverList)
            {
                if (item.id > lastServerModel.id)
                {
                    lastServerModel = item;
                }
            }
            return lastServerModel.name;
        }
        /// <summary>
        /// 获取上次添加的ICare
        /// </summary>
        /// <returns></returns>
        public ServerAddress GetLastCareServerNameFromDB()
        {
            // Uses the same highest-id selection for Care rows and returns the result as a
            // user-defined ServerAddress carrying the stored URL.
            List<CareServer_UserDefinedServer> serverList = DALGeneral<CareServer_UserDefinedServer>.GetInstance().GetModelList();
            CareServer_UserDefinedServer lastServerModel = serverList[0];
            foreach (var item in serverList)
            {
                if (item.id > lastServerModel.id)
                {
                    lastServerModel = item;
                }
            }
            return new ServerAddress() { Name = lastServerModel.name, Url = lastServerModel.url, IsUserDefined = true };
        }
        /// <summary>
        /// 删除服务器
        /// </summary>
        /// <param name="name">服务器名称</param>
        /// <returns>boolding</returns>
        public bool DeleteServerFromDB(string name)
        {
            // Rows are matched by the Name column rather than by id.
            return DALGeneral<VnnoxServer_UserDefinedServer>.GetInstance().Delete(name, "Name");
        }
        /// <summary>
        /// 添加服务器
        /// </summary>
        /// <param name="name">服务器名称</param>
        /// <param name="url">服务器地址</param>
        /// <returns></returns>
        public bool AddServer(string name, string url)
        {
            // The server must pass CheckServer before it is stored, so an address that gives no
            // valid status reply is never saved.
            bool loginSuccess = CheckServer(url, name);
            if (!loginSuccess)
            {
                return false;
            }
            var instance = DALGeneral<VnnoxServer_UserDefinedServer>.GetInstance();
            VnnoxServer_UserDefinedServer server = new VnnoxServer_UserDefinedServer();
            server.name = name;
            server.url = url;
            instance.Add(server);
            return true;
        }
        /// <summary>
        /// 删除服务器
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool DeleteCareServerFromDB(string name)
        {
            return DALGeneral<CareServer_UserDefinedServer>.GetInstance().Delete(name, "Name");
        }
        /// <summary>
        /// 添加Care服务器
        /// </summary>
        /// <param name="name"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public bool AddCareServer(string name, string url)
        {
            // Unlike AddServer, no check is made against the server, and the method returns true
            // whenever Add does not throw.
            var instance = DALGeneral<CareServer_UserDefinedServer>.GetInstance();
            CareServer_UserDefinedServer server = new CareServer_UserDefinedServer();
            server.name = name;
            server.url = url;
            instance.Add(server);
            return true;
        }
        /// <summary>
        /// 检查服务器
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public bool CheckServer(string url, string serverName = "")
        {
            HttpHelper oHttpHelper = new HttpHelper();
            string str = "";
            // Appends /Rest/Host to the URL exactly as given; unlike GetPlayerList, there is no
            // retry with a scheme prefix.
            str = oHttpHelper.SendRequest(url + CHECKURL, "", "");
            if (str == "")
            {
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, "CheckServer str == null");
                return false;
            }
            // The response must begin exactly with {"status": and no leading whitespace before it
            // is parsed.
            Regex reg = new Regex("^{\"status\":");
            if (!reg.IsMatch(str))
            {
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, "CheckServer IsMatch false");
                return false;
            }
            object t = JsonConvert.iJsonConvert.DeserializeObject<ServerCheckJSON>(str);
            List<int> stus = ((ServerCheckJSON)t).Status;
            // Status 10000 in the first element means success; any other code is logged and the
            // server is rejected.
            if (stus[0] != 10000)
            {
                string error = stus[0].ToString();
                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, $"CheckServer {error} != 10000");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取播放器列表
        /// </summary>
        /// <param name="baseUrl">服务器地址</param>
        /// <param name="info">查询条件</param>
        public GetPlayerResponseJson GetPlayerList(string baseUrl, GetPlayerInfo info)
        {
            try
            {
                HttpHelper oHttpHelper = new HttpHelper();
                string str = oHttpHelper.SendRequest(baseUrl + GETPLAYERLISTURL, iJsonConvert.SerializeObject(info), "");
                if (str == "")
                {
                    str = oHttpHelper.SendRequest("http://" + baseUrl + GETPLAYERLISTURL, iJsonConvert.SerializeObject(info), "");
                }
                if (str == "")
                {
                    string bodydata = iJsonConvert.SerializeObject(info);

                    str = oHttpHelper.SendRequest("https://" + baseUrl + GETPLAYERLISTURL, bodydata, "");
                }

                // Any exception from the requests or from deserialization is swallowed and null is
                // returned.
                return iJsonConvert.DeserializeObject<GetPlayerResponseJson>(str);
            }
            catch (Exception ex)
            {
                
            }
            return null;
        }
        /// <summary>
        /// 获取播放器绑定情况
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public StandardStatus GetPlayerExist(string baseUrl, string info, string token)
        {
            HttpHelper oHttpHelper = new HttpHelper();
            // The token is sent as a raw "token:<value>" header string, with the same three-step
            // scheme fallback as GetPlayerList but no exception handling.
            string header = "token:" + token;
            string result = oHttpHelper.SendRequest(baseUrl + GETPLAYEREXISTURL, info, header);
            if (result == "")
            {
                result = oHttpHelper.SendRequest("http://" + baseUrl + GETPLAYEREXISTURL, info, header);
            }
            if (result == "")
            {
                result = oHttpHelper.SendRequest("https://" + baseUrl + GETPLAYEREXISTURL, info, header);
            }
            return iJsonConvert.DeserializeObject<StandardStatus>(result);
        }
        /// <summary>
        /// 绑定vnnox
        /// </summary>
        /// <param name="scModel"></param>
        /// <param name="vnnoxConfig"></param>
        /// <param name="isNew"></param>
        public void BindVnnoxServer(ScreenProtoModel scModel, VnnoxConfigJSON vnnoxConfig, bool isNew)
        {
            // The token is taken from vnnoxConfig.Data, so the caller's config needs Data
            // populated before binding.
            _vnnoxInfo = vnnoxConfig;
            VnnoxManager oVnnoxManager = new VnnoxManager();
            ServerInfo input = new ServerInfo();
            input.BaseUrl = vnnoxConfig.BaseUrl;
            input.Username = vnnoxConfig.UserName;
            input.Password = vnnoxConfig.Password;
            input.ServerMessage = new ServerPlayerList();
            input.ServerMessage.Token = vnnoxConfig.Data.Token;
            input.ServerMessage.PlayerList = new List<PlayerInfo>();
            PlayerInfo player = new PlayerInfo();
            // A selected player with no identifier gets one requested from the server, and the
            // first one returned is used. If that request fails, the error callback fires and the
            // bind is abandoned.
            if (vnnoxConfig.SelectedPlayer.Identifier != null && vnnoxConfig.SelectedPlayer.Identifier != "")
            {
                player.Identifier = vnnoxConfig.SelectedPlayer.Identifier;
            }
            else
            {
                List<string> identifierList = GetPlayerIdentifierList(vnnoxConfig.BaseUrl, vnnoxConfig.Data.Token);
                if (identifierList is null)
                {
                    OnBinfVnnoxError(new ResultInfo<object>() { Description = ResourceDictionaryManager.GetResource("SC_Info_GetIdentifyFailed") });
                    return;
                }
                player.Identifier = identifierList[0];
            }
            if (isNew)
            {
                // For a new player the URL-encoded name is appended after "##"; for example,
                // identifier abc and name Hall 1 give abc##Hall+1.
                player.Identifier = player.Identifier + "##" + HttpUtility.UrlEncode(vnnoxConfig.SelectedPlayer.Name);
            }
            else
            {
                player.Identifier = player.Identifier;
            }
            player.IsUsed = vnnoxConfig.SelectedPlayer.IsUsed;
            player.Name = vnnoxConfig.SelectedPlayer.Name;
            player.PlayerIdentifier = vnnoxConfig.SelectedPlayer.PlayerIdentifier;
            input.ServerMessage.PlayerList.Add(player);
            // BindServer reports through OnBinfVnnoxSuccess or OnBinfVnnoxError. This method then
            // polls _isVnnoxBindFinish once a second and returns after at most about ten seconds,
            // whether or not a result has arrived.
            oVnnoxManager.BindServer(scModel.Sn, input, OnBinfVnnoxSuccess, OnBinfVnnoxError, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
            //等待完成
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(1000);
                if (_isVnnoxBindFinish)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// 绑定vnnox失败
        /// </summary>
        /// <param name="obj"></param>
        private void OnBinfVnnoxError(ResultInfo<Object> obj)
        {
            // The event is raised and the flag set on the WPF dispatcher, so listeners run on the
            // UI thread; the message is the error code concatenated directly with the description.
            System.Windows.Application.Current.Dispatcher.InvokeAsync(new Action(delegate
            {
                BindingVnnoxEvent?.Invoke(false, obj.ErrorCode.ToString() + obj.Description);
                _isVnnoxBindFinish = true;
            }));
        }
        /// <summary>
        /// 绑定vnnox成功
        /// </summary>
        /// <param name="obj"></param>
        private void OnBinfVnnoxSuccess(ResultInfo<Object> obj)
        {
            // Reports success with an empty description, then marks the bind as finished.
            System.Windows.Application.Current.Dispatcher.InvokeAsync(new Action(delegate
            {
                BindingVnnoxEvent?.Invoke(true, "");
                _isVnnoxBindFinish = true;
            }));
        }
        /// <summary>
        /// 从终端获取信息
        /// </summary>
        /// <param name="scModel"></param>
        public void GetVnnoxConfigFromTerminal(ScreenProtoModel scModel, VnnoxConfigJSON vnnoxConfig, ObservableCollection<ServerAddress> vnnoxServerList)
        {
            // Stores the target objects for the callbacks and returns at once; the results arrive
            // later through OnGetVnnoxConfigSuccess or OnGetVnnoxConfigError.
            _vnnoxInfo = vnnoxConfig;
            _vnnoxServerList = vnnoxServerList;
            VnnoxManager oVnnoxManager = new VnnoxManager();
            oVnnoxManager.GetVnnoxServerInfo(scModel.Sn, OnGetVnnoxConfigSuccess, OnGetVnnoxConfigError, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
        }
        /// <summary>
        /// 获取终端数据失败
        /// </summary>
        /// <param name="obj"></param>
        private void OnGetVnnoxConfigError(ResultInfo<Object> obj)
        {
            // Raises the event with null and false, then marks the config both complete and
            // failed; unlike the success path, this runs directly on the thread that invokes the
            // callback.
            ChangeSelectEvent?.Invoke(null, false);
            _vnnoxInfo.IsComplete = true;
            _vnnoxInfo.IsFailed = true;
        }
        /// <summary>
        /// 获取终端数据成功
        /// </summary>
        /// <param name="obj"></param>
        private void OnGetVnnoxConfigSuccess(ResultInfo<TerminalVnnoxConfig> obj)
        {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(new Action(delegate
            {
                TerminalVnnoxConfig config = obj.t;
                // An unbound terminal clears the config through DataReset and completes without
                // raising ChangeSelectEvent.
                if (config.IsBind == false)
                {
                    //没有绑定
                    _vnnoxInfo.DataReset();
                    _vnnoxInfo.IsComplete = true;
                    return;
                }
                _vnnoxInfo.IsBind = config.IsBind;
                _vnnoxInfo.ErrorDescription = config.ErrorDescription;
                _vnnoxInfo.BaseUrl = config.BaseUrl;
                _vnnoxInfo.ServerPlayerName = config.ServerPlayerName;
                _vnnoxInfo.Password = config.Password;
                _vnnoxInfo.UserName = config.UserName;
                bool found = false;
                // With an empty server list, the terminal's BaseUrl is offered as a new
                // ServerAddress built from that URL.
                if (_vnnoxServerList.Count == 0)
                {
                    ChangeSelectEvent?.Invoke(new ServerAddress(_vnnoxInfo.BaseUrl, _vnnoxInfo.BaseUrl, false));
                }
                else
                {
                    //查找服务器
                    foreach (var item in _vnnoxServerList)
                    {
                        if (item.Url == _vnnoxInfo.BaseUrl)
                        {
                            //找到了
                            ChangeSelectEvent?.Invoke(item);
                            found = true;
                        }
                    }
                    //服务器列表没有
                    if (!found)
                    {
                        // When nothing matches, a new address is raised with Name and Url both set
                        // to BaseUrl.
                        ChangeSelectEvent?.Invoke(new ServerAddress()
                        {
                            Name = _vnnoxInfo.BaseUrl,
                            Url = _vnnoxInfo.BaseUrl,
                        });
                    }
                }


                //查找播放器
                if (_vnnoxInfo.Data.PlayerList.Count != 0)
                {
                    // The terminal's first player is looked up by Identifier among the players
                    // already in Data; a hit selects that existing object and keeps the current
                    // list.
                    foreach (var item in _vnnoxInfo.Data.PlayerList)
                    {
                        if (item.Identifier == config.Data.PlayerList[0].Identifier)
                        {
                            _vnnoxInfo.SelectedPlayer = item;
                            _vnnoxInfo.IsComplete = true;
                            return;
                        }
                    }
                }
                // Otherwise Data is replaced by a new one holding only the terminal's player and
                // token; a bound terminal is expected to report at least one player.
                PlayerJSON player = new PlayerJSON();
                player.Identifier = config.Data.PlayerList[0].Identifier;
                player.IsUsed = config.Data.PlayerList[0].IsUsed;
                player.Name = config.Data.PlayerList[0].Name;
                player.PlayerIdentifier = config.Data.PlayerList[0].PlayerIdentifier;
                PlayerJSONData _data = new PlayerJSONData();
                _data.Token = config.Data.Token;
                _data.PlayerList.Add(player);
                _vnnoxInfo.SelectedPlayer = player;
                _vnnoxInfo.Data = _data;
                // On each success path, IsComplete is set only after all the other fields have
                // been updated.
                _vnnoxInfo.IsComplete = true;
            }));
        }
        /// <summary>
        /// 获取iCare信息
        /// </summary>
        /// <param name="sn"></param>
        public void GetICareConfigInfo(string sn, CareInfo careInfo)
        {
            _careInfo = careInfo;
            // Language defaults to Chinese and only EN switches it to English, so JP, KR, ES and
            // FR also request Chinese.
            LanguageType languageType = LanguageType.Chinese;
            if (ConfigFileManager.GetValueByKey("CurrentLanguage") == "ZH")
            {
                languageType = LanguageType.Chinese;
            }
            else if (ConfigFileManager.GetValueByKey("CurrentLanguage") == "EN")
            {
                languageType = LanguageType.English;
            }
            // The screen is looked up by serial number to get its IP, HTTPS port and token for the
            // request.
            ScreenProtoModel scModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            CareManager andon = new CareManager();
            andon.GetCareConfig(scModel.Sn, languageType, OnGetICareInfoSuccess, OnGetICareInfoError, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
        }
        /// <summary>
        /// 获取care信息成功
        /// </summary>
        /// <param name="obj"></param>
        private void OnGetICareInfoSuccess(ResultInfo<DAL.Player.Access.Care.CareConfiguation> obj)
        {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(new Action(delegate
            {
                // Copies the user name, connection state and online flag into the shared CareInfo,
                // then raises ChangeCareSelectEvent with only the node URL before marking
                // completion.
                CareConfiguation careInfo = obj.t;
                _careInfo.UserName = careInfo.UserName;
                _careInfo.IsConnect = careInfo.State;
                _careInfo.IsOnline = careInfo.IsOnline;
                ChangeCareSelectEvent.Invoke(new ServerAddress() { Url = careInfo.Url });
                _careInfo.IsComplete = true;
            }));
        }
        /// <summary>
        /// //获取care失败
        /// </summary>
        /// <param name="obj"></param>
        private void OnGetICareInfoError(ResultInfo<object> obj)
        {
            // Raises the event with null and false, then marks CareInfo both complete and failed.
            ChangeCareSelectEvent?.Invoke(null, false);
            _careInfo.IsComplete = true;
            _careInfo.IsFailed = true;
        }
        /// <summary>
        /// 设置care配置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="careInfo"></param>
        public void SetIcareConfigInfo(string sn, CareInfo careInfo, Action<bool, string> onCareApplyResult)
        {
            _careInfo = careInfo;
            _onCareApplyResult = onCareApplyResult;
            if (careInfo.SelectUrl.Url == "" && careInfo.UserDefinedUrl != "")
                careInfo.SelectUrl.Url = careInfo.UserDefinedUrl;
            if (careInfo.SelectUrl.Url.StartsWith("http://"))
                careInfo.SelectUrl.Url = careInfo.SelectUrl.Url.Substring(7, careInfo.SelectUrl.Url.Length - 7);
            if (careInfo.SelectUrl.Url.StartsWith("https://"))
                careInfo.SelectUrl.Url = careInfo.SelectUrl.Url.Substring(8, careInfo.SelectUrl.Url.Length - 8);
            // The configuration sent to the terminal is built from the cleaned URL and the user
            // name.
            CareConfig config = new CareConfig(true, careInfo.SelectUrl.Url, careInfo.UserName);
            CareManager c = new CareManager();
            ScreenProtoModel scModel = ScreenProtoStore.GetInstance().GetScreen(sn);
            // Waits in the same way as BindVnnoxServer: up to ten one-second sleeps, ending early
            // once a callback sets _isCareBindFinish.
            c.SetCareConfig(scModel.Sn, config, OnSetCareConfigSuccess, OnSetCareConfigFailed, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
            //等待完成
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(1000);
                if (_isCareBindFinish)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// 设置care配置
        /// </summary>
        /// <param name="obj"></param>
        private void OnSetCareConfigSuccess(ResultInfo<object> obj)
        {
            // Marks the node online and reports success with an empty message.
            if (_onCareApplyResult != null)
            {
                _isCareBindFinish = true;
                _careInfo.IsOnline = true;
                this._onCareApplyResult?.Invoke(true, "");
            }
        }
        /// <summary>
        /// 设置care配置失败
        /// </summary>
        /// <param name="obj"></param>
        private void OnSetCareConfigFailed(ResultInfo<object> obj)
        {
            if (_onCareApplyResult != null)
            {
                _isCareBindFinish = true;
                _careInfo.IsOnline = false;
                // The error code is translated into a display string, which overwrites
                // obj.Description before it is passed on.
                obj.Description = ErrorCodeConvertToInfo.GetInfo(obj.ErrorCode);
                this._onCareApplyResult?.Invoke(false, obj.Description);
            }
        }

        /// <summary>
        /// 创建本地Json文件
        /// </summary>
        public void CreateHostJson(string filePath)
        {
            // Seed content in the two-line layout that GetCloudList and GetCareCloudList read.
            // Line one holds language keys with label/node pairs; line two holds a code plus a
            // data array of Care nodes.
            string VnnonJson = "{\"en\":[{\"label\":\"China\",\"node\":\"api-cn.signage-cloud.example\"},{\"label\":\"American\",\"node\":\"api-us.signage-cloud.example\"},{\"label\":\"Europe\",\"node\":\"api-eu.signage-cloud.example\"},{\"label\":\"Australia\",\"node\":\"api-au.signage-cloud.example\"}],\"zh-cn\":[{\"label\":\"中国\",\"node\":\"api-cn.signage-cloud.example\"},{\"label\":\"美国\",\"node\":\"api-us.signage-cloud.example\"},{\"label\":\"欧洲\",\"node\":\"api-eu.signage-cloud.example\"},{\"label\":\"澳大利亚\",\"node\":\"api-au.signage-cloud.example\"}]}";
            string CareJson = "{\"code\": 0,\"data\": [{\"label\": \"American\",\"node\": \"care-us.monitor-cloud.example\"},{\"label\": \"China\",\"node\": \"care.monitor-cloud.example\"},{\"label\": \"Singapore\",\"node\": \"care-sg.monitor-cloud.example\"}]}";
            try
            {
                // File.Create replaces any existing file, and any exception during writing is
                // swallowed.
                FileStream content = File.Create(filePath);
                StreamWriter sw = new StreamWriter(content);
                sw.WriteLine(VnnonJson);
                sw.WriteLine(CareJson);
                sw.Close();
                content.Close();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 获取播放器标识
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="token"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public List<string> GetPlayerIdentifierList(string baseUrl, string token, int number = 1)
        {
            HttpHelper oHttpHelper = new HttpHelper();
            // Builds the request body from number; the default of 1 gives {"number":1}.
            string data = "{\"number\":" + number.ToString() + "}";
            string header = "token:" + token;
            string result = oHttpHelper.SendRequest(baseUrl + GETIDENTIFIERLISTURL, data, header);
            // An empty response, a parse failure, a null result or a first status other than 10000
            // all return null, which BindVnnoxServer treats as failure.
            if (result == "")
            {
                return null;
            }
            PlayerIdentifierData _data = null;
            try
            {
                _data = iJsonConvert.DeserializeObject<PlayerIdentifierData>(result);
            }
            catch (Exception ex)
            {

            }
            if (_data is null)
            {
                return null;
            }
            if (_data.Status[0] != 10000)
            {
                return null;
            }
            // On success the server's identifier list is returned as is, and BindVnnoxServer takes
            // its first element.
            return _data.Data.IdentifierList;
        }
        public void CheckServerOldOrNew(ObservableCollection<ServerAddress> vnnoxServerList)
        {
            // Probes every VNNOX entry in parallel and blocks until all probes finish; each posts
            // its own URL to /Rest/bindUrl. An empty reply marks the entry old, a reply containing
            // [10000] marks it new, and any other reply leaves IsNew unchanged. IsNew is written
            // from worker threads.
            Parallel.ForEach(vnnoxServerList, item =>
            {
                HttpHelper OHttpHelper = new HttpHelper();
                LogHelper.log.Info("Start" + item.Url);
                string result = OHttpHelper.SendRequest(item.Url + "/Rest/bindUrl", iJsonConvert.SerializeObject(new OnlyUrl(item.Url)), "");
                LogHelper.log.Info("End" + item.Url);
                if (result== "")
                {
                    item.IsNew = false;
                    return;
                }
                if (result.IndexOf("[10000]") != -1)
                {
                    item.IsNew = true;
                }
                return;
            });
        }

        public string UpperUrlEncode(string str)
        {
            // Encodes one character at a time and uppercases only real escapes; a character whose
            // encoding is one character long is kept as the original. For example, "a b/" keeps
            // 'a', keeps the space (UrlEncode turns it into "+", a single character), and turns
            // '/' into "%2F", giving "a b%2F".
            StringBuilder builder = new StringBuilder();
            string temp = str;
            for (int i = 0; i < temp.Length; i++)
            {
                char t = temp[i];
                if (HttpUtility.UrlEncode(t.ToString()).Length > 1)
                {
                    builder.Append(HttpUtility.UrlEncode(t.ToString()).ToUpper());
                }
                else
                {
                    builder.Append(t);
                }
            }
            return builder.ToString();
        }

    }
}
