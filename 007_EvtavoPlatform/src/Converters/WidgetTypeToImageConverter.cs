/*
 * Maps a widget type name to the resource path of its icon image. A null value or an unlisted name
 * gives null, meaning no icon. ConvertBack always returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Evtavo.Platform.Converters
{
    public class WidgetTypeToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            // Matching uses the value's ToString, so an enum or a string with the same name both
            // work. The comparison is exact and case-sensitive.
            switch (value.ToString())
            {
                case "PICTURE":
                    // These are component paths into the Evtavo.ViPlex.Express.Views assembly,
                    // so that assembly has to be loaded for them to resolve.
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/MediaP.png";

                case "GIF":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/GIF.png";

                case "VIDEO":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/MediaV.png";
      
                case "ARCH_TEXT":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/MediaT.png";
                    
                case "DIGITAL_CLOCK":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/Digital_Clock.png";
                case "SIMPLE_WEATHER":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/Simple_Weather.png";
                case "SIMPLE_RSS":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/Simple_RSS.png";
                case "RT_MEDIA":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/RealTimeMedia.png";
                case "COLORFUL_TEXT":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/ColorfulText.png";
                case "ANALOG_CLOCK":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/AnalogClock.png";
                // Unlike the other names, this one is mixed case and must be matched exactly as
                // written.
                case "OfficeControl":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/Office.png";
                case "COUNT_TIMER":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/Countdown.png";
                case "STREAM_MEDIA":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/Stream.png";

                case "HTML":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Container/html.png";
                // The HDMI icon comes from the Playlist/MediaAndToolIcon folder rather than
                // Container.
                case "HDMI":
                    return "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Playlist/MediaAndToolIcon/HDMI.png";
                // Any name not listed above, including a different casing, falls through to null.
                default:
                    return null;
            }
        }
        /// <summary>
        /// No type name is recovered; a two-way binding would receive null as the source value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
