using System;
using System.Threading.Tasks;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// Runs work on the thread pool, then the callback with its result on the same worker thread;
    /// an exception of the work goes to the error callback instead.
    /// </summary>
    public static class TaskAsyncHelper
    {
        public static Task RunAsync(Action action, Action callback = null, Action<Exception> errorCallback = null)
        {
            return Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    errorCallback?.Invoke(ex);
                    return;
                }
                callback?.Invoke();
            });
        }

        public static Task RunAsync<T>(Func<T> function, Action<T> callback = null, Action<Exception> errorCallback = null)
        {
            return Task.Run(() =>
            {
                T result;
                try
                {
                    result = function();
                }
                catch (Exception ex)
                {
                    errorCallback?.Invoke(ex);
                    return;
                }
                callback?.Invoke(result);
            });
        }
    }
}
