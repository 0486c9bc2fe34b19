namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
	/// <summary>
	/// 调节条件类型
	/// </summary>
	public enum ConditionType
	{
        /// <summary>
        /// Timed condition; numbering starts at 1, so zero matches no named member.
        /// </summary>
        TYPE_TIMING = 1,

        TYPE_AUTO = 2,
	};
}
