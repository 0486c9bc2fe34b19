/*
 * Fills a device-control header with a terminal's alias, the PC's local time and the terminal's
 * own time. UpDeviceControlHeadView resets the fields and builds a localized time-zone list for
 * the terminal's platform. Only for a logged-in terminal does it read that terminal's config to
 * set IsGuideToUpgrade and request the terminal's time and zone. OnGetTerminalTimeSuccess then
 * turns the UTC milliseconds into a time and picks the reported zone, falling back to London when
 * the zone is unknown. It adds that zone's offset through AddZoneOffsetTime, while a failed
 * request shows "--". Both zone lists are shared state, so LoadTimeZone must run before the reply
 * is handled.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TimeManage;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TimeManage.Model;
using Evtavo.Platform.DAL.Player.Access.Sysset;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Time.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    public class UC_DeviceControlHeadViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the raw zone entries whose offsets and daylight flags AddZoneOffsetTime reads;
        /// TimeZoneList mirrors it by Id for display.
        /// </summary>
        private List<CustomeTimeZone> _originalTimeZoneList;
        private string _name;
        private string _localtime;
        private string _devicetime;
        private ObservableCollection<TimeZoneForUI> TimeZoneList = new ObservableCollection<TimeZoneForUI>();
        /// <summary>
        /// When true, the terminal's TimeOffsetValue is not added to its UTC milliseconds.
        /// </summary>
        private bool IsGuideToUpgrade = false;

        public UC_DeviceControlHeadViewModel()
        {
            Name = string.Empty;
            LocalTime = string.Empty;
            DeviceTime = string.Empty;
        }

        /// <summary>
        /// 加载时区列表
        /// </summary>
        /// <param name="plateform">平台类型</param>
        private void LoadTimeZone(string plateform)
        {
            // 清空
            TimeZoneList.Clear();
            // The zone set depends on the terminal's platform type.
            _originalTimeZoneList = TimeZoneTool.GetTimeZoneList(TimeZoneTool.GetDeviceTimeZoneType(plateform));
            // The "CurrentLanguage" setting picks the name column: ZH, JP, ES, FR or KR use their
            // localized names, and any other value shows the zone id. Each branch reads the
            // setting again.
            if (Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CurrentLanguage", 0) == "ZH")
            {
                foreach (var TimeZone in _originalTimeZoneList)
                {
                    TimeZoneList.Add(new TimeZoneForUI() { Id = TimeZone.TimeZoneID, Name = ($"({TimeZone.UTCOffset}) {TimeZone.ChineseName}"), Gmt = TimeZone.Offset });
                }
            }
            else if (Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CurrentLanguage", 0) == "JP")
            {
                foreach (var TimeZone in _originalTimeZoneList)
                {
                    TimeZoneList.Add(new TimeZoneForUI() { Id = TimeZone.TimeZoneID, Name = ($"({TimeZone.UTCOffset}) {TimeZone.JPName}"), Gmt = TimeZone.Offset });
                }
            }
            else if (Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CurrentLanguage", 0) == "ES")
            {
                foreach (var TimeZone in _originalTimeZoneList)
                {
                    TimeZoneList.Add(new TimeZoneForUI() { Id = TimeZone.TimeZoneID, Name = ($"({TimeZone.UTCOffset}) {TimeZone.ESName}"), Gmt = TimeZone.Offset });
                }
            }
            else if (Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CurrentLanguage", 0) == "FR")
            {
                foreach (var TimeZone in _originalTimeZoneList)
                {
                    TimeZoneList.Add(new TimeZoneForUI() { Id = TimeZone.TimeZoneID, Name = ($"({TimeZone.UTCOffset}) {TimeZone.FRName}"), Gmt = TimeZone.Offset });
                }
            }
            else if (Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CurrentLanguage", 0) == "KR")
            {
                foreach (var TimeZone in _originalTimeZoneList)
                {
                    TimeZoneList.Add(new TimeZoneForUI() { Id = TimeZone.TimeZoneID, Name = ($"({TimeZone.UTCOffset}) {TimeZone.KRName}"), Gmt = TimeZone.Offset });
                }
            }
            else
            {
                foreach (var TimeZone in _originalTimeZoneList)
                {
                    TimeZoneList.Add(new TimeZoneForUI() { Id = TimeZone.TimeZoneID, Name = ($"({TimeZone.UTCOffset}) {TimeZone.TimeZoneID}"), Gmt = TimeZone.Offset });
                }
            }
        }

        /// <summary>
        /// 更新设备控制界面头部信息
        /// </summary>
        /// <param name="screen">终端</param>
        public void UpDeviceControlHeadView(ScreenProtoModel screen)
        {
            if (screen == null)
                return;
            Name = screen.Alias;
            LocalTime = string.Empty;
            DeviceTime = string.Empty;
            LoadTimeZone(screen.Platform);
            if ( screen.State == Evtavo.Platform.Enums.ScreenStateEnum.LOGIN)
            {
                // The config is matched by Sn. With no match, IsGuideToUpgrade stays false.
                IsGuideToUpgrade = false;
                var sFConfigModel = Evtavo.Platform.Global.ConfigFileManager.SFConfigs.SFConfigItemList.FirstOrDefault(x => x?.Sn == screen.Sn);
                if (sFConfigModel != null)
                {
                    // Only a config that supports time control can turn IsGuideToUpgrade on, and
                    // it does so when DayLightOffset is false.
                    if (sFConfigModel.SFConfig.ConfigInfo.TimeControl.IsSupport)
                    {
                        IsGuideToUpgrade = !sFConfigModel.SFConfig.ConfigInfo.TimeControl.DayLightOffset;
                    }
                }
                // The local time is captured once here and does not update afterwards.
                LocalTime = DateTime.Now.ToString();
                GetTerminalTime(screen.Sn);
            }
        }

        /// <summary>
        /// 获取终端当前时间
        /// </summary>
        /// <param name="sn">终端序列号</param>
        private void GetTerminalTime(string sn)
        {
            var sysset = new Evtavo.Platform.DAL.Player.Access.Sysset.Sysset();
            // The terminal must be in ScreenProtoStore, since its Ip, HTTPS port and token are
            // read right away.
            Evtavo.Platform.BLL.Screen.ScreenProtoModel terminal = ScreenProtoStore.GetInstance().GetScreen(sn);
            // The request is asynchronous; DeviceTime is filled later by one of the two callbacks
            // below.
            sysset.GetZone(sn, terminal.Ip, terminal.TerminalEntrancePortHttps, terminal.token, OnGetTerminalTimeSuccess, OnGetTerminalTimeFailed);
        }

        /// <summary>
        /// 获取终端当前时间失败
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void OnGetTerminalTimeFailed(string arg1, int arg2)
        {
            // The error details are ignored; any failure shows "--".
            DeviceTime = "--";
        }


        /// <summary>
        /// 获取终端当前时间成功
        /// </summary>
        /// <param name="obj"></param>
        private void OnGetTerminalTimeSuccess(TimeAndZone obj)
        {
            TimeZoneForUI SelectedTimeZone;
            // TimeOffsetValue is scaled by 1000, as seconds to milliseconds: 3600 adds 3,600,000
            // ms, one hour, unless IsGuideToUpgrade is true.
            DateTime? nowTime = TimeStampTool.ConvertIntDateTime((obj.utcTimeMillis + (IsGuideToUpgrade? 0 :  (obj.TimeOffsetValue * Convert.ToInt64(1000)))).ToString());
            // A zone id missing from the list falls back to "Europe/London", and First() then
            // requires that entry to exist.
            if (TimeZoneList.Where(x  => x.Id == obj.timeZone).Count() == 0)
            {
                SelectedTimeZone = TimeZoneList.Where(x => x.Id == "Europe/London").First();
            }
            else
            {
                SelectedTimeZone = TimeZoneList.Where(x => x.Id == obj.timeZone).First();
            }
            // The offset string comes from the raw entry with the selected Id, not from the
            // display copy.
            nowTime = AddZoneOffsetTime(nowTime, _originalTimeZoneList.Where(x => x.TimeZoneID == SelectedTimeZone.Id).First().Offset, SelectedTimeZone);
            DeviceTime = nowTime?.ToString();
        }

        /// <summary>
        /// 获取终端当前时间添加时区偏移量
        /// </summary>
        /// <param name="now">当前时间</param>
        /// <param name="offset">时间偏移量</param>
        /// <param name="SelectedTimeZone">被操作见</param>
        /// <returns>添加偏移量时间</returns>
        private DateTime? AddZoneOffsetTime(DateTime? now, string offset, TimeZoneForUI SelectedTimeZone)
        {
            // The first three characters are dropped, leaving a sign at [0], hours at [1..2] and
            // minutes at [4..5]. For "GMT+05:30" this gives "+05:30", hour = 5 + 30/60 = 5.5, and
            // 5.5 hours are added.
            offset = offset.Substring(3);
            var hour = double.Parse(offset.Substring(1, 2)); //小时
            var minute = double.Parse(offset.Substring(4, 2)); //分钟
            hour += minute / 60; //变成小时
            // The sign applies to the whole value, so "-03:30" gives -3.5 hours, not -2.5.
            if (offset[0].ToString() == "-")
            {
                hour = hour * -1;
            }
            now = now?.AddHours(hour);
            var tz = _originalTimeZoneList.FirstOrDefault(r => r.TimeZoneID == SelectedTimeZone.Id);
            // For a zone whose entry is flagged as daylight time, one hour is taken back off after
            // the offset is added.
            if (tz != null && tz.IsDaylightTime) //本地实行夏日节约时间（夏令时）
            {
                now = now?.AddHours(-1);
            }
            return now;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, "Name");
            }
        }

        public string LocalTime
        {
            get
            {
                return _localtime;
            }
            set
            {
                SetProperty(ref _localtime, value, "LocalTime");
            }
        }

        public string DeviceTime
        {
            get
            {
                return _devicetime;
            }
            set
            {
                SetProperty(ref _devicetime, value, "DeviceTime");
            }
        }
    }
}
