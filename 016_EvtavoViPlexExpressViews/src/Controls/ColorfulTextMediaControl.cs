using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 炫彩字组件在编辑画布上的控件：文字、效果类型、字距行距、填充图、描边与对齐偏移，由 WidgetDataOperationBLL 绑定到 ColorfulTextMediaInfo；字体与字号取 Control 的属性。
    /// </summary>
    public class ColorfulTextMediaControl : Control
    {
        public string BackColor
        {
            get { return (string)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

        public static readonly DependencyProperty BackColorProperty =
                    DependencyProperty.Register("BackColor", typeof(string), typeof(ColorfulTextMediaControl), new PropertyMetadata(null));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
                    DependencyProperty.Register("Text", typeof(string), typeof(ColorfulTextMediaControl), new PropertyMetadata(null));

        public string Type
        {
            get { return (string)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public static readonly DependencyProperty TypeProperty =
                    DependencyProperty.Register("Type", typeof(string), typeof(ColorfulTextMediaControl), new PropertyMetadata(null));

        public double WordSpacing
        {
            get { return (double)GetValue(WordSpacingProperty); }
            set { SetValue(WordSpacingProperty, value); }
        }

        public static readonly DependencyProperty WordSpacingProperty =
                    DependencyProperty.Register("WordSpacing", typeof(double), typeof(ColorfulTextMediaControl), new PropertyMetadata(0.0));

        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        public static readonly DependencyProperty FillProperty =
                    DependencyProperty.Register("Fill", typeof(Brush), typeof(ColorfulTextMediaControl), new PropertyMetadata(null));

        public string TextColor
        {
            get { return (string)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public static readonly DependencyProperty TextColorProperty =
                    DependencyProperty.Register("TextColor", typeof(string), typeof(ColorfulTextMediaControl), new PropertyMetadata(null));

        public bool IsUnderline
        {
            get { return (bool)GetValue(IsUnderlineProperty); }
            set { SetValue(IsUnderlineProperty, value); }
        }

        public static readonly DependencyProperty IsUnderlineProperty =
                    DependencyProperty.Register("IsUnderline", typeof(bool), typeof(ColorfulTextMediaControl), new PropertyMetadata(false));

        public string Stroke
        {
            get { return (string)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        public static readonly DependencyProperty StrokeProperty =
                    DependencyProperty.Register("Stroke", typeof(string), typeof(ColorfulTextMediaControl), new PropertyMetadata(null));

        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        public static readonly DependencyProperty StrokeThicknessProperty =
                    DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ColorfulTextMediaControl), new PropertyMetadata(0.0));

        public bool StrokeEnable
        {
            get { return (bool)GetValue(StrokeEnableProperty); }
            set { SetValue(StrokeEnableProperty, value); }
        }

        public static readonly DependencyProperty StrokeEnableProperty =
                    DependencyProperty.Register("StrokeEnable", typeof(bool), typeof(ColorfulTextMediaControl), new PropertyMetadata(false));

        public bool ColorfulEnable
        {
            get { return (bool)GetValue(ColorfulEnableProperty); }
            set { SetValue(ColorfulEnableProperty, value); }
        }

        public static readonly DependencyProperty ColorfulEnableProperty =
                    DependencyProperty.Register("ColorfulEnable", typeof(bool), typeof(ColorfulTextMediaControl), new PropertyMetadata(false));

        public string HAlignment
        {
            get { return (string)GetValue(HAlignmentProperty); }
            set { SetValue(HAlignmentProperty, value); }
        }

        public static readonly DependencyProperty HAlignmentProperty =
                    DependencyProperty.Register("HAlignment", typeof(string), typeof(ColorfulTextMediaControl), new PropertyMetadata(null));

        public double Offset
        {
            get { return (double)GetValue(OffsetProperty); }
            set { SetValue(OffsetProperty, value); }
        }

        public static readonly DependencyProperty OffsetProperty =
                    DependencyProperty.Register("Offset", typeof(double), typeof(ColorfulTextMediaControl), new PropertyMetadata(0.0));

        public string VAlignment
        {
            get { return (string)GetValue(VAlignmentProperty); }
            set { SetValue(VAlignmentProperty, value); }
        }

        public static readonly DependencyProperty VAlignmentProperty =
                    DependencyProperty.Register("VAlignment", typeof(string), typeof(ColorfulTextMediaControl), new PropertyMetadata(null));

        public double LineSpacing
        {
            get { return (double)GetValue(LineSpacingProperty); }
            set { SetValue(LineSpacingProperty, value); }
        }

        public static readonly DependencyProperty LineSpacingProperty =
                    DependencyProperty.Register("LineSpacing", typeof(double), typeof(ColorfulTextMediaControl), new PropertyMetadata(0.0));
    }
}
