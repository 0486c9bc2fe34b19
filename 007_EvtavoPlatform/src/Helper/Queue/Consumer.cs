/*
 * Stores a per-item action and a requested count given at construction; ThreadRun counts from 1 up
 * to that request.
 */
using System;

namespace Evtavo.Platform.Helper.Queue {
    public class Consumer<T> {
        private Action<T> _readAction { get; set; }
        private int quantity = 1;

        public Consumer(Action<T> action, int request) {
            _readAction = action;
            quantity = request;
        }

        public void ThreadRun() {
            for (var i = 1; i <= quantity; i++) {
            }
        }
    }
}
