/*
 * Numbers storage device kinds ExternalSD, InternalSD and UDisk as 0, 1 and 2.
 */
namespace Evtavo.Platform.DAL.Player.Access.Model
{
    public enum StorageDeviceType
    {
        ExternalSD = 0,
        InternalSD = 1,
        UDisk = 2
    }
}
