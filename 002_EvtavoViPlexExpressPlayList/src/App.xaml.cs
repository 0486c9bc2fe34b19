/*
 * Marks one specific COM error raised on the UI thread as handled so the application keeps
 * running. Any other unhandled dispatcher exception is left unhandled.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace Evtavo.ViPlex.Express.PlayList
{
    public partial class App : Application
    {
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            COMException comException = e.Exception as COMException;
            if (comException == null || comException.ErrorCode != -2147221040)
                return;
            e.Handled = true;
        }
    }
}
