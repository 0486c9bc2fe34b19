/*
 * Code-behind for a media text attribute control whose text box refuses typed backslash
 * characters; the constructor only builds the content declared in XAML.
 */
using Evtavo.Platform.Source;
using Evtavo.Platform.Source.Data;
using Evtavo.ViPlex.Express.Views;
using System.Net.Mime;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_MediaTextAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaTextAttribute : System.Windows.Controls.UserControl
    {
        public UC_MediaTextAttribute()
        {
            InitializeComponent();
        }

        private void TextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The verbatim pattern is the regex escape for one literal backslash, so it matches
            // any typed text that contains a backslash.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"\\");
            // Setting Handled to true in the preview stage stops the matching text from reaching
            // the box.
            e.Handled = re.IsMatch(e.Text);
        }
    }
}
