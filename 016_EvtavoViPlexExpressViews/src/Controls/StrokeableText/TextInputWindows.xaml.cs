/*
 * A WPF window for editing rich text. The text is held in the Text dependency property as a
 * FlowDocument XAML string. Toolbar buttons and combo boxes format the current RichTextBox
 * selection directly through TextRange.ApplyPropertyValue. When the selection is empty or only
 * whitespace, UpText parses Text instead, formats every Run it reaches, and writes the
 * re-serialized XAML back into Text. On Loaded the window restores its saved bounds from the
 * config file and copies the formatting shared by all Runs into the toolbar. The IsFamilyChanged
 * and IsSizeChanged flags mute the combo handlers while code writes combo values itself. The
 * window's position and size are saved again when it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Evtavo.Platform.JsonConvert;

namespace Evtavo.ViPlex.Express.Views.Controls.StrokeableText
{
    /// <summary>
    /// TextInputWindows.xaml 的交互逻辑
    /// </summary>
    public partial class TextInputWindows : Window
    {
        /// <summary>
        /// Guard flag for the size handlers. While it is true, cbxFontSize_SelectionChanged and
        /// FontSizeTextChanged return at once, so code that writes cbxFontSize itself does not
        /// re-apply a size to the text. Loaded and rtbContent_SelectionChanged set it to true just
        /// before such a write and back to false right after.
        /// </summary>
        private bool IsSizeChanged = false;
        /// <summary>
        /// Guard flag for cbxFontFamily_SelectionChanged. Set it to true around any programmatic
        /// change of cbxFontFamily; otherwise the change would apply a family to the selection or,
        /// with no selection, rewrite the whole of Text through UpText(0).
        /// </summary>
        private bool IsFamilyChanged;
        /// <summary>
        /// Scratch list refilled on each mouse-up in the editor. It holds one alignment per
        /// top-level Paragraph the selection touches, and only its count is read.
        /// </summary>
        List<TextAlignment> paragraphHorList = new List<TextAlignment>();


        /// <summary>
        /// Sets the title from two resource strings and makes the main window the owner. The
        /// startup mode depends on whether window bounds were saved before; then the handlers are
        /// hooked and the font size list is filled.
        /// </summary>
        public TextInputWindows()
        {
            InitializeComponent();
            Title = Evtavo.Platform.Global.ResourceDictionaryManager.GetResource("UC_MediaTextAttribute_Text") + Evtavo.Platform.Global.ResourceDictionaryManager.GetResource("Modify");
            Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
            string locationStr = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("WindowsStartupLocation");
            // With no saved bounds the window is centred on its owner. Manual mode keeps WPF from
            // centring, so the Left, Top, Width and Height that Loaded reads from the config file
            // take effect.
            if (string.IsNullOrWhiteSpace(locationStr))
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            this.DataContextChanged += TextInputWindows_DataContextChanged;
            this.Loaded += TextInputWindows_Loaded;
            DataObject.AddPastingHandler(rtbContent, new DataObjectPastingEventHandler(TextBoxPasting));
            // Fills the size combo. Loaded and the selection sync later write its Text, so this
            // list must be present before those run.
            cbxFontSize.ItemsSource = Evtavo.Platform.Models.FontSizeList.GetInstance().GetSimpleFontSizeList();
        }

        /// <summary>
        /// Runs in three stages in a fixed order: restore or record the window bounds, copy the
        /// spacing values into their combos, then read the formatting of the existing document into
        /// the toolbar. The editor always gets focus at the end, even when parsing fails.
        /// </summary>
        private void TextInputWindows_Loaded(object sender, RoutedEventArgs e)
        {
            #region 位置
            string locationStr = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("WindowsStartupLocation");
            WindowsStartupLocation location = null;
            // On the first opening nothing is stored yet, so the current bounds are saved. From
            // then on the constructor picks Manual placement.
            if (string.IsNullOrWhiteSpace(locationStr))
            {
                location = new WindowsStartupLocation()
                {
                    x = this.Left,
                    y = this.Top,
                    w = this.Width,
                    h = this.Height,
                };
                Evtavo.Platform.Global.ConfigFileManager.SetKeyAndValue("WindowsStartupLocation"
                    , Evtavo.Platform.JsonConvert.iJsonConvert.SerializeObject(location));
            }
            else
            {
                location = iJsonConvert.DeserializeObject<WindowsStartupLocation>(locationStr);

                #region 防止BUG出现导致界面看不到
                // The saved rectangle is checked only when there is exactly one screen, and only
                // its right and bottom edges are tested against the screen bounds. For example, x
                // = 1500 and w = 600 on a screen 1920 wide gives 2100 > 1920, so the current
                // bounds replace the saved record. With two or more screens the saved values are
                // applied without any check.
                System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens;
                if (screens.Length == 1)
                {
                    var main = screens[0];
                    if (location.x + location.w > main.Bounds.Width || location.y + location.h > main.Bounds.Height)
                    {
                        location = new WindowsStartupLocation()
                        {
                            x = this.Left,
                            y = this.Top,
                            w = this.Width,
                            h = this.Height,
                        };
                        Evtavo.Platform.Global.ConfigFileManager.SetKeyAndValue("WindowsStartupLocation"
                            , Evtavo.Platform.JsonConvert.iJsonConvert.SerializeObject(location));
                    }
                    else
                    {
                        this.Left = location.x;
                        this.Top = location.y;
                        this.Width = location.w;
                        this.Height = location.h;
                    }
                }
                else
                {
                    this.Left = location.x;
                    this.Top = location.y;
                    this.Width = location.w;
                    this.Height = location.h;
                }
                #endregion
            }

            #endregion

            #region 行间距，字间距
            // Spacing values reach the combos only when the caller has set them; blank values
            // leave the combos as they were declared.
            if (!string.IsNullOrWhiteSpace(this.LetterSpacing))
                LetterSpacingComboBox.Text = this.LetterSpacing;
            if (!string.IsNullOrWhiteSpace(this.LineSpacing))
                LineSpacingComboBox.Text = this.LineSpacing;
            #endregion

            ChangeToolbarVisibility();

            #region 显示原有文本
            try
            {
                // Only strings that contain a FlowDocument element are parsed. For plain or null
                // text the whole restore is skipped, the toolbar keeps its defaults, and the size
                // box's TextChanged hook further down is never attached.
                if (Text != null && Text.Contains("<FlowDocument"))
                {

                    using (System.IO.MemoryStream mstream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(Text)))
                    {
                        // XamlReader.Load throws on malformed XAML, and the catch below then puts
                        // default family and size text into the combos.
                        System.Windows.Documents.FlowDocument pflowDocument = (System.Windows.Documents.FlowDocument)System.Windows.Markup.XamlReader.Load(mstream);

                        // The family handler is detached while the family combo is filled. Without
                        // this, selecting the stored family with nothing selected in the editor
                        // would call UpText(0) and rewrite Text. It is attached again once all
                        // controls have been set.
                        this.cbxFontFamily.SelectionChanged -= cbxFontFamily_SelectionChanged;
                        double fontSize = -1;
                        string fontFamily = null;
                        string foreground = null;
                        string backgroud = null;
                        bool? isBold = null;
                        bool? isItalic = null;
                        bool? isUnderline = null;
                        // GetTextStatus yields the value shared by every Run it visits. It yields
                        // -1 for the size and null for the other values when the Runs disagree,
                        // and each of those skips its control below.
                        GetTextStatus(pflowDocument, out fontSize, out fontFamily, out foreground, out backgroud, out isBold, out isItalic, out isUnderline);
                        // Both guards stay up only while the two combos are written, so their
                        // change handlers do not push these values back onto the text.
                        IsFamilyChanged = IsSizeChanged = true;
                        if (fontSize != -1)
                        {
                            // The size is truncated to a whole number for display; for example
                            // 14.67 shows as "14".
                            cbxFontSize.Text = ((int)fontSize).ToString();
                        }
                        if (fontFamily != null)
                        {
                            cbxFontFamily.Text = fontFamily;
                            // A stored family that the combo list does not contain falls back to
                            // the first entry. The text set just above may then be replaced by
                            // that selection.
                            if ((cbxFontFamily.ItemsSource as System.Collections.ObjectModel.ObservableCollection<string>).Contains(fontFamily.ToString()))
                            {
                                cbxFontFamily.SelectedValue = fontFamily.ToString();
                            }
                            else
                            {
                                cbxFontFamily.SelectedIndex = 0;
                            }
                        }
                        IsFamilyChanged = IsSizeChanged = false;
                        if (foreground != null)
                        {
                            // Assigning ColorPick runs its change callback when the value differs
                            // from the current one. With no text selected, that callback calls
                            // UpText(2), which sets this colour on every Run and re-serializes
                            // Text.
                            ColorPick = foreground;
                        }
                        if (backgroud != null)
                        {
                            // Likewise, a changed BackColorPick with no selection calls UpText(3),
                            // which sets the background of every Run.
                            BackColorPick = backgroud;
                        }
                        if (isBold != null)
                        {
                            // Setting IsChecked from code does not raise Click, so tbBold_Click,
                            // tbItalic_Click and tbUnderline_Click do not re-apply these states to
                            // the text.
                            tbBold.IsChecked = isBold;
                        }
                        if (isItalic != null)
                        {
                            tbItalic.IsChecked = isItalic;
                        }
                        if (isUnderline != null)
                        {
                            tbUnderline.IsChecked = isUnderline;
                        }


                        this.cbxFontFamily.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxFontFamily_SelectionChanged);

                        // The editable TextBox inside the size combo's template is found by its
                        // part name, and typing into it is routed to FontSizeTextChanged so a
                        // typed size applies without picking a list item. FindName finds the part
                        // only after the template has been applied, which has happened by Loaded.
                        var template = cbxFontSize.Template; //使用comboBox的template
                        var box = (TextBox)template.FindName("PART_EditableTextBox", cbxFontSize); //找到template中的textbox,
                        box.TextChanged += (a, b) => { FontSizeTextChanged(this, null); }; //为textbox添加事件

                    }
                }
            }
            catch
            {
                // Any exception in the restore path lands here and puts a fixed family name and
                // size 12 into the combos instead of the document's values.
                cbxFontFamily.Text = "Microsoft YaHei";
                cbxFontSize.Text = "12";
            }
            finally
            {
                // Runs on success and on failure alike, so typing can start at once.
                this.rtbContent.Focus();
            }
            #endregion
        }
        #region 属性
        /// <summary>
        /// Text 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly System.Windows.DependencyProperty TextProperty =
            System.Windows.DependencyProperty.Register("Text", typeof(string), typeof(TextInputWindows),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback(OnShowTextChanged)));

        private static void OnShowTextChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {

        }
        /// <summary>
        /// FontFamilyItem 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly System.Windows.DependencyProperty FontFamilyItemProperty =
            System.Windows.DependencyProperty.Register("FontFamilyItem", typeof(FontFamily), typeof(TextInputWindows),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback(OnFontFamilyItemChanged)));

        private static void OnFontFamilyItemChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {

        }


        /// <summary>
        /// Horizontal alignment as a string. The change callback accepts "Left", "Center" and
        /// "Right" in any letter case and ignores anything else.
        /// </summary>
        public string HorTextAlignment
        {
            get { return (string)GetValue(HorTextAlignmentProperty); }
            set { SetValue(HorTextAlignmentProperty, value); }
        }
        /// <summary>
        /// HorTextAlignment 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly DependencyProperty HorTextAlignmentProperty =
            DependencyProperty.Register("HorTextAlignment", typeof(string), typeof(TextInputWindows),
            new PropertyMetadata(null, new PropertyChangedCallback(OnHorTextAlignmentPropertyChanged)));

        private static void OnHorTextAlignmentPropertyChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            TextInputWindows window = sender as TextInputWindows;
            // The value is upper-cased before matching, so TextAlignment names such as "Center"
            // written by CheckWholeTextSameHor hit the cases below.
            var newValue = e.NewValue.ToString();
            switch (newValue.ToUpper())
            {
                case "LEFT":
                    window.tbAlignLeft.IsChecked = true;
                    window.tbAlignCenter.IsChecked = false;
                    window.tbAlignRight.IsChecked = false;
                    // all = true gives every top-level Paragraph in the editor the new alignment,
                    // not just the selected ones. Setting the property therefore realigns the
                    // whole document.
                    SetTextHorAligmentSub(window, window.Text, TextAlignment.Left, true);
                    break;
                case "CENTER":
                    window.tbAlignCenter.IsChecked = true;
                    window.tbAlignLeft.IsChecked = false;
                    window.tbAlignRight.IsChecked = false;
                    SetTextHorAligmentSub(window, window.Text, TextAlignment.Center, true);
                    break;
                case "RIGHT":
                    window.tbAlignRight.IsChecked = true;
                    window.tbAlignLeft.IsChecked = false;
                    window.tbAlignCenter.IsChecked = false;
                    SetTextHorAligmentSub(window, window.Text, TextAlignment.Right, true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Vertical alignment as a string. It is matched case-sensitively against "TOP", "CENTER"
        /// and "BOTTOM", the names the VTextAlignment values produce. Any other text, such as
        /// "top", changes nothing.
        /// </summary>
        public string VerTextAlignment
        {
            get { return (string)GetValue(VerTextAlignmentProperty); }
            set { SetValue(VerTextAlignmentProperty, value); }
        }
        /// <summary>
        /// VerTextAlignment 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly DependencyProperty VerTextAlignmentProperty =
            DependencyProperty.Register("VerTextAlignment", typeof(string), typeof(TextInputWindows),
            new PropertyMetadata(null, new PropertyChangedCallback(OnVerTextAlignmentPropertyChanged)));

        private static void OnVerTextAlignmentPropertyChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            TextInputWindows window = sender as TextInputWindows;
            var newValue = e.NewValue.ToString();
            switch (newValue)
            {
                case "TOP":
                    // Vertical alignment moves the RichTextBox itself inside its container; the
                    // paragraphs inside it are not changed.
                    window.rtbContent.VerticalAlignment = VerticalAlignment.Top;
                    window.tbAlignVTop.IsChecked = true;
                    window.tbAlignVCenter.IsChecked = false;
                    window.tbAlignVBottom.IsChecked = false;
                    break;
                case "CENTER":
                    window.rtbContent.VerticalAlignment = VerticalAlignment.Center;
                    window.tbAlignVCenter.IsChecked = true;
                    window.tbAlignVTop.IsChecked = false;
                    window.tbAlignVBottom.IsChecked = false;
                    break;
                case "BOTTOM":
                    window.rtbContent.VerticalAlignment = VerticalAlignment.Bottom;
                    window.tbAlignVBottom.IsChecked = true;
                    window.tbAlignVTop.IsChecked = false;
                    window.tbAlignVCenter.IsChecked = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// FontFamilyItem 获取或者设置字体
        /// </summary>
        public System.Windows.Media.FontFamily FontFamilyItem
        {
            get { return (System.Windows.Media.FontFamily)GetValue(FontFamilyItemProperty); }
            set { SetValue(FontFamilyItemProperty, value); }
        }



        /// <summary>
        /// RichTextBoxHeight 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly System.Windows.DependencyProperty RichTextBoxHeightProperty =
            System.Windows.DependencyProperty.Register("RichTextBoxHeight", typeof(string), typeof(TextInputWindows));
        /// <summary>
        /// RichTextBoxHeight 获取或者设置富文本编辑器的高度
        /// </summary>
        public string RichTextBoxHeight
        {
            get { return (string)GetValue(RichTextBoxHeightProperty); }
            set { SetValue(RichTextBoxHeightProperty, value); }
        }

        /// <summary>
        /// RichTextBoxWidth 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly System.Windows.DependencyProperty RichTextBoxWidthProperty =
            System.Windows.DependencyProperty.Register("RichTextBoxWidth", typeof(string), typeof(TextInputWindows));
        /// <summary>
        /// RichTextBoxWidth 获取或者设置富文本编辑器的宽度
        /// </summary>
        public string RichTextBoxWidth
        {
            get { return (string)GetValue(RichTextBoxWidthProperty); }
            set { SetValue(RichTextBoxWidthProperty, value); }
        }

        /// <summary>
        /// 获取或者设置文本内容
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// RichDocument 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly System.Windows.DependencyProperty RichDocumentProperty =
            System.Windows.DependencyProperty.Register("RichDocument", typeof(string), typeof(TextInputWindows));
        /// <summary>
        /// 获取或者设置文本内容
        /// </summary>
        public string RichDocument
        {
            get { return (string)GetValue(RichDocumentProperty); }
            set { SetValue(RichDocumentProperty, value); }
        }

        #region 颜色选择
        /// <summary>
        /// ColorPick 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly DependencyProperty ColorPickProperty =
            DependencyProperty.Register("ColorPick", typeof(string), typeof(TextInputWindows),
            new PropertyMetadata("#FF0000", new PropertyChangedCallback(OnColorPickPropertyChanged)));

        private static void OnColorPickPropertyChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var window = sender as TextInputWindows;
            var t_Select = window.rtbContent.Selection;
            // A selection made only of whitespace counts as no selection and takes the
            // whole-document path.
            if (!string.IsNullOrWhiteSpace(t_Select.Text))
            {
                // The string is parsed with ColorTranslator.FromHtml, and its alpha, red, green
                // and blue are copied into a WPF colour for the brush.
                System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(e.NewValue.ToString());
                t_Select.ApplyPropertyValue(System.Windows.Controls.TextBlock.ForegroundProperty
                    , new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B)));
            }
            else
            {
                // With no usable selection the colour goes to every Run reached by UpText, and
                // Text is replaced.
                window.UpText(2);
            }
        }
        /// <summary>
        /// 获取或者设置字体颜色
        /// </summary>
        public string ColorPick
        {
            get { return (string)GetValue(ColorPickProperty); }
            set { SetValue(ColorPickProperty, value); }
        }
        #endregion

        #region 行间距，字间距

        /// <summary>
        /// LineSpacing 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly DependencyProperty LineSpacingProperty =
            DependencyProperty.Register("LineSpacing", typeof(string), typeof(TextInputWindows));

        /// <summary>
        /// 获取或者设置行间距
        /// </summary>
        public string LineSpacing
        {
            get { return (string)GetValue(LineSpacingProperty); }
            set { SetValue(LineSpacingProperty, value); }
        }


        /// <summary>
        /// LetterSpacing 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly DependencyProperty LetterSpacingProperty =
            DependencyProperty.Register("LetterSpacing", typeof(string), typeof(TextInputWindows));

        /// <summary>
        /// 获取或者设置字间距
        /// </summary>
        public string LetterSpacing
        {
            get { return (string)GetValue(LetterSpacingProperty); }
            set { SetValue(LetterSpacingProperty, value); }
        }
        #endregion

        #region 背景颜色选择
        /// <summary>
        /// BackColorPick 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly DependencyProperty BackColorPickProperty =
            DependencyProperty.Register("BackColorPick", typeof(string), typeof(TextInputWindows),
            new PropertyMetadata("#00FFFFFF", new PropertyChangedCallback(OnBackColorPickPropertyChanged)));

        private static void OnBackColorPickPropertyChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            TextInputWindows window = sender as TextInputWindows;
            var t_Select = window.rtbContent.Selection;
            if (!string.IsNullOrWhiteSpace(t_Select.Text))
            {
                System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(e.NewValue.ToString());
                SolidColorBrush newColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
                using (System.IO.MemoryStream mstream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(window.Text)))
                {
                    var doc = (System.Windows.Documents.FlowDocument)System.Windows.Markup.XamlReader.Load(mstream);
                    doc.Background = newColor;
                }
                // With text selected, the new brush is applied as the background of the selected
                // text only.
                t_Select.ApplyPropertyValue(System.Windows.Controls.TextBlock.BackgroundProperty
                    , newColor);
            }
            else
            {
                // With no usable selection every Run reached by UpText gets this background, and
                // Text is replaced.
                window.UpText(3);
            }
        }

        public string BackColorPick
        {
            get { return (string)GetValue(BackColorPickProperty); }
            set { SetValue(BackColorPickProperty, value); }
        }
        #endregion
        /// <summary>
        /// ShowEditorToolbar 属性论文 这是可以定制的字符的WPF属性的详细信息
        /// </summary>
        public static readonly DependencyProperty ShowEditorToolbarProperty =
            DependencyProperty.Register("ShowEditorToolbar", typeof(bool), typeof(TextInputWindows), new PropertyMetadata(
                true, OnShowEditorToolbarChanged));

        private static void OnShowEditorToolbarChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            TextInputWindows ttb = sender as TextInputWindows;
            ttb.ChangeToolbarVisibility();
        }
        /// <summary>
        /// 获取或者设置是否显示编辑工具栏
        /// </summary>
        public bool ShowEditorToolbar
        {
            get { return (bool)GetValue(ShowEditorToolbarProperty); }
            set { SetValue(ShowEditorToolbarProperty, value); }
        }
        #endregion

        /// <summary>
        /// Shows or hides the underline button and the background colour button together, so a
        /// caller can take both formatting choices off the toolbar at once.
        /// </summary>
        public void setUnderlinandBaccolorVisible(Visibility visibility)
        {
            tbUnderline.Visibility = visibility;
            BackColorBtn.Visibility = visibility;

        }

        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {

        }


        private void TextInputWindows_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ChangeToolbarVisibility();
        }

        private void ChangeToolbarVisibility()
        {
        }

        /// <summary>
        /// 窗体抖动
        /// </summary>
        public void WindwosDouDong()
        {
            Storyboard sb = new Storyboard();
            for (int i = 0; i < 10; i++)
            {
                DoubleAnimation da = new DoubleAnimation();
                da.BeginTime = TimeSpan.FromSeconds(i * 0.05);
                da.Duration = TimeSpan.FromSeconds(0.05);
                // From is read once while the storyboard is built, so every step starts at the
                // original position. With Left = 300, even steps go 300 to 288 and odd steps go
                // 300 to 312.
                da.From = this.Left;
                if (i % 2 == 0)//偶数值向左移动
                {
                    da.To = this.Left - 12;
                }
                else
                {
                    da.To = this.Left + 12;
                }
                // Each 0.05-second step bounces 12 times, easing in and out.
                da.EasingFunction = new BounceEase() { Bounces = 12, EasingMode = EasingMode.EaseInOut };
                Storyboard.SetTarget(da, this);
                // The "(Left)" path targets the window's own Left property. With the default fill
                // behaviour the last step's end value, Left + 12, is held after the storyboard
                // ends.
                Storyboard.SetTargetProperty(da, new PropertyPath("(Left)"));
                sb.Children.Add(da);

            }
            sb.Begin();
        }
        /// <summary>
        /// 创建TextRange
        /// </summary>
        /// <returns></returns>
        private TextRange CreateTextRange()
        {
            TextRange t = new TextRange(this.rtbContent.Selection.Start, this.rtbContent.Selection.End);
            return t;
        }

        /// <summary>
        /// 更新绑定
        /// </summary>
        private void UpdateBinding()
        {
            // Pushes the value bound to TextProperty on rtbContent back to its binding source.
            // This needs such a binding to exist on the editor.
            var expression = this.rtbContent.GetBindingExpression(TextProperty);
            expression.UpdateSource();
        }

        #region 快捷键
        /// <summary>
        /// 快捷键控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rtbContent_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #endregion

        #region 富文本操作
        /// <summary>
        /// 是否含有该字体
        /// </summary>
        /// <param name="fontFamily"></param>
        /// <returns></returns>
        private bool IsHasFont(FontFamily fontFamily)
        {
            foreach (var item in this.cbxFontFamily.Items)
            {
                if (item.ToString() == fontFamily.Source)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 获取格式信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void rtbContent_SelectionChanged(object sender, RoutedEventArgs e)
        {
            var range = CreateTextRange();
            if (range == null || string.IsNullOrWhiteSpace(range.Text))
            {
                return;
            }
            Application.Current.Dispatcher.InvokeAsync(() =>
           {
               //字体
               var fontFamily = range.GetPropertyValue(TextBlock.FontFamilyProperty) as FontFamily;
               // The guard stops cbxFontFamily_SelectionChanged from applying the shown family
               // back onto the selection.
               this.IsFamilyChanged = true;
               // A mixed selection (UnsetValue, so the cast gives null) or a family missing from
               // the list shows the first list entry.
               if (fontFamily != null && this.IsHasFont(fontFamily))
                   this.cbxFontFamily.Text = fontFamily.ToString();
               else
                   this.cbxFontFamily.SelectedIndex = 0;
               this.IsFamilyChanged = false;
               //字号
               var fontSize = range.GetPropertyValue(TextBlock.FontSizeProperty);
               this.IsSizeChanged = true;
               // Mixed sizes clear the size combo's selection (index -1) instead of showing one of
               // the sizes.
               if (fontSize != DependencyProperty.UnsetValue)
                   cbxFontSize.Text = Convert.ToString(fontSize);
               else
                   cbxFontSize.SelectedIndex = -1;
               this.IsSizeChanged = false;
               //加粗
               var property1 = range.GetPropertyValue(TextBlock.FontWeightProperty);
               // The bold button is updated only when the whole selection shares one weight, and
               // only true Bold counts; for example SemiBold shows as unchecked.
               if (property1 != DependencyProperty.UnsetValue)
                   tbBold.IsChecked = ((FontWeight)property1) == FontWeights.Bold;

               //斜体
               var property2 = range.GetPropertyValue(TextBlock.FontStyleProperty);
               if (property2 != DependencyProperty.UnsetValue)
                   tbItalic.IsChecked = ((FontStyle)property2) == FontStyles.Italic;

               //下划线
               var property3 = range.GetPropertyValue(TextBlock.TextDecorationsProperty) as TextDecorationCollection;
               if (property3 != null)
               {
                   bool exist = false;
                   foreach (System.Windows.TextDecoration td in property3)
                   {
                       if (td.Location == TextDecorationLocation.Underline)
                       {
                           exist = true;
                           break;
                       }
                   }
                   tbUnderline.IsChecked = exist;
               }

               //删除线
               if (property3 != null)
               {
                   bool exist = false;
                   foreach (System.Windows.TextDecoration td in property3)
                   {
                       if (td.Location == TextDecorationLocation.Strikethrough)
                       {
                           exist = true;
                           break;
                       }
                   }
               }

               #region FontAlignment
               var HorAlignment = range.GetPropertyValue(TextBlock.TextAlignmentProperty);
               // With one shared alignment, only its button is checked; Justify checks none. With
               // mixed alignments all three are cleared.
               if (HorAlignment != DependencyProperty.UnsetValue)
               {
                   this.tbAlignCenter.IsChecked = false;
                   this.tbAlignLeft.IsChecked = false;
                   this.tbAlignRight.IsChecked = false;
                   TextAlignment p = (TextAlignment)HorAlignment;
                   switch (p)
                   {
                       case TextAlignment.Left:
                           this.tbAlignLeft.IsChecked = true;
                           break;
                       case TextAlignment.Right:
                           this.tbAlignRight.IsChecked = true;
                           break;
                       case TextAlignment.Center:
                           this.tbAlignCenter.IsChecked = true;
                           break;
                       default:
                           break;
                   }
               }
               else
               {
                   this.tbAlignLeft.IsChecked = false;
                   this.tbAlignRight.IsChecked = false;
                   this.tbAlignCenter.IsChecked = false;
               }
               // The vertical buttons follow the VerTextAlignment property, not the selection. Any
               // value other than BOTTOM or CENTER, including null, shows Top.
               if (this.VerTextAlignment == Evtavo.Platform.Source.JsonModel.VTextAlignment.BOTTOM.ToString())
               {
                   this.tbAlignVTop.IsChecked = false;
                   this.tbAlignVCenter.IsChecked = false;
                   this.tbAlignVBottom.IsChecked = true;
               }
               else if (this.VerTextAlignment == Evtavo.Platform.Source.JsonModel.VTextAlignment.CENTER.ToString())
               {
                   this.tbAlignVTop.IsChecked = false;
                   this.tbAlignVCenter.IsChecked = true;
                   this.tbAlignVBottom.IsChecked = false;
               }
               else
               {
                   this.tbAlignVTop.IsChecked = true;
                   this.tbAlignVCenter.IsChecked = false;
                   this.tbAlignVBottom.IsChecked = false;
               }

               #endregion

               string selectText = range.Text;
               if (!string.IsNullOrWhiteSpace(selectText))
               {
                   // A single shared brush is turned into its string, for example "#FFFF0000" for
                   // a solid red brush. Writing ColorPick or BackColorPick runs their change
                   // callbacks when the value differs, and with text still selected those
                   // callbacks apply the read colour back onto the selection.
                   object foreground = range.GetPropertyValue(TextBlock.ForegroundProperty);

                   if (foreground != DependencyProperty.UnsetValue)
                   {

                       // A null brush is shown as the transparent colour's string, so the picker
                       // still gets a parseable value.
                       if (foreground == null)
                           this.ColorPick =
                               System.Windows.Media.Colors.Transparent.ToString();
                       else
                           this.ColorPick = foreground.ToString();
                   }

                   object background = range.GetPropertyValue(TextBlock.BackgroundProperty);
                   if (background != DependencyProperty.UnsetValue)
                   {
                       if (background == null)
                           this.BackColorPick = System.Windows.Media.Colors.Transparent.ToString();
                       else
                           this.BackColorPick = background.ToString();
                   }
               }
           });
        }

        /// <summary>
        /// 更新文本
        /// </summary>
        /// <param name="r">text run</param>
        /// <param name="type">格式类型</param>
        private void UpdateText(Run r, int type)
        {
            switch (type)
            {
                case 0://字体改变
                    if (this.cbxFontFamily.SelectedValue != null)
                        r.FontFamily = new System.Windows.Media.FontFamily(this.cbxFontFamily.SelectedValue.ToString());
                    break;
                case 1://字体大小

                    // The typed size is normalised in the combo itself. Spaces are removed, so " 1
                    // 6" becomes "16", and "0" or text that becomes empty is raised to "1".
                    if (this.cbxFontSize.Text != "")
                    {
                        //去空格
                        this.cbxFontSize.Text = this.cbxFontSize.Text.Replace(" ", "");

                        #region 大小为0，最小为1
                        if (this.cbxFontSize.Text == "0" || this.cbxFontSize.Text == "")
                        {
                            this.cbxFontSize.Text = "1";
                        }
                        #endregion
                        r.FontSize = Convert.ToDouble(cbxFontSize.Text);
                    }
                    break;
                case 2://字体颜色
                    // The same colour strings the pickers hold are parsed here, so a Run gets
                    // exactly the colour shown in the picker.
                    System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(ColorPick);
                    System.Windows.Media.Color netColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
                    r.Foreground = new SolidColorBrush(netColor);
                    break;
                case 3://背景颜色
                    System.Drawing.Color backColor = System.Drawing.ColorTranslator.FromHtml(BackColorPick);
                    System.Windows.Media.Color backnetColor = System.Windows.Media.Color.FromArgb(backColor.A, backColor.R, backColor.G, backColor.B);
                    r.Background = new SolidColorBrush(backnetColor);
                    break;
                case 4://加粗
                    r.FontWeight = FontWeights.Bold;
                    break;
                case 5://去掉加粗
                    r.FontWeight = FontWeights.Normal;
                    break;
                case 6://斜体
                    r.FontStyle = FontStyles.Italic;
                    break;
                case 7://去掉斜体
                    r.FontStyle = FontStyles.Normal;
                    break;
                case 8://下划线
                    r.TextDecorations = TextDecorations.Underline;
                    break;
                case 9://去掉下划线
                    // Removing underline assigns an empty decoration collection, which also drops
                    // any other decoration the Run had.
                    r.TextDecorations = new TextDecorationCollection();
                    break;
            }
        }
        /// <summary>
        /// Applies a formatting code to the whole document when nothing is selected. Text is
        /// parsed, codes 0 to 2 also set the document-level property, and then every Run is walked
        /// and passed to UpdateText. Finally Text is replaced with the re-serialized document. Text
        /// without a FlowDocument element is left untouched.
        /// </summary>
        private void UpText(int type)
        {
            //判断是否有字符串
            if (Text != null && Text.Contains("<FlowDocument"))
            {
                System.IO.MemoryStream mstream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(Text));
                System.Windows.Documents.FlowDocument pflowDocument =
                    (System.Windows.Documents.FlowDocument)System.Windows.Markup.XamlReader.Load(mstream);
                switch (type)
                {
                    case 0://字体改变
                        // When no list entry is selected, the typed combo text is used as the
                        // family name.
                        if (cbxFontFamily.SelectedValue != null)
                            pflowDocument.FontFamily = new System.Windows.Media.FontFamily(cbxFontFamily.SelectedValue.ToString());
                        else
                            pflowDocument.FontFamily = new System.Windows.Media.FontFamily(cbxFontFamily.Text.ToString());
                        break;
                    case 1://字体大小
                        if (cbxFontSize.Text != "")
                        {
                            //去空格
                            cbxFontSize.Text = cbxFontSize.Text.Replace(" ", "");

                            #region 大小为0，最小为1
                            // Same normalisation as in UpdateText. If the result still does not
                            // parse as a number, for example "abc", the method returns before
                            // anything is written, and Text keeps its old value.
                            if (cbxFontSize.Text == "0" || cbxFontSize.Text == "")
                            {
                                cbxFontSize.Text = "1";
                            }
                            #endregion
                            if (!double.TryParse(cbxFontSize.Text, out double size))
                                return;
                            pflowDocument.FontSize = size;



                        }
                        break;
                    case 2://字体颜色
                        System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(ColorPick);
                        System.Windows.Media.Color netColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
                        pflowDocument.Foreground = new System.Windows.Media.SolidColorBrush(netColor);
                        break;
                }
                // Only two shapes of top-level block are walked: Lists, whose items' Paragraphs
                // are visited, and Paragraphs. A Run is reached when it sits directly in a
                // Paragraph or one Span level down. Runs in deeper Spans, nested Lists or other
                // block types are left unchanged.
                foreach (var TBlock in pflowDocument.Blocks)
                {
                    if (TBlock is List)
                    {
                        foreach (var item in ((List)TBlock).ListItems)
                        {
                            foreach (var item2 in item.Blocks)
                            {
                                if (item2 is Paragraph)
                                {
                                    foreach (var iinline in ((Paragraph)item2).Inlines)
                                    {
                                        if (iinline is Run)
                                        {
                                            UpdateText((Run)iinline, type);
                                        }
                                        else if (iinline is Span)
                                        {
                                            foreach (var iinlinefe in ((Span)iinline).Inlines)
                                            {
                                                if (iinlinefe is Run)
                                                {
                                                    UpdateText((Run)iinlinefe, type);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (TBlock is Paragraph)
                    {
                        foreach (var item in ((Paragraph)TBlock).Inlines)
                        {
                            if (item is Run)
                            {
                                UpdateText((Run)item, type);
                            }
                            else if (item is Span)
                            {
                                foreach (var inlinefe in ((Span)item).Inlines)
                                {
                                    if (inlinefe is Run)
                                    {
                                        UpdateText((Run)inlinefe, type);
                                    }
                                }
                            }
                        }
                    }
                }

                var TempTextRange = new TextRange(pflowDocument.ContentStart, pflowDocument.ContentEnd);
                // XamlWriter.Save serializes the modified document, and the result becomes the new
                // Text.
                Text = System.Windows.Markup.XamlWriter.Save(pflowDocument);
            }
        }


        /// <summary>
        /// 字体改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxFontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsFamilyChanged)
                return;
            var range = CreateTextRange();
            if (string.IsNullOrWhiteSpace(range?.Text))
            {
                UpText(0); //没有选中

            }
            else
            {
                // When the selected value is blank, nothing is applied and the tooltip is left as
                // it was.
                if (string.IsNullOrWhiteSpace(this.cbxFontFamily?.SelectedValue?.ToString()))
                    return;
                range.ApplyPropertyValue(TextBlock.FontFamilyProperty, cbxFontFamily.SelectedValue);
                // Names longer than 18 characters get a tooltip with the full name; for example a
                // 20-character name gets one and a 10-character name clears it.
                if (cbxFontFamily?.SelectedValue?.ToString().Length > 18)
                {
                    cbxFontFamily.ToolTip = cbxFontFamily.SelectedValue;
                }
                else
                {
                    if (cbxFontFamily != null)
                        cbxFontFamily.ToolTip = null;
                }
            }
        }
        /// <summary>
        /// 字体大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.IsSizeChanged)
                return;
            var range = CreateTextRange();
            if (string.IsNullOrWhiteSpace(range?.Text))
            {
                UpText(1); //没有选中

            }
            else
            {

                object sizeItem = this.cbxFontSize?.SelectedValue;
                if (sizeItem != null)
                {
                    if (double.TryParse(cbxFontSize?.SelectedValue?.ToString(), out _))
                    {
                        range.ApplyPropertyValue(TextBlock.FontSizeProperty, cbxFontSize.SelectedValue);
                    }

                }
                else
                {
                    if (double.TryParse(this.cbxFontSize?.Text, out _))
                    {
                        range.ApplyPropertyValue(TextBlock.FontSizeProperty, cbxFontSize.Text);

                    }
                }
            }
        }

        /// <summary>
        /// Reached through the TextChanged hook that Loaded attaches to the combo's inner TextBox;
        /// both parameters are ignored. A typed size that parses and is greater than 0 goes to the
        /// selection, while 0 or negative values are skipped.
        /// </summary>
        private void FontSizeTextChanged(TextInputWindows textInputWindows, object p)
        {
            if (this.IsSizeChanged)
                return;
            var range = CreateTextRange();
            if (string.IsNullOrWhiteSpace(range?.Text))
            {
                // With nothing selected the whole document is resized. UpText(1) first normalises
                // the typed text, so "0" becomes "1".
                UpText(1); //没有选中

            }
            else
            {
                if (double.TryParse(this.cbxFontSize?.Text, out double fz))
                {
                    if (fz > 0)
                    {
                        range.ApplyPropertyValue(TextBlock.FontSizeProperty, cbxFontSize.Text);
                    }

                }
            }
        }

        private void CheckWholeTextSameHor()
        {


            // TextAlignment names such as "Center" are compared here.
            // OnHorTextAlignmentPropertyChanged upper-cases them to match "CENTER". Only
            // top-level Paragraphs are compared; other top-level blocks are skipped.
            var first = this.rtbContent.Document.Blocks.OfType<Paragraph>().FirstOrDefault();
            // A document with no top-level Paragraph leaves HorTextAlignment unchanged.
            if (first == null)
                return;
            var Hor = first.TextAlignment.ToString();

            foreach (Paragraph Para in this.rtbContent.Document.Blocks.OfType<Paragraph>())
            {
                if (Hor != Para.TextAlignment.ToString())
                {
                    // Paragraphs disagree, so a string matching none of LEFT, CENTER or RIGHT is
                    // assigned. The change callback then takes its default branch, and neither the
                    // buttons nor the paragraphs are touched.
                    HorTextAlignment = new Random().ToString();
                    return;
                }
            }
            // All paragraphs agree, so their common name is assigned, for example "Right". The
            // callback then re-applies that alignment to every paragraph with all = true. A
            // dependency property callback fires only on a real change, so assigning the value it
            // already holds does nothing.
            HorTextAlignment = Hor;
        }
        /// <summary>
        /// Static, so that the HorTextAlignment change callback can call it with the window. The
        /// editor's paragraphs are changed only inside the branch below, so nothing happens unless
        /// text contains a FlowDocument element.
        /// </summary>
        private static void SetTextHorAligmentSub(TextInputWindows window, string text, TextAlignment alignment, bool all = false)
        {

            //判断是否有字符串
            if (text != null && text.Contains("<FlowDocument"))
            {
                System.IO.MemoryStream mstream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(text));
                System.Windows.Documents.FlowDocument pflowDocument = (System.Windows.Documents.FlowDocument)System.Windows.Markup.XamlReader.Load(mstream);
                pflowDocument.TextAlignment = alignment;

                // The chain of null checks covers a missing window, a missing editor, and a caret
                // that is not inside a Paragraph. Otherwise the paragraph holding the selection
                // start is always realigned, even when the selection lies wholly inside it.
                if (window?.rtbContent?.Selection?.Start?.Paragraph != null)
                {
                    window.rtbContent.Selection.Start.Paragraph.TextAlignment = alignment;
                }

                if (all)
                {
                    // Only top-level Paragraphs are set; other top-level blocks are skipped.
                    foreach (Paragraph Para in window.rtbContent.Document.Blocks.OfType<Paragraph>())
                    {

                        Para.TextAlignment = alignment;
                    }
                }
                else
                {
                    foreach (Paragraph Para in window.rtbContent.Document.Blocks.OfType<Paragraph>())
                    {
                        // A paragraph is realigned when its start or end falls inside the
                        // selection. A paragraph whose two ends both lie outside the selection is
                        // covered by the start-paragraph step above.
                        if (window.rtbContent.Selection.Contains(Para.ContentStart) || window.rtbContent.Selection.Contains(Para.ContentEnd))
                            Para.TextAlignment = alignment;
                    }
                }

                TextRange TempTextRange = new TextRange(pflowDocument.ContentStart, pflowDocument.ContentEnd);
                text = System.Windows.Markup.XamlWriter.Save(pflowDocument);


            }
        }

        /// <summary>
        /// Shows the "VMText" hint once. The key is created as "false" if missing, the hint shows
        /// only while the value is exactly "false", and the hint's callback stores "true" so later
        /// calls return early.
        /// </summary>
        private void vmHint()
        {
            var flag = Evtavo.Platform.Global.ConfigFileManager.GetAndCreateValueByKey("VMText", "false");
            if (flag != "false") return;

            Evtavo.ViPlex.Express.Views.View.VMHint.showSource(() =>
            {
                Evtavo.Platform.Global.ConfigFileManager.SetKeyAndValue("VMText", "true");
            }, "VMText");
        }
        /// <summary>
        /// Order matters here. The selected paragraphs are aligned first, so CheckWholeTextSameHor
        /// measures uniformity after the change. The other two buttons are unchecked only after
        /// this one has been set, so their Unchecked handlers see one button still checked and do
        /// not re-check themselves.
        /// </summary>
        private void tbAlignLeft_Checked(object sender, RoutedEventArgs e)
        {
            if (Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("SoftwareMode") == "T")
            {
                vmHint();
            }
            // all = false: only the paragraphs touched by the selection, plus the one holding the
            // caret, are realigned.
            SetTextHorAligmentSub(this, this.Text, TextAlignment.Left);
            CheckWholeTextSameHor();
            tbAlignLeft.IsChecked = true;
            tbAlignCenter.IsChecked = false;
            tbAlignRight.IsChecked = false;
        }

        /// <summary>
        /// Same sequence as the left button, with Center.
        /// </summary>
        private void tbAlignCenter_Checked(object sender, RoutedEventArgs e)
        {
            if (Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("SoftwareMode") == "T")
            {
                vmHint();
            }

            SetTextHorAligmentSub(this, this.Text, TextAlignment.Center);
            CheckWholeTextSameHor();
            tbAlignLeft.IsChecked = false;
            tbAlignCenter.IsChecked = true;
            tbAlignRight.IsChecked = false;
        }
        /// <summary>
        /// Same sequence as the left button, with Right.
        /// </summary>
        private void tbAlignRight_Checked(object sender, RoutedEventArgs e)
        {
            if (Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("SoftwareMode") == "T")
            {
                vmHint();
            }
            SetTextHorAligmentSub(this, this.Text, TextAlignment.Right);
            CheckWholeTextSameHor();
            tbAlignCenter.IsChecked = false;
            tbAlignLeft.IsChecked = false;
            tbAlignRight.IsChecked = true;
        }



        #endregion

        private void rtbContent_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private void TextInputWindows_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext == null)
            {
                return;
            }
        }

        /// <summary>
        /// Turns one property of a single Run into a string using the same codes 0 to 3 as
        /// GetFristBackground. A missing background becomes "#00000000". Bold and italic come out
        /// as "True" or "False", while underline comes out as lowercase "true" or "false". Any
        /// other code returns null.
        /// </summary>
        private string ConvertRunToString(Run TempRun, int type)
        {
            switch (type)
            {
                case 0:
                    if (TempRun.Background == null)
                    {
                        return "#00000000";
                    }
                    return TempRun.Background.ToString();
                case 1:
                    return (TempRun.FontWeight == FontWeights.Bold).ToString();
                case 2:
                    return (TempRun.FontStyle == FontStyles.Italic).ToString();
                case 3:
                    foreach (TextDecoration TempTextDecoration in TempRun.TextDecorations)
                    {
                        if (TempTextDecoration.Location == TextDecorationLocation.Underline)
                        {
                            return "true";
                        }
                    }
                    return "false";
                default:
                    return null;
            }

        }

        /// <summary>
        /// Returns, as a string, one property of the first Run found in document order. Blocks are
        /// checked in turn, with Paragraphs inside Lists and Runs up to one Span deep. Codes: 0
        /// background ("#00000000" when absent), 1 bold, 2 italic, 3 underline, 4 size, 5 family, 6
        /// foreground.
        /// </summary>
        private string GetFristBackground(FlowDocument doc, int type)
        {
            foreach (var TBlock in doc.Blocks)
            {
                if (TBlock is List)
                {
                    foreach (var item in ((List)TBlock).ListItems)
                    {
                        foreach (var item2 in item.Blocks)
                        {
                            if (item2 is Paragraph)
                            {
                                foreach (var iinline in ((Paragraph)item2).Inlines)
                                {
                                    if (iinline is Run)
                                    {
                                        Run TempRun = (Run)iinline;

                                        switch (type)
                                        {
                                            case 0:
                                                if (TempRun.Background == null)
                                                {
                                                    return "#00000000";
                                                }
                                                return TempRun.Background.ToString();
                                            case 1:
                                                return (TempRun.FontWeight == FontWeights.Bold).ToString();
                                            case 2:
                                                return (TempRun.FontStyle == FontStyles.Italic).ToString();
                                            case 3:
                                                foreach (TextDecoration TempTextDecoration in TempRun.TextDecorations)
                                                {
                                                    if (TempTextDecoration.Location == TextDecorationLocation.Underline)
                                                    {
                                                        return "true";
                                                    }
                                                }
                                                return "false";
                                            case 4:
                                                return TempRun.FontSize.ToString();
                                            case 5:
                                                return TempRun.FontFamily.ToString();
                                            case 6:
                                                return TempRun.Foreground.ToString();
                                            default:
                                                // An unknown code skips to the next inline, so for
                                                // any code outside 0 to 6 the walk ends with null.
                                                continue;
                                        }
                                    }
                                    else if (iinline is Span)
                                    {
                                        foreach (var iinlinefe in ((Span)iinline).Inlines)
                                        {
                                            Run TempRun = iinlinefe as Run;
                                            if (TempRun == null)
                                                continue;

                                            switch (type)
                                            {
                                                case 0:
                                                    if (TempRun.Background == null)
                                                    {
                                                        return "#00000000";
                                                    }
                                                    return TempRun.Background.ToString();
                                                case 1:
                                                    return (TempRun.FontWeight == FontWeights.Bold).ToString();
                                                case 2:
                                                    return (TempRun.FontStyle == FontStyles.Italic).ToString();
                                                case 3:
                                                    foreach (TextDecoration TempTextDecoration in TempRun.TextDecorations)
                                                    {
                                                        if (TempTextDecoration.Location == TextDecorationLocation.Underline)
                                                        {
                                                            return "true";
                                                        }
                                                    }
                                                    return "false";
                                                case 4:
                                                    return TempRun.FontSize.ToString();
                                                case 5:
                                                    return TempRun.FontFamily.ToString();
                                                case 6:
                                                    return TempRun.Foreground.ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (TBlock is Paragraph)
                {
                    foreach (var item in ((Paragraph)TBlock).Inlines)
                    {
                        if (item is Run)
                        {
                            Run TempRun = (Run)item;

                            switch (type)
                            {
                                case 0:
                                    if (TempRun.Background == null)
                                    {
                                        return "#00000000";
                                    }
                                    return TempRun.Background.ToString();
                                case 1:
                                    return (TempRun.FontWeight == FontWeights.Bold).ToString();
                                case 2:
                                    return (TempRun.FontStyle == FontStyles.Italic).ToString();
                                case 3:
                                    foreach (TextDecoration TempTextDecoration in TempRun.TextDecorations)
                                    {
                                        if (TempTextDecoration.Location == TextDecorationLocation.Underline)
                                        {
                                            return "true";
                                        }
                                    }
                                    return "false";
                                case 4:
                                    return TempRun.FontSize.ToString();
                                case 5:
                                    return TempRun.FontFamily.ToString();
                                case 6:
                                    return TempRun.Foreground.ToString();
                                default:
                                    continue;
                            }
                        }
                        else if (item is Span)
                        {
                            foreach (var inlinefe in ((Span)item).Inlines)
                            {
                                if (inlinefe is Run)
                                {
                                    Run TempRun = (Run)inlinefe;

                                    switch (type)
                                    {
                                        case 0:
                                            if (TempRun.Background == null)
                                            {
                                                return "#00000000";
                                            }
                                            return TempRun.Background.ToString();
                                        case 1:
                                            return (TempRun.FontWeight == FontWeights.Bold).ToString();
                                        case 2:
                                            return (TempRun.FontStyle == FontStyles.Italic).ToString();
                                        case 3:
                                            foreach (TextDecoration TempTextDecoration in TempRun.TextDecorations)
                                            {
                                                if (TempTextDecoration.Location == TextDecorationLocation.Underline)
                                                {
                                                    return "true";
                                                }
                                            }
                                            return "false";
                                        case 4:
                                            return TempRun.FontSize.ToString();
                                        case 5:
                                            return TempRun.FontFamily.ToString();
                                        case 6:
                                            return TempRun.Foreground.ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Finds the formatting shared by every Run. Each value is seeded from the first Run, then
        /// every Run is visited with the same walk UpText uses, and a value is reset to its "mixed"
        /// marker (-1 for size, null otherwise) as soon as a Run differs. For example, Runs sized
        /// 12 and 16 give -1, and Loaded then leaves the size combo alone.
        /// </summary>
        private void GetTextStatus(FlowDocument doc, out double fontSize, out string fontFamily, out string foreground, out string backgroud, out bool? isBold, out bool? isItalic, out bool? isUnderline)
        {


            string TempBackgroud = GetFristBackground(doc, 0);
            // Convert.ToBoolean reads both "True" and "true", so the mixed letter case from
            // GetFristBackground parses the same way.
            bool? TempIsBold = Convert.ToBoolean(GetFristBackground(doc, 1));
            bool? TempIsItalic = Convert.ToBoolean(GetFristBackground(doc, 2));
            bool? TempIsUnderline = Convert.ToBoolean(GetFristBackground(doc, 3));
            double TempSize = Convert.ToDouble(GetFristBackground(doc, 4));
            string TempFamily = GetFristBackground(doc, 5);
            string TempForeground = GetFristBackground(doc, 6);
            Action<Run> func = new Action<Run>((Run TRun) =>
             {

                 // Once the size is -1 it stays -1; the first Run always matches its own seed.
                 if (TempSize != TRun.FontSize
                         && TempSize != -1)
                 {
                     TempSize = -1;
                 }

                 if (TempFamily != TRun.FontFamily.ToString() && TempFamily != null)
                 {
                     TempFamily = null;
                 }

                 // A Run with a null foreground never resets the shared foreground; only a
                 // differing non-null brush does.
                 if (TRun.Foreground != null && TempForeground != TRun.Foreground.ToString())
                 {
                     TempForeground = null;
                 }

                 // The background is seeded with "#00000000" when the first Run has none. Later
                 // Runs without a background never reset it, but any later non-null brush with a
                 // different string does.
                 if (TRun.Background != null && TempBackgroud != TRun.Background.ToString())
                 {
                     TempBackgroud = null;
                 }

                 if (TempIsBold != null && TempIsBold != (TRun.FontWeight == FontWeights.Bold))
                 {
                     TempIsBold = null;
                 }
                 if (TempIsItalic != null && TempIsItalic != (TRun.FontStyle == FontStyles.Italic))
                 {
                     TempIsItalic = null;
                 }
                 // Underline is compared as present or absent on each Run; other decorations such
                 // as strikethrough do not count.
                 if (TempIsUnderline != null)
                 {
                     bool hasUnderline = false;
                     foreach (TextDecoration TempTextDecoration in TRun.TextDecorations)
                     {
                         if (TempTextDecoration.Location == TextDecorationLocation.Underline)
                         {
                             hasUnderline = true;
                         }
                     }
                     if (hasUnderline != TempIsUnderline)
                     {
                         TempIsUnderline = null;
                     }
                 }
             });

            // This walk visits Runs in the same places UpText reaches, so the values shown on load
            // describe exactly the Runs that whole-document formatting will change.
            foreach (var TBlock in doc.Blocks)
            {
                if (TBlock is List)
                {
                    foreach (var item in ((List)TBlock).ListItems)
                    {
                        foreach (var item2 in item.Blocks)
                        {
                            if (item2 is Paragraph)
                            {
                                foreach (var iinline in ((Paragraph)item2).Inlines)
                                {
                                    if (iinline is Run)
                                    {
                                        func((Run)iinline);
                                    }
                                    else if (iinline is Span)
                                    {
                                        foreach (var Inlinefe in ((Span)iinline).Inlines)
                                        {
                                            if (Inlinefe is Run)
                                                func((Run)Inlinefe);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (TBlock is Paragraph)
                {
                    foreach (var item in ((Paragraph)TBlock).Inlines)
                    {
                        if (item is Run)
                        {
                            func((Run)item);
                        }
                        else if (item is Span)
                        {
                            foreach (var inlinefe in ((Span)item).Inlines)
                            {
                                if (inlinefe is Run)
                                {
                                    func((Run)inlinefe);
                                }
                            }
                        }
                    }
                }
            }

            // Values still holding their seed are common to every visited Run; -1 or null marks a
            // property that varies.
            fontSize = TempSize;
            fontFamily = TempFamily;
            foreground = TempForeground;
            backgroud = TempBackgroud;
            isBold = TempIsBold;
            isItalic = TempIsItalic;
            isUnderline = TempIsUnderline;
        }

        private void tbHyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Documents.Hyperlink myHyperlink = new System.Windows.Documents.Hyperlink(new System.Windows.Documents.Run() { Text = "百度" });
            myHyperlink.NavigateUri = new Uri("http://www.baodi/com", UriKind.Absolute);
            System.Windows.Documents.Span mySpan = new System.Windows.Documents.Span(myHyperlink, this.rtbContent.Selection.Start);
        }

        /// <summary>
        /// When the surrounding border gets focus, keyboard focus moves into the editor so typing
        /// goes to the text.
        /// </summary>
        private void Border_GotFocus(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(rtbContent);
        }

        /// <summary>
        /// Pastes only plain text. An image on the clipboard is discarded and the command is marked
        /// handled, so nothing is pasted. Otherwise the clipboard is reduced to its plain text
        /// before the editor pastes, so formatting from the source is dropped. Clipboard calls can
        /// throw when another process holds the clipboard, and such errors are swallowed.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (Clipboard.ContainsImage())
                {
                    e.Handled = true;
                    Clipboard.Clear();
                }
                else
                {
                    string s = Clipboard.GetText();
                    Clipboard.Clear();
                    try
                    {
                        // If putting the text back fails, the clipboard has already been cleared,
                        // so the Paste below inserts nothing.
                        Clipboard.SetDataObject(s);
                    }
                    catch (Exception)
                    {
                    }
                    rtbContent.Paste();
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
            }
        }
        #region 段落格式
        private void tbAlignVTop_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbAlignVTop.IsChecked.Value)
            {
            }
            // Each vertical button only sets VerTextAlignment. Its change callback moves the
            // editor and checks the matching button.
            this.VerTextAlignment = Evtavo.Platform.Source.JsonModel.VTextAlignment.TOP.ToString();
        }

        private void tbAlignVCenter_Click(object sender, RoutedEventArgs e)
        {
            this.VerTextAlignment = Evtavo.Platform.Source.JsonModel.VTextAlignment.CENTER.ToString();
        }

        private void tbAlignVBottom_Click(object sender, RoutedEventArgs e)
        {
            this.VerTextAlignment = Evtavo.Platform.Source.JsonModel.VTextAlignment.BOTTOM.ToString();
        }

        /// <summary>
        /// Bold with text selected affects only the selection. With no selection, code 4 or 5 goes
        /// through UpText to every Run in Text. The button's state has already flipped when Click
        /// is raised, so IsChecked is the new state.
        /// </summary>
        private void tbBold_Click(object sender, RoutedEventArgs e)
        {
            var range = CreateTextRange();
            if (!string.IsNullOrWhiteSpace(range.Text))
            {
                if (tbBold.IsChecked.Value)
                {
                    range.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Bold);
                }
                else
                {

                    range.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Normal);
                }
            }
            else
            {
                if (tbBold.IsChecked.Value)
                {
                    UpText(4);
                }
                else
                {
                    UpText(5);

                }
            }
        }

        /// <summary>
        /// Same split as bold: the selection gets the style directly, and with no selection codes 6
        /// and 7 go through UpText.
        /// </summary>
        private void tbItalic_Click(object sender, RoutedEventArgs e)
        {
            var range = CreateTextRange();

            if (!string.IsNullOrWhiteSpace(range.Text))
            {
                if (tbItalic.IsChecked.Value)
                {

                    range.ApplyPropertyValue(TextBlock.FontStyleProperty, FontStyles.Italic);
                }
                else
                {

                    range.ApplyPropertyValue(TextBlock.FontStyleProperty, FontStyles.Normal);
                }
            }
            else
            {
                if (tbItalic.IsChecked.Value)
                {
                    UpText(6);

                }
                else
                {
                    UpText(7);

                }
            }
        }

        private void tbUnderline_Click(object sender, RoutedEventArgs e)
        {
            var range = CreateTextRange();

            if (!string.IsNullOrWhiteSpace(range.Text))
            {

                if (tbUnderline.IsChecked.Value)
                {
                    range.ApplyPropertyValue(TextBlock.TextDecorationsProperty, TextDecorations.Underline);
                }
                else
                {
                    // Applying null clears every decoration in the selection, not only the
                    // underline.
                    range.ApplyPropertyValue(TextBlock.TextDecorationsProperty, null);
                }
            }
            else
            {
                if (tbUnderline.IsChecked.Value)
                {
                    UpText(8);

                }
                else
                {
                    // With no selection, code 9 gives every Run an empty decoration collection.
                    UpText(9);

                }
            }
        }
        /// <summary>
        /// Keeps at least one horizontal button checked. If the user unchecks the only checked one,
        /// for example Left while Center and Right are off, it is checked again. The three handlers
        /// below follow the same rule for their own buttons.
        /// </summary>
        private void tbAlignLeft_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.tbAlignLeft.IsChecked.Value
                && !this.tbAlignCenter.IsChecked.Value
                && !this.tbAlignRight.IsChecked.Value)
            {
                this.tbAlignLeft.IsChecked = true;
            }
        }

        private void tbAlignCenter_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.tbAlignLeft.IsChecked.Value
                && !this.tbAlignCenter.IsChecked.Value
                && !this.tbAlignRight.IsChecked.Value)
            {
                this.tbAlignCenter.IsChecked = true;
            }
        }

        private void tbAlignRight_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.tbAlignLeft.IsChecked.Value
                && !this.tbAlignCenter.IsChecked.Value
                && !this.tbAlignRight.IsChecked.Value)
            {
                this.tbAlignRight.IsChecked = true;
            }
        }

        /// <summary>
        /// The same rule for the vertical group: if Top is left as the only unchecked button of an
        /// all-unchecked group, it is checked again.
        /// </summary>
        private void tbAlignVTop_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.tbAlignVTop.IsChecked.Value
                && !this.tbAlignVCenter.IsChecked.Value
                && !this.tbAlignVBottom.IsChecked.Value)
            {
                this.tbAlignVTop.IsChecked = true;
            }
        }

        private void tbAlignVCenter_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.tbAlignVTop.IsChecked.Value
                && !this.tbAlignVCenter.IsChecked.Value
                && !this.tbAlignVBottom.IsChecked.Value)
            {
                this.tbAlignVCenter.IsChecked = true;
            }
        }

        private void tbAlignVBottom_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.tbAlignVTop.IsChecked.Value
                && !this.tbAlignVCenter.IsChecked.Value
                && !this.tbAlignVBottom.IsChecked.Value)
            {
                this.tbAlignVBottom.IsChecked = true;
            }
        }

        /// <summary>
        /// 自行存储所在界面所在的位置和大小到配置文件
        /// </summary>
        private void userControl_Closing(object sender, CancelEventArgs e)
        {
            // The bounds are saved on every close, so the next window opens in Manual mode at this
            // position and size, subject to the single-screen check in Loaded.
            WindowsStartupLocation location = new WindowsStartupLocation()
            {
                x = this.Left,
                y = this.Top,
                w = this.Width,
                h = this.Height,
            };
            var locationStr = iJsonConvert.SerializeObject(location);
            Evtavo.Platform.Global.ConfigFileManager.SetKeyAndValue("WindowsStartupLocation", locationStr);
        }

        #endregion

        /// <summary>
        /// Stores the chosen letter spacing as a string; Loaded copies it back into the combo when
        /// the window is shown.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                LetterSpacing = (sender as ComboBox).SelectedValue.ToString();
            }
        }

        /// <summary>
        /// Stores the chosen line spacing as a string, read back the same way on Loaded.
        /// </summary>
        private void ComboBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                LineSpacing = (sender as ComboBox).SelectedValue.ToString();
            }
        }
        /// <summary>
        /// 色文本编辑鼠标按键弹起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rtbContent_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            paragraphHorList.Clear();

            // Start and end in the same paragraph means that paragraph's alignment is shown.
            // Justify, like Left, checks the left button.
            if (this.rtbContent.Selection.Start.Paragraph == this.rtbContent.Selection.End.Paragraph)//同一个段落
            {
                if (this.rtbContent.Selection.Start.Paragraph != null)
                {
                    if (this.rtbContent.Selection.Start.Paragraph.TextAlignment == TextAlignment.Center)
                    {
                        tbAlignCenter.IsChecked=true;
                        tbAlignLeft.IsChecked = false;
                        tbAlignRight.IsChecked = false;
                    }
                    else if (this.rtbContent.Selection.Start.Paragraph.TextAlignment == TextAlignment.Right)
                    {
                        tbAlignCenter.IsChecked = false;
                        tbAlignLeft.IsChecked = false;
                        tbAlignRight.IsChecked = true;
                    }
                    else
                    {
                        tbAlignCenter.IsChecked = false;
                        tbAlignLeft.IsChecked = true;
                        tbAlignRight.IsChecked = false;
                    }
                }
            }
            else
            {
                // Only top-level Paragraphs are read here as well; other blocks are skipped.
                foreach (Paragraph Para in this.rtbContent.Document.Blocks.OfType<Paragraph>())
                {
                    if (this.rtbContent.Selection.Contains(Para.ContentStart) || this.rtbContent.Selection.Contains(Para.ContentEnd))
                    {
                        paragraphHorList.Add(Para.TextAlignment);
                    }
                }


                // With exactly one collected paragraph, the buttons follow the paragraph holding
                // the selection start.
                if (paragraphHorList.Count() == 1)
                {
                    if (this.rtbContent.Selection.Start.Paragraph.TextAlignment == TextAlignment.Center)
                    {
                        tbAlignCenter.IsChecked = true;
                        tbAlignLeft.IsChecked = false;
                        tbAlignRight.IsChecked = false;
                    }
                    else if (this.rtbContent.Selection.Start.Paragraph.TextAlignment == TextAlignment.Right)
                    {
                        tbAlignCenter.IsChecked = false;
                        tbAlignLeft.IsChecked = false;
                        tbAlignRight.IsChecked = true;
                    }
                    else
                    {
                        tbAlignCenter.IsChecked=false;
                        tbAlignLeft.IsChecked = true;
                        tbAlignRight.IsChecked = false;
                    }
                }
                else
                {
                    // Any other count, zero or two and more, leaves all three buttons unchecked.
                    tbAlignCenter.IsChecked = false;
                    tbAlignLeft.IsChecked = false;
                    tbAlignRight.IsChecked = false;
                }
            }
        }
    }
}
