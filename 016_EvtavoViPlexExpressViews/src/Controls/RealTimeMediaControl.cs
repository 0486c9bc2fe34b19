using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 实时数据（环境监测）组件在编辑画布上的控件：每项数据的显示与否、样式序号、文字颜色、下划线与温度标签，由 WidgetDataOperationBLL 绑定到 RealTimeMediaInfo；字体取 Control 的字体属性。
    /// </summary>
    public class RealTimeMediaControl : Control
    {
        public Visibility FixedTextVisibility
        {
            get { return (Visibility)GetValue(FixedTextVisibilityProperty); }
            set { SetValue(FixedTextVisibilityProperty, value); }
        }

        public static readonly DependencyProperty FixedTextVisibilityProperty =
                    DependencyProperty.Register("FixedTextVisibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility NoiseVisibility
        {
            get { return (Visibility)GetValue(NoiseVisibilityProperty); }
            set { SetValue(NoiseVisibilityProperty, value); }
        }

        public static readonly DependencyProperty NoiseVisibilityProperty =
                    DependencyProperty.Register("NoiseVisibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility WindSVisibility
        {
            get { return (Visibility)GetValue(WindSVisibilityProperty); }
            set { SetValue(WindSVisibilityProperty, value); }
        }

        public static readonly DependencyProperty WindSVisibilityProperty =
                    DependencyProperty.Register("WindSVisibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility WindDVisibility
        {
            get { return (Visibility)GetValue(WindDVisibilityProperty); }
            set { SetValue(WindDVisibilityProperty, value); }
        }

        public static readonly DependencyProperty WindDVisibilityProperty =
                    DependencyProperty.Register("WindDVisibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility AirTempVisibility
        {
            get { return (Visibility)GetValue(AirTempVisibilityProperty); }
            set { SetValue(AirTempVisibilityProperty, value); }
        }

        public static readonly DependencyProperty AirTempVisibilityProperty =
                    DependencyProperty.Register("AirTempVisibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility AirPressureVisibility
        {
            get { return (Visibility)GetValue(AirPressureVisibilityProperty); }
            set { SetValue(AirPressureVisibilityProperty, value); }
        }

        public static readonly DependencyProperty AirPressureVisibilityProperty =
                    DependencyProperty.Register("AirPressureVisibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility HumidityVisibility
        {
            get { return (Visibility)GetValue(HumidityVisibilityProperty); }
            set { SetValue(HumidityVisibilityProperty, value); }
        }

        public static readonly DependencyProperty HumidityVisibilityProperty =
                    DependencyProperty.Register("HumidityVisibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility PM25Visibility
        {
            get { return (Visibility)GetValue(PM25VisibilityProperty); }
            set { SetValue(PM25VisibilityProperty, value); }
        }

        public static readonly DependencyProperty PM25VisibilityProperty =
                    DependencyProperty.Register("PM25Visibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility PM10Visibility
        {
            get { return (Visibility)GetValue(PM10VisibilityProperty); }
            set { SetValue(PM10VisibilityProperty, value); }
        }

        public static readonly DependencyProperty PM10VisibilityProperty =
                    DependencyProperty.Register("PM10Visibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility CO2Visibility
        {
            get { return (Visibility)GetValue(CO2VisibilityProperty); }
            set { SetValue(CO2VisibilityProperty, value); }
        }

        public static readonly DependencyProperty CO2VisibilityProperty =
                    DependencyProperty.Register("CO2Visibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility PositionVisibility
        {
            get { return (Visibility)GetValue(PositionVisibilityProperty); }
            set { SetValue(PositionVisibilityProperty, value); }
        }

        public static readonly DependencyProperty PositionVisibilityProperty =
                    DependencyProperty.Register("PositionVisibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public Visibility AltitudeVisibility
        {
            get { return (Visibility)GetValue(AltitudeVisibilityProperty); }
            set { SetValue(AltitudeVisibilityProperty, value); }
        }

        public static readonly DependencyProperty AltitudeVisibilityProperty =
                    DependencyProperty.Register("AltitudeVisibility", typeof(Visibility), typeof(RealTimeMediaControl), new PropertyMetadata(Visibility.Visible));

        public int StyleIndex
        {
            get { return (int)GetValue(StyleIndexProperty); }
            set { SetValue(StyleIndexProperty, value); }
        }

        public static readonly DependencyProperty StyleIndexProperty =
                    DependencyProperty.Register("StyleIndex", typeof(int), typeof(RealTimeMediaControl), new PropertyMetadata(0));

        public bool IsTextUnderLine
        {
            get { return (bool)GetValue(IsTextUnderLineProperty); }
            set { SetValue(IsTextUnderLineProperty, value); }
        }

        public static readonly DependencyProperty IsTextUnderLineProperty =
                    DependencyProperty.Register("IsTextUnderLine", typeof(bool), typeof(RealTimeMediaControl), new PropertyMetadata(false));

        public string TextColor
        {
            get { return (string)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public static readonly DependencyProperty TextColorProperty =
                    DependencyProperty.Register("TextColor", typeof(string), typeof(RealTimeMediaControl), new PropertyMetadata(null));

        public string TempLable
        {
            get { return (string)GetValue(TempLableProperty); }
            set { SetValue(TempLableProperty, value); }
        }

        public static readonly DependencyProperty TempLableProperty =
                    DependencyProperty.Register("TempLable", typeof(string), typeof(RealTimeMediaControl), new PropertyMetadata(null));
    }
}
