/*
 * Reads the stand-alone player's window rectangle from the stand-alone config file and writes
 * single keys back to that file.
 */
using System;
using System.Windows;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.BLL.StandAlone
{
    public class StandAloneConfigHelper
    {
        public static Int32Rect GetVplayerRect()
        {
            Int32Rect rect = new Int32Rect();
            try
            {
                rect = new Int32Rect(int.Parse(ConfigFileManager.GetValueByKey("x", (int)EnConfigType.StandAloneConfigFile)),
                    int.Parse(ConfigFileManager.GetValueByKey("y", (int)EnConfigType.StandAloneConfigFile)),
                    int.Parse(ConfigFileManager.GetValueByKey("w", (int)EnConfigType.StandAloneConfigFile)),
                    int.Parse(ConfigFileManager.GetValueByKey("h", (int)EnConfigType.StandAloneConfigFile)));
            }
            catch (Exception ex)
            {
                // Any failure reading or parsing x, y, w or h, such as a missing key or
                // non-numeric text, discards all four values and falls back to a 512 by 512
                // rectangle at the origin.
                rect = new Int32Rect(0, 0, 512, 512);
            }
            return rect;
        }

        /// <summary>
        /// Writes the key in the stand-alone config file and returns its path (VModeConfigFile).
        /// </summary>
        public static string SetDyLan(string key, string value)
        {
            ConfigFileManager.SetKeyAndValue(key, value, (int)EnConfigType.StandAloneConfigFile);
            return ConfigFileManager.VModeConfigFile;
        }
    }
}
