using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Evtavo.Platform.Model.JsonModel.OnlineUG
{
    /// <summary>
    /// 升级包说明（线上升级信息的 upgradeDescription），按原样保存
    /// </summary>
    public class UGDescription
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Items { get; set; } = new Dictionary<string, JToken>();

        public override string ToString()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(Items);
        }
    }
}
