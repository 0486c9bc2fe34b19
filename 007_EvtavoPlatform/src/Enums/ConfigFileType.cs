namespace Evtavo.Platform.Global
{
	/// <summary>
	/// Which key/value file a ConfigFileManager call reads or writes. DefaultConfigFile (0) is the
	/// user's settings and the default of any unset field; members that share a value name the same file.
	/// </summary>
	public enum ConfigFileType : byte
	{
		DefaultConfigFile,
		Personal = 0,
		UserConfig = 1,
		Setting = 1,
		Local = 4,
		PCInfo = 6,
		SysConfig = 8
	}
}
