/*
 * Handles two jobs: adding a program to the Windows Firewall's authorized applications through its
 * COM interfaces, and reading or writing a screen's installed-app network settings through
 * AppManager. The app methods start an asynchronous AppManager call, count success callbacks in a
 * local flag, and pass that flag to WaitForFlag.WaitForSomeFlag to decide the return value. Data
 * is copied field by field between SoftwareVersionInfoData and SoftwareVersionInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetFwTypeLib;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.DAL.Player.Access.App;
using Evtavo.Platform.DAL.Player.Access.Version;

namespace Evtavo.Platform.Model.Bll.FireWall
{
    public class FireWallBLL
    {
        public static FireWallBLL _instance;

        public FireWallBLL()
        {
        }

        public static FireWallBLL GetInstance()
        {
            if (_instance == null)
            {
                _instance = new FireWallBLL();
            }
            return _instance;
        }

        public void NetFwAddApps(string name, string executablePath)
        {
            // Any COM or permission error is swallowed, so the caller cannot tell whether the
            // entry was added.
            try
            {
                // The firewall manager and authorized-application objects are created from their
                // COM ProgIDs, so this works only where those classes are registered.
                Type firewalMgrType = Type.GetTypeFromProgID("HNetCfg.FwMgr");
                INetFwMgr NetFwMgr = (INetFwMgr)Activator.CreateInstance(firewalMgrType);
                Type netAuthApp = Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication");
                INetFwAuthorizedApplication auth = (INetFwAuthorizedApplication)Activator.CreateInstance(netAuthApp);

                auth.Name = name;
                auth.ProcessImageFileName = executablePath;
                auth.Enabled = true;

                bool exist = false;
                // An entry counts as present only when both name and executable path match; the
                // same name with another path gets a new entry.
                foreach (INetFwAuthorizedApplication proces in NetFwMgr.LocalPolicy.CurrentProfile.AuthorizedApplications)
                {
                    if (auth.Name == proces.Name && proces.ProcessImageFileName == auth.ProcessImageFileName)
                    {
                        exist = true;
                        break;
                    }
                }

                if (!exist)
                {
                    NetFwMgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(auth);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// List -- 获取列表
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        public List<SoftwareVersionInfoData> GetSoftwareVersionInfoDataList(string sn)
        {
            List<SoftwareVersionInfoData> ResList = new List<SoftwareVersionInfoData>();
            int Flag = 0;
            var am = new AppManager();
            // The error callback does nothing, so only a success reply changes Flag from 0;
            // WaitForSomeFlag with a target of 1 then decides between returning the list and
            // returning null.
            am.GetUserAppInfo(sn, o =>
            {
                Flag++;
                foreach (var APP in o.t)
                {
                    ResList.Add(new SoftwareVersionInfoData
                    {
                        IsNetWorkPermission = APP.IsNetWorkPermission,
                        Label = APP.Label,
                        PackageName = APP.PackageName,
                        Status = APP.Status,
                        Version = APP.Version,
                        VersionCode = APP.VersionCode

                    });
                }
            }, (e) => { }, null);
            if (WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return ResList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// int -- 设置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="setList"></param>
        public int SetUserInfoDataList(List<string> sn, List<SoftwareVersionInfoData> setList)
        {
            // sn?.Count > 0 is false for both a null and an empty list, and either returns -1
            // without sending any request.
            if (sn?.Count > 0)
            {
                int Flag = 0;
                foreach (string address in sn)
                {
                    // The same conversion runs once per address, giving each request its own list;
                    // a null setList sends null.
                    var info = (setList != null) ?
                      setList.Select(item => new SoftwareVersionInfo
                      {
                          IsNetWorkPermission = item.IsNetWorkPermission,
                          Label = item.Label,
                          PackageName = item.PackageName,
                          Status = item.Status,
                          Version = item.Version,
                          VersionCode = item.VersionCode
                      }).ToList() : null;
                    var am = new AppManager();
                    am.SetUserAppInfo(address, info, o =>
                    {
                        Flag++;
                    }, o =>
                    {
                    }, null);
                }
                // Flag counts successes across all addresses, and failures do not change it; the
                // result here is 1 or 0, unlike the single-screen overload, which returns 1 or -1.
                if (WaitForFlag.WaitForSomeFlag(sn.Count, ref Flag))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else { return -1; }
        }

        /// <summary>
        /// int -- 设置
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="setList"></param>
        public int SetUserInfoDataList(string sn, List<SoftwareVersionInfoData> setList)
        {
            var info = (setList != null) ?
                  setList.Select(item => new SoftwareVersionInfo
                  {
                      IsNetWorkPermission = item.IsNetWorkPermission,
                      Label = item.Label,
                      PackageName = item.PackageName,
                      Status = item.Status,
                      Version = item.Version,
                      VersionCode = item.VersionCode
                  }).ToList() : null;
            var Flag = 0;
            var am = new AppManager();
            am.SetUserAppInfo(sn, info, o =>
            {
                Flag++;
            }, o =>
            {
                // Failure sets Flag to 0xffff, a value distinct from the success count of 1, so
                // the wait sees a change on failure as well; what it reports decides between 1 and
                // -1.
                Flag = 0xffff;
            }, null);
            if (WaitForFlag.WaitForSomeFlag(1, ref Flag))
            {
                return 1;
            }
            else { return -1; }
        }
    }
}
