/*
 * Holds sensor board flags. Without DataContract, Json.NET serializes every public property by
 * name, with or without JsonProperty.
 */
using Newtonsoft.Json;

namespace Evtavo.Platform.Configs
{
	public class SensorBoard
	{
		public SensorBoard()
		{ }
		public bool IsSupport { get; set; } = false;
		public bool SensorInfo { get; set; } = false;

		/// <summary>
		/// This is the only flag that defaults to true, so JSON that omits it leaves it true.
		/// </summary>
		private bool _isSupportProduct = true;
		[JsonProperty("IsSupportProduct")]
		public bool IsSupportProduct
		{
			get { return _isSupportProduct; }
			set { _isSupportProduct = value; }
		}

		private bool _isSupportSensorConfigUpdate;

		/// <summary>
		/// 是否支持更新传感器配置
		/// </summary>
		[JsonProperty("IsSupportSensorConfigUpdate")]
		public bool IsSupportSensorConfigUpdate
		{
			get { return _isSupportSensorConfigUpdate; }
			set { _isSupportSensorConfigUpdate = value; }
		}
	}
}
