using System;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
    /// <summary>
    /// Turns the time fields of a cron expression "sec min hour ..." into "HH:mm:ss", the
    /// companion of CronToWeekConverter for the timed lists (reboot conditions, on/off plans).
    /// </summary>
    public class CronToTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var fields = value?.ToString().Split(' ');
            if (fields == null || fields.Length < 3)
                return null;
            return fields[2].PadLeft(2, '0') + ":" + fields[1].PadLeft(2, '0') + ":" + fields[0].PadLeft(2, '0');
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
