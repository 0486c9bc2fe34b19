/*
 * Maps an OfficeDataType value to the name of a Visibility value for bindings. With no parameter
 * only Word gives "Visible". With a parameter, its lower-cased text picks which types show. Any
 * exception returns Collapsed as a Visibility value rather than as its string.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Evtavo.Platform.Enums;

namespace Evtavo.Platform.Converters
{
    public class OfficeTypeToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (parameter == null)
                {
                    // Excel, Ppt and any other value all collapse; only Word shows.
                    switch ((OfficeDataType)value)
                    {
                        case OfficeDataType.Word:
                            {
                                return Visibility.Visible.ToString();
                            }
                        case OfficeDataType.Excel:
                            {
                                return Visibility.Collapsed.ToString();
                            }
                        case OfficeDataType.Ppt:
                            {
                                return Visibility.Collapsed.ToString();
                            }
                        default:
                            {
                                return Visibility.Collapsed.ToString();
                            }
                    }

                }
                else
                {
                    // A null or non-enum value makes this cast throw, which the catch below turns
                    // into Collapsed.
                    OfficeDataType type1 = (OfficeDataType)value;
                    Visibility visble = Visibility.Collapsed;
                    // ToLower makes "W" equal "w". Text that matches no case, such as "p|w" or
                    // "w|e", leaves the default Collapsed.
                    switch (parameter.ToString().ToLower())
                    {
                        case "w":
                            {
                                if (type1 == OfficeDataType.Word)
                                {
                                    visble = Visibility.Visible;
                                }
                                break;
                            }
                        case "e":
                            {
                                if (type1 == OfficeDataType.Excel)
                                {
                                    visble = Visibility.Visible;
                                }
                                break;
                            }
                        case "p":
                            {
                                if (type1 == OfficeDataType.Ppt)
                                {
                                    visble = Visibility.Visible;
                                }
                                break;
                            }
                        case "w|p":
                            {
                                if (type1 == OfficeDataType.Ppt || type1 == OfficeDataType.Word)
                                {
                                    visble = Visibility.Visible;
                                }
                                break;
                            }
                    }

                    return visble.ToString();
                }

            }
            catch (Exception)
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns a bool that is true only for Visibility.Visible: the ternary gives 1 or 0, and
        /// the comparison with 0 turns that back into true or false. A value that is not a
        /// Visibility throws on the cast.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((Visibility)value == Visibility.Visible ? 1 : 0) != 0;
        }
    }
}
