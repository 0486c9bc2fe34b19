namespace Evtavo.Platform.Global
{
    // The other names callers give ConfigFileManager's file selectors; the values are the selectors
    // (0 user settings, 1 system info, 4 the stand-alone player, kept in V mode's file).

    public enum ProfileType
    {
        LocalUser = 0
    }

    public enum ConfigFileLocationEnum
    {
        VplayerConfigFile = 4
    }

    public enum EnConfigType
    {
        StandAloneConfigFile = 4
    }

    /// <summary>DEFAULT reads the user's settings, ODM the system info (title, version, addresses).</summary>
    public enum EncryptedTypeEnum
    {
        DEFAULT = 0,
        ODM = 1
    }
}
