/*
 * Defines a WPF control that holds the display settings of an RSS widget as dependency properties:
 * title, publication time, content text, background colour, a list of binding entries, and two
 * visibility flags for an error tip and an info area. The control has no drawing code of its own,
 * so the template applied to it must bind these properties to show anything. Each of the five bool
 * flags has a static change callback that writes a derived property. Underline flags set a
 * TextDecorationCollection to TextDecorations.Underline or null. Display flags set a Visibility to
 * Visible or Collapsed. All five callbacks route the instance through one shared static field.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Evtavo.Platform.Model.JsonModel.Rss;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// Each public property wraps GetValue/SetValue on its registered DependencyProperty, so values
    /// can come from bindings, styles or direct assignment, and the callbacks below run whichever
    /// way a flag changes.
    /// </summary>
    public class RSSWidgetControl:Control
    {

        #region Title
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Null by default, so the title text stays empty until a value is bound or assigned.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
                    DependencyProperty.Register("Title", typeof(string), typeof(RSSWidgetControl),new PropertyMetadata(null));


        /// <summary>
        /// 标题字体类型
        /// </summary>
        public FontFamily TitleFontFamily
        {
            get { return (FontFamily)GetValue(TitleFontFamilyProperty); }
            set { SetValue(TitleFontFamilyProperty, value); }
        }

        /// <summary>
        /// A null default means this control picks no font family for the title.
        /// </summary>
        public static readonly DependencyProperty TitleFontFamilyProperty =
                    DependencyProperty.Register("TitleFontFamily", typeof(FontFamily), typeof(RSSWidgetControl), new PropertyMetadata(null));


        /// <summary>
        /// 标题字体大小
        /// </summary>
        public double TitleFontSize
        {
            get { return (double)GetValue(TitleFontSizeProperty); }
            set { SetValue(TitleFontSizeProperty, value); }
        }

        /// <summary>
        /// The default must be the double 12.0 rather than the int 12, because Register checks that
        /// the default matches typeof(double) and would throw when the type is initialised.
        /// </summary>
        public static readonly DependencyProperty TitleFontSizeProperty =
                    DependencyProperty.Register("TitleFontSize", typeof(double), typeof(RSSWidgetControl), new PropertyMetadata(12.0));

        /// <summary>
        /// 标题字体粗细
        /// </summary>
        public FontWeight TitleFontWeight
        {
            get { return (FontWeight)GetValue(TitleFontWeightProperty); }
            set { SetValue(TitleFontWeightProperty, value); }
        }

        /// <summary>
        /// Defaults to FontWeights.Normal; the style default further down is FontStyles.Normal.
        /// </summary>
        public static readonly DependencyProperty TitleFontWeightProperty =
                    DependencyProperty.Register("TitleFontWeight", typeof(FontWeight), typeof(RSSWidgetControl), new PropertyMetadata(FontWeights.Normal));

        /// <summary>
        /// 标题字体样式
        /// </summary>
        public FontStyle TitleFontStyle
        {
            get { return (FontStyle)GetValue(TitleFontStyleProperty); }
            set { SetValue(TitleFontStyleProperty, value); }
        }

        public static readonly DependencyProperty TitleFontStyleProperty =
                    DependencyProperty.Register("TitleFontStyle", typeof(FontStyle), typeof(RSSWidgetControl), new PropertyMetadata(FontStyles.Normal));

        /// <summary>
        /// 标题下划线
        /// </summary>
        public TextDecorationCollection TitleDC
        {
            get { return (TextDecorationCollection)GetValue(TitleDCProperty); }
            set { SetValue(TitleDCProperty, value); }
        }

        /// <summary>
        /// Derived from IsTitleUnderLine by its callback. A value assigned here directly stays only
        /// until that flag next changes, when it is overwritten with Underline or null.
        /// </summary>
        public static readonly DependencyProperty TitleDCProperty =
                    DependencyProperty.Register("TitleDC", typeof(TextDecorationCollection), typeof(RSSWidgetControl), new PropertyMetadata(null));

        /// <summary>
        /// 标题是否带下划线
        /// </summary>
        public bool IsTitleUnderLine
        {
            get { return (bool)GetValue(IsTitleUnderLineProperty); }
            set { SetValue(IsTitleUnderLineProperty, value); }
        }

        /// <summary>
        /// The metadata carries only a callback, so the default is false, and TitleDC starts as
        /// null, which matches false. The callback fires only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty IsTitleUnderLineProperty =
                    DependencyProperty.Register("IsTitleUnderLine", typeof(bool), typeof(RSSWidgetControl),
                    new PropertyMetadata(new PropertyChangedCallback(IsTitleUnderLineChangedCallback)));

        /// <summary>
        /// Shared by every instance, and every callback overwrites it with the object whose
        /// property changed before reading from it. After any callback it holds the most recently
        /// changed control, not a fixed one. The instance created here is replaced on the first
        /// callback.
        /// </summary>
        static RSSWidgetControl _rwControl = new RSSWidgetControl();

        /// <summary>
        /// Example: setting IsTitleUnderLine from false to true on a control makes that control's
        /// TitleDC equal TextDecorations.Underline. Setting it back to false makes TitleDC null,
        /// which removes the decoration.
        /// </summary>
        private static void IsTitleUnderLineChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            _rwControl = (RSSWidgetControl)d;
            _rwControl.TitleDC = _rwControl.IsTitleUnderLine ? TextDecorations.Underline : null;

        }

        /// <summary>
        /// 标题颜色
        /// </summary>
        public string TitleForColor
        {
            get { return (string)GetValue(TitleColorProperty); }
            set { SetValue(TitleColorProperty, value); }
        }

        /// <summary>
        /// The property is registered under the name "TitleForColor", so bindings must use that
        /// name and not the field's TitleColor. The colour is kept as a plain string, and this
        /// control does no conversion or checking of it.
        /// </summary>
        public static readonly DependencyProperty TitleColorProperty =
                    DependencyProperty.Register("TitleForColor", typeof(string), typeof(RSSWidgetControl), new PropertyMetadata(null));

        /// <summary>
        /// 标题可见性
        /// </summary>
        public Visibility TitleVisibility
        {
            get { return (Visibility)GetValue(TitleVisibilityProperty); }
            set { SetValue(TitleVisibilityProperty, value); }
        }

        /// <summary>
        /// The default is Visible even though IsTitleDisplay defaults to false, so the two start
        /// out of step until IsTitleDisplay changes.
        /// </summary>
        public static readonly DependencyProperty TitleVisibilityProperty =
                    DependencyProperty.Register("TitleVisibility", typeof(Visibility), typeof(RSSWidgetControl), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool IsTitleDisplay
        {
            get { return (bool)GetValue(IsTitleDisplayProperty); }
            set { SetValue(IsTitleDisplayProperty, value); }
        }

        /// <summary>
        /// Because the callback runs only on a real change, assigning false while IsTitleDisplay is
        /// still at its default false leaves TitleVisibility at Visible. The title collapses only
        /// after a change from true to false.
        /// </summary>
        public static readonly DependencyProperty IsTitleDisplayProperty =
            DependencyProperty.Register("IsTitleDisplay", typeof(bool), typeof(RSSWidgetControl),
            new PropertyMetadata(new PropertyChangedCallback(IsTitleDisplayChangedCallback)));

        /// <summary>
        /// Example: IsTitleDisplay going from false to true sets TitleVisibility to Visible, and
        /// going from true to false sets it to Collapsed, so the title takes no layout space.
        /// </summary>
        private static void IsTitleDisplayChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            _rwControl = (RSSWidgetControl)d;
            _rwControl.TitleVisibility = _rwControl.IsTitleDisplay ? Visibility.Visible : Visibility.Collapsed;
        }


        #endregion        

        #region PubTime
        /// <summary>
        /// 时间
        /// </summary>
        public string PubTime
        {
            get { return (string)GetValue(PubTimeProperty); }
            set { SetValue(PubTimeProperty, value); }
        }

        /// <summary>
        /// The publication time is kept as ready-made text, and this control does not parse or
        /// format it.
        /// </summary>
        public static readonly DependencyProperty PubTimeProperty =
                    DependencyProperty.Register("PubTime", typeof(string), typeof(RSSWidgetControl), new PropertyMetadata(null));


        /// <summary>
        /// 时间字体类型
        /// </summary>
        public FontFamily PubTimeFontFamily
        {
            get { return (FontFamily)GetValue(PubTimeFontFamilyProperty); }
            set { SetValue(PubTimeFontFamilyProperty, value); }
        }

        public static readonly DependencyProperty PubTimeFontFamilyProperty =
                    DependencyProperty.Register("PubTimeFontFamily", typeof(FontFamily), typeof(RSSWidgetControl), new PropertyMetadata(null));


        /// <summary>
        /// 时间字体大小
        /// </summary>
        public double PubTimeFontSize
        {
            get { return (double)GetValue(PubTimeFontSizeProperty); }
            set { SetValue(PubTimeFontSizeProperty, value); }
        }

        /// <summary>
        /// Same 12.0 double default as the title size, for the same type-matching reason.
        /// </summary>
        public static readonly DependencyProperty PubTimeFontSizeProperty =
                    DependencyProperty.Register("PubTimeFontSize", typeof(double), typeof(RSSWidgetControl), new PropertyMetadata(12.0));

        /// <summary>
        /// 时间字体粗细
        /// </summary>
        public FontWeight PubTimeFontWeight
        {
            get { return (FontWeight)GetValue(PubTimeFontWeightProperty); }
            set { SetValue(PubTimeFontWeightProperty, value); }
        }

        public static readonly DependencyProperty PubTimeFontWeightProperty =
                    DependencyProperty.Register("PubTimeFontWeight", typeof(FontWeight), typeof(RSSWidgetControl), new PropertyMetadata(FontWeights.Normal));

        /// <summary>
        /// 时间字体样式
        /// </summary>
        public FontStyle PubTimeFontStyle
        {
            get { return (FontStyle)GetValue(PubTimeFontStyleProperty); }
            set { SetValue(PubTimeFontStyleProperty, value); }
        }

        public static readonly DependencyProperty PubTimeFontStyleProperty =
                    DependencyProperty.Register("PubTimeFontStyle", typeof(FontStyle), typeof(RSSWidgetControl), new PropertyMetadata(FontStyles.Normal));

        /// <summary>
        /// 时间下划线
        /// </summary>
        public TextDecorationCollection PubTimeDC
        {
            get { return (TextDecorationCollection)GetValue(PubTimeDCProperty); }
            set { SetValue(PubTimeDCProperty, value); }
        }

        /// <summary>
        /// Derived from IsPubTimeUnderLine. A value assigned directly here is overwritten the next
        /// time that flag changes.
        /// </summary>
        public static readonly DependencyProperty PubTimeDCProperty =
                    DependencyProperty.Register("PubTimeDC", typeof(TextDecorationCollection), typeof(RSSWidgetControl), new PropertyMetadata(null));

        /// <summary>
        /// 时间是否带下划线
        /// </summary>
        public bool IsPubTimeUnderLine
        {
            get { return (bool)GetValue(IsPubTimeUnderLineProperty); }
            set { SetValue(IsPubTimeUnderLineProperty, value); }
        }

        /// <summary>
        /// Defaults to false with a change-only callback, following the same pattern as the title
        /// underline flag.
        /// </summary>
        public static readonly DependencyProperty IsPubTimeUnderLineProperty =
                    DependencyProperty.Register("IsPubTimeUnderLine", typeof(bool), typeof(RSSWidgetControl),
                    new PropertyMetadata(new PropertyChangedCallback(IsPubTimeUnderLineChangedCallback)));

        /// <summary>
        /// Sets PubTimeDC to Underline when the flag becomes true and to null when it becomes
        /// false, on the control that raised the change.
        /// </summary>
        private static void IsPubTimeUnderLineChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            _rwControl = (RSSWidgetControl)d;
            _rwControl.PubTimeDC = _rwControl.IsPubTimeUnderLine ? TextDecorations.Underline : null;

        }

        /// <summary>
        /// 时间颜色
        /// </summary>
        public string PubTimeForColor
        {
            get { return (string)GetValue(PubTimeColorProperty); }
            set { SetValue(PubTimeColorProperty, value); }
        }

        /// <summary>
        /// Registered as "PubTimeForColor", which differs from the field name; bindings use the
        /// registered name.
        /// </summary>
        public static readonly DependencyProperty PubTimeColorProperty =
                    DependencyProperty.Register("PubTimeForColor", typeof(string), typeof(RSSWidgetControl), new PropertyMetadata(null));

        /// <summary>
        /// 时间可见性
        /// </summary>
        public Visibility PubTimeVisibility
        {
            get { return (Visibility)GetValue(PubTimeVisibilityProperty); }
            set { SetValue(PubTimeVisibilityProperty, value); }
        }

        /// <summary>
        /// Starts as Visible while IsPubTimeDisplay starts as false. The same initial mismatch as
        /// the title applies until the flag changes.
        /// </summary>
        public static readonly DependencyProperty PubTimeVisibilityProperty =
                    DependencyProperty.Register("PubTimeVisibility", typeof(Visibility), typeof(RSSWidgetControl), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 是否显示时间
        /// </summary>
        public bool IsPubTimeDisplay
        {
            get { return (bool)GetValue(IsPubTimeDisplayProperty); }
            set { SetValue(IsPubTimeDisplayProperty, value); }
        }

        /// <summary>
        /// Assigning false while the flag is already at its default false raises no callback, so
        /// PubTimeVisibility stays Visible.
        /// </summary>
        public static readonly DependencyProperty IsPubTimeDisplayProperty =
            DependencyProperty.Register("IsPubTimeDisplay", typeof(bool), typeof(RSSWidgetControl),
            new PropertyMetadata(new PropertyChangedCallback(IsPubTimeDisplayChangedCallback)));

        /// <summary>
        /// Maps true to Visible and false to Collapsed on the control that raised the change.
        /// </summary>
        private static void IsPubTimeDisplayChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            _rwControl = (RSSWidgetControl)d;
            _rwControl.PubTimeVisibility = _rwControl.IsPubTimeDisplay ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion  

        #region RSSContent
        /// <summary>
        /// RSS内容
        /// </summary>
        public string RSSContent
        {
            get { return (string)GetValue(RSSContentProperty); }
            set { SetValue(RSSContentProperty, value); }
        }

        /// <summary>
        /// The content has no font family, size, weight, style or visibility property of its own
        /// here; only text, decoration and colour are exposed.
        /// </summary>
        public static readonly DependencyProperty RSSContentProperty =
                                DependencyProperty.Register("RSSContent", typeof(string), typeof(RSSWidgetControl), new PropertyMetadata(null));


        /// <summary>
        /// RSS内容下划线
        /// </summary>
        public TextDecorationCollection RSSContentDC
        {
            get { return (TextDecorationCollection)GetValue(RSSContentDCProperty); }
            set { SetValue(RSSContentDCProperty, value); }
        }

        /// <summary>
        /// Derived from IsRSSContentUnderLine. A direct assignment here lasts only until that flag
        /// next changes.
        /// </summary>
        public static readonly DependencyProperty RSSContentDCProperty =
                    DependencyProperty.Register("RSSContentDC", typeof(TextDecorationCollection), typeof(RSSWidgetControl), new PropertyMetadata(null));

        /// <summary>
        /// RSS内容颜色
        /// </summary>
        public string RSSContentForColor
        {
            get { return (string)GetValue(RSSContentColorProperty); }
            set { SetValue(RSSContentColorProperty, value); }
        }

        /// <summary>
        /// Registered as "RSSContentForColor", and the value is a plain string like the other
        /// colours.
        /// </summary>
        public static readonly DependencyProperty RSSContentColorProperty =
                    DependencyProperty.Register("RSSContentForColor", typeof(string), typeof(RSSWidgetControl), new PropertyMetadata(null));

        /// <summary>
        /// RSS内容是否带下划线
        /// </summary>
        public bool IsRSSContentUnderLine
        {
            get { return (bool)GetValue(IsRSSContentUnderLineProperty); }
            set { SetValue(IsRSSContentUnderLineProperty, value); }
        }

        /// <summary>
        /// Defaults to false, and its callback runs only when the value changes.
        /// </summary>
        public static readonly DependencyProperty IsRSSContentUnderLineProperty =
                    DependencyProperty.Register("IsRSSContentUnderLine", typeof(bool), typeof(RSSWidgetControl),
                    new PropertyMetadata(new PropertyChangedCallback(IsRSSContentUnderLineChangedCallback)));

        /// <summary>
        /// Sets RSSContentDC to Underline for true and to null for false. It follows the same
        /// shared-field route as the other callbacks.
        /// </summary>
        private static void IsRSSContentUnderLineChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            _rwControl = (RSSWidgetControl)d;
            _rwControl.RSSContentDC = _rwControl.IsRSSContentUnderLine ? TextDecorations.Underline : null;

        }
        #endregion        

        #region 背景颜色
        /// <summary>
        /// 背景颜色
        /// </summary>
        public string BackgroundColor
        {
            get { return (string)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        /// <summary>
        /// The background colour is a plain string with a null default; it is kept separate from
        /// Control.Background, which is a Brush.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty =
                    DependencyProperty.Register("BackgroundColor", typeof(string), typeof(RSSWidgetControl), new PropertyMetadata(null));
        #endregion

        #region RSS绑定信息列表
        /// <summary>
        /// RSS绑定信息列表
        /// </summary>
        public ObservableCollection<RSSBindingInfo> RSSBindingInfoList
        {
            get { return (ObservableCollection<RSSBindingInfo>)GetValue(RSSBindingInfoListProperty); }
            set { SetValue(RSSBindingInfoListProperty, value); }
        }

        /// <summary>
        /// The default is null, so each user must assign its own collection. A collection given as
        /// the metadata default would be one object shared by every instance of the control.
        /// </summary>
        public static readonly DependencyProperty RSSBindingInfoListProperty =
                    DependencyProperty.Register("RSSBindingInfoList", typeof(ObservableCollection<RSSBindingInfo>), typeof(RSSWidgetControl), new PropertyMetadata(null));
        #endregion

        #region 错误信息提醒

        public Visibility ErrorTipVisibility
        {
            get { return (Visibility)GetValue(ErrorTipVisibilityProperty); }
            set { SetValue(ErrorTipVisibilityProperty, value); }
        }

        /// <summary>
        /// This flag has no bool or callback behind it; callers set Visible, Hidden or Collapsed
        /// directly, and it starts as Visible.
        /// </summary>
        public static readonly DependencyProperty ErrorTipVisibilityProperty =
                    DependencyProperty.Register("ErrorTipVisibility", typeof(Visibility), typeof(RSSWidgetControl), new PropertyMetadata(Visibility.Visible));
        #endregion

        public Visibility InfoVisibility
        {
            get { return (Visibility)GetValue(InfoVisibilityProperty); }
            set { SetValue(InfoVisibilityProperty, value); }
        }

        /// <summary>
        /// Set directly like ErrorTipVisibility, and it also starts as Visible, so both areas show
        /// until a caller changes them.
        /// </summary>
        public static readonly DependencyProperty InfoVisibilityProperty =
                    DependencyProperty.Register("InfoVisibility", typeof(Visibility), typeof(RSSWidgetControl), new PropertyMetadata(Visibility.Visible));
    }
}
