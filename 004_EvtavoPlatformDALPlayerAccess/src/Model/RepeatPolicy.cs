/*
 * Selects the calendar unit a repeat follows (week, month or year day) as byte values 0 to 2.
 */
namespace Evtavo.Platform.DAL.Player.Access.Model
{
    public enum RepeatPolicy : byte
    {
        DayOfWeek = 0,
        DayOfMonth = 1,
        DayOfYear = 2
    }
}
