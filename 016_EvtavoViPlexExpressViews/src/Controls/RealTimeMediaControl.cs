/*
 * Holds the settings of a widget whose whole look comes from a default style found by its type;
 * the class draws nothing and has no logic beyond one property callback. Twelve Visibility
 * properties, all Visible by default, switch parts of that look on or off. StyleIndex, TextColor
 * and TempLable are stored as given, TextColor as a string with no conversion here.
 * IsTextUnderLine is the one property that acts: its change callback sets
 * TextDecorationCollection, which text in the template can bind to directly.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// The real-time sensor widget on the playlist canvas: its template shows the fixed text and
    /// one row per reading (noise, wind speed and direction, air temperature under TempLable, air
    /// pressure, humidity, PM2.5, PM10, CO2, position, altitude), each row shown or collapsed by
    /// its visibility property, in TextColor and underlined when IsTextUnderLine is set.
    /// </summary>
    public class RealTimeMediaControl : Control
    {
        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up this type's style in the theme dictionary
        /// the assembly's ThemeInfo names; without it the control would take Control's style, which
        /// has no template, and show nothing.
        /// </summary>
        static RealTimeMediaControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RealTimeMediaControl), new FrameworkPropertyMetadata(typeof(RealTimeMediaControl)));
        }

        /// <summary>
        /// One shared helper, so the twelve properties differ only in name. Each defaults to
        /// Visible, so every part shows until it is set to Collapsed or Hidden. The name passed in
        /// must match its CLR wrapper for XAML to resolve it.
        /// </summary>
        private static DependencyProperty RegisterVisibility(string name)
        {
            return DependencyProperty.Register(name, typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));
        }

        public static readonly DependencyProperty FixedTextVisibilityProperty = RegisterVisibility("FixedTextVisibility");
        public static readonly DependencyProperty NoiseVisibilityProperty = RegisterVisibility("NoiseVisibility");
        public static readonly DependencyProperty WindSVisibilityProperty = RegisterVisibility("WindSVisibility");
        public static readonly DependencyProperty WindDVisibilityProperty = RegisterVisibility("WindDVisibility");
        public static readonly DependencyProperty AirTempVisibilityProperty = RegisterVisibility("AirTempVisibility");
        public static readonly DependencyProperty AirPressureVisibilityProperty = RegisterVisibility("AirPressureVisibility");
        public static readonly DependencyProperty HumidityVisibilityProperty = RegisterVisibility("HumidityVisibility");
        public static readonly DependencyProperty PM25VisibilityProperty = RegisterVisibility("PM25Visibility");
        public static readonly DependencyProperty PM10VisibilityProperty = RegisterVisibility("PM10Visibility");
        public static readonly DependencyProperty CO2VisibilityProperty = RegisterVisibility("CO2Visibility");
        public static readonly DependencyProperty PositionVisibilityProperty = RegisterVisibility("PositionVisibility");
        public static readonly DependencyProperty AltitudeVisibilityProperty = RegisterVisibility("AltitudeVisibility");

        /// <summary>
        /// The wrappers only call GetValue and SetValue; bindings, styles and animations set the
        /// properties without going through them, so any logic added to a setter would be skipped.
        /// </summary>
        public Visibility FixedTextVisibility { get { return (Visibility)GetValue(FixedTextVisibilityProperty); } set { SetValue(FixedTextVisibilityProperty, value); } }
        public Visibility NoiseVisibility { get { return (Visibility)GetValue(NoiseVisibilityProperty); } set { SetValue(NoiseVisibilityProperty, value); } }
        public Visibility WindSVisibility { get { return (Visibility)GetValue(WindSVisibilityProperty); } set { SetValue(WindSVisibilityProperty, value); } }
        public Visibility WindDVisibility { get { return (Visibility)GetValue(WindDVisibilityProperty); } set { SetValue(WindDVisibilityProperty, value); } }
        public Visibility AirTempVisibility { get { return (Visibility)GetValue(AirTempVisibilityProperty); } set { SetValue(AirTempVisibilityProperty, value); } }
        public Visibility AirPressureVisibility { get { return (Visibility)GetValue(AirPressureVisibilityProperty); } set { SetValue(AirPressureVisibilityProperty, value); } }
        public Visibility HumidityVisibility { get { return (Visibility)GetValue(HumidityVisibilityProperty); } set { SetValue(HumidityVisibilityProperty, value); } }
        public Visibility PM25Visibility { get { return (Visibility)GetValue(PM25VisibilityProperty); } set { SetValue(PM25VisibilityProperty, value); } }
        public Visibility PM10Visibility { get { return (Visibility)GetValue(PM10VisibilityProperty); } set { SetValue(PM10VisibilityProperty, value); } }
        public Visibility CO2Visibility { get { return (Visibility)GetValue(CO2VisibilityProperty); } set { SetValue(CO2VisibilityProperty, value); } }
        public Visibility PositionVisibility { get { return (Visibility)GetValue(PositionVisibilityProperty); } set { SetValue(PositionVisibilityProperty, value); } }
        public Visibility AltitudeVisibility { get { return (Visibility)GetValue(AltitudeVisibilityProperty); } set { SetValue(AltitudeVisibilityProperty, value); } }

        /// <summary>
        /// The display style the widget was saved with; kept for the template.
        /// </summary>
        public int StyleIndex
        {
            // Default 0 with no callback: changing it affects only what the template binds to it.
            get { return (int)GetValue(StyleIndexProperty); }
            set { SetValue(StyleIndexProperty, value); }
        }

        public static readonly DependencyProperty StyleIndexProperty =
            DependencyProperty.Register("StyleIndex", typeof(int), typeof(RealTimeMediaControl), new PropertyMetadata(0));

        /// <summary>
        /// Default null with no change callback; the string is not checked, so any value can be
        /// stored.
        /// </summary>
        public string TextColor
        {
            get { return (string)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public static readonly DependencyProperty TextColorProperty =
            DependencyProperty.Register("TextColor", typeof(string), typeof(RealTimeMediaControl), new PropertyMetadata(null));

        /// <summary>
        /// Default null with no callback, like TextColor.
        /// </summary>
        public string TempLable
        {
            get { return (string)GetValue(TempLableProperty); }
            set { SetValue(TempLableProperty, value); }
        }

        public static readonly DependencyProperty TempLableProperty =
            DependencyProperty.Register("TempLable", typeof(string), typeof(RealTimeMediaControl), new PropertyMetadata(null));

        /// <summary>
        /// Drives TextDecorationCollection: true gives an underline, false none.
        /// </summary>
        public bool IsTextUnderLine
        {
            get { return (bool)GetValue(IsTextUnderLineProperty); }
            set { SetValue(IsTextUnderLineProperty, value); }
        }

        /// <summary>
        /// Example: setting true stores TextDecorations.Underline, and setting false stores null.
        /// The default false raises no callback, which fits because TextDecorationCollection also
        /// starts null.
        /// </summary>
        public static readonly DependencyProperty IsTextUnderLineProperty =
            DependencyProperty.Register("IsTextUnderLine", typeof(bool), typeof(RealTimeMediaControl),
            new PropertyMetadata(false, (d, e) => ((RealTimeMediaControl)d).TextDecorationCollection = (bool)e.NewValue ? TextDecorations.Underline : null));

        /// <summary>
        /// Setting this directly is allowed but does not change IsTextUnderLine, and the next
        /// change of IsTextUnderLine overwrites it.
        /// </summary>
        public TextDecorationCollection TextDecorationCollection
        {
            get { return (TextDecorationCollection)GetValue(TextDecorationCollectionProperty); }
            set { SetValue(TextDecorationCollectionProperty, value); }
        }

        /// <summary>
        /// Default null, which means no decoration on text bound to it.
        /// </summary>
        public static readonly DependencyProperty TextDecorationCollectionProperty =
            DependencyProperty.Register("TextDecorationCollection", typeof(TextDecorationCollection), typeof(RealTimeMediaControl), new PropertyMetadata(null));
    }
}
