/*
 * Reads and records first-seen and activation timestamps for the user, the run mode and individual
 * terminals, plus a JSON history list, all kept as strings under keys of the PCInfo config file.
 * The user and mode setters go through SetMethod, which writes the current time only while the
 * stored value is "NaN". The terminal setters keep a JSON list of TerminalTimeData per key and do
 * not overwrite a time already set. Terminal getters return "NaN" when nothing matches, and
 * GetHistory returns null for an absent history. Every call reads or writes ConfigFileManager
 * directly, with no caching.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtavo.Platform.PCInfo
{

    public class InfoTimeHelper
    {

        /// <summary>
        /// 获取新用户时间
        /// </summary>
        public static string GetUserNewTime()
        {
            // Returns the stored text unchanged; unlike the activation getter there is no fallback
            // for a missing value.
            return ConfigFileManager.GetValueByKey("NewUserTime", ConfigFileType.PCInfo);
        }

        /// <summary>
        /// 用户激活时间
        /// </summary>
        public static string GetUserActivationTime()
        {
            try
            {
                var time = ConfigFileManager.GetValueByKey("UserActivationTime", ConfigFileType.PCInfo);

                // When nothing is stored, the current time is returned but not saved, and it uses
                // the default culture format rather than the "s" pattern that the setters write.
                return time ?? (DateTime.Now.ToString());
            }
            catch (Exception)
            {
                // Any failure while reading the config yields the literal "UnKnow" instead of an
                // exception.
                return "UnKnow";
            }
        }

        /// <summary>
        /// 获取新模式时间
        /// </summary>
        public static string GetVModeNewTime()
        {
            return ConfigFileManager.GetValueByKey("NewVModeTime", ConfigFileType.PCInfo);
        }

        /// <summary>
        /// 模式激活时间
        /// </summary>
        public static string GetVModeActivationTime()
        {
            return ConfigFileManager.GetValueByKey("VModeActivationTime", ConfigFileType.PCInfo);
        }

        /// <summary>
        /// 获取终端新时间
        /// </summary>
        public static string GetTerminalNewTime(string sn)
        {
            var terminalTime = ConfigFileManager.GetValueByKey("NewTerminalTime", ConfigFileType.PCInfo);

            // Null and empty both mean no terminal has been recorded, and returning here avoids
            // deserializing an empty string.
            if (terminalTime == null || terminalTime == "")
            {
                return "NaN";
            }

            var data = iJsonConvert.DeserializeObject<List<TerminalTimeData>>(terminalTime);

            // Matching is exact string equality, and if a serial appears twice the first entry
            // wins.
            var one = data.Where(x => x.SN == sn).FirstOrDefault();

            if (one == null)
            {
                return "NaN";
            }

            // Example: with a stored list holding one entry with SN "A1" and new time "t1", sn
            // "A1" gives "t1" and sn "B2" gives "NaN".
            return one.NewTime;
        }

        /// <summary>
        /// 获取终端激活时间
        /// </summary>
        public static string GetTermianlActivationTime(string sn)
        {
            // Same lookup against a separate key, so a terminal can have a new time without an
            // activation time and the reverse.
            var terminalTime = ConfigFileManager.GetValueByKey("TerminalActivationTime", ConfigFileType.PCInfo);

            if (terminalTime == null || terminalTime == "")
            {
                return "NaN";
            }

            var data = iJsonConvert.DeserializeObject<List<TerminalTimeData>>(terminalTime);

            var one = data.Where(x => x.SN == sn).FirstOrDefault();

            if (one == null)
            {
                return "NaN";
            }

            return one.ActiveTime;
        }

        /// <summary>
        /// 获取历史信息
        /// </summary>
        public static List<HistoryInfoData> GetHistory()
        {
            var list = ConfigFileManager.GetValueByKey("HistoryInfo", ConfigFileType.PCInfo);

            if (list == null || list == "")
            {
                // An absent or cleared history gives null, not an empty list, so callers must
                // check for null.
                return null;
            }

            var data = iJsonConvert.DeserializeObject<List<HistoryInfoData>>(list);

            return data;
        }

        /// <summary>
        /// 添加历史记录
        /// </summary>
        public static void AddHistory(HistoryInfoData data)
        {
            List<HistoryInfoData> list = null;

            var value = ConfigFileManager.GetValueByKey("HistoryInfo", ConfigFileType.PCInfo);

            if (value == null || value == "")
            {
                // A fresh history holding only this record starts when the key is empty or was
                // cleared.
                list = new List<HistoryInfoData>();

                list.Add(data);
            }
            else
            {
                list = iJsonConvert.DeserializeObject<List<HistoryInfoData>>(value);

                if (list?.Count > 1000)
                {
                    for (int i = 0; i < list?.Count-1000; i++)
                    {
                        list.RemoveAt(i);
                    }
                }

                // The new record goes last, so entries stay in insertion order with the newest at
                // the end.
                list.Add(data);
            }

            // The whole list is reserialized and replaces the stored value on each add.
            var json = iJsonConvert.SerializeObject(list);

            ConfigFileManager.SetKeyAndValue("HistoryInfo", json, ConfigFileType.PCInfo);
        }

        public static void ClearHistory()
        {
            // An empty string makes GetHistory return null and makes the next AddHistory start a
            // new list.
            ConfigFileManager.SetKeyAndValue("HistoryInfo", "", ConfigFileType.PCInfo);
        }

        /// <summary>
        /// 设置本地新用户时间
        /// </summary>
        public static void SetUserNewTime()
        {
            SetMethod("NewUserTime");
        }

        /// <summary>
        /// 设置本地用户激活时间
        /// </summary>
        public static void SetUserActivationTime()
        {
            SetMethod("UserActivationTime");
        }

        /// <summary>
        /// 设置本地新运行模式时间
        /// </summary>
        public static void SetVModeNewTime()
        {
            SetMethod("NewVModeTime");
        }

        /// <summary>
        /// 设置运行模式激活时间
        /// </summary>
        public static void SetVModeActivationTime()
        {
            SetMethod("VModeActivationTime");
        }

        /// <summary>
        /// Writes the current time in the sortable "s" pattern (year-month-day, 'T',
        /// hours:minutes:seconds) only when the stored value is exactly "NaN". Any other value,
        /// including null or an empty string, is left as it is, so an already recorded time
        /// survives repeated calls.
        /// </summary>
        private static void SetMethod(string name)
        {
            // 判断 是否存储新用户时间
            var value = ConfigFileManager.GetValueByKey(name, ConfigFileType.PCInfo);

            if (value == "NaN")
            {
                value = DateTime.Now.ToString("s");

                ConfigFileManager.SetKeyAndValue(name, value, ConfigFileType.PCInfo);
            }
        }

        /// <summary>
        /// 设置新机器时间
        /// </summary>
        public static void SetTerminalNewTime(List<string> snList)
        {
            // A null list throws here, and an empty list writes nothing.
            foreach (var sn in snList)
            {
                // The key is reread on each pass because every pass writes back the whole list;
                // reading it once would let a later serial's write drop the one added just before.
                var terminalTime = ConfigFileManager.GetValueByKey("NewTerminalTime", ConfigFileType.PCInfo);

                var isSet = false;

                // Starts empty so that, when nothing is stored, the saved list holds only this
                // serial.
                List<TerminalTimeData> data = new List<TerminalTimeData>();
                // 机器时间key 为空
                if (terminalTime == null || terminalTime == "")
                {
                    data.Add(new TerminalTimeData(sn, DateTime.Now.ToString("s"), ""));

                    isSet = true;
                }
                else
                {
                    data = iJsonConvert.DeserializeObject<List<TerminalTimeData>>(terminalTime);

                    var one = data.Where(x => x.SN == sn).FirstOrDefault();
                    // 机器键值为空
                    if (one == null)
                    {
                        data.Add(new TerminalTimeData(sn, DateTime.Now.ToString("s"), ""));

                        isSet = true;
                    }
                    else
                    {
                        // 机器value值为空
                        if (one.NewTime == "")
                        {
                            one.NewTime = DateTime.Now.ToString("s");

                            isSet = true;
                        }
                    }
                }

                // Writing only on change avoids rewriting the config for serials already stamped.
                if (isSet)
                {
                    var jsonData = iJsonConvert.SerializeObject(data);

                    ConfigFileManager.SetKeyAndValue("NewTerminalTime", jsonData, ConfigFileType.PCInfo);
                }
            }
        }

        /// <summary>
        /// 设置激活机器时间
        /// </summary>
        public static void SetTermianlActivationTime(List<string> snList)
        {
            // Mirrors SetTerminalNewTime but fills the activation time under its own key,
            // independent of the new-time list.
            foreach (var sn in snList)
            {
                var terminalTime = ConfigFileManager.GetValueByKey("TerminalActivationTime", ConfigFileType.PCInfo);

                var isSet = false;

                List<TerminalTimeData> data = new List<TerminalTimeData>();
                // 机器时间key 为空
                if (terminalTime == null || terminalTime == "")
                {
                    data.Add(new TerminalTimeData(sn, "", DateTime.Now.ToString("s")));

                    isSet = true;
                }
                else
                {
                    data = iJsonConvert.DeserializeObject<List<TerminalTimeData>>(terminalTime);

                    var one = data.Where(x => x.SN == sn).FirstOrDefault();
                    // 机器键值为空
                    if (one == null)
                    {
                        data.Add(new TerminalTimeData(sn, "", DateTime.Now.ToString("s")));

                        isSet = true;
                    }
                    else
                    {
                        // 机器value值为空
                        if (one.ActiveTime == "")
                        {
                            one.ActiveTime = DateTime.Now.ToString("s");

                            isSet = true;
                        }
                    }
                }

                if (isSet)
                {
                    var jsonData = iJsonConvert.SerializeObject(data);

                    ConfigFileManager.SetKeyAndValue("TerminalActivationTime", jsonData, ConfigFileType.PCInfo);
                }
            }
        }
    }
}
