/*
 * A WPF one-way converter that maps a ScreenStateEnum to a status image. OFFLINE, LOGOUT and LOGIN
 * each select their own pack URI in the Views assembly, and a fresh BitmapImage is created on
 * every call.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Data;
using Evtavo.Platform.Enums;
using System.Globalization;

namespace Evtavo.Platform.Converters.ScreenMgmt
{
	public class ScreenStateConverter : IValueConverter
	{

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null binding value gets the offline image.
			if (value == null)
			{
				return new BitmapImage(new Uri(@"/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Offline.png", UriKind.RelativeOrAbsolute));
			}
			if (value is ScreenStateEnum)
			{
				ScreenStateEnum state = (ScreenStateEnum)value;
				switch (state)
				{
					case ScreenStateEnum.OFFLINE:
						return new BitmapImage(new Uri(@"/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Offline.png", UriKind.RelativeOrAbsolute));
					case ScreenStateEnum.LOGOUT:
						return new BitmapImage(new Uri(@"/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Logout.png", UriKind.RelativeOrAbsolute));
					case ScreenStateEnum.LOGIN:
						return new BitmapImage(new Uri(@"/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Online.png", UriKind.RelativeOrAbsolute));
				}
			}
			// Reached for non-enum values and for enum members not listed above, so any unknown
			// state shows as offline.
			return new BitmapImage(new Uri(@"/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Offline.png", UriKind.RelativeOrAbsolute));
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The image cannot be mapped back to a state, so bindings using this converter must
			// not be two-way.
			throw new NotSupportedException();
		}
	}
}
