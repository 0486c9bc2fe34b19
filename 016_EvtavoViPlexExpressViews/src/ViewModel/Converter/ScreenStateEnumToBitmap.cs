/*
 * Converts a ScreenStateEnum into a status icon for bindings. LOGIN, LOGOUT and OFFLINE each get
 * their own PNG, and any other state gets an empty BitmapImage.
 */
using Evtavo.Platform.Enums;
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Evtavo.ViPlex.Express.Views.ViewModel.Converter
{
  class ScreenStateEnumToBitmap : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // A null value or a value of another type throws on this cast.
      var state = (ScreenStateEnum)value;
      switch (state)
      {
        case ScreenStateEnum.LOGIN:
          return new BitmapImage(new Uri("/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Online.png", UriKind.RelativeOrAbsolute));
        case ScreenStateEnum.LOGOUT:
          return new BitmapImage(new Uri("/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Logout.png", UriKind.RelativeOrAbsolute));
        case ScreenStateEnum.OFFLINE:
          return new BitmapImage(new Uri("/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Offline.png", UriKind.RelativeOrAbsolute));
        default:
          return new BitmapImage();
      }
    }

    /// <summary>
    /// Only one-way conversion is supported; converting back always returns null.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return null;
    }
  }
}
