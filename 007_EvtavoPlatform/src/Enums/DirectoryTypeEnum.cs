/*
 * Directory entry kinds: Driver 0, Folder 1, File 2.
 */
namespace Evtavo.Platform.Enums
{
	public enum DirectoryTypeEnum
	{
		Driver,
		Folder,
		File
	}
}
