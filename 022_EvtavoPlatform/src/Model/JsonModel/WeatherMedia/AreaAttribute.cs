/*
 * Holds a weather location as country, province, city, city code and county strings, all starting
 * empty, and lets one owner be told when that location changes. The object subscribes to its own
 * PropertyChanged in the constructor. When Country, Province, City or CityCode is reported as
 * changed, the handler invokes the single delegate stored in PropertyChangedAction, if one is set.
 * The finalizer removes the subscription and clears the delegate.
 */
using System;
using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using System.ComponentModel;

namespace Evtavo.Platform.Model.JsonModel.WeatherMedia
{
    /// <summary>
    /// 地区属性
    /// </summary>
    [Serializable]
    public class AreaAttribute : ViewModelBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AreaAttribute()
        {
            this.PropertyChanged += AreaAttribute_PropertyChanged;
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~AreaAttribute()
        {
            this.PropertyChanged -= AreaAttribute_PropertyChanged;
            if (PropertyChangedAction != null)
            {
                PropertyChangedAction = null;
            }
        }

        /// <summary>
        /// A single public delegate rather than an event: assigning it replaces any earlier
        /// callback, and JsonIgnore keeps it out of the JSON.
        /// </summary>
        [JsonIgnore]
        public Action PropertyChangedAction;

        private void AreaAttribute_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // County is not in this list, so changing only the county does not invoke the
                // callback.
                case nameof(Country):
                case nameof(Province):
                case nameof(City):
                case nameof(CityCode):
                    if (PropertyChangedAction != null)
                    {
                        PropertyChangedAction.Invoke();
                    }
                    break;
            }
        }

        /// <summary>
        /// Fields start as empty strings, so a new instance returns "" rather than null until null
        /// is assigned.
        /// </summary>
        private string _country = "";

        /// <summary>
        /// 国家
        /// </summary>
        [JsonProperty("country")]
        public string Country
        {
            get { return _country; }
            set
            {
                SetProperty(ref _country, value);
            }
        }

        private string _province = "";
        /// <summary>
        /// 省份
        /// </summary>
        [JsonProperty("province")]
        public string Province
        {
            get { return _province; }
            set
            {
                SetProperty(ref _province, value);
            }
        }

        private string _city = "";
        /// <summary>
        /// 城市
        /// </summary>
        [JsonProperty("city")]
        public string City
        {
            get { return _city; }
            set
            {
                SetProperty(ref _city, value);
            }
        }

        private string _cityCode = "";
        /// <summary>
        /// 城市代码
        /// </summary>
        [JsonProperty("cityCode")]
        public string CityCode
        {
            get { return _cityCode; }
            set
            {
                SetProperty(ref _cityCode, value);
            }
        }

        private string _county = "";
        /// <summary>
        /// 县
        /// </summary>
        [JsonProperty("county")]
        public string County
        {
            get { return _county; }
            set
            {
                SetProperty(ref _county, value);
            }
        }

        /// <summary>
        /// 初始化地区值
        /// </summary>
        private void InitialAreaValue()
        {

        }
    }
}
