using Newtonsoft.Json;

namespace Evtavo.Platform.Configs
{
	/// <summary>
	/// Receiver card capability flags read from JSON; all default to false when absent.
	/// </summary>
	public class ReceiveCardClass
	{
		/// <summary>
		/// 是否支持接收卡
		/// </summary>
		[JsonProperty("IsSupport")]
		public bool IsSupport { get; set; } = false;

		/// <summary>
		/// 支持接收卡配置信息
		/// </summary>
		[JsonProperty("Config")]
		public bool Config { get; set; } = false;

		/// <summary>
		/// 支持接收卡温度
		/// </summary>
		[JsonProperty("Temperature")]
		public bool Temperature { get; set; } = false;

		/// <summary>
		/// 是否支持产品
		/// </summary>
		[JsonProperty("IsSupportProduct")]
		public bool IsSupportProduct { get; set; } = false;
	}
}
