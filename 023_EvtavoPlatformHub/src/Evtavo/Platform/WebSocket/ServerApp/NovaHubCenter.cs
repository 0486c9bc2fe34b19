using Newtonsoft.Json;
using Evtavo.Platform.Hub;
using Evtavo.Platform.Hub.Unity;
using Evtavo.Public.Net.Common;
using System;
using System.Collections.Generic;

namespace Evtavo.Platform.WebSocket.ServerApp
{
    using JsonConvert = Newtonsoft.Json.JsonConvert;
    public class NovaHubCenter : HubBaseModel
    {
        /// <summary>
        /// 创新王料引擎配送
        /// </summary>
        /// <param name="JsonString">传输的JSON数据</param>
        /// <param name="key">连接ID</param>
        /// <param name="callBack">回调JSON数据</param>
        /// <param name="modelDate">终端数据（ip、port、token）</param>
        /// <returns></returns>
        public string NovaDistribute(string JsonString, string key, Action<string, string> callBack, string modelDate = "")
        {
            string _jsonBack = "";
            NovaHubModel _Model = null;
            try
            {
                // The whole request is parsed here, and the dispatch key is the numeric Action as
                // text, e.g. 3 resolves the handler registered under "3". An unknown number makes
                // Resolve throw, and the catch below answers the sender with the error.
                _Model = JsonConvert.DeserializeObject<NovaHubModel>(JsonString);
                IHubDao _Dao = Bootstrapper.Resolve<IHubDao>(_Model.Action.ToString());
                var _tProtocols = JsonConvert.DeserializeObject<TProtocols>(_Model.Data);
                // The connection ID overwrites any Key sent by the client, so a handler starts
                // from the sender's connection.
                _tProtocols.Key = key;
                _Dao.SendMessage(_tProtocols, modelDate, (tP) =>
                {
                    // The original request is parsed again for each reply, so GId and Action echo
                    // the request and only Data is replaced.
                    var _JM = JsonConvert.DeserializeObject<NovaHubModel>(JsonString);
                    _JM.Data = JsonConvert.SerializeObject(tP);
                    var _JsonString = JsonConvert.SerializeObject(_JM);
                    // The reply goes to tP.Key, which the handler may set to a connection other
                    // than the sender.
                    callBack?.Invoke(_JsonString, tP.Key);
                });
            }
            catch (Exception ex)
            {
                // A request that fails is answered like a reply: the request (when it was read) with Data
                // replaced, here by one failed transaction carrying the error.
                var _JM = _Model ?? new NovaHubModel();
                _JM.Data = JsonConvert.SerializeObject(new TProtocols() { Key = key, TransactionList = new List<TProtocol>() { new TProtocol() { IsSuccess = 0, ErrorCode = StatusCode.ERROR, ErrorDESC = ex.Message } } });
                _jsonBack = JsonConvert.SerializeObject(_JM);
                callBack?.Invoke(_jsonBack, key);
            }
            // This is empty unless the request failed, when it is the error reply also sent through
            // callBack; other replies arrive only through callBack.
            return _jsonBack;
        }
    }
}
