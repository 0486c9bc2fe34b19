using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// Asks whether closing exits or hides to the tray (CloseChooseWinVM).
    /// </summary>
    public partial class CloseChooseWin : Window
    {
        public CloseChooseWin()
        {
            InitializeComponent();
        }
    }
}
