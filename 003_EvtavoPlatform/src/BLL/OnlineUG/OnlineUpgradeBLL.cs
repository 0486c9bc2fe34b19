/*
 * Fetches upgrade descriptions for device products and copies package details into a
 * ScreenProtoModel, and tests device version strings against fixed or given thresholds. For
 * GetOnlineUGInfo, a product name already in GlobalVariable.UGInfo is answered from that cached
 * JSON with no request. Otherwise a base URL is read from the OnlineUpgradeURL.json file under the
 * startup path, and the product name, the description path and a timestamp are appended to it. The
 * response is logged and cached by product name, then deserialized into the model. The static
 * version checks share no state with GetOnlineUGInfo.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.JsonModel.OnlineUG;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Evtavo.Platform.BLL.OnlineUG
{
    public class OnlineUpgradeBLL
    {
        public static List<ProductInfo> TurausInfo { get; set; }
        public static List<ProductInfo> VPlayerInfo { get; set; }

        /// <summary>
        /// Built once per instance; GetOnlineUGInfo appends one line to it for every request it
        /// sends.
        /// </summary>
        private string UpgradeLogPath = Path.Combine(ConfigFileManager.LogFilePath, "UpgradeLog.txt");

        /// <summary>
        /// Returns the annexesDescription text and fills PkgUrl, PkgDiscription, PkgSize and
        /// PkgVersionCode on the model. The callback gets the same string that is returned, on both
        /// the cached and the fetched path. Exceptions are rethrown to the caller.
        /// </summary>
        public async Task<string> GetOnlineUGInfo(ScreenProtoModel model, Action<string> callBack = null) 
        {
            string ret = "";
            try
            {
                // A cache hit returns before any config file read or HTTP request, so later calls
                // for the same product reuse the first response for the life of the process.
                if (GlobalVariable.UGInfo.TryGetValue(model.ProductName,out var retUg))
                {

                    if (!GlobalVariable.UGInfo.ContainsKey(model.ProductName))
                    {
                        GlobalVariable.UGInfo.Add(model.ProductName, retUg);
                    }
                    var info = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<ProductInfo>(retUg);
                    ret = info.annexesDescription.ToString();
                    model.PkgUrl = info.downloadAddress;
                    model.PkgDiscription = info.upgradeDescription;
                    // size is converted with Convert.ToInt64, so a value that is not numeric
                    // throws here and the exception reaches the caller.
                    model.PkgSize = Convert.ToInt64(info.size);
                    model.PkgVersionCode = info.productVersion;
                    callBack?.Invoke(ret);
                    return ret;

                }
                List<UGURLConfig> configList = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<
                    List<UGURLConfig>>(FileHelper.FileToString(System.Windows.Forms.Application.StartupPath
                    + "\\File\\UG\\OnlineUpgradeURL.json"));
                string tUrl = "";
                // The base URL comes from the first config entry whose productName equals the
                // fixed product name; the requested product name is appended after it.
                tUrl = configList.Where(x => x.productName == "T系列播放盒")?.First()?.url;
                tUrl += model.ProductName;
                tUrl += "/ProductUpgradeDescription.json?";
                // Whole seconds since 1970-01-01 UTC are added as the query string, so the URL
                // differs on each call.
                tUrl += Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);

                ret = await HttpRequestHelper.HttpGetRequestAsync(tUrl, null);

                FileManager.WriteToFileAppend(UpgradeLogPath, $"线上升级 ret :{ret} tUrl :{tUrl}");

                // An empty response is not cached and leaves the model untouched, so an empty
                // string is returned.
                if (!string.IsNullOrEmpty(ret))
                {
                    if (!GlobalVariable.UGInfo.ContainsKey(model.ProductName))
                    {
                        GlobalVariable.UGInfo.Add(model.ProductName, ret);
                    }
                    var info = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<Evtavo.Platform.Model.JsonModel.OnlineUG.ProductInfo>(ret);
                    // If deserialization yields null, ret still holds the raw response text, and
                    // that text is what the caller receives.
                    if (info != null)
                    {
                        ret = info.annexesDescription.ToString();
                        model.PkgUrl = info.downloadAddress;
                        model.PkgDiscription = info.upgradeDescription;
                        model.PkgSize = Convert.ToInt64(info.size);
                        model.PkgVersionCode = info.productVersion;
                    }
                }

                configList = null;
                tUrl = null;
            }
            catch (Exception)
            {
                throw;
            }

            callBack?.Invoke(ret);
            return ret;
        }
        /// <summary>
        /// Treats a version as new enough when its prefixed form parses to at least 20300, or its
        /// dotted form is at least 2.1.4.
        /// </summary>
        public static bool CheckIsPkgOver214(string versionCode,string productName=null)
        {
            try
            {
                // The fixed prefix is used unless the version lacks it and contains productName,
                // in which case productName plus "V" becomes the prefix.
                string str214k = "TAURUSV";

                if (!versionCode.Contains(str214k)) 
                {
                    if (!string.IsNullOrWhiteSpace(productName))
                    {
                        if (versionCode.Contains(productName))
                        {
                            str214k = productName + "V";
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(versionCode))
                {
                    int vc = 0;
                    if (versionCode.Contains(str214k))
                    {
                        // The prefix is removed and the first six remaining characters are parsed;
                        // for example, a remainder of "020300xyz" gives 20300, which passes. Fewer
                        // than six characters throws and ends in false.
                        vc = Convert.ToInt32(versionCode.Replace(str214k, "").Substring(0, 6));
                        if (vc >= 20300)
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        // Dotted form: "2.1.4" and "3.0.0" pass, while "2.1.3" fails. Fewer than
                        // three parts throws IndexOutOfRangeException, which is caught and
                        // returned as false.
                        string[] arrver = versionCode.Split('.');
                        if (arrver != null)
                        {
                            if (arrver.Count() > 0)
                            {
                                int s1 = Convert.ToInt32(arrver[0]);
                                int s2 = Convert.ToInt32(arrver[1]);
                                int s3 = Convert.ToInt32(arrver[2]);
                                if (s1 > 2)
                                {
                                    return true;
                                }
                                else if (s1 == 2)
                                {
                                    if (s2 > 1)
                                    {
                                        return true;
                                    }
                                    else if (s2 == 1)
                                    {
                                        if (s3 >= 4)
                                        {
                                            return true;
                                        }
                                    }
                                }

                                return false;

                            }
                        }
                    }


                }



            }
            catch (Exception e)
            {
                // Any exception gives false, including a null versionCode, which throws at the
                // first Contains call.
                return false;
            }
            return false;
        }

        /// <summary>
        /// Uses the same prefix rule and parse as CheckIsPkgOver214 with a threshold of 30000, but
        /// has no dotted fallback, so a version without the prefix is always false.
        /// </summary>
        public static bool CheckIsPkgOver300(string versionCode,string productName=null)
        {
            try
            {
                string str214k = "TAURUSV";

                if (!versionCode.Contains(str214k))
                {
                    if (!string.IsNullOrWhiteSpace(productName))
                    {
                        if (versionCode.Contains(productName))
                        {
                            str214k = productName + "V";
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(versionCode))
                {
                    if (versionCode.Contains(str214k))
                    {
                        int vc = Convert.ToInt32(versionCode.Replace(str214k, "").Substring(0, 6));
                        if (vc >= 30000)
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        return false;
                    }
                }


            }
            catch (Exception e)
            {
                return false;
            }
            return false;
        }


        /// <summary>
        /// Generalizes the prefix check to the threshold pkgN. Unlike the other checks, a null or
        /// blank version counts as passing. A version without the prefix returns false, and so does
        /// a parse failure.
        /// </summary>
        public static bool CheckIsPkgOverN(string versionCode,int pkgN, string productName = null)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(versionCode)) return true;
                string str214k = "TAURUSV";
                if (!versionCode.Contains(str214k))
                {
                    if (!string.IsNullOrWhiteSpace(productName))
                    {
                        if (versionCode.Contains(productName))
                        {
                            str214k = productName + "V";
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(versionCode))
                {
                    if (versionCode.Contains(str214k))
                    {
                        int vc = Convert.ToInt32(versionCode.Replace(str214k, "").Substring(0, 6));
                        if (vc >= pkgN)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return false;
        }
    }
}
