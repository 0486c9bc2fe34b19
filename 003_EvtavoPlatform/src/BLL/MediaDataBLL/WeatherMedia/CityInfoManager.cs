/*
 * Reads and writes the weather plugin's JSON files under the configured root and keeps their
 * parsed contents in public static fields that other code reads directly. LoadWeatherCity fills
 * the city list for the current interface language and the area data. LoadWeatherCityFileInfo
 * fills the per-language file information, and LoadImportedCityInfo fills the imported cities. The
 * matching Update methods write these files back, creating the folder first. Each load replaces
 * the static object outright after emptying the old one's list, and a missing folder or file
 * leaves the field as it was.
 */
using System;
using System.Text;
using System.IO;


using Evtavo.Platform.Global;
using Evtavo.Platform.Model.JsonModel.WeatherMedia;

namespace Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia
{
    public static class CityInfoManager
    {
        #region 路径定义

        /// <summary>
        /// Folder for every weather JSON file except the imported-city one. LoadWeatherCity and
        /// LoadWeatherCityFileInfo do nothing when it is missing, and the update methods create it.
        /// Paths are built with backslash separators appended to the configured root.
        /// </summary>
        private static string WeatherCityPath = ConfigFileManager.ConfigPath + @"\File\JsonFile";
        /// <summary>
        /// One city-list file per language. LoadWeatherCity picks among them by the CurrentLanguage
        /// setting and UpdateWeatherCity by its lang argument, and the two use different code
        /// spellings.
        /// </summary>
        private static string WeatherCityPath_ZH = ConfigFileManager.ConfigPath + @"\File\JsonFile\CityList_ZH.json";
        private static string WeatherCityPath_EN = ConfigFileManager.ConfigPath + @"\File\JsonFile\CityList_EN.json";
        private static string WeatherCityPath_JP = ConfigFileManager.ConfigPath + @"\File\JsonFile\CityList_JP.json";
        /// <summary>
        /// 已下载城市
        /// </summary>
        public static CityInfo CityInfo = new CityInfo();

        /// <summary>
        /// Area data read into AreaFileInfo by LoadWeatherCity; no method here writes this file.
        /// </summary>
        private static string WeatherDataPath = ConfigFileManager.ConfigPath + @"\File\JsonFile\weatherData.json";
        /// <summary>
        /// 已导入城市
        /// </summary>
        public static AreaFileInfo AreaFileInfo = new AreaFileInfo();


        //each language's city updateTime infomations
        private static string WeatherCityFileConfigPath = ConfigFileManager.ConfigPath + @"\File\JsonFile\WeatherCityFileInfo.json";

        /// <summary>
        /// UpdateWeatherCityFileInfo serializes whatever this object holds at call time, so
        /// in-memory changes reach the file only through that call.
        /// </summary>
        public static WeatherCityFileInfo WeatherCityFileInfo = new WeatherCityFileInfo();

        public static CityInfo ImportedCityInfo = new CityInfo(); //导入的城市
        /// <summary>
        /// The imported-city file lives in its own folder, which the imported-city methods check
        /// and create independently of WeatherCityPath.
        /// </summary>
        public static string ImportedWeatherCityFilePath = ConfigFileManager.ConfigPath + @"\ImportedWeatherCity";

        private static string ImportedWeatherCityPath = ImportedWeatherCityFilePath + @"\ImportedWeatherCity.json"; //导入的城市
        #endregion

        #region 天气插件城市信息管理
        /// <summary>
        /// 加载天气插件城市信息
        /// </summary>
        public static void LoadWeatherCity()
        {
            if (System.IO.Directory.Exists(WeatherCityPath))
            {
                // This ZH value is always overwritten, because the switch's default arm covers
                // every value not listed and picks EN.
                var path = WeatherCityPath_ZH;
                // Uppercase codes are matched here, unlike the lowercase codes UpdateWeatherCity
                // takes. Any other value loads the English list.
                switch (ConfigFileManager.GetValueByKey("CurrentLanguage", 0))
                {
                    case "ZH":
                        path = WeatherCityPath_ZH;
                        break;
                    case "EN":
                        path = WeatherCityPath_EN;
                        break;
                    case "JP":
                        path = WeatherCityPath_JP;
                        break;
                    default:
                        path = WeatherCityPath_EN;
                        break;
                }


                // A missing language file keeps the current CityInfo, but the area data below is
                // still loaded.
                if (System.IO.File.Exists(path))
                {
                    using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read))
                    {

                        StreamReader sr = new StreamReader(fs);
                        // Emptying the old list before the field is replaced means code still
                        // holding the previous CityInfo object sees no cities rather than stale
                        // ones.
                        CityInfo.CityListInfo.Clear();
                        // The field takes whatever the helper returns, which is null when the file
                        // text is not wrapped in braces. Parse errors propagate out of this
                        // method.
                        CityInfo = DataContractJsonDeserialize<CityInfo>(sr.ReadToEnd());
                        sr.Close();

                    }
                }
                if (File.Exists(WeatherDataPath))
                {
                    using (FileStream fs = new FileStream(WeatherDataPath, FileMode.OpenOrCreate, FileAccess.Read))
                    {
                        StreamReader sr = new StreamReader(fs);
                        // Same clear-then-replace as the city list, applied to the area data.
                        AreaFileInfo.CountryList.Clear();
                        AreaFileInfo = DataContractJsonDeserialize<AreaFileInfo>(sr.ReadToEnd());
                        sr.Close();
                    }
                }



            }
        }
        /// <summary>
        /// 输出天气插件城市信息
        /// </summary>
        /// <param name="json">对应的json格式</param>
        public static void UpdateWeatherCity(string lang, string json)
        {
            string path;

            // Anything unrecognized writes the Chinese file, whereas LoadWeatherCity falls back to
            // English for an unrecognized setting.
            switch (lang)
            {
                case "zh_cn":
                    path = WeatherCityPath_ZH;
                    break;
                case "en":
                    path = WeatherCityPath_EN;
                    break;
                case "jp":
                    path = WeatherCityPath_JP;
                    break;
                default:
                    path = WeatherCityPath_ZH;
                    break;
            }


            if (!System.IO.Directory.Exists(WeatherCityPath))
            {
                System.IO.DirectoryInfo childDir = new System.IO.DirectoryInfo(WeatherCityPath);
                childDir.Create();
            }
            // FileMode.Create truncates an existing file, so the text replaces the old list
            // entirely. It is written verbatim, and CityInfo in memory changes only when
            // LoadWeatherCity runs again.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(json);
                sw.Close();

            }


        }

        /// <summary>
        /// 加载WeatherCityFileInfo.json中的城市文件信息
        /// </summary>
        public static void LoadWeatherCityFileInfo()
        {
            // Needs both the shared weather folder and the file itself; if either is missing,
            // WeatherCityFileInfo is left as it was.
            if (System.IO.Directory.Exists(WeatherCityPath))
            {
                if (System.IO.File.Exists(WeatherCityFileConfigPath))
                {
                    using (FileStream fs = new FileStream(WeatherCityFileConfigPath, FileMode.OpenOrCreate, FileAccess.Read))
                    {
                        StreamReader sr = new StreamReader(fs);
                        WeatherCityFileInfo.WeatherCityFileList.Clear();
                        WeatherCityFileInfo = DataContractJsonDeserialize<WeatherCityFileInfo>(sr.ReadToEnd());
                        sr.Close();

                    }
                }
            }
        }

        /// <summary>
        /// 更新WeatherCityFileInfo.json中的城市文件信息
        /// </summary>
        public static void UpdateWeatherCityFileInfo()
        {
            if (!System.IO.Directory.Exists(WeatherCityPath))
            {
                System.IO.DirectoryInfo childDir = new System.IO.DirectoryInfo(WeatherCityPath);
                childDir.Create();
            }
            using (FileStream fs = new FileStream(WeatherCityFileConfigPath, FileMode.Create, FileAccess.ReadWrite))
            {
                StreamWriter sw = new StreamWriter(fs);
                // Written through JsonConvert.iJsonConvert, while loading parses with Newtonsoft
                // through DataContractJsonDeserialize.
                sw.Write(JsonConvert.iJsonConvert.SerializeObject(WeatherCityFileInfo));
                sw.Close();

            }
        }



        /// <summary>
        /// 加载已导入城市
        /// </summary>
        public static void LoadImportedCityInfo()
        {
            if (System.IO.Directory.Exists(ImportedWeatherCityFilePath))
            {
                if (System.IO.File.Exists(ImportedWeatherCityPath))
                {
                    using (FileStream fs = new FileStream(ImportedWeatherCityPath, FileMode.OpenOrCreate, FileAccess.Read))
                    {
                        StreamReader sr = new StreamReader(fs);
                        // Clearing first empties the list for any holder of the old object. A file
                        // not wrapped in braces leaves ImportedCityInfo null.
                        ImportedCityInfo.CityListInfo.Clear();
                        ImportedCityInfo = DataContractJsonDeserialize<CityInfo>(sr.ReadToEnd());
                        sr.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 输出已导入城市
        /// </summary>
        public static void UpdateImportedCityInfo()
        {
            if (!System.IO.Directory.Exists(ImportedWeatherCityFilePath))
            {
                System.IO.DirectoryInfo childDir = new System.IO.DirectoryInfo(ImportedWeatherCityFilePath);
                childDir.Create();
            }
            // Overwrites the whole imported-city file with the current ImportedCityInfo.
            using (FileStream fs = new FileStream(ImportedWeatherCityPath, FileMode.Create, FileAccess.ReadWrite))
            {
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(JsonConvert.iJsonConvert.SerializeObject(ImportedCityInfo));
                sw.Close();
            }
        }
        #endregion


        /// <summary>
        /// 反序列化，json字符串转换成实体对象
        /// </summary>
        /// <typeparam name="T">实体类</typeparam>
        /// <param name="json">json字符串</param>
        /// <returns>实体对象</returns>
        private static T DataContractJsonDeserialize<T>(string json)
        {
            try
            {
                
                 // Empty text, or text not brace-wrapped once surrounding whitespace is ignored,
                 // fails this check and returns default(T) (null
                 // for classes) instead of throwing. A null json throws a NullReferenceException,
                 // which the catch rethrows.
                 if (!json.Trim().EndsWith("}") || !json.Trim().StartsWith("{"))
                    return default(T);
                // Encoding to UTF-8 and decoding back returns the same text for well-formed
                // strings. Lone surrogate characters come back as the replacement character.
                byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(json);
                string val = System.Text.Encoding.UTF8.GetString(byteArray);
                // Newtonsoft maps the JSON properties onto T's members. A syntax error throws, and
                // the catch below passes it unchanged to the Load method's caller.
                T curMedia = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(val);
                return curMedia;
                
            }
            catch (Exception)
            { throw; }


        }
    }
}
