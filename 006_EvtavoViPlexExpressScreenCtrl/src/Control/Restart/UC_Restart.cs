/*
 * Code-behind for the restart user control; its constructor only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.Restart
{
    /// <summary>
    /// UC_Restart.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Restart 
    {
       

      
        public UC_Restart()
        {
            InitializeComponent();
        
        }

    

    
    }
}
