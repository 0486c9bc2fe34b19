/*
 * Time up/down box whose Value is the string form of a TimeSpan, with MinValue and MaxValue
 * counted in seconds. Each Value change is copied into the template's text box. Each parseable
 * text change is read back as a TimeSpan, clamped to the limits and stored in Value, so box and
 * Value keep following each other. Typed input is limited to digits. The up and down buttons find
 * the box through their Tag and step the field the caret sits in.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 时间控件
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_ButtonUp", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_ButtonDown", Type = typeof(ButtonBase))]
    public class TimeUpDown : Control
    {
        #region 控件属性定义

        /// <summary>
        /// 输入框
        /// </summary>
        private TextBox PART_TextBox = new TextBox();

        #region UnitText

        /// <summary>
        /// 控件右侧显示单位
        /// </summary>
        public static readonly DependencyProperty UnitTextProperty = DependencyProperty.Register("UnitText", typeof(string), typeof(TimeUpDown),
            new PropertyMetadata(null));

        /// <summary>
        /// 控件右侧显示单位
        /// </summary>
        public string UnitText
        {
            get { return (string)GetValue(UnitTextProperty); }
            set { SetValue(UnitTextProperty, value); }
        }

        #endregion

        #region MaxValue

        /// <summary>
        /// 控件最大值
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue",
            typeof(double),
            typeof(TimeUpDown),
            new FrameworkPropertyMetadata((double)Int32.MaxValue,
                maxValueChangedCallback,
                coerceMaxValueCallback));

        /// <summary>
        /// 控件最大值(以秒为单位)
        /// </summary>
        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// MaxValue 的强制回调方法
        /// </summary>
        /// <param name="d">依赖属性所在的元素</param>
        /// <param name="value">未经强制转换之前的属性值</param>
        /// <returns>强制转换后的属性值</returns>
        private static Object coerceMaxValueCallback(DependencyObject d, Object value)
        {
            // A new maximum below MinValue is dropped and the current maximum kept, so MinValue <=
            // MaxValue holds; MaxValue can be raised or lowered down to MinValue.
            double maxValue = ((TimeUpDown)d).MaxValue;
            if ((double)value < ((TimeUpDown)d).MinValue)
            {
                return maxValue;
            }

            return value;
        }

        /// <summary>
        /// After the maximum changes, re-coerces MinValue and then Value. Value is registered
        /// without a coerce callback, so its range check happens when its text reaches
        /// textBox_TextChanged.
        /// </summary>
        private static void maxValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimeUpDown ctrl = (TimeUpDown)d;
            ctrl.CoerceValue(MinValueProperty);
            ctrl.CoerceValue(ValueProperty);
        }

        #endregion

        #region MinValue

        /// <summary>
        /// 控件最小值
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue",
            typeof(double),
            typeof(TimeUpDown),
            new FrameworkPropertyMetadata(0.0,
                minValueChangedCallback,
                coerceMinValueCallback));

        /// <summary>
        /// 控件最小值
        /// </summary>
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// MinValue 的强制回调方法
        /// </summary>
        private static Object coerceMinValueCallback(DependencyObject d, Object value)
        {
            // Mirror rule: a new minimum above MaxValue keeps the current one, so MinValue can be
            // lowered or raised up to MaxValue.
            double minValue = ((TimeUpDown)d).MinValue;

            if ((double)value > ((TimeUpDown)d).MaxValue)
            {
                return minValue;
            }

            return value;
        }

        /// <summary>
        /// Same re-coercion of the other bound and Value, run after the minimum changes.
        /// </summary>
        private static void minValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimeUpDown ctrl = (TimeUpDown)d;
            ctrl.CoerceValue(MaxValueProperty);
            ctrl.CoerceValue(ValueProperty);
        }

        #endregion

        #region Increment

        /// <summary>
        /// 控件Spin Button增量
        /// </summary>
        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
            "Increment",
            typeof(double),
            typeof(TimeUpDown),
            new FrameworkPropertyMetadata(1.0,
                null,
                coerceIncrementCallback));

        /// <summary>
        /// 控件Spin Button增量
        /// </summary>
        public double Increment
        {
            get { return (double)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        /// <summary>
        /// Increment 的强制回调方法
        /// </summary>
        private static Object coerceIncrementCallback(DependencyObject d, Object value)
        {
            // Caps the step at MaxValue - MinValue seconds. With the defaults, 0 and
            // Int32.MaxValue, any step up to Int32.MaxValue is kept.
            TimeUpDown that = (TimeUpDown)d;
            double increment = that.MaxValue - that.MinValue;
            if ((double)value > increment) return increment;
            return value;
        }

        #endregion

        #region Value

        /// <summary>
        /// 控件当前值
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                typeof(string),
                typeof(TimeUpDown),
                new FrameworkPropertyMetadata(TimeSpan.Zero.ToString(),
                    valueChangedCallback
                    ));

        /// <summary>
        /// 控件当前值
        /// </summary>
        public string Value
        {
            // Holds a TimeSpan in its ToString form, "00:00:00" by default. Setting it pushes the
            // text into the box through valueChangedCallback.
            get { return (string)GetValue(ValueProperty); }
            set {   SetValue(ValueProperty, value);                }
        }

        private static void valueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimeUpDown ctrl = (TimeUpDown)d;
            // A null Value leaves the box as it is. Writing Text raises textBox_TextChanged, which
            // parses and clamps the text and may set Value once more. Before the template is
            // applied, this writes to the standalone TextBox the field starts with.
            if(e.NewValue != null)
            ctrl.PART_TextBox.Text = e.NewValue.ToString();
        }

        private static Boolean validateValueCallback(Object value)
        {
            return true;
        }

        /// <summary>
        /// Value 的强制回调方法
        /// </summary>
        private static Object coerceValueCallback(DependencyObject d, Object value)
        {
            
            return value.ToString();
        }

        #endregion

        #endregion

        #region 区域内click声明

        private void buttonUp_Click(Object sender, RoutedEventArgs e)
        {
            ButtonBase button = (ButtonBase)sender;
            if (button != null && button.Tag != null)
            {
                // Tag holds the template text box, set in OnApplyTemplate. A button without a Tag
                // does nothing.
                TextBox textbox = (TextBox)button.Tag;
                //获取TextBox光标位置
                int selectIndex = textbox.SelectionStart;

                int tLength = textbox.Text.Length;

                // Counts characters from the caret to the end, so the field is found from the
                // right whatever precedes it. For "01:02:03" (length 8): caret 6 to 8 gives 0 to
                // 2, the seconds; 3 to 5 gives the minutes; 0 to 2 gives the hours. E.g. caret 4
                // adds one minute, giving "01:03:03".
                int crtIndex = tLength - selectIndex;

                //数据添加
                TimeSpan time = new TimeSpan();
                // Text that does not parse as a TimeSpan leaves the box and Value untouched.
                if (TimeSpan.TryParse(textbox.Text, out time))
                {
                    switch (crtIndex)
                    {
                        case 0:
                        case 1:
                        case 2:
                            time = time.Add(new TimeSpan(0, 0, 1));
                            break;
                        case 3:
                        case 4:
                        case 5:
                            time = time.Add(new TimeSpan(0, 1, 0));
                            break;
                        case 6:
                        case 7:
                        case 8:
                            time = time.Add(new TimeSpan(1, 0, 0));
                            break;
                        // A distance of 9 or more, e.g. caret 0 or 1 in "1.02:03:04", adds a whole
                        // day.
                        default:
                            time = time.Add(new TimeSpan(24, 0, 0));
                            break;
                    }
                    // Up sets Value, and its change callback rewrites the box. The caret index,
                    // counted from the start, is then restored. If the text length changed, that
                    // index can fall in another field, e.g. "23:59:59" plus one hour gives
                    // "1.00:59:59".
                    Value = time.ToString();
                    textbox.SelectionStart = selectIndex;
                }
            }
        }

        private void buttonDown_Click(Object sender, RoutedEventArgs e)
        {
            ButtonBase button = (ButtonBase)sender;
            if (button != null && button.Tag != null)
            {
                TextBox textbox = (TextBox)button.Tag;
                //获取TextBox光标位置
                int selectIndex = textbox.SelectionStart;

                int tLength = textbox.Text.Length;

                int crtIndex = tLength - selectIndex;

                //数据添加
                TimeSpan time = new TimeSpan();
                if (TimeSpan.TryParse(textbox.Text, out time))
                {
                    switch (crtIndex)
                    {
                        case 0:
                        case 1:
                        case 2:
                            time = time.Add(new TimeSpan(0, 0, -1));
                            break;
                        case 3:
                        case 4:
                        case 5:
                            time = time.Add(new TimeSpan(0, -1, 0));
                            break;
                        case 6:
                        case 7:
                        case 8:
                        // Here a distance of 9 still selects hours; 10 or more subtracts a day.
                        case 9:
                            time = time.Add(new TimeSpan(-1, 0, 0));
                            break;
                        default:
                            time = time.Add(new TimeSpan(-24, 0, 0));
                            break;
                    }
                    // Down writes the box text directly, and textBox_TextChanged then parses,
                    // clamps and stores it. E.g. "00:00:00" minus one second is "-00:00:01", which
                    // is below MinValue 0, so the box is rewritten to "00:00:00".
                    textbox.Text = time.ToString();
                    textbox.SelectionStart = selectIndex;
                }
            }
        }

        #endregion

        #region 重写方法

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //文本框
            TextBox textBox = GetTemplateChild("PART_TextBox") as TextBox;
            if (textBox != null)
            {
                PART_TextBox = textBox;
                // Text is copied from Value before TextChanged is hooked, so this first copy is
                // not clamped.
                if(Value!=null)
                    PART_TextBox.Text = Value.ToString();
                PART_TextBox.TextChanged += new TextChangedEventHandler(textBox_TextChanged);
                PART_TextBox.PreviewKeyDown += new KeyEventHandler(textBox_PreviewKeyDown);
                // After the handlers are attached, the caret is put at Length - 1, e.g. index 7 in
                // "00:00:00". That is distance 1 from the end, so the first button press steps the
                // seconds.
                PART_TextBox.PreviewTextInput += new TextCompositionEventHandler(textBox_PreviewTextInput);
                //光标放在文本框最后面
                if (PART_TextBox.Text.Length > 0)
                    PART_TextBox.SelectionStart = PART_TextBox.Text.Length - 1;
            }
            //向上按钮
            ButtonBase buttonBaseUp = GetTemplateChild("PART_ButtonUp") as ButtonBase;
            if (buttonBaseUp != null)
            {
                buttonBaseUp.Click += new RoutedEventHandler(buttonUp_Click);
            }
            //向下按钮
            ButtonBase buttonBaseDown = GetTemplateChild("PART_ButtonDown") as ButtonBase;
            if (buttonBaseDown != null)
            {
                buttonBaseDown.Click += new RoutedEventHandler(buttonDown_Click);
            }
            //传递数据
            if (buttonBaseUp != null)
                buttonBaseUp.Tag = PART_TextBox;
            // Both buttons get the same text box in Tag, and their click handlers read it from
            // there.
            if (buttonBaseDown != null)
                buttonBaseDown.Tag = PART_TextBox;
        }

        static TimeUpDown()
        {
            // Makes the default style for this type key on TimeUpDown itself.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeUpDown), new FrameworkPropertyMetadata(typeof(TimeUpDown)));
        }

        #endregion

        #region 重写事件

        private void textBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {
            // Only compositions made entirely of digits get through, so colons, dots and minus
            // signs cannot be typed.
            if (!isNumberic(e.Text))
            {
                e.Handled = true;
            }
            else
                e.Handled = false;
        }

        private static bool isNumberic(string _string)
        {
            // Null or empty text counts as not numeric. Char.IsDigit accepts any Unicode decimal
            // digit, not only 0 to 9.
            if (string.IsNullOrEmpty(_string))
                return false;
            foreach (char c in _string)
            {
                if (!Char.IsDigit(c))
                    return false;
            }
            return true;
        }

        private void textBox_PreviewKeyDown(Object sender, KeyEventArgs e)
        {
            // Only a LeftCtrl key-down is marked handled; every other key goes through.
            if (e.Key == Key.LeftCtrl)//复制粘贴的快捷键ctrl+C ，ctrl+V
                e.Handled = true;
        }

        private void textBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            int cIndex=PART_TextBox.CaretIndex;
            TimeSpan p;
            // Text that is not a valid TimeSpan is replaced by the current Value, undoing the
            // edit. That write raises this handler again, this time with parseable text.
            if (!TimeSpan.TryParse(PART_TextBox.Text, out p))
            {
                PART_TextBox.Text = Value.ToString();
            }
            else
            {
                // Limits are truncated to whole seconds and are themselves accepted. E.g. Min 10,
                // Max 3600: "00:30:00" and "01:00:00" are stored as is, "02:00:00" becomes Value
                // "01:00:00" and the box is rewritten. Writing Text here raises this handler again
                // on the clamped text.
                if (p.TotalSeconds <= (int)MaxValue && p.TotalSeconds >= (int)MinValue)
                {
                    // In range, Value takes the normalized TimeSpan text, e.g. "1:2:3" becomes
                    // "01:02:03", and its change callback writes that form back into the box.
                    Value = p.ToString();
                }
                else
                {                    
                    // Only one bound can be passed at a time, and Value is set to that bound's
                    // TimeSpan text.
                    if(p>new TimeSpan(0,0,(int)MaxValue))
                    {
                        Value =new TimeSpan(0,0,(int)MaxValue).ToString();
                    }
                    else if(p<new TimeSpan(0, 0, (int)MinValue))
                    {
                        Value = new TimeSpan(0, 0, (int)MinValue).ToString();
                    }
                    // The box is rewritten even when Value already equalled the bound and so
                    // raised no change, so out-of-range text never stays in the box.
                    PART_TextBox.Text = Value.ToString();
                }
            }
        }
        #endregion

    }
}
