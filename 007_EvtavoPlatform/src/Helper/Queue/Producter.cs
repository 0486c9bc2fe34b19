/*
 * Stores one item and a requested count given at construction; ThreadRun counts from 1 up to that
 * request.
 */
namespace Evtavo.Platform.Helper.Queue {
    public class Producter<T> {
        private T good;
        private int quantity = 1;

        public Producter(T t, int request) {
            good = t;
            quantity = request;
        }

        public void ThreadRun() {
            for (var i = 1; i <= quantity; i++) {
            }
        }
    }
}
