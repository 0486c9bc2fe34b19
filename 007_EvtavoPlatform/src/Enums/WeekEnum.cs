/*
 * Day bit flags combined with OR; EveryDay (127) sets all seven days.
 */
using System;

namespace Evtavo.Platform.Enums
{
    [Flags]
    public enum WeekEnum
    {
        Sunday = 1,
        Monday = 2,
        Tuesday=4,
        Wendnesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        EveryDay = 127,
    }
}
