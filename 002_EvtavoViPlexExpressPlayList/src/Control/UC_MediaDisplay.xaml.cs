using Evtavo.ViPlex.Express.Models;
using Evtavo.ViPlex.Express.PlayList.Business;
using Evtavo.ViPlex.Express.PlayList.Common;
using Evtavo.ViPlex.Express.PlayList.Controls.ViewModels;
using Evtavo.ViPlex.Express.PlayList.Models;
using Evtavo.ViPlex.Express.PlayList.ViewModels;
using Evtavo.ViPlex.Express.Properties;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_MediaDisplay.xaml 的交互逻辑
    /// </summary>
    public partial class UC_MediaDisplay : System.Windows.Controls.UserControl
    {
        public UC_MediaDisplay()
        {
            // InitializeComponent creates the text blocks and tb1x from the markup; they cannot be
            // used before this call.
            InitializeComponent();
        }
    }
}
