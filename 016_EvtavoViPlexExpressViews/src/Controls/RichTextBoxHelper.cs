using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// DocumentXaml: a RichTextBox's document as XAML text (a rich text widget's RichText), read into the box when
    /// the text changes. Text that is not a FlowDocument's XAML is shown as one plain paragraph.
    /// </summary>
    public static class RichTextBoxHelper
    {
        public static readonly DependencyProperty DocumentXamlProperty = DependencyProperty.RegisterAttached(
            "DocumentXaml", typeof(string), typeof(RichTextBoxHelper), new PropertyMetadata(null, OnDocumentXamlChanged));

        public static string GetDocumentXaml(DependencyObject d) { return (string)d.GetValue(DocumentXamlProperty); }
        public static void SetDocumentXaml(DependencyObject d, string value) { d.SetValue(DocumentXamlProperty, value); }

        private static void OnDocumentXamlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as RichTextBox;
            string xaml = e.NewValue as string;
            if (box == null)
                return;
            FlowDocument document = null;
            if (!string.IsNullOrEmpty(xaml))
            {
                try
                {
                    using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xaml)))
                        document = XamlReader.Load(stream) as FlowDocument;
                }
                catch (XamlParseException)
                {
                }
                document = document ?? new FlowDocument(new Paragraph(new Run(xaml)));
            }
            box.Document = document ?? new FlowDocument();
        }
    }
}
