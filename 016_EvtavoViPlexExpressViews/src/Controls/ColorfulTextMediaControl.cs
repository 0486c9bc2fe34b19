using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// The colourful-text widget on the playlist canvas: Text drawn in the control's font on
    /// BackColor, filled with the texture brush Fill when ColorfulEnable is on and with TextColor
    /// otherwise, outlined with Stroke at StrokeThickness when StrokeEnable is on. WordSpacing and
    /// LineSpacing space it, HAlignment and VAlignment place it, Offset moves it down. A "SCROLL"
    /// Type keeps the text on one line; "STATIC" keeps its line breaks.
    /// </summary>
    public class ColorfulTextMediaControl : Control
    {
        private static DependencyProperty Register<T>(string name, T defaultValue)
        {
            return DependencyProperty.Register(name, typeof(T), typeof(ColorfulTextMediaControl),
                new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public static readonly DependencyProperty BackColorProperty = Register<string>("BackColor", null);
        public static readonly DependencyProperty TextProperty = Register<string>("Text", null);
        public static readonly DependencyProperty TypeProperty = Register("Type", "STATIC");
        public static readonly DependencyProperty WordSpacingProperty = Register("WordSpacing", 0d);
        public static readonly DependencyProperty FillProperty = Register<Brush>("Fill", null);
        public static readonly DependencyProperty TextColorProperty = Register<string>("TextColor", null);
        public static readonly DependencyProperty IsUnderlineProperty = Register("IsUnderline", false);
        public static readonly DependencyProperty StrokeProperty = Register<Brush>("Stroke", null);
        public static readonly DependencyProperty StrokeThicknessProperty = Register("StrokeThickness", 0d);
        public static readonly DependencyProperty StrokeEnableProperty = Register("StrokeEnable", false);
        public static readonly DependencyProperty ColorfulEnableProperty = Register("ColorfulEnable", false);
        public static readonly DependencyProperty HAlignmentProperty = Register("HAlignment", "CENTER");
        public static readonly DependencyProperty VAlignmentProperty = Register("VAlignment", "CENTER");
        public static readonly DependencyProperty OffsetProperty = Register("Offset", 0d);
        public static readonly DependencyProperty LineSpacingProperty = Register("LineSpacing", 0d);

        public string BackColor { get { return (string)GetValue(BackColorProperty); } set { SetValue(BackColorProperty, value); } }
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        public string Type { get { return (string)GetValue(TypeProperty); } set { SetValue(TypeProperty, value); } }
        public double WordSpacing { get { return (double)GetValue(WordSpacingProperty); } set { SetValue(WordSpacingProperty, value); } }
        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public string TextColor { get { return (string)GetValue(TextColorProperty); } set { SetValue(TextColorProperty, value); } }
        public bool IsUnderline { get { return (bool)GetValue(IsUnderlineProperty); } set { SetValue(IsUnderlineProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }
        public bool StrokeEnable { get { return (bool)GetValue(StrokeEnableProperty); } set { SetValue(StrokeEnableProperty, value); } }
        public bool ColorfulEnable { get { return (bool)GetValue(ColorfulEnableProperty); } set { SetValue(ColorfulEnableProperty, value); } }
        public string HAlignment { get { return (string)GetValue(HAlignmentProperty); } set { SetValue(HAlignmentProperty, value); } }
        public string VAlignment { get { return (string)GetValue(VAlignmentProperty); } set { SetValue(VAlignmentProperty, value); } }
        public double Offset { get { return (double)GetValue(OffsetProperty); } set { SetValue(OffsetProperty, value); } }
        public double LineSpacing { get { return (double)GetValue(LineSpacingProperty); } set { SetValue(LineSpacingProperty, value); } }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // The inherited font properties do not redraw by themselves.
            if (e.Property == FontFamilyProperty || e.Property == FontSizeProperty || e.Property == FontStyleProperty || e.Property == FontWeightProperty)
                InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            Brush back = OutlinedTextPainter.ToBrush(BackColor);
            if (back != null)
                dc.DrawRectangle(back, null, new Rect(RenderSize));
            string text = Text ?? string.Empty;
            if (Type == "SCROLL")
                text = text.Replace("\r", "").Replace("\n", " ");
            Typeface typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            Brush fill = ColorfulEnable && Fill != null ? Fill : OutlinedTextPainter.ToBrush(TextColor) ?? Foreground;
            List<List<TextPiece>> lines = new List<List<TextPiece>>();
            foreach (string line in text.Replace("\r", "").Split('\n'))
                lines.Add(new List<TextPiece>() { new TextPiece() { Text = line, Typeface = typeface, Size = FontSize, Fill = fill, Underline = IsUnderline } });
            Pen pen = StrokeEnable && Stroke != null && StrokeThickness > 0 ? new Pen(Stroke, StrokeThickness) : null;
            OutlinedTextPainter.Draw(dc, this, lines, RenderSize, HAlignment, VAlignment, WordSpacing, LineSpacing, Offset, pen);
        }
    }
}
