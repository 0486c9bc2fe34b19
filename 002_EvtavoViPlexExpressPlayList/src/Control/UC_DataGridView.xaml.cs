using Evtavo.ViPlex.Express.LayoutViews.Command;
using Evtavo.ViPlex.Express.Models;
using Evtavo.ViPlex.Express.PlayList.Business;
using Evtavo.ViPlex.Express.PlayList.Common;
using Evtavo.ViPlex.Express.PlayList.Controls.Command;
using Evtavo.ViPlex.Express.PlayList.Controls.Models;
using Evtavo.ViPlex.Express.PlayList.Controls.ViewModels;
using Evtavo.ViPlex.Express.PlayList.Models;
using Evtavo.ViPlex.Express.PlayList.ViewModels;
using CustomControlLibrary.UserControls;
using Evtavo.ViPlex.Express.Settings;
using Evtavo.ViPlex.Express.Views.Command;
using Evtavo.ViPlex.Express.Views.Contracts;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_DataGridView.xaml 的交互逻辑
    /// </summary>
    public partial class UC_DataGridView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The markup holds only an empty Grid, so after InitializeComponent this control has no
        /// child elements of its own to show or bind.
        /// </summary>
        public UC_DataGridView()
        {
            InitializeComponent();
        }
    }
}
