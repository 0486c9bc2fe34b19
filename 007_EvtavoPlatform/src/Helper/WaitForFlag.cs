using System;
using System.Threading;

namespace Evtavo.Platform.Helper
{
    /// <summary>
    /// Blocks the calling thread until a callback sets a counter to the wanted value.
    /// </summary>
    public static class WaitForFlag
    {
        /// <summary>
        /// Checks flag every step ms, at most times checks; true once flag equals expected (a callback
        /// that sets any other value, such as 100 for an error, makes it wait to the end and return false).
        /// </summary>
        public static bool WaitForSomeFlag(int expected, ref int flag, int step = 100, int times = 100)
        {
            for (int i = 0; i < times; i++)
            {
                if (Volatile.Read(ref flag) == expected)
                {
                    return true;
                }
                Thread.Sleep(step);
            }
            return Volatile.Read(ref flag) == expected;
        }

        /// <summary>
        /// Calls the service, hands it a callback, and waits (as WaitForSomeFlag) for the one answer;
        /// none when it does not come.
        /// </summary>
        public static T WaitFor<T>(Action<Action<T>> call, T none = default(T))
        {
            int flag = 0;
            T result = none;
            call(r => { result = r; Volatile.Write(ref flag, 1); });
            return WaitForSomeFlag(1, ref flag) ? result : none;
        }
    }
}
