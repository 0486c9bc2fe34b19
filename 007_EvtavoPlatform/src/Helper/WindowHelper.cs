using System.Windows;

namespace Evtavo.Platform.Helper
{
    public static class WindowHelper
    {
        /// <summary>
        /// A window drawn without the system frame covers the taskbar when maximized; this caps its
        /// size at the primary screen's maximized area once the window has its handle.
        /// </summary>
        public static void RepairWindowBehavior(Window window)
        {
            window.SourceInitialized += (sender, e) =>
            {
                window.MaxWidth = SystemParameters.MaximizedPrimaryScreenWidth;
                window.MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight;
            };
        }
    }
}
