using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// Runs an action on the WPF application's dispatcher (the UI thread that owns the shown lists and the windows),
    /// waiting for it (Invoke) or not (InvokeAsync). With no application (Application.Current null, as in the logic
    /// run under Mono by the tests) the action runs on the calling thread.
    /// </summary>
    public static class DispatcherHelper
    {
        public static void Invoke(Action action)
        {
            if (Application.Current == null) action(); else Dispatch(action, true);
        }

        public static void InvokeAsync(Action action)
        {
            if (Application.Current == null) action(); else Dispatch(action, false);
        }

        /// <summary>Kept apart so that the callers compile where WPF's dispatcher is missing (Mono has no Dispatcher.Invoke(Action)).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Dispatch(Action action, bool wait)
        {
            if (wait) Application.Current.Dispatcher.Invoke(action);
            else Application.Current.Dispatcher.InvokeAsync(action);
        }
    }
}
