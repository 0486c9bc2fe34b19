/*
 * Gives the single, lazily created agent for preview playback. It is built under a lock on first
 * use with type fixed to Preview, and PlayFactory returns it for EnPlayType.Preview.
 */
namespace Evtavo.Play
{
    using System.Windows.Forms;

    /// <summary>
    /// 预览播放
    /// </summary>
    public class PreviewAgent : AgentBase
    {
        public static PreviewAgent GetInstance()
        {
            if (instance == null)
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new PreviewAgent();
                    }
                }
            }
            return instance;
        }

        private PreviewAgent()
        {
            type = EnPlayType.Preview;
        }

        static PreviewAgent instance = null;
        private static readonly object padlock = new object();
    }
}
