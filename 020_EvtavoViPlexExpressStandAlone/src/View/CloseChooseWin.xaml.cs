using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// Asks whether closing exits or goes back to the start page (CloseChooseWinVM).
    /// </summary>
    public partial class CloseChooseWin : Window
    {
        public CloseChooseWin()
        {
            InitializeComponent();
        }
    }
}
