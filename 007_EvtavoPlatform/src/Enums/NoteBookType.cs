/*
 * Byte notebook kinds: Local 0, the default, and Remote 1.
 */
namespace Evtavo.Platform.Enums
{
	public enum NoteBookType : byte
	{
		Local = 0,
		Remote
	}
}
