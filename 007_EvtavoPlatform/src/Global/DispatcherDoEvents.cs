/*
 * Processes the current thread's dispatcher queue in a nested frame until a Background-priority
 * callback ends it, so work queued at higher priority, such as rendering, runs first.
 */
using System.Windows;
using System.Windows.Threading;

namespace Evtavo.Platform.Global
{
    public static class DispatcherDoEvents
    {
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrame(object f)
        {
            ((DispatcherFrame)f).Continue = false;
            return null;
        }
    }
}
