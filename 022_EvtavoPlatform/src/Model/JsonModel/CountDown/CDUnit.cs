using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.CountDown
{
    /// <summary>
    /// 倒计时的一个单位（$Ud 天, $UH 时, $Um 分, $Us 秒）的显示文字
    /// </summary>
    public class CDUnit
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("plural")]
        public string Plural { get; set; }

        [JsonProperty("singular")]
        public string Singular { get; set; }

        [JsonProperty("zero")]
        public string Zero { get; set; }
    }
}
