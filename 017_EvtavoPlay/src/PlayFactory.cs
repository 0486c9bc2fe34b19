/*
 * Returns the singleton agent for the requested mode, Normal by default. If no base path is set
 * yet, it first gives that agent a default folder under LocalApplicationData. As a result, the
 * first mode requested is the one whose native side receives the base path.
 */
namespace Evtavo.Play
{
    using System;

    public class PlayFactory
    {
        public static IPlay getAgent(EnPlayType type = EnPlayType.Normal)
        {
            if (EnPlayType.Preview == type)
            {
                if (Common.basePath.Length == 0)
                {
                    String basePath = string.Format("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ViPlexExpress\\");
                    PreviewAgent.GetInstance().setBasePath(basePath);
                }
                return PreviewAgent.GetInstance();
            }
            else
            {
                if (Common.basePath.Length == 0)
                {
                    String basePath = string.Format("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ViPlexExpress\\");
                    PlayAgent.GetInstance().setBasePath(basePath);
                }
                return PlayAgent.GetInstance();
            }
        }
    }
}
