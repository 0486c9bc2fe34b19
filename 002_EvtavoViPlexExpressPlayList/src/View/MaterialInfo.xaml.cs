
/*
 * Code-behind for a material info view that blocks typed text matching any entry of a fixed list
 * of characters and short strings.
 */
namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// MaterialInfo.xaml 的交互逻辑
    /// </summary>
    public partial class MaterialInfo
    {
        public MaterialInfo()
        {
            InitializeComponent();
        }

        private void FristFocus_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            string[] blacklist = { "'", "'delete", "?", "<", ">", "%", "\"\"", ",", ".", ">=", "=<", "_", ";", "||", "\\", "{", "}", "\"", "[", "]", "&", "/", "|", " ", "''", "@", "!", "#", "$", "^", "*", "~", "`", "+", "=", ":" };
            for (int i = 0; i < blacklist.Length; i++)
            {
                // Matching is exact on e.Text, so multi-character entries block only input equal
                // to them; a match sets Handled to drop the input and ends the loop.
                if (blacklist[i] == e.Text)
                {
                    e.Handled = true;
                    return;
                }
                else
                    e.Handled = false;
            }


        }
    }
}
