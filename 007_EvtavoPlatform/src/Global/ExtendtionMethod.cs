using System;
using System.Text.RegularExpressions;

namespace Evtavo.Platform.Global
{
    public static class ExtendtionMethod
    {
        /// <summary>
        /// True when version is equal to or newer than target. A blank version gives false and a
        /// blank target gives true.
        /// </summary>
        public static bool LargeThan(this string version, string target)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(version))
                {
                    return false;
                }
                if (string.IsNullOrWhiteSpace(target))
                {
                    return true;
                }
                // V and dots are stripped, so "V1.2.10" becomes "1210".
                var targetStr = target.ToUpper().Replace("V", "").Replace(".", "");
                var versionStr = version.ToUpper().Replace("V", "").Replace(".", "");
                if (string.IsNullOrEmpty(targetStr))
                {
                    return true;
                }
                else if (string.IsNullOrEmpty(versionStr))
                {
                    return false;
                }
                if (Regex.Matches(targetStr, @"[a-zA-Z]+").Count > 0)
                {
                    // Only the digits before the first letter run are kept, so "12B3" becomes
                    // "12".
                    targetStr = Regex.Split(targetStr, @"[a-zA-Z]+")[0];
                }
                if (Regex.Matches(versionStr, @"[a-zA-Z]+").Count > 0)
                {
                    versionStr = Regex.Split(versionStr, @"[a-zA-Z]+")[0];
                }
                // The shorter side is padded with trailing zeros, so "1210" vs "13" compares 1210
                // with 1300 and gives false.
                var maxlength = Math.Max(targetStr.Length, versionStr.Length);
                var targetInt32 = Int32.Parse(targetStr.PadRight(maxlength, '0'));
                var versionInt32 = Int32.Parse(versionStr.PadRight(maxlength, '0'));
                return versionInt32 >= targetInt32;

            }
            catch (Exception)
            {
                // Parse failures, including values past the Int32 range, give false.
                return false;
            }
        }

    }
}
