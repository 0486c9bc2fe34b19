/*
 * Two integer text boxes that check typed and pasted text against regular expressions, clamp the
 * text into MinValue..MaxValue whenever it changes, and step the number by Wheelstep on the Up and
 * Down keys. Both select all their text when they gain focus, including by mouse. Assigning Text
 * inside OnTextChanged calls OnTextChanged again, so corrections settle over repeated passes until
 * the text stops changing. NumbiricTextBox also repairs stray minus signs, refills empty text with
 * MinValue while typing (unless MinValue is 0), and writes "0" on losing focus when IsCanNull is
 * false. NumbiricTextBoxLostFocus lets the text stay empty while typing and, on losing focus,
 * restores the text it held when focused, or MinValue if there was none.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class NumbiricTextBox : TextBox
    {
        /// <summary>
        /// Arrow-key step; a null value becomes 1 on the first Up or Down and stays 1 from then on.
        /// </summary>
        public int? Wheelstep { get; set; }
        /// <summary>
        /// 是否能负数
        /// </summary>
        public static readonly DependencyProperty CanNegativeProperty = DependencyProperty.Register("CanNegative",
            typeof(bool), typeof(NumbiricTextBox), new PropertyMetadata(false));
        /// <summary>
        /// 最大值
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue",
            typeof(double), typeof(NumbiricTextBox), new PropertyMetadata(65535.0d, maxValueChanged));
        /// <summary>
        /// 最小值
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue",
            typeof(double), typeof(NumbiricTextBox), new PropertyMetadata(-65535.0d, minValueChanged));
        /// <summary>
        /// 支持负数
        /// </summary>
        public bool CanNegative
        {
            get
            {
                return (bool)GetValue(CanNegativeProperty);
            }
            set
            {
                SetValue(CanNegativeProperty, value);
            }
        }
        /// <summary>
        /// 最大值属性
        /// </summary>
        public double MaxValue
        {
            get
            {
                return (double)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }
        /// <summary>
        /// Keeps MaxValue at or above MinValue by raising it to MinValue; for example, with
        /// MinValue 10, setting MaxValue to 5 leaves 10.
        /// </summary>
        private static void maxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumbiricTextBox txt = (NumbiricTextBox)d;
            if (txt.MaxValue < txt.MinValue)
            {
                txt.MaxValue = txt.MinValue;
            }
        }
        /// <summary>
        /// 最小值属性
        /// </summary>
        public double MinValue
        {
            get
            {
                return (double)GetValue(MinValueProperty);
            }
            set
            {
                SetValue(MinValueProperty, value);
            }
        }
        /// <summary>
        /// The mirror rule: raising MinValue above MaxValue pulls it back down, so with MaxValue
        /// 100, setting 200 yields 100.
        /// </summary>
        private static void minValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumbiricTextBox txt = (NumbiricTextBox)d;
            if (txt.MinValue > txt.MaxValue)
            {
                txt.MinValue = txt.MaxValue;
            }
        }
        /// <summary>
        /// The signed pattern accepts the empty string, a lone "-" and digits after one optional
        /// leading minus. The unsigned pattern needs at least one digit and nothing else.
        /// </summary>
        private static Regex regex = new Regex("^(-?)[0-9]*$");//支持负数
        private static Regex regex1 = new Regex("^[0-9]+$");//不支持负数
        /// <summary>
        /// 构造函数
        /// </summary>
        public NumbiricTextBox()
        {
            SetValue(InputMethod.IsInputMethodEnabledProperty, false);//禁用输入法
            // Pasted text does not pass through OnPreviewTextInput, so it is checked separately in
            // TextBoxPasting.
            DataObject.AddPastingHandler(this, TextBoxPasting);//Ctrl+V事件处理
        }
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Only the newly typed piece is checked, not the whole resulting text, so with
            // CanNegative a "-" is accepted at any caret position and cleaned up in OnTextChanged.
            if (CanNegative)//支持负数
            {
                e.Handled = !regex.IsMatch(e.Text);
            }
            else//不支持负数
            {
                e.Handled = !regex1.IsMatch(e.Text);
            }
        }
        /// <summary>
        /// 输入控制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Only text made of digits with an optional leading minus is stepped.
                if (!regex.IsMatch(Text))
                {
                    return;
                }
                e.Handled = !regex.IsMatch(Text);
                var obj = e.Source;
                if (obj !=null && obj is NumbiricTextBox)
                {
                    var myTxt = obj as NumbiricTextBox;
                    if (Wheelstep == null)
                    {
                        Wheelstep = 1;
                    }
                    int current;
                    // Blank text, a lone "-" and values outside the int range do not parse, so the
                    // key does nothing.
                    if (!int.TryParse(myTxt.Text, out current))
                    {
                        return;
                    }
                    if (e.Key == Key.Up)
                    {
                        // The stepped text goes back through OnTextChanged and is clamped there;
                        // for example, "99" with step 5 and MaxValue 100 ends as "100".
                        myTxt.Text = (current + Wheelstep).ToString();
                    }
                    else if (e.Key == Key.Down)
                    {
                        myTxt.Text = (current - Wheelstep).ToString();
                    }
                }
            }
        }
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {

        }
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);
        }
        public ICommand UpCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(arg => OnUpCommand(arg), arg => true);
            }
        }
        private void OnUpCommand(object obj)
        {
        }
        public ICommand DownCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(arg => OnDownCommand(arg), arg => true);
            }
        }
        private void OnDownCommand(object obj)
        {
        }
        /// <summary>
        /// When false, blank text becomes "0" on losing focus.
        /// </summary>
        public bool IsCanNull = false;
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // The "0" written here is clamped by OnTextChanged, so with MinValue 5 the box ends
            // showing "5".
            if (string.IsNullOrWhiteSpace(Text) && !IsCanNull)
            {
                Text = "0";
            }
            // Marks the box as unfocused so that the next click goes through the select-all path
            // in OnPreviewMouseDown.
            IsSelectAllFlag = true;
        }
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            this.SelectAll();
            IsSelectAllFlag = false;
        }

        private bool IsSelectAllFlag = true;
        /// <summary>
        /// While unfocused, a click focuses the box, which selects all text in OnGotFocus, and is
        /// marked handled so the caret is not placed and the selection is kept. Clicks while
        /// focused pass through normally.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (IsSelectAllFlag)
            {
                base.OnPreviewMouseDown(e);
                this.Focus();
                e.Handled = true;
            }
        }


        /// <summary>
        /// Text that breaks the signed pattern is only repaired and does not reach
        /// base.OnTextChanged, so no TextChanged event is raised for it.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (!regex.IsMatch(Text))
            {
                // Minus signs after a leading one are removed, so "-1-2" becomes "-12". Text that
                // does not start with "-" is left as it is, and the caret is put at the end.
                if (Text.First() == '-')
                {
                    Text = "-" + Text.Substring(1).Replace("-", "");
                }
                this.SelectionStart = Text.Length;
                
            }
            else
            {
                // A lone "-" is left as an unfinished negative number when MinValue allows
                // negatives.
                if (Text == "-" && MinValue < 0)
                    return;
                base.OnTextChanged(e);
                // Blank text becomes MinValue, for example "1" when MinValue is 1; when MinValue
                // is exactly 0, the box may stay empty.
                if (string.IsNullOrWhiteSpace(Text))
                {
                    if(MinValue == 0)
                        return;
                    Text = MinValue.ToString();
                }
                Text = Text.Replace(" ", "");

                if (Evtavo.Platform.Global.CustomConvert.ToDouble(Text) > MaxValue)
                {
                    Text = MaxValue.ToString();
                }
                else if (Evtavo.Platform.Global.CustomConvert.ToDouble(Text) < MinValue)
                    Text = MinValue.ToString();

                decimal dTemp = -1;
                // A value of zero puts the caret after the text, so digits typed next go after it.
                if (Decimal.TryParse(Text, out dTemp))
                {
                    if (dTemp == 0)
                    {
                        this.SelectionStart = Text.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Ctrl+V操作
        /// </summary>
        /// <param name="sender">鼠标选中Text的文本框</param>
        /// <param name="e">参数</param>
        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // The whole clipboard string must match the pattern on its own, without regard to the
            // existing text; non-text data and strings like "12a" cancel the paste.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                bool bTemp = false;
                if (CanNegative)
                {
                    bTemp = regex.IsMatch(text);
                }
                else
                {
                    bTemp = regex1.IsMatch(text);
                }
                if (!bTemp)
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
    }

    /// <summary>
    /// Follows NumbiricTextBox, but leaves empty text empty while typing and fills it only on
    /// losing focus. It has no IsCanNull field and does not repair minus signs.
    /// </summary>
    public class NumbiricTextBoxLostFocus : TextBox
    {
        public int? Wheelstep { get; set; }

        public static readonly DependencyProperty CanNegativeProperty = DependencyProperty.Register("CanNegative", typeof(bool), typeof(NumbiricTextBoxLostFocus), new PropertyMetadata(false));

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(double), typeof(NumbiricTextBoxLostFocus), new PropertyMetadata(65535.0d, maxValueChanged));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(double), typeof(NumbiricTextBoxLostFocus), new PropertyMetadata(-65535.0d, minValueChanged));

        public bool CanNegative
        {
            get
            {
                return (bool)GetValue(CanNegativeProperty);
            }
            set
            {
                SetValue(CanNegativeProperty, value);
            }
        }

        public double MaxValue
        {
            get
            {
                return (double)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }
        private static void maxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)//能输入的最大值
        {
            NumbiricTextBoxLostFocus txt = (NumbiricTextBoxLostFocus)d;
            if (txt.MaxValue < txt.MinValue)
            {
                txt.MaxValue = txt.MinValue;
            }
        }

        public double MinValue
        {
            get
            {
                return (double)GetValue(MinValueProperty);
            }
            set
            {
                SetValue(MinValueProperty, value);
            }
        }
        private static void minValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)//能输入的最小值
        {
            NumbiricTextBoxLostFocus txt = (NumbiricTextBoxLostFocus)d;
            if (txt.MinValue > txt.MaxValue)
            {
                txt.MinValue = txt.MaxValue;
            }
        }
        /// <summary>
        /// Here the signed pattern accepts "-" anywhere and repeated, such as "1-2", and
        /// OnTextChanged does not re-check it.
        /// </summary>
        private static Regex regex = new Regex("^[-0-9]+$");//支持负数
        private static Regex regex1 = new Regex("^[0-9]+$");//不支持负数
        public NumbiricTextBoxLostFocus()
        {
            SetValue(InputMethod.IsInputMethodEnabledProperty, false);//禁用输入法
            DataObject.AddPastingHandler(this, TextBoxPasting);//Ctrl+V事件处理
        }
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)//数字控制输入
        {

            if (CanNegative)//支持负数
            {
                e.Handled = !regex.IsMatch(e.Text);
            }
            else//不支持负数
            {
                e.Handled = !regex1.IsMatch(e.Text);
            }
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)//输入控制
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up || e.Key == Key.Down)//点击键盘上下键
            {
                //当前为非数字 不做处理
                if (!regex.IsMatch(Text))
                {
                    return;
                }
                //当前为数字 则依次加1减1 但会执行onChange相应动作 
                e.Handled = !regex.IsMatch(Text);
                var obj = e.Source;
                if (obj != null && obj is NumbiricTextBoxLostFocus)
                {
                    NumbiricTextBoxLostFocus myTxt = obj as NumbiricTextBoxLostFocus;
                    if (Wheelstep == null)
                    {
                        Wheelstep = 1;
                    }
                    int current;
                    if (!int.TryParse(myTxt.Text, out current))
                    {
                        return;
                    }
                    if (e.Key == Key.Up)
                    {
                        myTxt.Text = (current + Wheelstep).ToString();
                    }
                    else if (e.Key == Key.Down)
                    {
                        myTxt.Text = (current - Wheelstep).ToString();
                    }
                }
            }
        }
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {

        }
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);
        }
        public ICommand UpCommand//使用Microsoft.Practices.Composite.Presentation.Commands
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(arg => OnUpCommand(arg), arg => true);
            }
        }
        private void OnUpCommand(object obj)
        {
        }
        public ICommand DownCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(arg => OnDownCommand(arg), arg => true);
            }
        }
        private void OnDownCommand(object obj)
        {
        }
        private bool IsSelectAllFlag = true;
        /// <summary>
        /// The last non-blank text seen on gaining focus; it is never reset, so it can come from an
        /// earlier focus.
        /// </summary>
        private string GotFocusTempString = "";

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Blank text on focus does not overwrite the value saved earlier.
            if (!string.IsNullOrWhiteSpace(Text))
            {
                GotFocusTempString = Text;
            }
            this.SelectAll();
            IsSelectAllFlag = false;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Blank text on leaving is refilled: clearing "42" and tabbing away restores "42", and
            // with nothing saved MinValue is used, then clamped by OnTextChanged.
            if (string.IsNullOrWhiteSpace(Text))
            {
                if (!string.IsNullOrWhiteSpace(GotFocusTempString))
                {
                    Text = GotFocusTempString;
                }
                else
                {
                    Text = MinValue.ToString();
                }
            }
            IsSelectAllFlag = true;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (IsSelectAllFlag)
            {
                base.OnPreviewMouseDown(e);
                this.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// 最大最小值设置
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // A lone "-" passes untouched while MinValue allows negatives; otherwise the base
            // change handling runs before any correction.
            if (Text == "-" && MinValue < 0)
                return;
            base.OnTextChanged(e);

            if (string.IsNullOrWhiteSpace(Text))
            {
                // Whitespace-only text is normalised to empty rather than refilled, so the user
                // can clear the box and type again.
                Text = "";
            }
            else
            {
                Text = Text.Replace(" ", "");

                // Same clamping as in NumbiricTextBox: text above MaxValue or below MinValue is
                // replaced by that limit, which causes another pass.
                if (Evtavo.Platform.Global.CustomConvert.ToDouble(Text) > MaxValue)
                {
                    Text = MaxValue.ToString();
                }
                else if (Evtavo.Platform.Global.CustomConvert.ToDouble(Text) < MinValue)
                {
                    Text = MinValue.ToString();
                }

                decimal dTemp = -1;
                if (Decimal.TryParse(Text, out dTemp))
                {
                    if (dTemp == 0)
                    {
                        this.SelectionStart = Text.Length;
                    }
                }
            }
        }

        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // The paste check is the same as NumbiricTextBox's, but uses this class's looser
            // signed pattern.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                bool bTemp = false;
                if (CanNegative)
                {
                    bTemp = regex.IsMatch(text);
                }
                else
                {
                    bTemp = regex1.IsMatch(text);
                }
                if (!bTemp)
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
    }
}
