using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 滚动文字（富文本）组件在编辑画布上的控件：文档由 RichTextBoxHelper.DocumentXaml 绑定，VerTextAlign 为竖直对齐（TOP/MIDDLE/BOTTOM）。
    /// </summary>
    public class ScrollingTextControl : RichTextBox
    {
        public string VerTextAlign
        {
            get { return (string)GetValue(VerTextAlignProperty); }
            set { SetValue(VerTextAlignProperty, value); }
        }

        public static readonly DependencyProperty VerTextAlignProperty =
                    DependencyProperty.Register("VerTextAlign", typeof(string), typeof(ScrollingTextControl), new PropertyMetadata(null));
    }
}
