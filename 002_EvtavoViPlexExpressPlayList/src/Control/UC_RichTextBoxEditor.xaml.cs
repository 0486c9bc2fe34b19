/*
 * Edits formatted text held as a XAML FlowDocument string in the Text dependency property, with
 * toolbar controls for font family, size, text and background color, bold, italic, underline and
 * paragraph alignment. Each toolbar action takes one of two paths: when the RichTextBox selection
 * holds non-blank text, the format goes onto that selection through TextRange.ApplyPropertyValue;
 * otherwise UpText parses Text, changes the document and its Runs, and saves the result back into
 * Text. Every change of Text runs FlushState, which reads the formatting the Runs share back into
 * the toolbar. The IsFamilyChanged and IsSizeChanged flags mark toolbar updates made from code, so
 * the combo box handlers do not write those values back into the text. Alignment is kept as
 * strings in HorTextAlignment and VerTextAlignment, whose change callbacks set the matching toggle
 * buttons.
 */
using Evtavo.Platform.Models;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.ViPlex.Express.Views.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_RichTextBoxEditor.xaml 的交互逻辑
    /// </summary>
    public partial class UC_RichTextBoxEditor : UserControl
    {
        #region 依赖属性

        //富文本内容
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(UC_RichTextBoxEditor), new PropertyMetadata(OnShowTextChanged));

        //富文本字体
        public static readonly DependencyProperty FontFamilyItemProperty = DependencyProperty.Register("FontFamilyItem", typeof(FontFamily), typeof(UC_RichTextBoxEditor), new PropertyMetadata(OnFontFamilyItemChanged));

        //富文本编辑的宽"RichTextBoxWidth"
        public static readonly DependencyProperty RichTextBoxWidthProperty = DependencyProperty.Register("RichTextBoxWidth", typeof(string), typeof(UC_RichTextBoxEditor), new PropertyMetadata());

        //富文本编辑的高
        public static readonly DependencyProperty RichTextBoxHeightProperty = DependencyProperty.Register("RichTextBoxHeight", typeof(string), typeof(UC_RichTextBoxEditor), new PropertyMetadata());

        //富文本document
        public static readonly DependencyProperty RichDocumentProperty = DependencyProperty.Register("RichDocument", typeof(string), typeof(UC_RichTextBoxEditor), new PropertyMetadata());

        //显示控件
        public static readonly DependencyProperty ShowEditorToolbarProperty = DependencyProperty.Register("ShowEditorToolbar", typeof(bool), typeof(UC_RichTextBoxEditor), new PropertyMetadata(true, OnShowEditorToolbarChanged));

        //设置背景色
        public static readonly DependencyProperty BackColorPickProperty = DependencyProperty.Register("BackColorPick", typeof(string), typeof(UC_RichTextBoxEditor), new PropertyMetadata("#00FFFFFF", OnBackColorPickPropertyChanged));

        /// <summary>
        /// Text color as an HTML-style string. ColorTranslator.FromHtml parses it wherever it is
        /// used, so any value stored here must be in a form that method accepts. The change
        /// callback applies a new value at once, either to the selection or to the whole document.
        /// </summary>
        public static readonly DependencyProperty ColorPickProperty = DependencyProperty.Register("ColorPick", typeof(string), typeof(UC_RichTextBoxEditor), new PropertyMetadata("#FF0000", OnColorPickPropertyChanged));

        #endregion 依赖属性

        /// <summary>
        /// True while the font family combo box is changed from code, during selection sync and
        /// FlushState. cbxFontFamily_SelectionChanged returns early while it is set, so showing a
        /// family in the toolbar does not also apply it to the text.
        /// </summary>
        private bool IsFamilyChanged;
        /// <summary>
        /// The same guard for the font size combo box. It is checked by both
        /// cbxFontSize_SelectionChanged and FontSizeTextChanged, because a size change from code
        /// can raise either one.
        /// </summary>
        private bool IsSizeChanged = false;

        public UC_RichTextBoxEditor()
        {
            InitializeComponent();
            this.DataContextChanged+=UC_RichTextBoxEditor_DataContextChanged;
            // 注册事件,用来处理粘贴事件
            System.Windows.DataObject.AddPastingHandler(rtbContent, TextBoxPasting);

            // The size list comes from a shared FontSizeList instance. userControl_Loaded also
            // hooks the text box inside this combo box's template, so typed sizes are handled as
            // well as picked ones.
            cbxFontSize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
        }

        #region ShowText属性相关
        /// <summary>
        /// Fires only when the stored string really changes, because a dependency property does not
        /// call back for an equal value.
        /// </summary>
        private static void OnShowTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UC_RichTextBoxEditor richTxtBox = sender as UC_RichTextBoxEditor;
            // Any new Text value is read back into the toolbar here. This includes a value from a
            // binding and a document saved by UpText or by the alignment handlers.
            richTxtBox.FlushState();
        }

        #endregion ShowText属性相关
        #region FontFamily属性相关
        private static void OnFontFamilyItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UC_RichTextBoxEditor richTxtBox = sender as UC_RichTextBoxEditor;
            TextSelection textRange = richTxtBox.rtbContent.Selection;
            // With a non-blank selection nothing is applied in this callback, because selected
            // text gets its family through cbxFontFamily_SelectionChanged instead.
            if (!string.IsNullOrWhiteSpace(textRange.Text))
            {
            }
            else
            {
                // UpText(0) takes the family from cbxFontFamily, not from e.NewValue. It applies
                // that family to the document and to every Run it reaches.
                richTxtBox.UpText(0);
            }
        }
        #endregion FontFamily属性相关

        #region ShowEditorToolbar属性相关
        /// <summary>
        /// Both this callback and the IsEnabled change handler go through ChangeToolbarVisibility,
        /// so either value can hide the toolbar.
        /// </summary>
        private static void OnShowEditorToolbarChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UC_RichTextBoxEditor richTxtBox = sender as UC_RichTextBoxEditor;
            richTxtBox.ChangeToolbarVisibility();
        }
        #endregion ShowEditorToolbar属性相关
        #region 背景色属性

        /// <summary>
        /// This callback is the background counterpart of OnColorPickPropertyChanged and uses the
        /// same selection test to choose between the selection and the whole document.
        /// </summary>
        private static void OnBackColorPickPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UC_RichTextBoxEditor richTxtBox = sender as UC_RichTextBoxEditor;
            TextSelection textRange = richTxtBox.rtbContent.Selection;
            // A selection that is blank or holds only whitespace counts as no selection, so the
            // color then goes to the whole document.
            if (!string.IsNullOrWhiteSpace(textRange.Text))
            {
                System.Drawing.Color colortemp = System.Drawing.ColorTranslator.FromHtml(e.NewValue.ToString());
                // FromHtml returns a System.Drawing.Color. Its A, R, G and B bytes are copied into
                // a WPF Color because SolidColorBrush needs the WPF type. The same conversion
                // appears in the foreground callback and in UpdateText and UpText.
                SolidColorBrush brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(colortemp.A, colortemp.R, colortemp.G, colortemp.B));
                using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(richTxtBox.Text)))
                {
                    FlowDocument document = (FlowDocument)XamlReader.Load(stream);
                    document.Background = brush;
                }

                // Only the selected text gets this background. Runs outside the selection keep
                // their own background.
                textRange.ApplyPropertyValue(TextBlock.BackgroundProperty, brush);
            }
            else
            {
                // UpdateText code 3 reads BackColorPick, which already holds the new value at this
                // point, and sets each reached Run's Background from it.
                richTxtBox.UpText(3);
            }

        }
        #endregion 背景色属性
        #region 字体颜色属性
        /// <summary>
        /// Foreground counterpart of the background callback. It also fires when
        /// rtbContent_SelectionChanged or FlushState sets ColorPick from existing text, so those
        /// assignments apply the color they just read.
        /// </summary>
        private static void OnColorPickPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UC_RichTextBoxEditor richTxtBox = sender as UC_RichTextBoxEditor;
            TextSelection textRange = richTxtBox.rtbContent.Selection;
            if (!string.IsNullOrWhiteSpace(textRange.Text))
            {
                System.Drawing.Color colortemp = System.Drawing.ColorTranslator.FromHtml(e.NewValue.ToString());
                textRange.ApplyPropertyValue(TextBlock.ForegroundProperty, new SolidColorBrush(System.Windows.Media.Color.FromArgb(colortemp.A, colortemp.R, colortemp.G, colortemp.B)));
            }
            else
            {
                // UpText(2) sets the document's Foreground, then sets each reached Run's
                // Foreground from ColorPick, and saves Text.
                richTxtBox.UpText(2);
            }
        }
        #endregion 字体颜色属性
        #region 段落水平方向对齐方式属性
        /// <summary>
        /// String form of the horizontal alignment. The tbAlign*_Checked handlers set it to "LEFT",
        /// "CENTER" or "RIGHT". Its callback only moves the toggle buttons and does not touch the
        /// document.
        /// </summary>
        public string HorTextAlignment
        {
            get { return (string)GetValue(HorTextAlignmentProperty); }
            set { SetValue(HorTextAlignmentProperty, value); }
        }

        public static readonly DependencyProperty HorTextAlignmentProperty = DependencyProperty.Register(
                "HorTextAlignment",
                typeof(string),
                typeof(UC_RichTextBoxEditor),
                new PropertyMetadata(null, OnHorTextAlignmentPropertyChanged));

        private static void OnHorTextAlignmentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UC_RichTextBoxEditor richTxtBox = sender as UC_RichTextBoxEditor;
            String value = e.NewValue.ToString();
            // The value is upper-cased before matching, so "center" and "Center" select the same
            // case as "CENTER".
            switch (value.ToUpper())
            {
                case "LEFT":
                    richTxtBox.tbAlignLeft.IsChecked = true;
                    richTxtBox.tbAlignCenter.IsChecked = false;
                    richTxtBox.tbAlignRight.IsChecked = false;
                    break;

                case "CENTER":
                    richTxtBox.tbAlignCenter.IsChecked = true;
                    richTxtBox.tbAlignLeft.IsChecked = false;
                    richTxtBox.tbAlignRight.IsChecked = false;
                    break;

                case "RIGHT":
                    richTxtBox.tbAlignRight.IsChecked = true;
                    richTxtBox.tbAlignLeft.IsChecked = false;
                    richTxtBox.tbAlignCenter.IsChecked = false;
                    break;

                // Any other string clears all three buttons and leaves none of them checked.
                default:
                    richTxtBox.tbAlignRight.IsChecked = false;
                    richTxtBox.tbAlignLeft.IsChecked = false;
                    richTxtBox.tbAlignCenter.IsChecked = false;
                    break;
            }
        }
        #endregion 段落水平方向对齐方式属性

        #region 段落垂直方向对齐方式属性

        /// <summary>
        /// Holds a VTextAlignment member name set by the vertical toolbar buttons. The code in this
        /// control only mirrors it in the three vertical toggle buttons and never writes it into
        /// the FlowDocument.
        /// </summary>
        public string VerTextAlignment
        {
            get { return (string)GetValue(VerTextAlignmentProperty); }
            set { SetValue(VerTextAlignmentProperty, value); }
        }

        public static readonly DependencyProperty VerTextAlignmentProperty = DependencyProperty.Register(
                "VerTextAlignment",
                typeof(string),
                typeof(UC_RichTextBoxEditor),
                new PropertyMetadata(null, OnVerTextAlignmentPropertyChanged));

        private static void OnVerTextAlignmentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UC_RichTextBoxEditor richTxtBox = sender as UC_RichTextBoxEditor;
            String value = e.NewValue.ToString();
            // Matched case-sensitively against upper-case names, which is what enum ToString gives
            // for VTextAlignment.TOP, CENTER and BOTTOM. Any other value leaves the buttons as
            // they are.
            switch (value)
            {
                case "TOP":
                    // The chosen button is checked before the other two are cleared. This keeps
                    // the all-unchecked test in the tbAlignV*_Unchecked handlers false while the
                    // others go off.
                    richTxtBox.tbAlignVTop.IsChecked = true;
                    richTxtBox.tbAlignVCenter.IsChecked = false;
                    richTxtBox.tbAlignVBottom.IsChecked = false;
                    break;

                case "CENTER":
                    richTxtBox.tbAlignVCenter.IsChecked = true;
                    richTxtBox.tbAlignVTop.IsChecked = false;
                    richTxtBox.tbAlignVBottom.IsChecked = false;
                    break;

                case "BOTTOM":
                    richTxtBox.tbAlignVBottom.IsChecked = true;
                    richTxtBox.tbAlignVTop.IsChecked = false;
                    richTxtBox.tbAlignVCenter.IsChecked = false;
                    break;
            }
        }
        #endregion 段落垂直方向对齐方式属性
        public FontFamily FontFamilyItem
        {
            set { SetValue(FontFamilyItemProperty, value); }
            get { return (FontFamily)GetValue(FontFamilyItemProperty); }
        }
        public string RichTextBoxHeight
        {
            // The stored value is the parsed number plus 110, for example "300" becomes "410". The
            // sum is stored as a string to match the property type. Text
            // that is not a number makes Convert.ToInt32 throw.
            set { SetValue(RichTextBoxHeightProperty, (Convert.ToInt32(value) + 110).ToString()); }
            get { return (string)GetValue(RichTextBoxHeightProperty); }
        }
        public string RichTextBoxWidth
        {
            // Stores the parsed width plus 110 as a string, using the same offset as
            // RichTextBoxHeight; for example, "200" becomes "310". The offset is added only when
            // the value goes through this CLR setter, not when a binding writes the dependency
            // property directly.
            set { SetValue(RichTextBoxWidthProperty, (Convert.ToInt32(value) + 110).ToString()); }
            get { return (string)GetValue(RichTextBoxWidthProperty); }
        }
        /// <summary>
        /// Holds the whole document as XAML text. FlushState parses any non-blank value, while
        /// UpText and the alignment handlers parse it only when it contains "&lt;FlowDocument".
        /// </summary>
        public string Text
        {
            set { SetValue(TextProperty, value); }
            get { return (string)GetValue(TextProperty); }
        }
        public string RichDocument
        {
            set { SetValue(RichDocumentProperty, value); }
            get { return (string)GetValue(RichDocumentProperty); }
        }
        public string ColorPick
        {
            set { SetValue(ColorPickProperty, value); }
            get { return (string)GetValue(ColorPickProperty); }
        }
        public string BackColorPick
        {
            set { SetValue(BackColorPickProperty, value); }
            get { return (string)GetValue(BackColorPickProperty); }
        }
        /// <summary>
        /// Defaults to true, as registered. The toolbar also needs IsEnabled to be true before it
        /// is shown.
        /// </summary>
        public bool ShowEditorToolbar
        {
            set { SetValue(ShowEditorToolbarProperty, value); }
            get { return (bool)GetValue(ShowEditorToolbarProperty); }
        }

        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
        }

        /// <summary>
        /// 隐藏工具栏的可见性。
        /// </summary>
        private void UC_RichTextBoxEditor_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Re-evaluates toolbar visibility when IsEnabled flips, because a disabled control
            // hides the toolbar even when ShowEditorToolbar is set.
            ChangeToolbarVisibility();
        }

        /// <summary>
        /// 隐藏工具栏的可见性。
        /// </summary>
        private void ChangeToolbarVisibility()
        {
            // Both conditions must hold. Collapsed, unlike Hidden, also gives up the toolbar's
            // layout space.
            if (this.ShowEditorToolbar && this.IsEnabled)
            {
                toolbar.Visibility = Visibility.Visible;
            }
            else
            {
                toolbar.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows or hides the underline toggle and the background color button together, using one
        /// Visibility value.
        /// </summary>
        public void setUnderlinandBaccolorVisible(Visibility visibility)
        {
            tbUnderline.Visibility = visibility;
            BackColorBtn.Visibility = visibility;
        }
        /// <summary>
        /// Builds a new TextRange from the selection's current start and end. Later
        /// ApplyPropertyValue calls therefore act on exactly what is selected at this moment.
        /// </summary>
        private TextRange CreateTextRange()
        {
            TextRange textRange = new TextRange(rtbContent.Selection.Start, rtbContent.Selection.End);
            return textRange;
        }

        private void UpdateBinding()
        {
            // Pushes the current value of the binding on rtbContent's TextProperty back to its
            // source. GetBindingExpression returns null when no such binding exists.
            BindingExpression binding = rtbContent.GetBindingExpression(TextProperty);
            binding.UpdateSource();
        }

        #region 事件处理
        private void rtbContent_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Linear search that is true when any combo box item's ToString equals the family's
        /// Source. For example, an item "Arial" matches new FontFamily("Arial"). A comma-separated
        /// fallback list matches only an item with the same full text.
        /// </summary>
        private bool IsHasFont(FontFamily fontFamily)
        {
            foreach (var item in this.cbxFontFamily.Items)
            {
                if (item.ToString() == fontFamily.Source)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs when the selection moves: reads the selection's formatting and sets the toolbar to
        /// match. GetPropertyValue returns DependencyProperty.UnsetValue when the selected Runs
        /// disagree. Most mixed properties leave their control unchanged. Mixed family and size
        /// instead fall back to the first list entry and a cleared size.
        /// </summary>
        public void rtbContent_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // 如果RichTextBox被选中区域发生改变时间,对选中区域的文本进行分析,并动态的设置控件的样式
            TextRange textRange = CreateTextRange();
            // A caret with nothing selected, or a selection of only whitespace, leaves the toolbar
            // as it is.
            if (textRange == null || string.IsNullOrWhiteSpace(textRange.Text))
            {
                return;
            }
            // 检查字体家族
            FontFamily textRangeFontFamily = textRange.GetPropertyValue(TextBlock.FontFamilyProperty) as FontFamily;
            // The guard is raised around the combo box update. Without it,
            // cbxFontFamily_SelectionChanged would apply the family being shown back onto the
            // selection.
            IsFamilyChanged = true;
            // UnsetValue is not a FontFamily, so for a mixed selection the as-cast gives null. A
            // mixed selection, or a family that is not in the list, shows the first entry.
            if (textRangeFontFamily != null&&IsHasFont(textRangeFontFamily))
            {

                cbxFontFamily.Text = textRangeFontFamily.ToString();
            }
            else
            {
                cbxFontFamily.SelectedIndex = 0;
            }
            IsFamilyChanged = false;
            // 检查字体大小
            var TmaterialFontNames = textRange.GetPropertyValue(TextBlock.FontSizeProperty);
            // The same guard for size. It also covers FontSizeTextChanged, because setting
            // cbxFontSize.Text raises the inner text box's TextChanged.
            IsSizeChanged = true;
            // A uniform size is shown as text, so 14.0 shows as "14". A mixed size clears the
            // selected index instead.
            if (TmaterialFontNames != DependencyProperty.UnsetValue)
            {
                cbxFontSize.Text = Convert.ToString(TmaterialFontNames);
            }
            else
            {
                cbxFontSize.SelectedIndex = -1;
            }
            IsSizeChanged = false;

            // 检查是否选中字体加粗选项
            var bold = textRange.GetPropertyValue(TextBlock.FontWeightProperty);

            // Updated only for a uniform weight. The toggle is checked only for exactly
            // FontWeights.Bold, so SemiBold or Black show as unchecked.
            if (bold != DependencyProperty.UnsetValue)
            {
                tbBold.IsChecked = (FontWeight)bold == FontWeights.Bold;
            }

            // 检查是否选中字体倾斜选项
            var italic = textRange.GetPropertyValue(TextBlock.FontStyleProperty);
            // Updated only for a uniform style. Only FontStyles.Italic checks the toggle, so
            // Oblique shows as unchecked.
            if (italic != DependencyProperty.UnsetValue)
            {
                tbItalic.IsChecked = (FontStyle)italic == FontStyles.Italic;
            }

            // 检查字段是否包含下滑线
            TextDecorationCollection textDecorations = textRange.GetPropertyValue(Inline.TextDecorationsProperty) as TextDecorationCollection;

            // Mixed decorations give UnsetValue, which the as-cast turns into null, so the toggle
            // is left alone. A uniform collection checks the toggle only if one of its entries is
            // at the Underline location.
            if (textDecorations != null)
            {
                bool underline = false;
                foreach (TextDecoration t in textDecorations)
                {
                    if (t.Location == TextDecorationLocation.Underline)
                    {
                        underline = true;
                        break;
                    }
                }
                tbUnderline.IsChecked = underline;

            }

            // 检查是否包含删除线
            if (textDecorations != null)
            {
                bool strikethrough = false;
                foreach (TextDecoration t in textDecorations)
                {
                    if (t.Location == TextDecorationLocation.Strikethrough)
                    {
                        strikethrough = true;
                        break;
                    }
                }
            }

            // 检查对齐方式
            var alignment = textRange.GetPropertyValue(TextBlock.TextAlignmentProperty);
            // For one shared paragraph alignment, all three toggles are cleared first and then one
            // is set. Justify matches no case and leaves all three off.
            if (alignment != DependencyProperty.UnsetValue)
            {
                tbAlignCenter.IsChecked = false;
                tbAlignLeft.IsChecked = false;
                tbAlignRight.IsChecked = false;
                TextAlignment alignment1 = (TextAlignment)alignment;
                switch (alignment1)
                {
                    case TextAlignment.Left:
                        tbAlignLeft.IsChecked = true;
                        break;
                    case TextAlignment.Right:
                        tbAlignRight.IsChecked = true;
                        break;

                    case TextAlignment.Center:
                        tbAlignCenter.IsChecked = true;
                        break;

                    default:
                        break;
                }
            }
            // Vertical alignment is not a text property, so it comes from VerTextAlignment. Null,
            // or any value other than BOTTOM or CENTER, shows as TOP.
            if (VerTextAlignment== VTextAlignment.BOTTOM.ToString())
            {
                tbAlignVTop.IsChecked = false;
                tbAlignVCenter.IsChecked = false;
                tbAlignVBottom.IsChecked = true;
            }
            else if(VerTextAlignment == VTextAlignment.CENTER.ToString())
            {
                tbAlignVTop.IsChecked = false;
                tbAlignVCenter.IsChecked = true;
                tbAlignVBottom.IsChecked = false;
            }
            else
            {
                tbAlignVTop.IsChecked = true;
                tbAlignVCenter.IsChecked = false;
                tbAlignVBottom.IsChecked = false;
            }


            var selectedText = textRange.Text;
            if (!string.IsNullOrWhiteSpace(selectedText))
            {
                //检查字体颜色
                var textForeground = textRange.GetPropertyValue(TextBlock.ForegroundProperty);
                // For a uniform foreground, a null brush is shown as Colors.Transparent and any
                // other brush by its ToString. Because the selection is non-empty here, a
                // ColorPick value that differs from the old one makes its callback apply that
                // color back onto the selection.
                if (textForeground != DependencyProperty.UnsetValue)
                {
                    if (textForeground == null)
                    {
                        ColorPick = Colors.Transparent.ToString();
                    }
                    else
                    {
                        ColorPick = textForeground.ToString();
                    }
                }
                //检查字体背景色
                var textBackground = textRange.GetPropertyValue(TextBlock.BackgroundProperty);
                // Background is read the same way through BackColorPick. A changed value is
                // likewise applied back to the selection by that property's callback.
                if (textBackground != DependencyProperty.UnsetValue)
                {
                    if (textBackground == null)
                    {
                        BackColorPick = Colors.Transparent.ToString();
                    }
                    else
                    {
                        BackColorPick = textBackground.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Applies one formatting change to a single Run, chosen by code. The codes are 0 font
        /// family, 1 size, 2 text color from ColorPick, 3 background from BackColorPick, 4 and 5
        /// bold or normal weight, 6 and 7 italic or normal style, 8 underline, and 9 no
        /// decorations. Any other code does nothing. UpText calls it once for each Run it reaches.
        /// </summary>
        private void UpdateText(Run r, int type)
        {

            switch (type)
            {
                // SelectedValue wins. When nothing is selected, the typed text of the combo box is
                // used as the family name.
                case 0:
                    if (cbxFontFamily.SelectedValue?.ToString() != null)
                    {
                        r.FontFamily = new FontFamily(cbxFontFamily.SelectedValue.ToString());
                    }
                    else
                    {
                        r.FontFamily = new FontFamily(cbxFontFamily.Text.ToString());
                    }

                    break;
                // Spaces are removed, and an empty or zero size becomes 1. For example, " 1 2"
                // gives "12" and "0" gives "1". "  " passes the non-empty test, becomes "" after
                // the replace, and so also becomes "1".
                case 1:
                    if (cbxFontSize.Text != "")
                    {
                        string fontSize = cbxFontSize.Text;
                        fontSize = cbxFontSize.Text.Replace(" ", "");
                        if (fontSize == "0"||fontSize=="")
                        {
                            fontSize = "1";
                        }

                        // Writing the cleaned value back changes the combo box text whenever it
                        // differed, which raises the TextChanged handler hooked in
                        // userControl_Loaded.
                        cbxFontSize.Text = fontSize;
                        r.FontSize = Convert.ToDouble(cbxFontSize.Text);
                    }

                    break;
                case 2:
                    System.Drawing.Color richTCcaColor = System.Drawing.ColorTranslator.FromHtml(ColorPick);
                    System.Windows.Media.Color richTCcaColor2 = System.Windows.Media.Color.FromArgb(richTCcaColor.A, richTCcaColor.R, richTCcaColor.G, richTCcaColor.B);
                    r.Foreground = new SolidColorBrush(richTCcaColor2);

                    break;
                case 3:
                    System.Drawing.Color rBcTcaColor = System.Drawing.ColorTranslator.FromHtml(BackColorPick);
                    System.Windows.Media.Color rBcTcaColor2 = System.Windows.Media.Color.FromArgb(rBcTcaColor.A, rBcTcaColor.R, rBcTcaColor.G, rBcTcaColor.B);
                    r.Background = new SolidColorBrush(rBcTcaColor2);

                    break;
                case 4:
                    r.FontWeight = FontWeights.Bold;
                    break;
                case 5:
                    r.FontWeight = FontWeights.Normal;
                    break;
                case 6:
                    r.FontStyle = FontStyles.Italic;
                    break;

                case 7:
                    r.FontStyle = FontStyles.Normal;
                    break;
                case 8:
                    // Replaces the Run's whole decoration collection, so a strikethrough on that
                    // Run is replaced by the underline.
                    r.TextDecorations = TextDecorations.Underline;
                    break;
                case 9:
                    // An empty collection removes every decoration, strikethrough included, not
                    // only the underline.
                    r.TextDecorations = new TextDecorationCollection();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Whole-document edit, used when there is no usable selection. It loads Text as a
        /// FlowDocument, sets the matching document property for codes 0–2, calls UpdateText for
        /// each Run, and saves the document back to Text with XamlWriter. Runs are reached in
        /// top-level Paragraphs and in Paragraphs directly inside a top-level List's items. Each
        /// Run must sit directly in such a Paragraph or one Span level below it. Runs anywhere else
        /// are not changed.
        /// </summary>
        private void UpText(int type)
        {

            // Text that is null or lacks "<FlowDocument" is left alone: nothing is parsed or
            // saved.
            if (this.Text != null && this.Text.Contains("<FlowDocument"))
            {
                // XamlReader.Load must produce a FlowDocument root, or the cast throws.
                MemoryStream MWriteStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Text));
                FlowDocument doc = (FlowDocument)XamlReader.Load(MWriteStream);
                // Only codes 0–2 have a document-level property here. Codes 3–9 change Runs only.
                switch (type)
                {
                    case 0:
                        if (cbxFontFamily.SelectedValue?.ToString() != null)
                        {
                            doc.FontFamily = new FontFamily(cbxFontFamily.SelectedValue.ToString());
                        }
                        else
                        {
                            doc.FontFamily = new FontFamily(cbxFontFamily.Text.ToString());
                        }

                        break;
                    case 1:
                        if (cbxFontSize.Text != "")
                        {
                            // 修正富文本字体大小为0时会无法输入字符的问题
                            string fontSize = cbxFontSize.Text;
                            fontSize = cbxFontSize.Text.Replace(" ", "");
                            if (fontSize == "0" || fontSize == "")
                            {
                                fontSize = "1";
                            }

                            cbxFontSize.Text = fontSize;
                            // Unlike UpdateText, a size that still does not parse stops here
                            // before any Run is touched and before saving, so Text stays
                            // unchanged.
                            if (!double.TryParse(cbxFontSize.Text, out double parsedSize))
                            {
                                return;
                            }
                            doc.FontSize = parsedSize;
                        }

                        break;
                    // Reads ColorPick, which the ColorPick callback has already updated before
                    // calling UpText(2).
                    case 2:
                        System.Drawing.Color richTCcaColor = System.Drawing.ColorTranslator.FromHtml(ColorPick);
                        System.Windows.Media.Color richTCcaColor2 = System.Windows.Media.Color.FromArgb(richTCcaColor.A, richTCcaColor.R, richTCcaColor.G, richTCcaColor.B);
                        doc.Foreground = new SolidColorBrush(richTCcaColor2);

                        break;
                }
                foreach (Block item in doc.Blocks)
                {
                    // Each top-level Block is tested as a List and then as a Paragraph. Blocks of
                    // other kinds, such as Sections or Tables, match neither test and are skipped.
                    if (item is List)
                    {
                        foreach (ListItem it in ((List)item).ListItems)
                        {
                            foreach (Block x in it.Blocks)
                            {
                                if (x is Paragraph)
                                {
                                    foreach (Inline y in ((Paragraph)x).Inlines)
                                    {
                                        if (y is Run)
                                        {
                                            UpdateText((Run)y, type);
                                        }
                                        else if (y is Span)
                                        {
                                            foreach (var newY in ((Span)y).Inlines)
                                            {
                                                if (newY is Run)
                                                {
                                                    UpdateText((Run)newY, type);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Top-level Paragraph path. It uses the same Run-or-Span rule as the List
                    // branch above.
                    if (item is Paragraph)
                    {
                        foreach (Inline it in ((Paragraph)item).Inlines)
                        {
                            if (it is Run)
                            {
                                UpdateText((Run)it, type);
                            }
                            else if (it is Span)
                            {

                                // Only Runs directly inside the Span are changed. A nested Span,
                                // such as a Bold inside an Italic, is not entered.
                                foreach (var x in ((Span)it).Inlines)
                                {
                                    if (x is Run)
                                    {
                                        UpdateText((Run)x, type);
                                    }
                                }

                            }
                        }
                    }
                }
                TextRange textRange = new TextRange(doc.ContentStart, doc.ContentEnd);
                // Saving here triggers OnShowTextChanged, which re-reads the edited document into
                // the toolbar through FlushState.
                Text = XamlWriter.Save(doc);
            }
        }
        /// <summary>
        /// Applies the chosen family to the selection, or through UpText(0) to the whole document
        /// when the selection is blank.
        /// </summary>
        private void cbxFontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skipped while IsFamilyChanged marks a change made from code by selection sync or
            // FlushState.
            if (IsFamilyChanged)
            {
                return;
            }
            TextRange textRange = CreateTextRange();
            // IsNullOrWhiteSpace treats a null range as blank, so this branch also covers a
            // missing range.
            if (string.IsNullOrWhiteSpace(textRange?.Text))
            {
                UpText(0);
                return;
            }

            // With a selection but an empty or missing SelectedValue, nothing is applied.
            if (!string.IsNullOrWhiteSpace(cbxFontFamily?.SelectedValue?.ToString()))
            {
                textRange.ApplyPropertyValue(TextBlock.FontFamilyProperty, cbxFontFamily.SelectedValue);
                    // A family name longer than 18 characters is also set as the tooltip. A
                    // shorter one clears the tooltip.
                    if (cbxFontFamily?.SelectedValue?.ToString().Length > 18)
                {
                    cbxFontFamily.ToolTip = cbxFontFamily.SelectedValue;
                }
                else
                {
                    if (cbxFontFamily != null)
                        cbxFontFamily.ToolTip = null;
                }
                return;
            }
        }
        /// <summary>
        /// Follows the same two paths as the family handler, but for font size, and returns early
        /// while IsSizeChanged is set.
        /// </summary>
        private void cbxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsSizeChanged)
            {
                return;
            }
            TextRange textRange = CreateTextRange();
            if (string.IsNullOrWhiteSpace(textRange?.Text))
            {
                UpText(1);
            }
            else
            {
                // Whichever source parses as a number, the value applied to the selection is
                // cbxFontSize.Text, passed as a string.
                if (cbxFontSize?.SelectedValue != null)
                {
                    if (Double.TryParse(cbxFontSize?.SelectedValue?.ToString(), out double tmp))
                    {
                        textRange.ApplyPropertyValue(TextBlock.FontSizeProperty, cbxFontSize.Text);
                    }
                }
                else
                {
                    if (Double.TryParse(cbxFontSize?.Text, out double tmp))
                    {
                        textRange.ApplyPropertyValue(TextBlock.FontSizeProperty, cbxFontSize.Text);
                    }
                }
            }
        }
        #endregion 事件处理
        #region 段落对齐方式

        /// <summary>
        /// Sets the whole document's TextAlignment to Left and saves it, whatever the selection is.
        /// It then records "LEFT", and the HorTextAlignment callback clears the other two buttons.
        /// The property is recorded even when Text holds no FlowDocument.
        /// </summary>
        private void tbAlignLeft_Checked(object sender, RoutedEventArgs e)
        {
            if (this.Text != null && this.Text.Contains("<FlowDocument"))
            {
                MemoryStream MWriteStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Text));
                FlowDocument doc = (FlowDocument)XamlReader.Load(MWriteStream);
                // Set on the document, so it reaches paragraphs through property inheritance. A
                // paragraph with its own local TextAlignment keeps that value.
                doc.TextAlignment = TextAlignment.Left;
                TextRange textRange = new TextRange(doc.ContentStart, doc.ContentEnd);
                Text = XamlWriter.Save(doc);
            }
            HorTextAlignment = "LEFT";

        }

        /// <summary>
        /// Center counterpart of tbAlignLeft_Checked: rewrites the document's TextAlignment and
        /// records "CENTER".
        /// </summary>
        private void tbAlignCenter_Checked(object sender, RoutedEventArgs e)
        {
            if (this.Text != null && this.Text.Contains("<FlowDocument"))
            {
                MemoryStream MWriteStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Text));
                FlowDocument doc = (FlowDocument)XamlReader.Load(MWriteStream);
                doc.TextAlignment = TextAlignment.Center;
                TextRange textRange = new TextRange(doc.ContentStart, doc.ContentEnd);
                Text = XamlWriter.Save(doc);
            }
            HorTextAlignment = "CENTER";

        }

        /// <summary>
        /// Right counterpart of tbAlignLeft_Checked: rewrites the document's TextAlignment and
        /// records "RIGHT".
        /// </summary>
        private void tbAlignRight_Checked(object sender, RoutedEventArgs e)
        {
            if (this.Text != null && this.Text.Contains("<FlowDocument"))
            {
                MemoryStream MWriteStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Text));
                FlowDocument doc = (FlowDocument)XamlReader.Load(MWriteStream);
                doc.TextAlignment = TextAlignment.Right;
                TextRange textRange = new TextRange(doc.ContentStart, doc.ContentEnd);
                Text = XamlWriter.Save(doc);
            }
            HorTextAlignment = "RIGHT";
        }

        #endregion
        #region 选区内容改变更改文本框的状态
        private void rtbContent_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        private void UC_RichTextBoxEditor_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext == null)
            {
                return;
            }
        }

            /// <summary>
            /// 转换选择部分文本所需要的字体属性/
            /// </summary>
            /// <param name="TempRun"></param>
            /// <param name="type"></param>
            /// <returns></returns>
        private string ConvertRunToString(Run TempRun, int type)
        {
            // Uses the same codes 0–3 as GetFristBackground, but for one Run. Code 0 returns the
            // fixed zero-alpha string "#00000000" when Background is null. Bold and italic return
            // "True" or "False" from bool.ToString, underline returns lower-case text, and any
            // other code gives null.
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
                    // True when any decoration of the Run sits at the Underline location.
                    foreach (TextDecoration i in TempRun.TextDecorations)
                    {
                        if (i.Location == TextDecorationLocation.Underline)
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
        /// Returns one property of the first Run found, as a string. The codes are 0 background, 1
        /// bold, 2 italic, 3 underline, 4 font size, 5 family and 6 foreground. The search walks
        /// top-level Blocks in document order and reaches the same Runs that UpText reaches. It
        /// returns null when no Run is found. Codes outside 0–6 never return inside the loop and
        /// also end in null.
        /// </summary>
        private string GetFristBackground(FlowDocument doc, int type)
        {
            foreach (Block item in doc.Blocks)
            {
                if (item is List)
                {
                    foreach (ListItem it in ((List)item).ListItems)
                    {
                        foreach (Block x in it.Blocks)
                        {
                            if (x is Paragraph)
                            {
                                foreach (Inline y in ((Paragraph)x).Inlines)
                                {
                                    if (y is Run)
                                    {
                                        Run i = (Run)y;
                                        // The first Run reached ends the search for any code from
                                        // 0 to 6, so only the first character's formatting is
                                        // read.
                                        switch (type)
                                        {
                                            case 0:
                                                if (i.Background == null)
                                                {
                                                    return "#00000000";
                                                }
                                                return i.Background.ToString();

                                            case 1:
                                                return (i.FontWeight == FontWeights.Bold).ToString();
                                            case 2:
                                                return (i.FontStyle == FontStyles.Italic).ToString();
                                            case 3:
                                                foreach (TextDecoration iten in i.TextDecorations)
                                                {
                                                    if (iten.Location == TextDecorationLocation.Underline)
                                                    {
                                                        return "true";
                                                    }
                                                }
                                                return "false";
                                            // FontSize and FontFamily are turned into text with
                                            // ToString here and parsed back in GetTextStatus.
                                            case 4:
                                                return i.FontSize.ToString();
                                            case 5:
                                                return i.FontFamily.ToString();
                                            case 6:
                                                return i.Foreground.ToString();
                                            default:
                                                break;
                                        }

                                    }
                                    else if (y is Span)
                                    {
                                        foreach (var newY in ((Span)y).Inlines)
                                        {
                                            // Children of a Span that are not Runs, such as a
                                            // nested Span, are skipped rather than searched.
                                            if (!(newY is Run))
                                            {
                                                continue;
                                            }
                                            Run newTemp = (Run)newY;
                                            switch (type)
                                            {
                                                case 0:
                                                    if (newTemp.Background == null)
                                                    {
                                                        return "#00000000";
                                                    }
                                                    return newTemp.Background.ToString();

                                                case 1:
                                                    return (newTemp.FontWeight == FontWeights.Bold).ToString();
                                                case 2:
                                                    return (newTemp.FontStyle == FontStyles.Italic).ToString();
                                                case 3:
                                                    foreach (TextDecoration iten in newTemp.TextDecorations)
                                                    {
                                                        if (iten.Location == TextDecorationLocation.Underline)
                                                        {
                                                            return "true";
                                                        }
                                                    }
                                                    return "false";
                                                case 4:
                                                    return newTemp.FontSize.ToString();
                                                case 5:
                                                    return newTemp.FontFamily.ToString();
                                                case 6:
                                                    return newTemp.Foreground.ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Top-level Paragraph path, with the same Run-or-Span rule as the List branch
                // above.
                if (item is Paragraph)
                {
                    foreach (Inline it in ((Paragraph)item).Inlines)
                    {
                        if (it is Run)
                        {
                            Run i = (Run)it;
                            switch (type)
                            {
                                case 0:
                                    if (i.Background == null)
                                    {
                                        return "#00000000";
                                    }
                                    return i.Background.ToString();

                                case 1:
                                    return (i.FontWeight == FontWeights.Bold).ToString();
                                case 2:
                                    return (i.FontStyle == FontStyles.Italic).ToString();
                                case 3:
                                    foreach (TextDecoration iten in i.TextDecorations)
                                    {
                                        if (iten.Location == TextDecorationLocation.Underline)
                                        {
                                            return "true";
                                        }
                                    }
                                    return "false";
                                case 4:
                                    return i.FontSize.ToString();
                                case 5:
                                    return i.FontFamily.ToString();
                                case 6:
                                    return i.Foreground.ToString();
                                default:
                                    break;
                            }

                        }
                        else if (it is Span)
                        {
                            foreach (var x in ((Span)it).Inlines)
                            {
                                if (x is Run)
                                {
                                    Run i = (Run)x;
                                    switch (type)
                                    {
                                        case 0:
                                            if (i.Background == null)
                                            {
                                                return "#00000000";
                                            }
                                            return i.Background.ToString();

                                        case 1:
                                            return (i.FontWeight == FontWeights.Bold).ToString();
                                        case 2:
                                            return (i.FontStyle == FontStyles.Italic).ToString();
                                        case 3:
                                            foreach (TextDecoration iten in i.TextDecorations)
                                            {
                                                if (iten.Location == TextDecorationLocation.Underline)
                                                {
                                                    return "true";
                                                }
                                            }
                                            return "false";
                                        case 4:
                                            return i.FontSize.ToString();
                                        case 5:
                                            return i.FontFamily.ToString();
                                        case 6:
                                            return i.Foreground.ToString();
                                        default:
                                            break;
                                    }

                                }
                            }

                        }
                    }
                }
            }

            return null;
        }


        private void GetTextStatus(FlowDocument doc, out double fontSize, out string fontFamily, out string foreground, out string backgroud,
            out bool? isBold, out bool? isItalic, out bool? isUnderline)
        {
            //控件右边菜单显示第一个字符的状态
            var TempBackgroud = GetFristBackground(doc, 0);
            // Convert.ToBoolean accepts both "True" and "true", so both cases returned by
            // GetFristBackground parse.
            bool? TempIsBold = Convert.ToBoolean(GetFristBackground(doc, 1));
            bool? TempIsItalic = Convert.ToBoolean(GetFristBackground(doc, 2));
            bool? TempIsUnderline = Convert.ToBoolean(GetFristBackground(doc, 3));
            double TempSize = Convert.ToDouble(GetFristBackground(doc, 4));
            string TempFamily = GetFristBackground(doc, 5);
            string TempForeground = GetFristBackground(doc, 6);
            #region 动态修改内容
            // Works out which formatting every reached Run shares. Each value starts from the
            // first Run, and the first Run that differs drops it to its mixed marker: -1 for size
            // and null for strings and flags. For example, Runs at 12 and 14 points start TempSize
            // at 12, and the second Run sets it to -1. An empty document gives size 0, false flags
            // and null strings.
            Action<Run> setStatus = new Action<Run>(TRun =>
            {
                // Once a value is marked mixed it stays so. The TempSize != -1 and TempFamily !=
                // null tests stop later Runs from changing them again.
                if (TempSize != TRun.FontSize && TempSize != -1)
                {
                    TempSize = -1;
                }
                if (TempFamily != TRun.FontFamily.ToString() && TempFamily != null)
                {
                    TempFamily = null;
                }
                // A Run with a null Foreground or Background is not compared, so it never makes
                // that color mixed.
                if (TRun.Foreground != null && TempForeground != TRun.Foreground.ToString())
                {
                    TempForeground = null;
                }
                if (TRun.Background != null && TempBackgroud != TRun.Background.ToString())
                {
                    TempBackgroud = null;
                }
                // The lifted comparison between bool and bool? is true when the Run matches the
                // seed. Together with the HasValue guard, the test reads as "this Run differs from
                // a value not yet marked mixed".
                if (TempIsBold.HasValue == true && ((TRun.FontWeight == FontWeights.Bold) == TempIsBold) == false)
                {
                    TempIsBold = null;
                }
                if (TempIsItalic.HasValue == true && ((TRun.FontStyle == FontStyles.Italic) == TempIsItalic) == false)
                {
                    TempIsItalic = null;
                }
                if (TempIsUnderline.HasValue == true)
                {
                    bool isUnderline1 = false;
                    foreach (TextDecoration i in TRun.TextDecorations)
                    {
                        if (i.Location == TextDecorationLocation.Underline)
                        {
                            isUnderline1 = true;
                        }
                    }
                    // Any Underline-located decoration counts as underlined, whatever other
                    // decorations the Run also has.
                    if (isUnderline1 != TempIsUnderline)
                    {
                        TempIsUnderline = null;
                    }
                }
            });
            #endregion
            // Walks the same Blocks, Paragraphs and Spans as UpText, so the toolbar reflects
            // exactly the Runs that whole-document edits change.
            foreach (Block item in doc.Blocks)
            {
                if (item is List)
                {
                    foreach (ListItem it in ((List)item).ListItems)
                    {
                        foreach (Block x in it.Blocks)
                        {
                            if (x is Paragraph)
                            {
                                foreach (Inline y in ((Paragraph)x).Inlines)
                                {
                                    if (y is Run)
                                    {
                                        setStatus((Run)y);
                                    }
                                    else if (y is Span)
                                    {
                                        foreach (var newY in ((Span)y).Inlines)
                                        {
                                            if (newY is Run)
                                            {
                                                setStatus((Run)newY);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (item is Paragraph)
                {
                    foreach (Inline it in ((Paragraph)item).Inlines)
                    {
                        if (it is Run)
                        {
                            setStatus((Run)it);
                        }
                        else if (it is Span)
                        {
                            foreach (var x in ((Span)it).Inlines)
                            {
                                if (x is Run)
                                {
                                    setStatus((Run)x);
                                }
                            }
                        }
                    }
                }
            }
            fontSize = TempSize;
            fontFamily = TempFamily;
            foreground = TempForeground;
            backgroud = TempBackgroud;
            isBold = TempIsBold;
            isItalic = TempIsItalic;
            isUnderline = TempIsUnderline;
        }


        /// <summary>
        /// Reads Text into the toolbar. It parses the FlowDocument, gets the shared formatting from
        /// GetTextStatus, and sets only the values that are uniform across Runs, leaving controls
        /// for mixed values unchanged. It is called on every Text change and on Loaded.
        /// </summary>
        public void FlushState()
        {
            try
            {
                // Null, empty or whitespace Text returns before parsing and leaves the toolbar as
                // it is.
                if (string.IsNullOrWhiteSpace(Text))
                {
                    return;
                }
                // Unlike UpText, this does not check for "<FlowDocument". Any non-FlowDocument
                // text fails the cast and ends in the catch block.
                MemoryStream MWriteStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Text));
                FlowDocument doc = (FlowDocument)XamlReader.Load(MWriteStream);

                double fontsize;
                string fontfamily = null;
                string foreground = null;
                string backgroud = null;
                bool? isbold = null;
                bool? isitalic = null;
                bool? isunderline = null;
                GetTextStatus(doc, out fontsize, out fontfamily, out foreground, out backgroud,
                    out isbold, out isitalic, out isunderline);
                // Both guards stay raised while the combo boxes are filled. Their change handlers,
                // including FontSizeTextChanged, therefore do not run UpText with these values.
                IsFamilyChanged = true;
                IsSizeChanged = true;
                // -1 marks mixed sizes. An empty document gives 0, which is shown.
                if (fontsize != -1)
                {
                    cbxFontSize.Text = fontsize.ToString();
                }
                if (fontfamily != null)
                {
                    // A family that is not in the items list selects the first entry.
                    if ((cbxFontFamily.ItemsSource as ObservableCollection<string>).Contains(fontfamily.ToString()))
                    {
                        cbxFontFamily.SelectedValue = fontfamily.ToString();
                    }
                    else
                    {
                        cbxFontFamily.SelectedIndex = 0;
                    }

                }
                // The guards are lowered before the colors are set, because the color callbacks do
                // not check them.
                IsFamilyChanged = false;
                IsSizeChanged = false;
                // With an empty selection, a changed ColorPick or BackColorPick goes through
                // UpText to every Run and saves Text, which runs FlushState again. The second pass
                // sets equal values, so no further callbacks follow.
                if (foreground != null)
                {
                    ColorPick = foreground;
                }
                if (backgroud != null)
                {
                    BackColorPick = backgroud;
                }
                // A null flag means the Runs are mixed, and the toggle is left unchanged.
                if (isbold != null)
                {


                    tbBold.IsChecked = isbold;
                }

                if (isitalic != null)
                {

                    tbItalic.IsChecked = isitalic;
                }

                if (isunderline != null)
                {

                    tbUnderline.IsChecked = isunderline;
                }
            }
            catch (Exception)
            {
                // Any failure while parsing or filling the toolbar, such as Text that is not
                // FlowDocument XAML, resets the family and size boxes to these defaults. The
                // exception is not passed on.
                cbxFontFamily.Text = "Microsoft YaHei";
                cbxFontSize.Text = "12";
            }

        }


        // 为链接增加子元素,(添加图片亦与此类同.
        private void tbHyperlink_Click(object sender, RoutedEventArgs e)
        {
            // 为文本框添加链接
            Run run = new Run()
            {
                Text = "百度"
            };
            Hyperlink myHyper = new Hyperlink(run);
            myHyper.NavigateUri = new Uri("http://www.baodi/com", UriKind.Absolute);
            Span tspan = new Span(myHyper, rtbContent.Selection.Start);
        }
        #endregion

        private void Border_GotFocus(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(rtbContent);
        }

        /// <summary>
        /// Paste command. Images on the clipboard are refused and the clipboard is emptied.
        /// Otherwise the clipboard is replaced with only its plain text before rtbContent.Paste, so
        /// pasted content carries no formatting.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (Clipboard.ContainsImage())
                {
                    e.Handled = true;
                    Clipboard.Clear();
                    return;
                }
                // Clipboard.GetText returns an empty string when there is no text, so c is never
                // null here.
                string c = Clipboard.GetText();
                Clipboard.Clear();
                try
                {
                    Clipboard.SetDataObject(c);
                }
                catch (Exception ex)
                {
                    throw;
                }
                // Pastes from the plain-text clipboard just written. e.Handled then stops the
                // default paste from running as well.
                rtbContent.Paste();
                e.Handled = true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #region toolbar点击事件
        private void tbAlignVTop_Click(object sender, RoutedEventArgs e)
        {
            if ((bool)tbAlignVTop.IsChecked)
            {
            }
            // Records the vertical alignment. The property callback then sets the three toggle
            // buttons.
            VerTextAlignment = VTextAlignment.TOP.ToString();
        }

        private void tbAlignVCenter_Click(object sender, RoutedEventArgs e)
        {
            VerTextAlignment = VTextAlignment.CENTER.ToString();
        }

        private void tbAlignVBottom_Click(object sender, RoutedEventArgs e)
        {
            VerTextAlignment = VTextAlignment.BOTTOM.ToString();
        }
        #endregion

        /// <summary>
        /// Hooks up handlers that need the applied control template, then syncs the toolbar with
        /// Text.
        /// </summary>
        private void userControl_Loaded(object sender, RoutedEventArgs e)
        {
            cbxFontFamily.SelectionChanged += cbxFontFamily_SelectionChanged;
            ControlTemplate cbTemplate = cbxFontSize.Template;
            // Finds the ComboBox's inner text box by its standard template part name. This works
            // only once the template has been applied, as it has been by Loaded.
            TextBox TextBoxTemp = (TextBox)cbTemplate.FindName("PART_EditableTextBox", cbxFontSize);

            // Typed sizes go through FontSizeTextChanged on each edit of the text, not only when
            // an item is picked.
            TextBoxTemp.TextChanged += (a,b)=> { FontSizeTextChanged(this, null); };
                //右边快捷栏是否显示
                ChangeToolbarVisibility();
            // Fills the toolbar from whatever Text already holds once the control is loaded.
            FlushState();
        }

        /// <summary>
        /// Same logic as cbxFontSize_SelectionChanged, except that it uses IsNullOrEmpty. A
        /// whitespace-only selection therefore gets the size itself instead of the whole document.
        /// </summary>
        private void FontSizeTextChanged(UC_RichTextBoxEditor uC_RichTextBoxEditor, object p)
        {
            if (IsSizeChanged)
            {
                return;
            }
            TextRange textRange = CreateTextRange();
            if (string.IsNullOrEmpty(textRange?.Text))
            {
                UpText(1);
            }
            else
            {
                if (cbxFontSize?.SelectedValue != null)
                {
                    if (Double.TryParse(cbxFontSize?.SelectedValue?.ToString(), out double tmp))
                    {
                        textRange.ApplyPropertyValue(TextBlock.FontSizeProperty, cbxFontSize.Text);
                    }
                }
                else
                {
                    if (Double.TryParse(cbxFontSize?.Text, out double tmp))
                    {
                        textRange.ApplyPropertyValue(TextBlock.FontSizeProperty, cbxFontSize.Text);
                    }
                }
            }
        }
        #region 控件状态转变
        /// <summary>
        /// Bold toggle. A non-blank selection gets Bold or Normal directly. Otherwise codes 4 or 5
        /// apply the weight to every reached Run of the document.
        /// </summary>
        private void tbBold_Click(object sender, RoutedEventArgs e)
        {
            TextRange textRange = CreateTextRange();
            if (!string.IsNullOrWhiteSpace(textRange.Text))
            {
                if ((bool)tbBold.IsChecked)
                {
                    textRange.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Bold);
                }
                else
                {
                    textRange.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Normal);
                }
            }
            else
            {
                if ((bool)tbBold.IsChecked)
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
        /// Italic toggle with the same two paths, using codes 6 and 7 for the whole document.
        /// </summary>
        private void tbItalic_Click(object sender, RoutedEventArgs e)
        {
            TextRange textRange = CreateTextRange();
            if (!string.IsNullOrWhiteSpace(textRange.Text))
            {
                if ((bool)tbItalic.IsChecked)
                {
                    textRange.ApplyPropertyValue(TextBlock.FontStyleProperty, FontStyles.Italic);
                }
                else
                {
                    textRange.ApplyPropertyValue(TextBlock.FontStyleProperty, FontStyles.Normal);
                }
            }
            else
            {
                if ((bool)tbItalic.IsChecked)
                {
                    UpText(6);
                }
                else
                {
                    UpText(7);
                }
            }
        }

        /// <summary>
        /// Removes every decoration from each reached Run of the whole document through code 9,
        /// whatever is selected.
        /// </summary>
        public void RemoveUnverline()
        {
          UpText(9);
        }

        /// <summary>
        /// Underline toggle. It uses codes 8 and 9 for the whole document when nothing usable is
        /// selected.
        /// </summary>
        private void tbUnderline_Click(object sender, RoutedEventArgs e)
        {
            TextRange textRange = CreateTextRange();
            if (!string.IsNullOrWhiteSpace(textRange.Text))
            {
                if ((bool)tbUnderline.IsChecked)
                {
                    textRange.ApplyPropertyValue(TextBlock.TextDecorationsProperty, TextDecorations.Underline);
                }
                else
                {
                    // Setting TextDecorations to null on the selection removes strikethrough as
                    // well as underline.
                    textRange.ApplyPropertyValue(TextBlock.TextDecorationsProperty, null);
                }
            }
            else
            {
                if ((bool)tbUnderline.IsChecked)
                {
                    UpText(8);
                }
                else
                {
                    UpText(9);
                }
            }
        }

        private void tbAlignLeft_Unchecked(object sender, RoutedEventArgs e)
        {
        }
        private void tbAlignCenter_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void tbAlignRight_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Keeps at least one vertical button checked. If unchecking this one leaves all three off,
        /// it is checked again, so clicking the active button cannot clear the group.
        /// </summary>
        private void tbAlignVTop_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!(bool)tbAlignVTop.IsChecked && !(bool)tbAlignVCenter.IsChecked && !(bool)tbAlignVBottom.IsChecked)
            {
                tbAlignVTop.IsChecked = true;
            }
        }
        /// <summary>
        /// Center version of the same rule: re-checks itself when it was the last vertical button
        /// checked.
        /// </summary>
        private void tbAlignVCenter_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!(bool)tbAlignVTop.IsChecked && !(bool)tbAlignVCenter.IsChecked && !(bool)tbAlignVBottom.IsChecked)
            {
                tbAlignVCenter.IsChecked = true;
            }
        }

        /// <summary>
        /// Bottom version of the same rule: re-checks itself when it was the last vertical button
        /// checked.
        /// </summary>
        private void tbAlignVBottom_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!(bool)tbAlignVTop.IsChecked && !(bool)tbAlignVCenter.IsChecked && !(bool)tbAlignVBottom.IsChecked)
            {
                tbAlignVBottom.IsChecked = true;
            }
        }
        #endregion

    }
}
