/*
 * Holds two upgrade capability flags, false by default. DataContract makes Json.NET opt-in, so
 * each property needs its JsonProperty attribute to be serialized.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evtavo.Platform.Configs
{
	[DataContract]
	public class UpgradeConfig
	{
		public UpgradeConfig()
		{ }

		private bool _isSupportCheckValid;
		[JsonProperty("IsSupportCheckValid")]
		public bool IsSupportCheckValid
		{
			get { return _isSupportCheckValid; }
			set { _isSupportCheckValid = value; }
		}

		private bool _isSupportCustomUpdate;
		[JsonProperty("IsSupportCustomUpdate")]
		public bool IsSupportCustomUpdate
		{
			get { return _isSupportCustomUpdate; }
			set { _isSupportCustomUpdate = value; }
		}
	}
}
