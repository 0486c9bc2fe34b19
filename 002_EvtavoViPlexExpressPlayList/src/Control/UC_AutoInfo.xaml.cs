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
using Evtavo.ViPlex.Express.Views.Command;
using Evtavo.ViPlex.Express.Views.Contracts;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_AutoInfo.xaml 的交互逻辑
    /// </summary>
    public partial class UC_AutoInfo : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// InitializeComponent loads the markup, which holds only an empty Grid, so this control
        /// shows nothing until content is added to it.
        /// </summary>
        public UC_AutoInfo()
        {
            // The XAML is parsed and applied here, so nothing from the markup exists before this
            // call.
            InitializeComponent();
        }
    }
}
