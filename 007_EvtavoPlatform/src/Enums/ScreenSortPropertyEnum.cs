namespace Evtavo.Platform.Enums
{
	/// <summary>
	/// ScreenName is 0, so it is the default sort property.
	/// </summary>
	public enum ScreenSortPropertyEnum
	{
        /// <summary>
        /// 按名称台
        /// </summary>
		ScreenName,
        /// <summary>
        /// 按IP
        /// </summary>
		IP
	}
}
