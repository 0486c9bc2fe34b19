/*
 * Maps screen and upgrade state enums to what WPF bindings display: a status icon, a highlight
 * brush, or a localized label. Each converter unboxes the bound value straight to its enum, so a
 * null value throws at the cast instead of reaching a default. The converters keep no state and
 * share nothing. ConvertBack returns null in all three, so they only serve one-way bindings.
 * Values that match no branch fall back to an empty image, a white brush, or an empty string.
 */
using System;
using Evtavo.Platform.Enums;
using System.Windows.Media.Imaging;
using System.Windows.Data;
using System.Windows.Media;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Upgrade.Converter
{
    /// <summary>
    /// Picks one of three icons from the screen's connection state.
    /// </summary>
    class ScreenStateEnumToBitmap : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var screenStateEnum = (ScreenStateEnum)value;
            switch (screenStateEnum)
            {
                case ScreenStateEnum.LOGIN:
                    {
                        // Each icon is loaded through a pack URI into the Views assembly's
                        // resources, so the image must be built into that assembly at this path. A
                        // new BitmapImage is created on every call rather than cached.
                        return
                          new BitmapImage(new Uri("/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Online.png",
                              UriKind.RelativeOrAbsolute));
                    }

                case ScreenStateEnum.LOGOUT:
                    {
                        return
                          new BitmapImage(new Uri("/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Logout.png",
                              UriKind.RelativeOrAbsolute));
                    }
                case ScreenStateEnum.OFFLINE:
                    {
                        return
                          new BitmapImage(new Uri("/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenMngt/Offline.png",
                              UriKind.RelativeOrAbsolute));
                    }

                // Any other state gets a BitmapImage with no source set, so no icon is shown.
                default:
                    return new BitmapImage();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }   

    /// <summary>
    /// Colors an upgrade row by outcome. Both success states share one RGB brush, and all three
    /// failure states share the (240, 70, 70) brush. Every in-progress or unlisted state is white.
    /// </summary>
    public class UpdateStateToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed again for each comparison and checked in order. For example,
            // BurnFailed fails the first two checks and returns the (240, 70, 70) brush. A state
            // added to the enum later turns white unless a branch is added here.
            if ((UpgradeStateEnum)value == UpgradeStateEnum.BurnSuccess)//烧录成功
            {
                return new SolidColorBrush(Color.FromRgb(0x60, 0xC6, 0x5D));
            }
            else if ((UpgradeStateEnum)value == UpgradeStateEnum.UpgradeSuccessed)//升级成功
            {
                return new SolidColorBrush(Color.FromRgb(0x60, 0xC6, 0x5D));
            }
            else if ((UpgradeStateEnum)value == UpgradeStateEnum.BurnFailed)//烧录失败
            {
                return new SolidColorBrush(Color.FromRgb(240, 70, 70));
            }
            else if ((UpgradeStateEnum)value == UpgradeStateEnum.UpgradeFailed)//升级失败
            {
                return new SolidColorBrush(Color.FromRgb(240, 70, 70));
            }
            else if ((UpgradeStateEnum)value == UpgradeStateEnum.DownLoadFailed)//下载失败
            {
                return new SolidColorBrush(Color.FromRgb(240, 70, 70));
            }
            return new SolidColorBrush(Colors.White);//其余状态
        }

        /// <summary>
        /// Returns null, so a two-way binding cannot write a brush back to an upgrade state.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Turns each upgrade state into display text looked up by key through
    /// ResourceDictionaryManager, so the label follows whichever resources that manager serves.
    /// </summary>
    public class UpgradeStateToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((UpgradeStateEnum)value == UpgradeStateEnum.UpgradeSuccessed)
            {
                return ResourceDictionaryManager.GetResource("UG_UpgradeSuccessed").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.DownLoading)
            {
                // Unlike the other lookups, this key carries the TD_ prefix. Keys are looked up
                // exactly as written, so renaming resources must keep this one in step.
                return ResourceDictionaryManager.GetResource("TD_Downloading").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.Upgrading)
            {
                return ResourceDictionaryManager.GetResource("UG_Upgrading").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.FileTransfer)
            {
                return ResourceDictionaryManager.GetResource("UG_FileTransfer").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.FileTransCompleted)
            {
                return ResourceDictionaryManager.GetResource("UG_FileTransCompleted").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.AboutToRestart)
            {
                return ResourceDictionaryManager.GetResource("UG_AboutToRestart").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.DownLoadFailed)
            {
                return ResourceDictionaryManager.GetResource("UG_DownLoadFail").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.UpgradeFailed)
            {
                return ResourceDictionaryManager.GetResource("UG_UpgradeFailed").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.Burnning)
            {
                return ResourceDictionaryManager.GetResource("UG_Burnning").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.BurnFailed)
            {
                return ResourceDictionaryManager.GetResource("UG_BurnFailed").ToString();
            }
            if ((UpgradeStateEnum)value == UpgradeStateEnum.BurnSuccess)
            {
                return ResourceDictionaryManager.GetResource("UG_BurnSuccess").ToString();
            }
            // Any state without a branch, including ones added to the enum later, shows an empty
            // label.
            return "";
        }

        /// <summary>
        /// Returns null, so text cannot be parsed back into an upgrade state.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
