using Newtonsoft.Json;

namespace Evtavo.Platform.Configs
{
	/// <summary>
	/// Rotation capability; a missing JSON field leaves it unsupported.
	/// </summary>
	public class Rotation
	{
		[JsonProperty("IsSupport")]
		public bool IsSupport { get; set; } = false;
	}
}
