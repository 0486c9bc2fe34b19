/*
 * Holds the values a weather widget displays: text for weather, temperatures, wind power and
 * humidity, a caption string for each, per-item Visibility switches, colour strings and an
 * underline flag. Every property is a plain dependency property with no logic, except
 * IsTextUnderLine. Its change callback sets TextDecorationCollection to the underline decoration
 * or to null. Values flow one way, from the caller's bindings or setters into these properties,
 * and this class contains no drawing code of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// It derives from Control with no overrides, so all of its appearance comes from the applied
    /// template.
    /// </summary>
    public class WeatherWidgetControl : Control
    {
        /// <summary>
        /// The CLR wrappers only forward to GetValue and SetValue. WPF bindings, styles and XAML
        /// write the dependency properties directly, so logic placed in these setters would be
        /// skipped.
        /// </summary>
        public string FixedText
        {
            get { return (string)GetValue(FixedTextProperty); }
            set { SetValue(FixedTextProperty, value); }
        }

        public string Weather
        {
            get { return (string)GetValue(WeatherProperty); }
            set { SetValue(WeatherProperty, value); }
        }

        public string Temperature 
        {
            get { return (string)GetValue(TemperatureProperty); }
            set { SetValue(TemperatureProperty, value); }
        }

        public string WindPower 
        {
            get { return (string)GetValue(WindPowerProperty); }
            set { SetValue(WindPowerProperty, value); }
        }

        /// <summary>
        /// CurTemperature is kept apart from Temperature with its own caption and Visibility. Both
        /// are plain strings, so units and formatting are whatever the caller supplies.
        /// </summary>
        public string CurTemperature
        {
            get { return (string)GetValue(CurTemperatureProperty); }
            set { SetValue(CurTemperatureProperty, value); }
        }

        public string Humidity
        {
            get { return (string)GetValue(HumidityProperty); }
            set { SetValue(HumidityProperty, value); }
        }

        /// <summary>
        /// SingleLineText has its own switch, SingleLineVisibility, like the other text items.
        /// </summary>
        public string SingleLineText
        {
            get { return (string)GetValue(SingleLineTextProperty); }
            set { SetValue(SingleLineTextProperty, value); }
        }

        /// <summary>
        /// The wrapper name matches the name registered for TextColorProperty, which is
        /// TextForColor. Bindings must use that name, not the field's name.
        /// </summary>
        public string TextForColor
        {
            get { return (string)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// Colours are held as strings and are not parsed or checked here, so a null or malformed
        /// value is passed on unchanged.
        /// </summary>
        public string BackgroundColor
        {
            get { return (string)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        /// <summary>
        /// All visibility switches default to Visible, so every item shows until a caller sets it
        /// to Collapsed or Hidden.
        /// </summary>
        public Visibility FixedTextVisibility
        {
            get { return (Visibility)GetValue(FixedTextVisibilityProperty); }
            set { SetValue(FixedTextVisibilityProperty, value); }
        }

        public Visibility WeatherVisibility
        {
            get { return (Visibility)GetValue(WeatherVisibilityProperty); }
            set { SetValue(WeatherVisibilityProperty, value); }
        }

        public Visibility TempVisibility
        {
            get { return (Visibility)GetValue(TempVisibilityProperty); }
            set { SetValue(TempVisibilityProperty, value); }
        }

        public Visibility WindPowerVisibility
        {
            get { return (Visibility)GetValue(WindPowerVisibilityProperty); }
            set { SetValue(WindPowerVisibilityProperty, value); }
        }

        public Visibility CurTempVisibility
        {
            get { return (Visibility)GetValue(CurTempVisibilityProperty); }
            set { SetValue(CurTempVisibilityProperty, value); }
        }

        public Visibility HumidityVisibility
        {
            get { return (Visibility)GetValue(HumidityVisibilityProperty); }
            set { SetValue(HumidityVisibilityProperty, value); }
        }

        public Visibility SingleLineVisibility
        {
            get { return (Visibility)GetValue(SingleLineVisibilityProperty); }
            set { SetValue(SingleLineVisibilityProperty, value); }
        }

        /// <summary>
        /// These caption strings are spelt Lable in both the wrapper and the registered name.
        /// Bindings go by the registered name, so renaming only the wrapper would not change the
        /// binding path.
        /// </summary>
        public string WeatherLable
        {
            get { return (string)GetValue(WeatherLableProperty); }
            set { SetValue(WeatherLableProperty, value); }
        }

        public string TempLable
        {
            get { return (string)GetValue(TempLableProperty); }
            set { SetValue(TempLableProperty, value); }
        }

        public string WindPowerLable
        {
            get { return (string)GetValue(WindPowerLableProperty); }
            set { SetValue(WindPowerLableProperty, value); }
        }

        public string CurTempLable
        {
            get { return (string)GetValue(CurTempLableProperty); }
            set { SetValue(CurTempLableProperty, value); }
        }

        public string HumidityLable
        {
            get { return (string)GetValue(HumidityLableProperty); }
            set { SetValue(HumidityLableProperty, value); }
        }

        /// <summary>
        /// This is normally driven by IsTextUnderLine. A value set here directly stays only until
        /// IsTextUnderLine next changes and overwrites it.
        /// </summary>
        public TextDecorationCollection TextDecorationCollection
        {
            get { return (TextDecorationCollection)GetValue(TextDecorationCollectionProperty); }
            set { SetValue(TextDecorationCollectionProperty, value); }
        }

        /// <summary>
        /// The flag defaults to false. Because the callback runs only when the value changes,
        /// TextDecorationCollection stays null until this is first set to true.
        /// </summary>
        public bool IsTextUnderLine
        {
            get { return (bool)GetValue(IsTextUnderLineProperty); }
            set { SetValue(IsTextUnderLineProperty, value); }
        }

        /// <summary>
        /// Text values default to null.
        /// </summary>
        public static readonly DependencyProperty FixedTextProperty =
            DependencyProperty.Register("FixedText", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty WeatherProperty =
            DependencyProperty.Register("Weather", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty TemperatureProperty =
            DependencyProperty.Register("Temperature", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty WindPowerProperty =
            DependencyProperty.Register("WindPower", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty CurTemperatureProperty =
            DependencyProperty.Register("CurTemperature", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty HumidityProperty =
            DependencyProperty.Register("Humidity", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SingleLineTextProperty =
            DependencyProperty.Register("SingleLineText", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty TextColorProperty =
            DependencyProperty.Register("TextForColor", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty BackgroundColorProperty =
            DependencyProperty.Register("BackgroundColor", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty FixedTextVisibilityProperty =
            DependencyProperty.Register("FixedTextVisibility", typeof(Visibility), typeof(WeatherWidgetControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty WeatherVisibilityProperty =
            DependencyProperty.Register("WeatherVisibility", typeof(Visibility), typeof(WeatherWidgetControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty TempVisibilityProperty =
            DependencyProperty.Register("TempVisibility", typeof(Visibility), typeof(WeatherWidgetControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty WindPowerVisibilityProperty =
            DependencyProperty.Register("WindPowerVisibility", typeof(Visibility), typeof(WeatherWidgetControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CurTempVisibilityProperty =
            DependencyProperty.Register("CurTempVisibility", typeof(Visibility), typeof(WeatherWidgetControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty HumidityVisibilityProperty =
            DependencyProperty.Register("HumidityVisibility", typeof(Visibility), typeof(WeatherWidgetControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty SingleLineVisibilityProperty =
            DependencyProperty.Register("SingleLineVisibility", typeof(Visibility), typeof(WeatherWidgetControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty WeatherLableProperty =
            DependencyProperty.Register("WeatherLable", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty TempLableProperty =
            DependencyProperty.Register("TempLable", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty WindPowerLableProperty =
            DependencyProperty.Register("WindPowerLable", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty CurTempLableProperty =
            DependencyProperty.Register("CurTempLable", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        public static readonly DependencyProperty HumidityLableProperty =
            DependencyProperty.Register("HumidityLable", typeof(string), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        /// <summary>
        /// It has no change callback and only stores what the IsTextUnderLine callback or a caller
        /// writes.
        /// </summary>
        public static readonly DependencyProperty TextDecorationCollectionProperty =
            DependencyProperty.Register("TextDecorationCollection", typeof(TextDecorationCollection), typeof(WeatherWidgetControl), new PropertyMetadata(null));

        /// <summary>
        /// This PropertyMetadata overload takes only the callback, so the default value is false,
        /// the default of bool.
        /// </summary>
        public static readonly DependencyProperty IsTextUnderLineProperty =
            DependencyProperty.Register("IsTextUnderLine", typeof(bool), typeof(WeatherWidgetControl), new PropertyMetadata(IsTextUnderLineChangedCallback));

        private static void IsTextUnderLineChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because the property is registered with WeatherWidgetControl as
            // owner.
            WeatherWidgetControl control = (WeatherWidgetControl)d;
            // Example: changing IsTextUnderLine from false to true stores
            // TextDecorations.Underline, and changing it back to false stores null, which removes
            // the decoration. The callback reads IsTextUnderLine rather than e.NewValue, and both
            // agree because the new value is already stored when the callback runs.
            control.TextDecorationCollection = control.IsTextUnderLine ? TextDecorations.Underline : null;
        }

        /// <summary>
        /// Static initializers run in textual order, so this instance is created only after every
        /// property above has been registered.
        /// </summary>
        private static WeatherWidgetControl _wwControl = new WeatherWidgetControl();
    }

}
