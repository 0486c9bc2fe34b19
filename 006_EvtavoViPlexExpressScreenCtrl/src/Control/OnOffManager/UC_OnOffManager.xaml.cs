/*
 * Code-behind for a user control whose constructor only loads its markup through
 * InitializeComponent and adds no logic.
 */
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.OnOffManager;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.OnOffManager
{
    /// <summary>
    /// UC_OnOffManager.xaml 的交互逻辑
    /// </summary>
    public partial class UC_OnOffManager : UserControl
    {
        public UC_OnOffManager()
        {
            InitializeComponent();
        }
    }
}
