using Evtavo.Platform.DAL;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.JsonModel.OnlineUG;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.Model;
using Evtavo.Public.Zip;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
namespace Evtavo.Platform.BLL.OnlineUG
{
    public class SelfUpgradeBLL
    {
        /// <summary>
        /// A failure to write the TempVersion flag is swallowed, so the process is still started.
        /// The started process is neither waited on nor disposed.
        /// </summary>
        public void RunExeByPro(string fileName)
        {
            try
            {
                ConfigFileManager.SetKeyAndValue("TempVersion", "true", 7);
            }
            catch (Exception e)
            {
            }
            Process pro = new Process();
            ProcessStartInfo processStartInfo = new ProcessStartInfo(fileName, "/silent /suppressmsgboxes");

            pro.StartInfo = processStartInfo;
            pro.Start();
        }
        public static async Task<Evtavo.Platform.Model.JsonModel.OnlineUG.ProductInfo> GetOnlineUGInfo()
        {
            string ret = "";
            try
            {
                List<UGURLConfig> configList = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<
                    List<UGURLConfig>>(FileHelper.FileToString(System.Windows.Forms.Application.StartupPath
                    + "\\File\\UG\\OnlineUpgradeURL.json"));
                string tUrl = "";
                tUrl = configList.Where(x => x.productName == "ViPlex Express")?.First()?.url;
                // The path segment follows the operating system's bitness, not the current
                // process's bitness.
                if (System.Environment.Is64BitOperatingSystem)
                {
                    tUrl += "ViPlexExpress";
                }
                else
                {
                    tUrl += "ViPlexExpressx86";
                }
                tUrl += "/ProductUpgradeDescription.json?";
                tUrl += Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();

                // An empty response is passed on to DeserializeObject, unlike the sync variant,
                // which returns null for it.
                ret = await HttpRequestHelper.HttpGetRequestAsync(tUrl, null);

                ProductInfo info = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<ProductInfo>(ret);
                return info;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        public static ProductInfo GetOnlineUGInfoSync()
        {
            string ret = "";
            try
            {
                List<UGURLConfig> configList = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<
                    List<UGURLConfig>>(FileHelper.FileToString(System.Windows.Forms.Application.StartupPath
                    + "\\File\\UG\\OnlineUpgradeURL.json"));
                string tUrl = "";
                tUrl = configList.Where(x => x.productName == "ViPlex Express")?.First()?.url;
                if (System.Environment.Is64BitOperatingSystem)
                {
                    tUrl += "ViPlexExpress";
                }
                else
                {
                    tUrl += "ViPlexExpressx86";
                }

                tUrl += "/ProductUpgradeDescription.json?";
                tUrl += Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();

                ret = HttpRequestHelper.HttpGetRequest(tUrl);
                // An empty string response returns null before deserialization is attempted.
                if (ret == "") return null;

                ProductInfo info = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<ProductInfo>(ret);
                return info;


            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Both versions are parsed as Int64, and a parse failure is not caught here. With nothing
        /// stored, "150001" is written and used, so "150002" returns true and "150001" returns
        /// false.
        /// </summary>
        public static bool CheckIsNeedUG(string versionCode)
        {
            string vc = ConfigFileManager.GetValueByKey("VersionCode", 1);
            if (string.IsNullOrWhiteSpace(vc))
            {
                ConfigFileManager.AddValueAndKey("VersionCode", "150001", 1);
                vc = "150001";
            }

            return Convert.ToInt64(versionCode) > Convert.ToInt64(vc);

        }

        public string UnpackZip(string pkgPath)
        {
            string unPkgPath = System.Windows.Forms.Application.StartupPath + "\\ug\\temp";

            if (Directory.Exists(unPkgPath))
            {
                FileHelper.DeleteFolder(unPkgPath);
            }
            else
            {
                Directory.CreateDirectory(unPkgPath);
            }


            ZipFile t = new ZipFile();
            bool r = t.UnZipFiles(pkgPath, unPkgPath, OperateType.Direct, true);
            if (r)
            {

                List<FileInfo> exefiles = new List<FileInfo>();
                exefiles = FileHelper.GetFileWithExt(unPkgPath, ".exe", exefiles);
                // The result is the first entry collected by GetFileWithExt. An empty string means
                // either the unzip failed or no .exe was found.
                if (exefiles.Count > 0)
                {
                    return exefiles[0].FullName;
                }
            }
            return "";
        }

        /// <summary>
        /// A missing IsOEM setting is stored as "False" and read as false. A stored value that
        /// Convert.ToBoolean rejects also yields false.
        /// </summary>
        public static bool CheckIsisOEM()
        {
            try
            {
                string vc = ConfigFileManager.GetValueByKey("IsOEM", 1);
                if (string.IsNullOrWhiteSpace(vc))
                {
                    ConfigFileManager.AddValueAndKey("IsOEM", "False", 1);
                    vc = "False";
                }
                return Convert.ToBoolean(vc);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
