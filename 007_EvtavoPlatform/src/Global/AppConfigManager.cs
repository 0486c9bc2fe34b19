/*
 * Reads and writes appSettings entries of the running executable's config file. Reads use the
 * cached ConfigurationManager.AppSettings collection. Writes open the exe configuration, save it
 * to disk, and then refresh the section so that later reads see the new value.
 */
using System;
using System.Configuration;

namespace Evtavo.Platform.Global
{
    public static class AppConfigManager
    {
        /// <summary>
        /// 根据Key读取<add>元素的Value.
        /// </summary>
        /// <param name="key">元素的Key.</param>
        /// <returns>返回<add>元素的Value.</returns>
        public static string GetConfigValue(string key)
        {
            // The AppSettings indexer yields null for a key that is absent, so the caller gets
            // null in that case.
            var result = ConfigurationManager.AppSettings[key];
            if (result != null)
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// 设置Key相对应AppSetting键的值
        /// </summary>
        /// <param name="key">AppSetting中Key的值</param>
        /// <param name="value">需要写入的值</param>
        public static bool SetConfigKeyValue(string key, string value)
        {
            try
            {
                var xDoc = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Only existing keys can be changed: for an absent key the indexer returns null,
                // the assignment throws, and the method returns false.
                xDoc.AppSettings.Settings[key].Value = value;
                xDoc.Save();
                // Without this refresh, GetConfigValue would keep returning the cached value from
                // before the save.
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception)
            { 
                return false; 
            }
            return true;
        }
    }
}
