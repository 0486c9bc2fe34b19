/*
 * Opens a localized PDF help manual through the shell, picking a zh-cn, jp or en folder under the
 * application's startup help directory from the CurrentLanguage configuration value. The two
 * methods differ only in the PDF file name. Each returns false when the chosen file is missing and
 * true after starting it. When the setting is null, the zh-cn file is started without an existence
 * check.
 */
using System.Diagnostics;
using System.IO;

namespace Evtavo.Platform.Global
{
    public class HelpFlieManager
    {
        /// <summary>
        /// Language codes are matched exactly, so lower-case "zh" or any other non-null value falls
        /// through to the English manual.
        /// </summary>
        public static bool OpenTheTPlayerHelpFlie()
        {
            //jp zh en;
            var language = ConfigFileManager.GetValueByKey("CurrentLanguage", 0);
            switch (language)
            {
                // A null setting opens the zh-cn manual directly, so this branch never returns
                // false.
                case null:
                    Process.Start(System.Windows.Forms.Application.StartupPath + @"\help\zh-cn\ViPlexExpressHelp.pdf");
                    break;
                case "ZH":
                    if (!File.Exists(System.Windows.Forms.Application.StartupPath + @"\help\zh-cn\ViPlexExpressHelp.pdf"))
                    {
                        return false;
                    }
                    Process.Start(System.Windows.Forms.Application.StartupPath + @"\help\zh-cn\ViPlexExpressHelp.pdf");
                    break;
                case "JP":
                    if (!File.Exists(System.Windows.Forms.Application.StartupPath + @"\help\jp\ViPlexExpressHelp.pdf"))
                    {
                        return false;
                    }
                    Process.Start(System.Windows.Forms.Application.StartupPath + @"\help\jp\ViPlexExpressHelp.pdf");
                    break;
                default:
                    if (!File.Exists(System.Windows.Forms.Application.StartupPath + @"\help\en\ViPlexExpressHelp.pdf"))
                    {
                        return false;
                    }
                    Process.Start(System.Windows.Forms.Application.StartupPath + @"\help\en\ViPlexExpressHelp.pdf");
                    break;
            }

            return true;
        }

        /// <summary>
        /// Uses the same language selection as the method above, with the manual file name ending
        /// in ForVPlayer.
        /// </summary>
        public static bool OpenTheVPlayerHelpFlie()
        {
            //jp zh en;
            var language = ConfigFileManager.GetValueByKey("CurrentLanguage", 0);
            switch (language)
            {
                case null:
                    Process.Start(System.Windows.Forms.Application.StartupPath + @"\help\zh-cn\ViPlexExpressHelpForVPlayer.pdf");
                    break;
                case "ZH":
                    if (!File.Exists(System.Windows.Forms.Application.StartupPath + @"\help\zh-cn\ViPlexExpressHelpForVPlayer.pdf"))
                    {
                        return false;
                    }
                    Process.Start(System.Windows.Forms.Application.StartupPath + @"\help\zh-cn\ViPlexExpressHelpForVPlayer.pdf");
                    break;
                case "JP":
                    if (!File.Exists(System.Windows.Forms.Application.StartupPath + @"\help\jp\ViPlexExpressHelpForVPlayer.pdf"))
                    {
                        return false;
                    }
                    Process.Start(System.Windows.Forms.Application.StartupPath + @"\help\jp\ViPlexExpressHelpForVPlayer.pdf");
                    break;
                default:
                    if (!File.Exists(System.Windows.Forms.Application.StartupPath + @"\help\en\ViPlexExpressHelpForVPlayer.pdf"))
                    {
                        return false;
                    }
                    Process.Start(System.Windows.Forms.Application.StartupPath + @"\help\en\ViPlexExpressHelpForVPlayer.pdf");
                    break;
            }
            return true;
        }
    }
}
