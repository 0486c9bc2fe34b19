/*
 * Keeps the shared list of screens and keeps it in step with search results and the database.
 * GetInstance hands out one store. SearchScreenlist holds raw search results, while Screenlist is
 * the observable collection that is changed through DispatcherHelper. SearchScreenUpdate merges
 * the first into the second: it marks stale screens OFFLINE, revives recently seen ones and starts
 * background logins through a caller-supplied action. ChangeScreenState and MoveToEnd recount the
 * Total/LoginNum/LogoutNum/OfflineNum strings, and ChangeScreenState and ChangeSysScreenState
 * schedule a delayed resort under the default order. LoadScreenlist fills both lists from the
 * database with every screen starting OFFLINE, and Remove deletes a screen from both lists and its
 * database row.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Configs;
using Evtavo.Platform.DAL;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web;
using System.Windows;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

namespace Evtavo.Platform.BLL.Screen
{
    /// <summary>
    /// 屏幕的存储类，有数据库操作的方法
    /// </summary>
    public class ScreenProtoStore : ViewModelBase
    {
        /// <summary>
        /// 标记类的单例对象
        /// </summary>
        private static ScreenProtoStore _instance;

        /// <summary>
        /// 单例创建时使用的锁
        /// </summary>
        private static readonly object syncObj = new object();

        private object addLock = new object();

        /// <summary>
        /// 构造方法
        /// </summary>
        private ScreenProtoStore()
        {
            // The counters start as the string "0", so they read as zero before the first
            // CountScreen call.
            _screenlist = new ObservableCollection<ScreenProtoModel>();
            Total = "0";
            LoginNum = "0";
            LogoutNum = "0";
            OfflineNum = "0";
        }

        /// <summary>
        /// 标记类的单例的获取方法
        /// </summary>
        /// <returns>返回单例对象</returns>
        public static ScreenProtoStore GetInstance()
        {
            // The outer check skips the lock once the store exists. The inner check stops two
            // threads that both saw null from each creating a store.
            if (ScreenProtoStore._instance == null)
            {
                lock (syncObj)
                {
                    if (ScreenProtoStore._instance == null)
                    {
                        ScreenProtoStore._instance = new ScreenProtoStore();
                    }
                }
            }

            return ScreenProtoStore._instance;
        }

        /// <summary>
        /// Invoked with the text "ChangeScreenState" at the end of every ChangeScreenState(model,
        /// ...) call that did not return early on an empty list. It may be null.
        /// </summary>
        public Action<string> callBack { get; set; }
        /// <summary>
        /// 查询到的屏集合数据
        /// </summary>
        private List<ScreenProtoModel> _searchScreenlist = new List<ScreenProtoModel>();

        /// <summary>
        /// Gets or sets
        /// 查询到的屏集合数据
        /// </summary>
        public List<ScreenProtoModel> SearchScreenlist
        {
            get
            {
                return this._searchScreenlist;
            }

            set
            {
                // This is a plain assignment with no SetProperty call, unlike Screenlist.
                this._searchScreenlist = value;
            }
        }

        /// <summary>
        /// 屏集合数据
        /// </summary>
        private ObservableCollection<ScreenProtoModel> _screenlist = new ObservableCollection<ScreenProtoModel>();

        /// <summary>
        /// Gets or sets
        /// 记录屏集合数据
        /// </summary>
        public ObservableCollection<ScreenProtoModel> Screenlist
        {
            get
            {
                return this._screenlist;
            }

            set
            {
                // Every sort and LoadScreenlist replace the whole collection, so code that kept
                // the previous collection keeps the old instance and misses later changes.
                this.SetProperty(ref _screenlist, value, "Screenlist");
            }
        }

        private string _total;

        /// <summary>
        /// Gets or sets
        /// 记录总屏个数
        /// </summary>
        public string Total
        {
            get
            {
                return this._total;
            }

            set
            {
                this.SetProperty(ref this._total, value, "Total");
            }
        }

        private string _loginNum;

        /// <summary>
        /// Gets or sets 
        /// 记录已登录屏个数
        /// </summary>
        public string LoginNum
        {
            get
            {
                return this._loginNum;
            }

            set
            {
                this.SetProperty(ref this._loginNum, value, "LoginNum");
            }
        }

        private string _logoutNum;

        /// <summary>
        /// Gets or sets
        /// 记录未登录屏个数
        /// </summary>
        public string LogoutNum
        {
            get
            {
                return this._logoutNum;
            }

            set
            {
                this.SetProperty(ref this._logoutNum, value, "LogoutNum");
            }
        }

        private string _offlineNum;

        /// <summary>
        /// Gets or sets
        /// 记录离线屏个数
        /// </summary>
        public string OfflineNum
        {
            get
            {
                return this._offlineNum;
            }

            set
            {
                this.SetProperty(ref this._offlineNum, value, "OfflineNum");
            }
        }

        /// <summary>
        /// SortScreen writes this field directly. SearchScreenUpdate, ChangeScreenState and
        /// ChangeSysScreenState read it to decide whether to schedule a default resort.
        /// </summary>
        private SortEnum _sortWay;
        /// <summary>
        /// Gets or sets
        /// 排序方式
        /// </summary>
        public SortEnum SortEnum
        {
            get { return _sortWay; }
            set { SetProperty(ref _sortWay, value, "SortEnum"); }
        }

        private bool _hasUpgradeTerminal;
        /// <summary>
        /// Gets or sets
        /// 是否存在需要升级的终端
        /// </summary>
        public bool HasUpgradeTerminal
        {
            get { return _hasUpgradeTerminal; }
            set { SetProperty(ref _hasUpgradeTerminal, value, "HasUpgradeTerminal"); }
        }

        /// <summary>
        /// A static field sits behind an instance property. Since the constructor is private and
        /// only GetInstance calls it, the one store and this field go together.
        /// </summary>
        private static string _searchtext;

        public string SearchText
        {
            get { return _searchtext; }
            set { SetProperty(ref _searchtext, value, "SearchText"); }
        }

        /// <summary>
        /// 添加屏的操作
        /// </summary>
        /// <param name="item">添加的屏元素</param>
        public void Add(ScreenProto item)
        {
            // ScreenProto items that are not already ScreenProtoModel are wrapped in a new
            // ScreenProtoModel before listing.
            DispatcherHelper.Invoke(() =>
            {
                ScreenProtoModel model;
                if (item is ScreenProtoModel)
                {
                    model = (ScreenProtoModel)item;
                }
                else
                {
                    model = new ScreenProtoModel(item);
                }
                // The filter uses case-sensitive string.Contains on Alias. Screens that don't
                // match are converted but not listed. No check for an existing Sn is made, so
                // adding the same Sn twice lists it twice.
                if (string.IsNullOrEmpty(SearchText) || item.Alias.Contains(SearchText))
                {
                    Screenlist.Add(model);
                }
            });
        }

        /// <summary>
        /// 删除屏的操作
        /// </summary>
        /// <param name="sn">待删除屏的sn</param>
        public void Remove(string sn)
        {
            // SearchScreenlist is edited directly on the calling thread, and only the first entry
            // with this Sn is removed.
            if (SearchScreenlist.Any(x => x.Sn == sn))
            {
                SearchScreenlist.Remove(SearchScreenlist.Where(x => x.Sn == sn).First());
            }
            // The database row is deleted only when the Sn is in Screenlist. A screen that sits
            // only in SearchScreenlist loses its search entry but keeps its row.
            if (IsExisted(sn))
            {
                DispatcherHelper.InvokeAsync(() =>
                    {
                        var removed = Screenlist.FirstOrDefault(x => x.Sn == sn);
                        if (removed != null)
                        {
                            Screenlist.Remove(removed);
                        }
                    });
                // Rows of the nova_screenproto table are deleted by matching the sn column. This
                // runs on the calling thread, while the list removal above goes through
                // DispatcherHelper.InvokeAsync.
                DALGeneral<ScreenProto> cr = DALGeneral<ScreenProto>.GetInstance("nova_screenproto");
                cr.Delete(sn, "sn");
            }
        }

        /// <summary>
        /// 清空屏的集合
        /// </summary>
        public void Clear()
        {
            // Only Screenlist is emptied. SearchScreenlist and the counter strings keep their
            // values.
            DispatcherHelper.InvokeAsync(() =>
            {
                this.Screenlist?.Clear();
            });
        }

        /// <summary>
        /// 判断屏是否已存在
        /// </summary>
        /// <param name="sn">需要判断的屏sn</param>
        /// <returns>存在返回true，不存在返回false</returns>
        public bool IsExisted(string sn)
        {
            return this.Screenlist.Any(x => x.Sn == sn);
        }

        /// <summary>
        /// 根据屏的sn获取屏对象
        /// </summary>
        /// <param name="sn">屏sn</param>
        /// <returns>符合条件的屏对象</returns>
        public ScreenProtoModel GetScreen(string sn)
        {
            return this.Screenlist.FirstOrDefault(x => x.Sn == sn);
        }

        /// <summary>
        /// 根据屏的Ip查找屏对象
        /// </summary>
        /// <param name="ip">屏Ip</param>
        /// <returns>符合条件的屏对象</returns>
        public ScreenProtoModel GetScreenByIp(string ip)
        {
            // Ip is compared exactly as stored. IPASC and IPDES rewrite every Ip to a zero-padded
            // form while sorting and restore it afterwards.
            return this.Screenlist.FirstOrDefault(x => x.Ip == ip);
        }

        /// <summary>
        /// 改变屏集合中屏的状态
        /// </summary>
        /// <param name="sn">屏的sn</param>
        /// <param name="state">屏状态</param>
        public void ChangeScreenState(string sn, ScreenStateEnum state)
        {
            if (IsExisted(sn) && Screenlist != null && Screenlist.Count > 0)
            {
                // Delegates to the model overload with isSortForSys left true, so a default-order
                // resort can be scheduled.
                ChangeScreenState(Screenlist.Where(x => x.Sn == sn).First(), state);
            }
        }

        public void ChangeSysScreenState(string sn, ScreenStateEnum state)
        {
            if (IsExisted(sn))
            {
                DispatcherHelper.InvokeAsync(() =>
                {
                    if (Screenlist != null && Screenlist.Count > 0)
                    {
                        // The lookup runs inside the dispatcher call, and the model overload
                        // dispatches the SysScreenState change once more.
                        ChangeSysScreenState(Screenlist.Where(x => x.Sn == sn).First(), state);
                    }
                });
            }
        }

        /// <summary>
        /// 更新屏信息
        /// </summary>
        /// <param name="sp">当前屏</param>
        /// <param name="result">查屏结果</param>
        private void UpdateScreenInfo(ScreenProtoModel sp, ScreenProtoModel result)
        {
            // State, Sn, Passwd and the weak-password flags are not copied, so a screen that is
            // already listed keeps its connection state across search passes.
            sp.Ip = result.Ip;
            sp.Width = result.Width;
            sp.Height = result.Height;
            // Size is rebuilt as width*height; for example, Width 1920 and Height 1080 give
            // "1920*1080".
            sp.Size = result.Width + "*" + result.Height;
            sp.Alias = result.Alias;
            sp.Key = result.Key;
            sp.ProductName = result.ProductName;
            sp.Platform = result.Platform;
            sp.TerminalEntrancePortHttps = result.TerminalEntrancePortHttps;
            sp.TerminalEntrancePortWebSocket = result.TerminalEntrancePortWebSocket;
            sp.IsSysPrivacy = result.IsSysPrivacy;
            sp.SysSetPort = result.SysSetPort;
            sp.IsPrivacy = result.IsPrivacy;
            sp.BusinessPort = result.BusinessPort;
            sp.SearchTime = result.SearchTime;
            sp.HasUserLogined = result.HasUserLogined;
            // Each pass persists screens that were already listed. Newly found screens in
            // SearchScreenUpdate are listed without this call.
            sp.Save2DB();
        }

        /// <summary>
        /// 查屏更新屏状态
        /// </summary>
        /// <param name="connectScreen">查屏更新</param>
        public void SearchScreenUpdate(Action<ScreenProtoModel> connectScreen)
        {
            // Any exception ends the pass with no trace, and screens not yet visited wait for the
            // next call.
            try
            {
                if (SearchScreenlist != null && SearchScreenlist.Count > 0)
                {
                    bool isSortForSys = false;
                    for (int i = SearchScreenlist.Count - 1; i >= 0; i--)
                    {
                        ScreenProtoModel searchScreen = SearchScreenlist[i];
                        ScreenProtoModel screenTemp = Screenlist.FirstOrDefault(x => x.Sn == searchScreen.Sn);
                        if (screenTemp == null)
                        {
                            // The object returned by CopyObject is listed rather than searchScreen
                            // itself. Unlike Add, SearchText does not filter here.
                            screenTemp = iJsonConvert.CopyObject<ScreenProtoModel>(searchScreen);
                            DispatcherHelper.Invoke(() =>
                            {
                                Screenlist.Add(screenTemp);
                            });

                        }
                        else
                        {
                            UpdateScreenInfo(screenTemp, searchScreen);
                        }

                        if (screenTemp.State != ScreenStateEnum.OFFLINE)
                        {
                            // The ping check runs only when SearchTime is between 10 and 60
                            // seconds old. At 70 s the screen goes OFFLINE without a ping; at 15 s
                            // it goes OFFLINE only if checkPingEnable returns false; at 5 s it
                            // stays.
                            if (DateTime.Now.Subtract(screenTemp.SearchTime).TotalSeconds > 60 || (
                                    DateTime.Now.Subtract(screenTemp.SearchTime).TotalSeconds > 10 &&
                                    !DataUtil.checkPingEnable(screenTemp.Ip, 1000)
                                ))
                            {
                                isSortForSys = true;
                                FileManager.WriteToFileAppend(DataUtil.SearchLogPath, string.Format("{0} {1} 秒掉线", screenTemp.Sn, DateTime.Now.Subtract(screenTemp.SearchTime).TotalSeconds));
                                // MoveToEnd sets State to OFFLINE, so the LOGOUT check below skips
                                // this screen in the same pass.
                                MoveToEnd(screenTemp, ScreenStateEnum.OFFLINE);
                            }

                            // Screens the user logged out stay logged out; only other logouts
                            // trigger a retry.
                            if (screenTemp.State == ScreenStateEnum.LOGOUT && !screenTemp.IsUserLogout)
                            {
                                searchTryLogin(screenTemp, connectScreen);
                            }
                        }
                        else if (DateTime.Now.Subtract(screenTemp.SearchTime).TotalSeconds < 6)
                        {
                            // An OFFLINE screen seen by search less than 6 seconds ago comes back
                            // as LOGOUT with its weak-password flags cleared; for example,
                            // SearchTime 3 s ago revives it and 8 s ago does not. This bypasses
                            // ChangeScreenState, so callBack is not invoked.
                            isSortForSys = true;
                            screenTemp.State = ScreenStateEnum.LOGOUT;
                            screenTemp.SysScreenState = ScreenStateEnum.LOGOUT;
                            screenTemp.IsWeakPW = false;
                            screenTemp.IsConnectWeakPW = false;
                            screenTemp.IsAPWeakPW = false;
                            searchTryLogin(screenTemp, connectScreen);
                        }
                    }
                    // One resort request and one recount happen per pass rather than per screen,
                    // and the resort itself fires two seconds later through DefaultSort's timer.
                    if (isSortForSys)
                    {
                        if (this._sortWay == SortEnum.Default)
                        {
                            DefaultSort();
                        }
                        CountScreen();
                    }
                }
            }
            catch (Exception) { }
        }

        private void searchTryLogin(ScreenProtoModel screenTemp, Action<ScreenProtoModel> connectScreen)
        {
            // A login is tried only when a password is set, global IsMissingPassword is false, no
            // attempt is running and the screen is not already LOGIN.
            if (screenTemp.Passwd != null)
            {
                screenTemp.IsSilence = true;
                // Screens whose TerminalEntrancePortHttps equals 16674 are retried even after a
                // user has logged in; others only while HasUserLogined is false.
                if (!screenTemp.HasUserLogined || screenTemp.TerminalEntrancePortHttps == 16674)
                {
                    if (!GlobalVariable.IsMissingPassword)
                    {
                        if (!screenTemp.IsLogging && screenTemp.State != ScreenStateEnum.LOGIN)
                        {
                            // IsLogging is set before the task starts so that later passes skip
                            // this screen. This method never clears it, so another attempt starts
                            // here only after something else resets it.
                            screenTemp.IsLogging = true;
                            Task.Run(() =>
                            {
                                connectScreen(screenTemp);
                            });
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// 终端状态变更时，将该终端移动至末尾
        /// </summary>
        /// <param name="model">待移动的终端</param>
        /// <param name="state">待改变的终端状态</param>
        public void MoveToEnd(ScreenProtoModel model, ScreenStateEnum state)
        {
            // With an empty Screenlist nothing changes, not even the model's State.
            if (this.Screenlist.Count() == 0)
            {
                return;
            }

            model.State = state;
            if (state != ScreenStateEnum.LOGIN)
            {
                model.IsWeakPW = false;
                model.IsConnectWeakPW = false;
                model.IsAPWeakPW = false;
            }

            // Remove followed by Add places the model last. A model that wasn't in the list is
            // appended anyway.
            DispatcherHelper.Invoke(() =>
            {
                Screenlist.Remove(model);
                Screenlist.Add(model);
            });

            // Counts are refreshed, but unlike ChangeScreenState no resort is scheduled and
            // callBack is not invoked.
            CountScreen();
        }

        /// <summary>
        /// 改变屏集合中屏的状态
        /// </summary>
        /// <param name="model">屏对象</param>
        /// <param name="state">屏状态</param>
        public void ChangeScreenState(ScreenProtoModel model, ScreenStateEnum state, bool isSortForSys = true)
        {
            if (this.Screenlist.Count() == 0)
            {
                return;
            }

            // State and the flags below are set on the calling thread, not through the dispatcher.
            model.State = state;
            // For screens with port 16674, SysScreenState follows every state except LOGOUT:
            // OFFLINE is mirrored, while LOGOUT leaves SysScreenState as it was.
            if (model.TerminalEntrancePortHttps == 16674 && state != ScreenStateEnum.LOGOUT)
            {
                model.SysScreenState = state;
            }

            if (state != ScreenStateEnum.LOGIN)
            {
                model.IsWeakPW = false;
                model.IsConnectWeakPW = false;
                model.IsAPWeakPW = false;
            }
            else
            {
                // OperateStatus is reset to an empty string only when the screen reaches LOGIN.
                model.OperateStatus = "";
            }

            // Passing isSortForSys false skips the resort request; either way, any resort fires
            // two seconds after the first pending request.
            if (_sortWay == SortEnum.Default && isSortForSys)
            {
                DefaultSort();
            }

            CountScreen();
            callBack?.Invoke("ChangeScreenState");
        }

        public void ChangeSysScreenState(ScreenProtoModel model, ScreenStateEnum state, bool isSortForSys = true)
        {
            if (this.Screenlist.Count() == 0)
            {
                return;
            }
            // Unlike ChangeScreenState, nothing is recounted and callBack is not invoked; the
            // state change and the resort request both run inside the dispatcher call.
            DispatcherHelper.InvokeAsync(() =>
            {
                model.SysScreenState = state;
                if (_sortWay == SortEnum.Default && isSortForSys)
                {
                    DefaultSortForSys();
                }
            });
        }
        /// <summary>
        /// 统计屏的状态个数
        /// </summary>
        public void CountScreen()
        {
            // With five screens, two LOGIN, one LOGOUT and two OFFLINE, the counters become "5",
            // "2", "1" and "2". The three counts add up to Total only when every screen is in one
            // of these three states.
            this.Total = this.Screenlist.Count().ToString();
            this.LoginNum = this.Screenlist.Where(x => x.State == ScreenStateEnum.LOGIN).Count().ToString();
            this.LogoutNum = this.Screenlist.Where(x => x.State == ScreenStateEnum.LOGOUT).Count().ToString();
            this.OfflineNum = this.Screenlist.Where(x => x.State == ScreenStateEnum.OFFLINE).Count().ToString();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sortWay"></param>
        /// <param name="property"></param>
        public void SortScreen(SortEnum sortWay, ScreenSortPropertyEnum property = ScreenSortPropertyEnum.ScreenName)
        {
            // The mode is stored before sorting so that later state changes know whether to
            // resort. Writing the field bypasses the SortEnum setter's SetProperty call.
            _sortWay = sortWay;
            if (sortWay == SortEnum.Default)
            {
                // Default ignores property and only schedules the delayed resort by State.
                DefaultSort();
                return;
            }
            switch (property)
            {
                case ScreenSortPropertyEnum.ScreenName:
                    SortByName(sortWay);
                    break;
                case ScreenSortPropertyEnum.IP:
                    SortByIP(sortWay);
                    break;
                // Any other property leaves the order unchanged, although _sortWay is already
                // updated.
                default:
                    break;
            }
        }

        /// <summary>
        /// 超时2秒，排序
        /// </summary>
        private void DefaultSort()
        {
            // This debounces resorts: while a timer is pending, further calls do nothing. State
            // changes at 0, 0.5 and 1.5 s therefore produce a single sort about 2 s after the
            // first one.
            if (this.SortChanged == null)
            {
                //2秒之后执行  方法
                //间隔 Timeout.Infinite 表示只执行一次  方法 ，如果是0表示停止 ，超过0表示循环执行
                this.SortChanged = new Timer(res =>
                {
                    DispatcherHelper.InvokeAsync(() =>
                    {
                        
                        // Orders by the numeric value of State, highest first. OrderByDescending
                        // is stable, so screens with equal State keep their relative order, and
                        // the result replaces Screenlist.
                        Screenlist = new ObservableCollection<ScreenProtoModel>(Screenlist?.OrderByDescending(x => x.State)?.ToList());
                    });
                    // Clearing the field re-arms DefaultSort, so the next call after this point
                    // schedules a fresh two-second sort.
                    this.SortChanged.Dispose();
                    this.SortChanged = null;
                }, null, 2000, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Null when no default sort is pending, and set while one is waiting to fire.
        /// </summary>
        private Timer SortChanged;

        /// <summary>
        /// 超时2秒，排序
        /// </summary>
        private void DefaultSortForSys()
        {
            // Uses the same debounce as DefaultSort but a separate timer, so a State sort and a
            // SysScreenState sort can both be pending; whichever replaces Screenlist last sets the
            // final order.
            if (this.SortForSysChanged == null)
            {
                //2秒之后执行  方法
                //间隔 Timeout.Infinite 表示只执行一次  方法 ，如果是0表示停止 ，超过0表示循环执行
                this.SortForSysChanged = new Timer(res =>
                {
                    DispatcherHelper.InvokeAsync(() =>
                    {
                        Screenlist = new ObservableCollection<ScreenProtoModel>(Screenlist?.OrderByDescending(x => x.SysScreenState)?.ToList());
                    });
                    this.SortForSysChanged.Dispose();
                    this.SortForSysChanged = null;
                }, null, 2000, Timeout.Infinite);
            }
        }

        private Timer SortForSysChanged;

        /// <summary>
        /// SortEnum values other than ASC and DES leave the list as it is.
        /// </summary>
        private void SortByName(SortEnum sortWay)
        {
            switch (sortWay)
            {
                case SortEnum.ASC: NameASC(); //从小到大
                    break;
                case SortEnum.DES: //从大到小
                    NameDES();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 从小到大排序
        /// 屏名
        /// </summary>
        private void NameASC()
        {
            // Alias is ordered with the default string comparer, which is culture-sensitive. This
            // runs on the calling thread, not through the dispatcher.
            var orderModel = Screenlist.OrderBy(x => x.Alias);
            Screenlist = new ObservableCollection<ScreenProtoModel>(orderModel);
        }

        /// <summary>
        /// 从大到小排序
        /// 屏名
        /// </summary>
        private void NameDES()
        {
            var orderModel = Screenlist.OrderByDescending(x => x.Alias);
            Screenlist = new ObservableCollection<ScreenProtoModel>(orderModel);
        }

        /// <summary>
        /// IP 排序
        /// </summary>
        /// <param name="sortWay"></param>
        private void SortByIP(SortEnum sortWay)
        {
            switch (sortWay)
            {
                case SortEnum.ASC: IPASC(); //从小到大
                    break;
                case SortEnum.DES: //从大到小
                    IPDES();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 从小到大排序
        /// IP
        /// </summary>
        private void IPASC()
        {
            for (int i = 0; i < Screenlist.Count(); i++)
            {
                Screenlist[i].Ip
                    = Regex.Replace(Screenlist[i].Ip, @"(\d+)", "00$1");
                Screenlist[i].Ip
                    = Regex.Replace(Screenlist[i].Ip, @"0*(\d{3})", "$1");
            }
            List<ScreenProtoModel> orderModels = new List<ScreenProtoModel>(Screenlist);
            // The sort runs while every Ip is padded. orderModels holds the same model objects, so
            // the restore loop below also fixes the Ip values seen in the sorted list.
            orderModels.Sort(IPComparer.Default.Compare);
            for (int i = 0; i < Screenlist.Count(); i++)
            {
                Screenlist[i].Ip = Regex.Replace(Screenlist[i].Ip, @"0*(\d+)", "$1");
            }
            Screenlist = new ObservableCollection<ScreenProtoModel>(orderModels);
        }

        /// <summary>
        /// 从大到小进行排序
        /// IP
        /// </summary>
        private void IPDES()
        {
            // Uses the same padding, sort and restore as IPASC, then reverses the order.
            for (int i = 0; i < Screenlist.Count(); i++)
            {
                Screenlist[i].Ip
                    = Regex.Replace(Screenlist[i].Ip, @"(\d+)", "00$1");
                Screenlist[i].Ip
                    = Regex.Replace(Screenlist[i].Ip, @"0*(\d{3})", "$1");
            }
            List<ScreenProtoModel> orderModels = new List<ScreenProtoModel>(Screenlist);
            orderModels.Sort(IPComparer.Default.Compare);
            for (int i = 0; i < Screenlist.Count(); i++)
            {
                Screenlist[i].Ip = Regex.Replace(Screenlist[i].Ip, @"0*(\d+)", "$1");
            }
            List<ScreenProtoModel> orderModelsByDesc = new List<ScreenProtoModel>();
            // Inserting each item at index 0 reverses the ascending list, so [a, b, c] becomes [c,
            // b, a]; screens that compare equal also end up in reverse order.
            foreach (var item in orderModels)
            {
                orderModelsByDesc.Insert(0, item);
            }
            Screenlist = new ObservableCollection<ScreenProtoModel>(orderModelsByDesc);
        }

        public void LoadScreenlist()
        {
            DBLoader loader = new DBLoader();
            List<ScreenProto> screenlistByDB = loader.Load();
            List<ScreenProtoModel> ScreenProtoModelList = new List<ScreenProtoModel>();
            foreach (var item in screenlistByDB)
            {
                ScreenProtoModel model = new ScreenProtoModel(item);
                // Every loaded screen starts OFFLINE. SearchScreenUpdate later revives screens
                // that search has seen recently.
                model.State = ScreenStateEnum.OFFLINE;
                // Screens with no Alias are left out of both lists but still get a function-config
                // entry below.
                if (!string.IsNullOrEmpty(model.Alias))
                {
                    ScreenProtoModelList.Add(model);
                }
                SupportedFunctionConfig sfConfig = null;
                // Unreadable FunctionConfig text falls back to a new SupportedFunctionConfig
                // instead of failing the load.
                try
                {
                    sfConfig = iJsonConvert.DeserializeObject<SupportedFunctionConfig>(model.FunctionConfig);
                }
                catch{}
                if (sfConfig == null)
                {
                    sfConfig = new SupportedFunctionConfig();
                }
                // Each call appends entries, and nothing here removes earlier entries for the same
                // Sn, so loading twice lists each Sn twice in SFConfigItemList.
                Global.ConfigFileManager.SFConfigs.SFConfigItemList.Add(new SFConfigItem
                {
                    Sn = model.Sn,
                    SFConfig = sfConfig
                }); ;
            }
            DispatcherHelper.Invoke(() =>
            {
                Screenlist = new ObservableCollection<ScreenProtoModel>(ScreenProtoModelList);
                // ToList makes SearchScreenlist a separate list built from CopyObject's result.
                // Unlike Add, SearchText does not filter either list here.
                SearchScreenlist = iJsonConvert.CopyObject<List<ScreenProtoModel>>(ScreenProtoModelList).ToList<ScreenProtoModel>();
            });
        }

        public void LogOutScreenlist()
        {
            // Only State changes. The counters are not recomputed, no resort is scheduled, and
            // SysScreenState and the weak-password flags are left as they were.
            foreach (var item in Screenlist)
            {
                DispatcherHelper.Invoke(() =>
                {
                    item.State = ScreenStateEnum.OFFLINE;
                });
            }
        }
    }
}
