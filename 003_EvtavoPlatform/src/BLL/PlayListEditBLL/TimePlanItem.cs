/*
 * Wraps one time constraint as an editable row of a time plan, holding its weekday set and start
 * and end times as "HH:mm" strings. The constraints constructor parses the stored values into
 * these properties. The item listens to its own change notifications, so edits to PageWeek,
 * StartTime and EndTime are written straight back into the wrapped constraints object. The time
 * setters refuse a start later than the end and show an error tip instead; the plain constructor
 * sets only the index and flags and attaches no constraint.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.ComponentModel;
using System.Windows;

namespace Evtavo.Platform.BLL.PlayListEditBLL
{
    public class TimePlanItem : ViewModelBase
    {
        private constraints _data;
        /// <summary>
        /// Setting PageWeek here goes through the property, so its change handler already rewrites
        /// cron[0] from the parsed weekdays. The times go into the fields and cause no write-back
        /// unless the end fails to parse.
        /// </summary>
        public TimePlanItem(string elementIndex,constraints data) :
            this(elementIndex, 24)
        {
            _data = data;
            PageWeek = WeekEnumHelper.GetWeekByAllDayCorn(data.cron[0]);

            //这里只处理显示数据，所以不用担心Data时间信息
            int index = data.startTime.IndexOf('T');
            int end = data.startTime.IndexOf('Z');
            // Takes the text between T and Z, the time of day, and reformats it as HH:mm.
            _startTime = DateTime.Parse(data.startTime.Substring(index + 1, end - index - 1)).ToString("HH:mm");
            string endTime = data.endTime.Split('T')[1].Split('Z')[0];
            try
            {
                _endTime = DateTime.Parse(endTime).ToString("HH:mm");
            }
            catch (Exception )//解析 24:00 会报错
            {
                // The setter reads "1.00:00:00" as one full day, so the check against the start
                // passes and the change handler saves the end in the 24:00 form via GetDate24Time.
                EndTime = "1.00:00:00";
            }
           
        }

        public TimePlanItem(string elementIndex, int listMaxCount = 24, bool canAddElement = true, bool canDeleteElement = true)
        {
            PropertyChanged += ModelPropertyChanged;
            _elementIndex = elementIndex;
            _canAddElement = canAddElement;
            _canDeleteElement = canDeleteElement;
        
            _pageWeek = WeekEnum.EveryDay;
            if (elementIndex == "1")
            {
                _isFirstElement = true;
            }
        }

        /// <summary>
        /// Keeps _data in step with the bound properties; the date part of startTime and endTime is
        /// kept and only the time after it changes.
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsFirstElement":
                    break;
                case "ElementIndex":
                    // IsFirstElement mirrors whether the index equals "1", as the constructor
                    // does.
                    if (ElementIndex == "1")
                    {
                        IsFirstElement = true;
                    }
                    else
                    {
                        IsFirstElement = false;
                    }
                    break;
                case "PageWeek":
                    _data.cron[0] = WeekEnumHelper.GetAllDayWeekCorn(PageWeek);
                    break;
                case "StartTime":
                    _data.startTime = DateTimeHelper.GetDateTime(DateTime.Parse(_data.startTime.Split('T')[0] + " " + StartTime));
                        break;
                case "EndTime":
                    TimeSpan endTimeData;
                    // The text 24:00 is mapped to one full day by hand. Any value of a day or more
                    // is saved with GetDate24Time on the end date, and shorter values are joined
                    // to the date as "date HH:mm".
                    if (EndTime=="24:00")
                    {                        
                        endTimeData = new TimeSpan(1,0,0,0);
                    }
                    else
                    {                      
                        endTimeData = TimeSpan.Parse(EndTime);
                    }

                    if (new TimeSpan(1,0,0,0)<= endTimeData)
                    {
                        _data.endTime = DateTimeHelper.GetDate24Time(DateTime.Parse(_data.endTime.Split('T')[0]));
                    }
                    else
                    {                       
                        _data.endTime = DateTimeHelper.GetDateTime(DateTime.Parse(_data.endTime.Split('T')[0] + " " + EndTime));
                    }

                    break;
                default:
                    break;
            }
        }

        private string _elementIndex;
        /// <summary>
        /// 记录当前数据元素所在时间段的 index
        /// </summary>
        public string ElementIndex
        {
            get { return _elementIndex; }
            set { SetProperty(ref _elementIndex, value); }
        }

        private bool _isFirstElement;
        /// <summary>
        /// 是否是第一个时间段数据
        /// </summary>
        public bool IsFirstElement
        {
            get { return _isFirstElement; }
            set { SetProperty(ref _isFirstElement, value); }
        }

        private bool _canAddElement;
        /// <summary>
        /// 是否允许添加新的时间段，暂时无用
        /// </summary>
        public bool CanAddElement
        {
            get { return _canAddElement; }
            set { SetProperty(ref _canAddElement, value); }
        }

        private bool _canDeleteElement;
        /// <summary>
        /// 是否允许删除改时间段，暂时无用
        /// </summary>
        public bool CanDeleteElement
        {
            get { return _canDeleteElement; }
            set { SetProperty(ref _canDeleteElement, value); }
        }

        private WeekEnum _pageWeek;
        public WeekEnum PageWeek
        {
            get { return _pageWeek; }
            set { SetProperty(ref _pageWeek, value); }
        }

        private string _startTime;
        public string StartTime
        {
            get { return _startTime; }
            set
            {
                //数据检测
                string tempValue = _startTime;
                // The end counts as a full day when it is "24:00". A start after the end is
                // rejected by putting the old value back while equal times are allowed, and the
                // tip is shown later on the UI dispatcher. Example: with end 10:00, setting 11:00
                // keeps the previous start.
                TimeSpan endTimeData = EndTime == "24:00" ? new TimeSpan(1, 0, 0, 0) : TimeSpan.Parse(EndTime);
                if (TimeSpan.Parse(value)> endTimeData)
                {
                    value = tempValue;
                   
                    Application.Current.Dispatcher.InvokeAsync(() => { WaitingBox.ShowResource("UC_MediaLogViewModel_ErrorDateTips", 2, 5); });
                }
                SetProperty(ref _startTime, value);
            }
        }

        private string _endTime;
        public string EndTime
        {
            get { return _endTime; }
            set
            {
                string tempValue = _endTime;
                TimeSpan dataTime=new TimeSpan();
                // Mirrors the start check from the other side: an end earlier than StartTime is
                // reverted and the tip shown, so StartTime must already hold a parseable time
                // before an end is set.
                if (value=="24:00")
                {
                    dataTime = new TimeSpan(1, 0, 0, 0);
                }
                else
                {
                    dataTime = TimeSpan.Parse(value);
                }

                if (TimeSpan.Parse(StartTime) > dataTime)
                {
                    value = tempValue;

                    Application.Current.Dispatcher.InvokeAsync(() => { WaitingBox.ShowResource("UC_MediaLogViewModel_ErrorDateTips", 2, 5); });
                }
                SetProperty(ref _endTime, value);
            }
        }
    }
}
