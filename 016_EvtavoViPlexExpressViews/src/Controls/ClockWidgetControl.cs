/*
 * Holds the bindable state for a clock widget of up to three text lines: each line's text drives a
 * matching row height, IsMultiLine drives IsOneThreeLineVisible, and IsTextUnderLine drives a text
 * decoration collection. Change callbacks write the derived properties, so a view can bind to
 * those values without recomputing them. Derived values update only when their source property
 * changes, so their defaults hold until then.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class ClockWidgetControl : UserControl
    {
        #region 是否是多行
        public static readonly DependencyProperty IsMultiLineProperty =
            DependencyProperty.Register("IsMultiLine", typeof(bool), typeof(ClockWidgetControl), new PropertyMetadata(IsMultiLineChanged));

        /// <summary>
        /// Maps true to Visible and false to Collapsed; since IsMultiLine defaults to false while
        /// IsOneThreeLineVisible defaults to Visible, the two differ until IsMultiLine is first set
        /// to true.
        /// </summary>
        private static void IsMultiLineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           if(d is ClockWidgetControl)
            {
                ClockWidgetControl clock = (ClockWidgetControl)d;
                clock.IsOneThreeLineVisible = clock.IsMultiLine ? Visibility.Visible : Visibility.Collapsed;
            }

        }
        public bool IsMultiLine
        {
            get { return (bool)GetValue(IsMultiLineProperty); }
            set { SetValue(IsMultiLineProperty, value); }
        }
        #endregion  
        #region 第一行、第二行、第三行的可见性
       
        /// <summary>
        /// Defaults to Visible and is rewritten only by the IsMultiLine callback.
        /// </summary>
        public static readonly DependencyProperty IsOneThreeLineVisibleProperty =
            DependencyProperty.Register("IsOneThreeLineVisible", typeof(Visibility), typeof(ClockWidgetControl), new PropertyMetadata(Visibility.Visible));

        public Visibility IsOneThreeLineVisible
        {
            get { return (Visibility)GetValue(IsOneThreeLineVisibleProperty); }
            set { SetValue(IsOneThreeLineVisibleProperty, value); }
        }
        /// <summary>
        /// The three row heights default to zero and become one star when their line has text, so
        /// with the first and third lines filled and the second empty, the two filled rows split
        /// the space at half each.
        /// </summary>
        public static readonly DependencyProperty FirstHeightProperty =
            DependencyProperty.Register("FirstHeight", typeof(GridLength), typeof(ClockWidgetControl), new PropertyMetadata(new GridLength(0)));

        public GridLength FirstHeight
        {
            get { return (GridLength)GetValue(FirstHeightProperty); }
            set { SetValue(FirstHeightProperty, value); }
        }
        public static readonly DependencyProperty SecondLineHeightProperty =
           DependencyProperty.Register("SecondLineHeight", typeof(GridLength), typeof(ClockWidgetControl), new PropertyMetadata(new GridLength(0)));

        public GridLength SecondLineHeight
        {
            get { return (GridLength)GetValue(SecondLineHeightProperty); }
            set { SetValue(SecondLineHeightProperty, value); }
        }
        public static readonly DependencyProperty ThridHeightProperty =
            DependencyProperty.Register("ThridHeight", typeof(GridLength), typeof(ClockWidgetControl), new PropertyMetadata(new GridLength(0)));

        public GridLength ThridHeight
        {
            get { return (GridLength)GetValue(ThridHeightProperty); }
            set { SetValue(ThridHeightProperty, value); }
        }
        #endregion

        #region 第一行文本, 为空时第一行高度为0
        public static readonly DependencyProperty FirstLineTextProperty =
            DependencyProperty.Register("FirstLineText", typeof(string), typeof(ClockWidgetControl), new PropertyMetadata(FirstLineTextChangedCallback));

        /// <summary>
        /// Null, empty or whitespace-only text, e.g. "  ", collapses the first row to height 0; any
        /// other text gives it one star of the remaining space.
        /// </summary>
        private static void FirstLineTextChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ClockWidgetControl)
            {
                ClockWidgetControl clock = (ClockWidgetControl)d;
                string firstLine = clock.FirstLineText;
                if (string.IsNullOrWhiteSpace(firstLine))
                {
                    clock.FirstHeight = new GridLength(0);
                }
                else
                {
                    clock.FirstHeight = new GridLength(1, GridUnitType.Star);
                }
            }
        }


        public string FirstLineText
        {
            get { return (string)GetValue(FirstLineTextProperty); }
            set { SetValue(FirstLineTextProperty, value); }
        }
        #endregion

        #region 第二行文本
        public static readonly DependencyProperty SecondLineTextProperty =
            DependencyProperty.Register("SecondLineText", typeof(string), typeof(ClockWidgetControl), new PropertyMetadata(VerTextAlignChangedCallback));

        /// <summary>
        /// Applies the first-line rule to SecondLineText, writing SecondLineHeight.
        /// </summary>
        private static void VerTextAlignChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ClockWidgetControl)
            {
                ClockWidgetControl clock = (ClockWidgetControl)d;
                string secondline = clock.SecondLineText;
                if (string.IsNullOrWhiteSpace(secondline))
                {
                    clock.SecondLineHeight = new GridLength(0);
                }
                else
                {
                    clock.SecondLineHeight = new GridLength(1, GridUnitType.Star);
                }
            }
        }

        public string SecondLineText
        {
            get { return (string)GetValue(SecondLineTextProperty); }
            set { SetValue(SecondLineTextProperty, value); }
        }
        #endregion
        #region 第三行文本
        public static readonly DependencyProperty ThreeLineTextProperty =
            DependencyProperty.Register("ThreeLineText", typeof(string), typeof(ClockWidgetControl), new PropertyMetadata(ThreeLineTextChangedCallback));

        /// <summary>
        /// Applies the same rule to ThreeLineText, writing ThridHeight.
        /// </summary>
        private static void ThreeLineTextChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ClockWidgetControl)
            {
                ClockWidgetControl clock = (ClockWidgetControl)d;
                string threelineText = clock.ThreeLineText;
                if (string.IsNullOrWhiteSpace(threelineText))
                {
                    clock.ThridHeight = new GridLength(0);
                }
                else
                {
                    clock.ThridHeight = new GridLength(1, GridUnitType.Star);
                }
            }
        }

        public string ThreeLineText
        {
            get { return (string)GetValue(ThreeLineTextProperty); }
            set { SetValue(ThreeLineTextProperty, value); }
        }
        #endregion

        #region 文本颜色
        /// <summary>
        /// Stored as a plain string with an empty default and no callback; this class does not
        /// parse or check it.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty =
                   DependencyProperty.Register("TextColor", typeof(string), typeof(ClockWidgetControl), new PropertyMetadata(string.Empty));

        public string TextColor
        {
            get { return (string)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        #endregion

        #region 添加下划线
        /// <summary>
        /// No default is given, so it starts false and TextDecorationCollection stays null until
        /// this is first set to true.
        /// </summary>
        public static readonly DependencyProperty IsTextUnderLineProperty =
                   DependencyProperty.Register("IsTextUnderLine", typeof(bool), typeof(ClockWidgetControl), new PropertyMetadata(IsTextUnderLineChangedCallback));

        public bool IsTextUnderLine
        {
            get { return (bool)GetValue(IsTextUnderLineProperty); }
            set { SetValue(IsTextUnderLineProperty, value); }
        }
        #endregion

        #region 添加下划线控件集合
        /// <summary>
        /// Holds the derived decorations: the Underline collection when IsTextUnderLine is true,
        /// otherwise null.
        /// </summary>
        public static readonly DependencyProperty TextDecorationCollectionProperty =
           DependencyProperty.Register("TextDecorationCollection", typeof(TextDecorationCollection), typeof(ClockWidgetControl), new PropertyMetadata(null));

        public TextDecorationCollection TextDecorationCollection
        {
            get { return (TextDecorationCollection)GetValue(TextDecorationCollectionProperty); }
            set { SetValue(TextDecorationCollectionProperty, value); }
        }
        /// <summary>
        /// Casts without a type check, unlike the other callbacks, relying on the property being
        /// registered on ClockWidgetControl.
        /// </summary>
        private static void IsTextUnderLineChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ClockWidgetControl clockWidgetControl = (ClockWidgetControl)d;
            if (clockWidgetControl.IsTextUnderLine)
            {
                clockWidgetControl.TextDecorationCollection = System.Windows.TextDecorations.Underline;
            }
            else
            {
                clockWidgetControl.TextDecorationCollection = null;
            }
        }
        #endregion 
    }
}
