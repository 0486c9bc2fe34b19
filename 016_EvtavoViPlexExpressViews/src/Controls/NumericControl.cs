/*
 * Numeric up/down box that keeps its double Value inside [MinValue, MaxValue]. The Value change
 * callback writes a clamped number back and then runs ValueChangeCommand. The template's text box
 * is attached in OnApplyTemplate. Each edit is filtered in textBox_TextChanged down to an optional
 * minus sign and digits, and the text is committed to Value when Enter is released. The up and
 * down buttons add or subtract Increment and then run KeyChangeCommand. The flag field, set by
 * clearinput, and IsCanNull decide whether an emptied box turns into "0" on focus loss, and
 * IsSelectAllFlag makes the first mouse press into the box go to focus handling rather than caret
 * placement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Runtime;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 数值控件，专用于缩放、X坐标、Y坐标
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_ButtonUp", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_ButtonDown", Type = typeof(ButtonBase))]
    public class NumericControl : System.Windows.Controls.Control
    {
        /// <summary>
        /// 输入框
        /// </summary>
        private TextBox PART_TextBox = new TextBox();
        /// <summary>
        /// 判断输入值是否交换
        /// </summary>
        private Regex regex = new Regex("^(-?)[0-9]*$");
        /// <summary>
        /// When false, losing focus with empty or whitespace text, or after clearinput before a
        /// number is typed, writes "0" into the box.
        /// </summary>
        public bool IsCanNull=false;
        /// <summary>
        /// 标记输入框是否为第一次全选
        /// </summary>
        private bool IsSelectAllFlag = true;

        /// <summary>
        /// Set by clearinput and cleared once the box holds a number again; while it is set and
        /// IsCanNull is false, focus loss writes "0" into the box.
        /// </summary>
        private bool flag=false;
        #region 控件属性定义

        #region UnitText
        /// <summary>
        /// 控件右侧显示单位
        /// </summary>
        public static readonly DependencyProperty UnitTextProperty = DependencyProperty.Register("UnitText", typeof(string), typeof(NumericControl),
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
            typeof(NumericControl),
            new FrameworkPropertyMetadata(65535.0,
                maxValueChangedCallback,
                coerceMaxValueCallback));

        /// <summary>
        /// 控件最大值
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
            // A new maximum below MinValue is rejected and the current MaxValue returned, so
            // MinValue <= MaxValue holds. E.g. Min 10, Max 100: setting 5 leaves 100, setting 50
            // gives 50.
            double maxValue = ((NumericControl)d).MaxValue;
            double minValue = ((NumericControl)d).MinValue;
            var _new = Convert.ToDouble(value);
            if (_new < minValue)
            {
                return maxValue;
            }
            return value;
        }

        /// <summary>
        /// After the maximum changes, asks the property system to re-run coercion for MinValue and
        /// then for Value, in that order.
        /// </summary>
        private static void maxValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericControl ctrl = (NumericControl)d;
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
            typeof(NumericControl),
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

        private static Object coerceMinValueCallback(DependencyObject d, Object value)
        {
            // Mirror of the MaxValue rule: a new minimum above MaxValue is dropped and the current
            // MinValue kept. E.g. Min 0, Max 100: setting 150 leaves 0, setting 20 gives 20.
            double maxValue = ((NumericControl)d).MaxValue;
            double minValue = ((NumericControl)d).MinValue;
            var _new = Convert.ToDouble(value);
            if (_new > maxValue)
            {
                return minValue;
            }

            return value;
        }

        /// <summary>
        /// After the minimum changes, re-coerces MaxValue and then Value.
        /// </summary>
        private static void minValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericControl ctrl = (NumericControl)d;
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
            typeof(NumericControl),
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

        private static Object coerceIncrementCallback(DependencyObject d, Object value)
        {
            // Caps the step at the width of the range. E.g. Min 0, Max 100: Increment 150 becomes
            // 100, while 5 stays 5. Only a set of Increment runs this check, because the bound
            // callbacks do not re-coerce it.
            NumericControl that = (NumericControl)d;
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
                typeof(double),
                typeof(NumericControl),
                new FrameworkPropertyMetadata(0.0,
                    valueChangedCallback
                    ));

        /// <summary>
        /// 控件当前值
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }


        /// <summary>
        /// Value 的强制回调方法
        /// </summary>
        /// <param name="d">依赖属性所在的元素</param>
        /// <param name="value">未经强制转换之前的属性值</param>
        /// <returns>强制转换后的属性值</returns>
        private static Object coerceValueCallback(DependencyObject d, Object value)
        {
            return null;
        }

        private static void valueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            double convertedValue = Evtavo.Platform.Global.CustomConvert.ToDouble(e.NewValue.ToString());
            NumericControl ctrl = (NumericControl)d;
            double oldValue = ctrl.Value;
            double minValue = ctrl.MinValue;
            double maxValue = ctrl.MaxValue;
            double setted;
            // Clamps into [MinValue, MaxValue]. E.g. Min 0, Max 100: 150 gives 100, -5 gives 0,
            // and 42 stays 42.
            if (convertedValue < minValue)
            {
                setted = minValue;
            }
            else
            {
                if (convertedValue > maxValue)
                {
                    setted = maxValue;
                }
                else
                {
                    setted = convertedValue;
                }
            }

            // Writing the clamped number back from inside the change callback raises this callback
            // again when it differs. E.g. 150 is rewritten as 100, and the nested call sees 100,
            // which is in range. A write of an equal value raises no further change.
            ctrl.Value = setted;
            // ValueChangeCommand runs with a null parameter on every pass through this callback,
            // including the nested pass caused by clamping.
            if (ctrl.ValueChangeCommand != null)
            {
                ctrl.ValueChangeCommand.Execute(null);
            }
        }

        #endregion
        #endregion          

        #region 区域内click事件

        private void buttonUp_Click(Object sender, RoutedEventArgs e)
        {
            // The sum is not range-checked here; valueChangedCallback clamps it. E.g. Max 100,
            // Increment 5: a press at 98 sets 103, which becomes 100. KeyChangeCommand runs after
            // that, with a null parameter.
            Value += Increment;
            KeyChangeCommand?.Execute(null);
        }

        private void buttonDown_Click(Object sender, RoutedEventArgs e)
        {
            // A result below MinValue is clamped by valueChangedCallback before KeyChangeCommand
            // runs.
            Value -= Increment;
            KeyChangeCommand?.Execute(null);
        }
        #endregion 

        #region 重写方法
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //文本框
            TextBox textBox = GetTemplateChild("PART_TextBox") as TextBox;
            // Template parts that are missing or of another type are skipped. Until PART_TextBox
            // is found, the field keeps the standalone TextBox it was created with, so calls such
            // as clearinput act on that box.
            if (textBox != null)
            {
                PART_TextBox = textBox;
                PART_TextBox.PreviewKeyDown += new KeyEventHandler(textBox_PreviewKeyDown);
                PART_TextBox.TextChanged += new TextChangedEventHandler(textBox_TextChanged);
                // The handlers are attached before the text is set, so the initial Value text also
                // passes through textBox_TextChanged.
                PART_TextBox.Text = Value.ToString();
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
        }

        static NumericControl()
        {
            // Makes the default style for this type key on NumericControl itself rather than on
            // Control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericControl), new FrameworkPropertyMetadata(typeof(NumericControl)));
        }
        //屏蔽输入空格的功能
        private void textBox_PreviewKeyDown(Object sender, KeyEventArgs e)
        {           
            // Space presses are marked handled before the text box sees them, so no space can be
            // typed.
            if (e.Key == Key.Space)
                e.Handled = true;
        }

        private void textBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            // This exact text empties the box. Clear raises TextChanged again with empty text, and
            // that pass takes the else branch.
            if (PART_TextBox.Text == "-65535")
            {
                PART_TextBox.Clear();
            }
            else
            {
                // A lone minus is kept as partial input only when negatives are allowed. With
                // MinValue >= 0 it fails TryParse below and is removed.
                if (PART_TextBox.Text == "-" && MinValue < 0)
                    return;
                int cIndex = PART_TextBox.CaretIndex;
                double p;
                // Text that fails the pattern or does not parse, such as "-" when MinValue >=
                // 0, has the inserted characters removed and the caret moved back by that count.
                // Setting Text raises TextChanged again for the shorter text.
                if (!regex.IsMatch(PART_TextBox.Text) || !Double.TryParse(PART_TextBox.Text, out p))
                {
                    // Only the first change of the edit is undone. E.g. typing "a" at index 2 of
                    // "12" gives "12a", which fails, so one character is removed at offset 2 and
                    // the caret moves back from 3 to 2. Empty text matches the pattern but does
                    // not parse, and removing zero added characters leaves it empty.
                    var change = e.Changes.FirstOrDefault();
                    PART_TextBox.Text = PART_TextBox.Text.Remove(change.Offset, change.AddedLength);
                    PART_TextBox.CaretIndex = cIndex > 0 ? cIndex - change.AddedLength : 0;
                }
                else
                {
                    // Any text that parses clears the mark set by clearinput.
                    flag = false;
                }
            }
        }

        protected void textBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Empty text, or text left after clearinput with no number typed, becomes "0" unless
            // IsCanNull is true.
            if (!IsCanNull&&(string.IsNullOrWhiteSpace(PART_TextBox.Text)||flag))
            {
                PART_TextBox.Text = "0";
            }
            // Passes the text box's event args on to the base Control.OnLostFocus. It then sets
            // IsSelectAllFlag again, so the next mouse press into the box is intercepted once
            // more.
            base.OnLostFocus(e);
            IsSelectAllFlag = true;
        }

        protected void PART_TextBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Selecting all on focus and clearing IsSelectAllFlag lets later presses, made while
            // focused, reach the text box and place the caret normally.
            PART_TextBox.SelectAll();
            IsSelectAllFlag = false;
        }

        protected void PART_TextBox_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // While IsSelectAllFlag is set, the press is marked handled and focus is requested for
            // the control itself, so the click neither positions the caret nor changes the
            // selection.
            if (IsSelectAllFlag)
            {
                base.OnPreviewMouseDown(e);
                this.Focus();
                e.Handled = true;
            }
        }

        public void clearinput()
        {
            // flag is set before Clear because the TextChanged raised by Clear sees empty text.
            // Empty text does not parse, so flag stays set until a number is typed.
            flag = true;
            PART_TextBox.Clear();
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);
            // Releasing Enter commits the box text to Value, and valueChangedCallback then clamps
            // it and runs ValueChangeCommand.
            if (e.Key == Key.Return)
            {
                Value= Evtavo.Platform.Global.CustomConvert.ToDouble(PART_TextBox.Text);
            }
        }


        public Object GetChild(string name)
        {
            // Exposes the protected GetTemplateChild to outside callers. It returns null for a
            // name that is not in the applied template.
            return GetTemplateChild(name);
        }

        public void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // The (object, RoutedEventArgs) signature fits a RoutedEventHandler. The method only
            // forwards to the base Control.OnLostFocus.
            base.OnLostFocus(e);
        }

        #endregion

        #region 增加命令属性
        /// <summary>
        /// UI响应后需要执行的命令
        /// </summary>
        public ICommand KeyChangeCommand
        {
            // Run with a null parameter after each up or down click, once Value has been changed
            // and clamped.
            get { return (ICommand)GetValue(KeyChangeCommandProperty); }

            set { SetValue(KeyChangeCommandProperty, value); }
        }

        public static readonly DependencyProperty KeyChangeCommandProperty = DependencyProperty.Register("KeyChangeCommand",
            typeof(ICommand), typeof(NumericControl), new PropertyMetadata(null));

        /// <summary>
        /// 数据改变后需要执行的命令
        /// </summary>
        public ICommand ValueChangeCommand
        {
            // Run with a null parameter from valueChangedCallback, so any change of Value reaches
            // it, whether it comes from the buttons, from Enter or from a direct set.
            get { return (ICommand)GetValue(ValueChangeCommandProperty); }

            set { SetValue(ValueChangeCommandProperty, value); }
        }

        public static readonly DependencyProperty ValueChangeCommandProperty = DependencyProperty.Register("ValueChangeCommand",
            typeof(ICommand), typeof(NumericControl), new PropertyMetadata(null));
        #endregion
    }
}
