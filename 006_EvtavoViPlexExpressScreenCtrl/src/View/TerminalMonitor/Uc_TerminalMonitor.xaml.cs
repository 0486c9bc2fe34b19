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
