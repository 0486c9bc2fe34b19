using Evtavo.ViPlex.Express.LayoutViews.Command;
using Evtavo.ViPlex.Express.Models;
using Evtavo.ViPlex.Express.PlayList.Business;
using Evtavo.ViPlex.Express.PlayList.Common;
using Evtavo.ViPlex.Express.PlayList.Controls.Behaviors;
using Evtavo.ViPlex.Express.PlayList.Controls.Command;
using Evtavo.ViPlex.Express.PlayList.Controls.Models;
using Evtavo.ViPlex.Express.PlayList.Controls.ViewModels;
using Evtavo.ViPlex.Express.PlayList.Models;
using Evtavo.ViPlex.Express.PlayList.ViewModels;
using Evtavo.ViPlex.Express.Properties;
using Evtavo.ViPlex.Express.Service;
using Evtavo.ViPlex.Express.Services;
using CustomControlLibrary.UserControls;
using Evtavo.ViPlex.Express.Views.Command;
using Evtavo.ViPlex.Express.Views.Contracts;
using Microsoft.Practices.Composite.Events;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.Control
{
    /// <summary>
    /// UC_Material.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Material : System.Windows.Controls.UserControl
    {
        
        /// <summary>
        /// The markup splits the panel into two columns: an auto-width left column with the tree
        /// view and a right column that fills the rest, stacking the search box above the data
        /// grid.
        /// </summary>
        public UC_Material()
        {
            InitializeComponent();
        }
        
    }
}
