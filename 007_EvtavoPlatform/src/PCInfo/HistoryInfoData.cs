namespace Evtavo.Platform.PCInfo
{
    /// <summary>
    /// One entry of the PC info history (InfoTimeHelper.GetHistory/AddHistory). Nothing in the
    /// program writes an entry, so it carries no fields of its own.
    /// </summary>
    public class HistoryInfoData
    {
    }
}
