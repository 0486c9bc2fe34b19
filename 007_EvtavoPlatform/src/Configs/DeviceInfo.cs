/*
 * Holds one JSON flag. Under DataContract, Json.NET skips any member that has no JsonProperty or
 * DataMember.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evtavo.Platform.Configs
{
	[DataContract]
	public class DeviceInfo
	{
		private bool _Specifications;
		[JsonProperty("Specifications")]
		public bool Specifications
		{
			get { return _Specifications; }
			set { _Specifications = value; }
		}
	}
}
