/*
 * Weather sources numbered from 1; a zero value names neither member.
 */
namespace Evtavo.Platform.Enums
{
    public enum WeatherSourceEnum
    {
        hefeng = 1,
        yahoo = 2
    }
}
