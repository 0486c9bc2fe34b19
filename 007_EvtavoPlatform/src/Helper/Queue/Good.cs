/*
 * Provides named work queues, one per key and per element type T, each drained by its own
 * background thread. GetModelByKey creates the queue for a key on first use and starts its reader,
 * and later calls with that key return the same queue. WriteToGoods appends an item under the lock
 * and signals the reader. The reader takes items from the front one by one and hands each to the
 * current action, so a queue's items are handled singly in the order written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Evtavo.Platform.Helper.Queue {
    public class Good<T> {
        /// <summary>
        ///     任务队列
        /// </summary>
        public List<T> goods { get; set; } = new List<T>();

        /// <summary>
        ///     同时写入，同时读
        /// </summary>
        private readonly object locker = new object();

        /// <summary>
        ///     读取任务
        /// </summary>
        public Action<T> action { get; set; }

        private Thread _worker;

        /// <summary>
        ///     开始读取线程
        /// </summary>
        private void StartRead() {
            _worker = new Thread(ReadFromGoods);
            _worker.IsBackground = true;
            _worker.Start();
        }

        public void ReadFromGoods() {
            try {
                while (true) {
                    lock (locker) {
                        // An empty list yields default(T), which is not passed to action.
                        var hasItem = goods.Count > 0;
                        var t = goods.FirstOrDefault();
                        if (hasItem) goods.Remove(t);
                        if (hasItem) {
                            try {
                                // The action runs while the lock is held, so writers to this queue
                                // wait until it returns; any exception from the action is
                                // swallowed and the loop goes on.
                                action?.Invoke(t);
                            }
                            catch (Exception) {
                            }
                        }
                        isReading = false;
                    }

                    Thread.Sleep(10);
                    // The event is auto-reset and stays signalled after Set, so a write that lands
                    // between this Count check and WaitOne still wakes the reader at once. Several
                    // writes before a wait collapse into one signal, but the loop re-checks Count,
                    // so every item is still taken.
                    if (goods.Count == 0) eventWaitHandle.WaitOne();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        ///     写入任务
        /// </summary>
        /// <param name="t"></param>
        public void WriteToGoods(T t) {
            try {
                lock (locker) {
                    goods.Add(t);
                    eventWaitHandle.Set();
                }
            }
            catch (Exception) {
            }
        }

        private static Good<T> _instance;

        /// <summary>
        /// Static fields of a generic class are separate for each closed type, so
        /// Good&lt;string&gt; and Good&lt;int&gt; keep separate key maps.
        /// </summary>
        private static Dictionary<string, Good<T>> dic = new Dictionary<string, Good<T>>();

        private static readonly object dicLocker = new object();

        /// <summary>
        ///     根据指定key获取指定类型的任务
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Good<T> GetModelByKey(string key, Action<T> readAction = null) {
            lock (dicLocker) {
                var temp = new Good<T>();
                if (dic.TryGetValue(key, out temp)) {
                    _instance = temp;
                }
                else {
                    _instance = new Good<T>();
                    dic.Add(key, _instance);
                    _instance.StartRead();
                }

                // A call that passes a readAction replaces the handler; one without it keeps it.
                if (readAction != null) _instance.action = readAction;
                return _instance;
            }
        }

        /// <summary>
        ///     阻塞当前线程,等待通知信号
        /// </summary>
        private readonly EventWaitHandle eventWaitHandle = new AutoResetEvent(false);

        private bool isReading { get; set; }
    }
}
