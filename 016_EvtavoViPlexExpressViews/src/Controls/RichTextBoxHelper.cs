using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// Attached DocumentXaml: a text widget's RichText (the XAML of a FlowDocument) shown in a
    /// RichTextBox. Text that holds no FlowDocument is shown as one plain paragraph; what is typed goes back (two-way, as
    /// 003's WidgetDataOperationBLL binds it) as the document's XAML, the form the editor's restyling writes.
    /// </summary>
    public static class RichTextBoxHelper
    {
        public static readonly DependencyProperty DocumentXamlProperty =
            DependencyProperty.RegisterAttached("DocumentXaml", typeof(string), typeof(RichTextBoxHelper),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDocumentXamlChanged));

        private static readonly DependencyProperty UpdatingProperty =
            DependencyProperty.RegisterAttached("Updating", typeof(bool), typeof(RichTextBoxHelper));

        public static string GetDocumentXaml(DependencyObject obj)
        {
            return (string)obj.GetValue(DocumentXamlProperty);
        }

        public static void SetDocumentXaml(DependencyObject obj, string value)
        {
            obj.SetValue(DocumentXamlProperty, value);
        }

        private static void OnDocumentXamlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RichTextBox richTextBox = d as RichTextBox;
            if (richTextBox == null || (bool)richTextBox.GetValue(UpdatingProperty))
                return;
            richTextBox.TextChanged -= OnTextChanged;
            richTextBox.Document = LoadDocument(e.NewValue as string);
            richTextBox.TextChanged += OnTextChanged;
        }

        private static void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            RichTextBox richTextBox = (RichTextBox)sender;
            richTextBox.SetValue(UpdatingProperty, true);
            richTextBox.SetCurrentValue(DocumentXamlProperty, XamlWriter.Save(richTextBox.Document));
            richTextBox.SetValue(UpdatingProperty, false);
        }

        /// <summary>
        /// The FlowDocument the XAML text holds, or a one-paragraph document of the plain text.
        /// </summary>
        public static FlowDocument LoadDocument(string text)
        {
            if (text != null && text.Contains("<FlowDocument"))
            {
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                {
                    return (FlowDocument)XamlReader.Load(stream);
                }
            }
            return new FlowDocument(new Paragraph(new Run(text ?? string.Empty)));
        }
    }
}
