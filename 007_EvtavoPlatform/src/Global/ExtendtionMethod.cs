/*
 * Adds a string extension that compares two version strings such as "V1.2.3" part by part and
 * reports whether the first is at or above the second.
 */
using System;
using System.Text.RegularExpressions;

namespace Evtavo.Platform.Global
{
    public static class ExtendtionMethod
    {
        /// <summary>
        /// Returns true when version is at or above target, so equal versions give true. A blank
        /// version gives false and a blank target gives true, checked in that order.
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
                // Removing V and dots here only detects strings with no digits left: "V" as target
                // gives true, and "V" as version gives false.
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
                    targetStr = Regex.Split(targetStr, @"[a-zA-Z]+")[0];
                }
                if (Regex.Matches(versionStr, @"[a-zA-Z]+").Count > 0)
                {
                    versionStr = Regex.Split(versionStr, @"[a-zA-Z]+")[0];
                }
                // Dotted parts are compared as numbers, a missing part counting as zero, so
                // "1.2.10" vs "1.3" gives false.
                var targetParts = Regex.Split(target.ToUpper().Replace("V", ""), @"[a-zA-Z]+")[0].Split('.');
                // Text from the first letter run onward is dropped after upper-casing, so "1.2rc"
                // compared with "1.2" gives parts [1,2] on both sides and returns true.
                var versionParts = Regex.Split(version.ToUpper().Replace("V", ""), @"[a-zA-Z]+")[0].Split('.');
                var maxlength = Math.Max(targetParts.Length, versionParts.Length);
                for (var i = 0; i < maxlength; i++)
                {
                    // Int32.Parse throws on non-numeric parts or on values beyond int range, and
                    // the catch below turns that into false.
                    var targetInt32 = i < targetParts.Length && targetParts[i].Trim().Length > 0 ? Int32.Parse(targetParts[i]) : 0;
                    var versionInt32 = i < versionParts.Length && versionParts[i].Trim().Length > 0 ? Int32.Parse(versionParts[i]) : 0;
                    if (versionInt32 != targetInt32)
                    {
                        return versionInt32 > targetInt32;
                    }
                }
                // Every part is equal, so the version counts as not below the target.
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
