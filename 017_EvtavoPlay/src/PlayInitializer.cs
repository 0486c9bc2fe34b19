/*
 * Runs the wrapper's _prePlay once, in the private constructor of a lazily created singleton.
 * Callers only need GetInstance, as PlaycorePlaySolution calls it before creating a player.
 */
namespace Evtavo.Play
{
    /// <summary>
    /// 播放器初始化
    /// </summary>
    public class PlayInitializer
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
        }

        public static PlayInitializer GetInstance()
        {
            if (instance == null)
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new PlayInitializer();
                    }
                }
            }
            return instance;
        }

        private PlayInitializer()
        {
            PlayWrapper._prePlay();
        }

        static PlayInitializer instance = null;
        private static readonly object padlock = new object();
    }
}
