/*
 * Gives the single, lazily created agent for normal playback. GetInstance takes a lock only while
 * the instance is still null, and the private constructor fixes type to Normal.
 */
namespace Evtavo.Play
{
    using System.Windows.Forms;

    /// <summary>
    /// 正常播放
    /// </summary>
    public class PlayAgent : AgentBase
    {
        public static PlayAgent GetInstance()
        {
            if (instance == null)
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new PlayAgent();
                    }
                }
            }
            return instance;
        }

        private PlayAgent()
        {
            type = EnPlayType.Normal;
        }

        static PlayAgent instance = null;
        private static readonly object padlock = new object();
    }
}
