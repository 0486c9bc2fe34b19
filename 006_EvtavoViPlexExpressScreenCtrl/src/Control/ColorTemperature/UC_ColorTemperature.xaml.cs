/*
 * Code-behind for a user control whose constructor only builds its XAML-defined content; it
 * defines no handlers, fields or other logic of its own.
 */
using Evtavo.ViPlex.Express.ScreenCtrl.View;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using Evtavo.ViPlex.Express.ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using System.Windows;
using System.Windows.Controls;


namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.ColorTemperature
{
    /// <summary>
    /// UC_ColorTemperature.xaml 的交互逻辑
    /// </summary>
    public partial class UC_ColorTemperature : UserControl
    {
        public UC_ColorTemperature()
        {
            // Builds the elements declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
  
        }
    }
}
