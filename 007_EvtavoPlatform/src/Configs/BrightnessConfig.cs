/*
 * Holds four boolean capability flags read from JSON, all false by default. With DataContract on
 * the class, Json.NET serializes only members marked with JsonProperty or DataMember, so any new
 * property needs such an attribute to be read or written.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evtavo.Platform.Configs
{
	/// <summary>
	/// 亮度配置
	/// </summary>
	[DataContract]
	public class BrightnessConfig
	{
		private bool _validity;

		/// <summary>
		/// 是否支持有效时长
		/// </summary>
		[JsonProperty("Validity")]
		public bool Validity
		{
			get { return _validity; }
			set { _validity = value; }
		}

		private bool _completeCron;

		/// <summary>
		/// 是否支持星期间隔
		/// </summary>
		[JsonProperty("CompleteCron")]
		public bool CompleteCron
		{
			get { return _completeCron; }
			set { _completeCron = value; }
		}

		private bool _floatValue;

		/// <summary>
		/// 是否支持浮点值
		/// </summary>
		[JsonProperty("FloatValue")]
		public bool FloatValue
		{
			get { return _floatValue; }
			set { _floatValue = value; }
		}

		private bool _supportPeriod;

		/// <summary>
		/// 是否支持周期
		/// </summary>
		[JsonProperty("SupportPeriod")]
		public bool SupportPeriod
		{
			get { return _supportPeriod; }
			set { _supportPeriod = value; }
		}
	}
}
