/*
 * Loads this window's XAML, then makes the main window its owner so it stays above that window and
 * closes with it.
 */
using Evtavo.Platform.Global;
using System.Windows;

namespace Evtavo.ViPlex.Express.PlayList.View.Interaction
{
    /// <summary>
    /// ChoicePlaylistToPlay.xaml 的交互逻辑
    /// </summary>
    public partial class ChoicePlaylistToPlay : Window
    {
        public ChoicePlaylistToPlay()
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
        }
    }
}
