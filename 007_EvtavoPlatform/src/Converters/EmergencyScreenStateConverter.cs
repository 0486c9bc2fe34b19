/*
 * Picks a status icon for a screen's connection state. OFFLINE, LOGOUT and LOGIN each map to their
 * own PNG resource. Null, values of other types and other enum values give null, so the bound
 * image shows nothing. Conversion back is not supported.
 */
using System;
using System.Windows.Data;
using Evtavo.Platform.Enums;
using System.Windows.Media.Imaging;

namespace Evtavo.Platform.Converters
{
    public class EmergencyScreenStateConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            if (value is ScreenStateEnum)
            {
                switch ((ScreenStateEnum)value)
                {
                    case ScreenStateEnum.OFFLINE:
                        {
                            // The relative URI names the resource assembly in its path. A new
                            // BitmapImage is built on every call, so bindings do not share image
                            // instances.
                            BitmapImage bitmapImage = new BitmapImage(new Uri("/Evtavo.ViPlex.Express.Views;component/Themes/Images/EmergencyChannel/CannotConnectState.png", UriKind.RelativeOrAbsolute));
                            return bitmapImage;
                        }
                    case ScreenStateEnum.LOGOUT:
                        {
                            BitmapImage bitmapImage = new BitmapImage(new Uri("/Evtavo.ViPlex.Express.Views;component/Themes/Images/EmergencyChannel/DisConnectedState.png", UriKind.RelativeOrAbsolute));
                            return bitmapImage;
                        }
                    case ScreenStateEnum.LOGIN:
                        {
                            BitmapImage bitmapImage = new BitmapImage(new Uri("/Evtavo.ViPlex.Express.Views;component/Themes/Images/EmergencyChannel/ConnectedState.png", UriKind.RelativeOrAbsolute));
                            return bitmapImage;
                        }
                    default:
                        return null;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
