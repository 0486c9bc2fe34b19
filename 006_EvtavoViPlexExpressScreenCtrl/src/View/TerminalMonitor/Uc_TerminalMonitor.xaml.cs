using Evtavo.Platform.Model;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalMonitor
{
    /// <summary>
    /// IViewInteraction 表示View界面交互的接口
    /// </summary>
    public interface IViewInteraction
    {
        void RotateImage();
        void StopRotataImage();
        void RotateCheckImage(int moduleId);
        void StopRotataCheckImage();
        void CloseWindow();
    }
}

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalMonitor
{
    /// <summary>
    /// Terminal monitor page (navigator Tag 8); its view model is TerminalMonitorViewModel.
    /// </summary>
    public partial class Uc_TerminalMonitor : UserControl
    {
        public Uc_TerminalMonitor()
        {
            InitializeComponent();
        }
    }
}
