/*
 * Plain data holder pairing an integer key with a play log.
 */
namespace Evtavo.Play
{
    public class ResultData
    {
        public int key = 0;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public string playLog;
    }
}
