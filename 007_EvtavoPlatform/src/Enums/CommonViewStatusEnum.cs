namespace Evtavo.Platform.Enums
{
	/// <summary>
	/// Members are implicit from 0, so reordering them changes stored or compared values.
	/// </summary>
	public enum CommonViewStatusEnum
	{
		Normal,
		TerminalUnConnected,
		ReadOvertime,
		ReadFailed,
		Reading,
		ModelUnSupport,
		EmptyTerminalList,
		NotMulti,
		// Nothing to show in the part page.
		NoContent
	}
}
