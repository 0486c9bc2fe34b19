namespace Evtavo.Platform.Enums
{
	/// <summary>
	/// Single member with value 0, which is also the default of any unset field.
	/// </summary>
	public enum ConfigFileType : byte
	{
		DefaultConfigFile
	}
}
