using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// The scrolling-text widget on the playlist canvas: a read-only RichTextBox whose document
    /// comes from RichTextBoxHelper.DocumentXaml. VerTextAlign ("TOP", "CENTER" or "BOTTOM") places
    /// the text in the widget's height.
    /// </summary>
    public class ScrollingTextControl : RichTextBox
    {
        public ScrollingTextControl()
        {
            IsReadOnly = true;
            BorderThickness = new Thickness(0);
            Background = Brushes.Transparent;
        }

        public string VerTextAlign
        {
            get { return (string)GetValue(VerTextAlignProperty); }
            set { SetValue(VerTextAlignProperty, value); }
        }

        public static readonly DependencyProperty VerTextAlignProperty =
            DependencyProperty.Register("VerTextAlign", typeof(string), typeof(ScrollingTextControl),
            new PropertyMetadata("TOP", (d, e) => ((ScrollingTextControl)d).PlaceText()));

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            PlaceText();
        }

        /// <summary>
        /// The content host shrinks to its text and sits at the top, middle or bottom.
        /// </summary>
        private void PlaceText()
        {
            FrameworkElement host = GetTemplateChild("PART_ContentHost") as FrameworkElement;
            if (host == null)
                return;
            switch (VerTextAlign)
            {
                case "CENTER":
                    host.VerticalAlignment = VerticalAlignment.Center;
                    break;
                case "BOTTOM":
                    host.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                default:
                    host.VerticalAlignment = VerticalAlignment.Top;
                    break;
            }
        }
    }
}
