/*
 * Fetches weather for one WeatherMediaInfo through WeatherFromYahoo and writes the results into
 * it. GetWeatherInfoFromYahoo hands LoadYahooWeather to TaskAsyncHelper.RunAsync. On a successful
 * fetch, SetWeatherInfo copies the source strings into the media, converts them with ConvertFToC
 * for Celsius display, and calls UpdateSign. It then caches the unconverted strings under the
 * yahoo source in the shared ConfigFileManager.SrcValueOfWeather list. ConvertCToF does no
 * arithmetic: it copies those cached strings back for Fahrenheit display, so it has an effect only
 * after a fetch has stored them.
 */
using System;
using System.Linq;

using Nova.Net;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.JsonModel.WeatherMedia;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Configs;
using Evtavo.Platform.Enums;

namespace Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia
{
    public class YahooWeather
    {
        #region 全局变量
        /// <summary>
        /// Celsius unit for the strings ConvertFToC builds. Fahrenheit display reuses the source
        /// text as delivered, so no Fahrenheit unit is needed here.
        /// </summary>
        private const string CEL = "℃";

        private const char CONNECTOR = '~';

        /// <summary>
        /// Filled by WeatherFromYahoo.GetWeather through ref; SetWeatherInfo and the cache read its
        /// strings.
        /// </summary>
        private WeatherInfo _weatherInfo;

        private WeatherMediaInfo _weatherMediaInfo;

        #endregion

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="weatherMediaInfo"></param>
        public YahooWeather(WeatherMediaInfo weatherMediaInfo)
        {
            _weatherInfo = new Nova.Net.WeatherInfo();
            _weatherMediaInfo = weatherMediaInfo;
        }

        /// <summary>
        /// 获取天气信息
        /// </summary>
        public void GetWeatherInfoFromYahoo()
        {
            TaskAsyncHelper.RunAsync(LoadYahooWeather);
        }

        /// <summary>
        /// 将华氏度转换成摄氏度显示
        /// </summary>
        public void ConvertFToC(string temperature, string curtemp)
        {
            // Treats both arguments as Fahrenheit text whose last character is a unit, e.g.
            // "-4℉~50℉" and "41℉". It rewrites Temperature and CurTemperature in Celsius only for
            // Celsius display, and UpdateSign runs either way.
            if (_weatherMediaInfo.TemperatureUnit == TemperatureUnit.Celsius)//将华氏度转换成摄氏度
            {
                string[] _aTemperature = temperature.Split(CONNECTOR);
                string weatherTemperature1;
                string weatherTemperature2;

                try
                {
                    // A leading minus is stripped along with the unit, the value is computed as (x
                    // + 32) / 1.8, and the sign is put back, so "-4℉" gives 20 and then "-20".
                    // Otherwise x above 32 gives (x - 32) / 1.8, so 50 gives 10. An x of 32 or
                    // less gives "-" plus (32 - x) / 1.8, so 23 gives "-5".
                    if (_aTemperature[0][0] == '-')
                        weatherTemperature1 = "-" + DoubleToInt((Convert.ToInt32(_aTemperature[0].Substring(1, _aTemperature[0].Count() - 2)) + 32) / 1.8).ToString();
                    else
                    {
                        if (Convert.ToInt32(_aTemperature[0].Substring(0, _aTemperature[0].Count() - 1)) - 32 > 0)
                            weatherTemperature1 = DoubleToInt((Convert.ToInt32(_aTemperature[0].Substring(0, _aTemperature[0].Count() - 1)) - 32) / 1.8).ToString();
                        else
                            weatherTemperature1 = "-" + DoubleToInt((32 - Convert.ToInt32(_aTemperature[0].Substring(0, _aTemperature[0].Count() - 1))) / 1.8).ToString();
                    }
                }
                catch (Exception)
                {
                    // A part that fails to parse, or is missing because there is no CONNECTOR,
                    // becomes blank while the rest still converts.
                    weatherTemperature1 = "";
                }
                try
                {
                    if (_aTemperature[1][0] == '-')
                        weatherTemperature2 = "-" + DoubleToInt((Convert.ToInt32(_aTemperature[1].Substring(1, _aTemperature[1].Count() - 2)) + 32) / 1.8).ToString();
                    else
                    {
                        if (Convert.ToInt32(_aTemperature[1].Substring(0, _aTemperature[1].Count() - 1)) - 32 > 0)
                            weatherTemperature2 = DoubleToInt((Convert.ToInt32(_aTemperature[1].Substring(0, _aTemperature[1].Count() - 1)) - 32) / 1.8).ToString();
                        else
                            weatherTemperature2 = "-" + DoubleToInt((32 - Convert.ToInt32(_aTemperature[1].Substring(0, _aTemperature[1].Count() - 1))) / 1.8).ToString();
                    }
                }
                catch (Exception)
                {
                    weatherTemperature2 = "";
                }
                _weatherMediaInfo.Temperature = weatherTemperature1 + CEL + CONNECTOR + weatherTemperature2 + CEL;
                try
                {
                    // The current temperature follows the same three cases; for example "41℉"
                    // gives (41 - 32) / 1.8 = 5, so "5℃". A failure blanks the field.
                    if (curtemp[0] == '-')
                    {
                        _weatherMediaInfo.CurTemperature = "-" + DoubleToInt((Convert.ToInt32(curtemp.Substring(1, curtemp.Count() - 2)) + 32) / 1.8).ToString() + CEL;
                    }
                    else
                    {
                        if (Convert.ToInt32(curtemp.Substring(0, curtemp.Count() - 1)) - 32 > 0)
                            _weatherMediaInfo.CurTemperature = DoubleToInt((Convert.ToInt32(curtemp.Substring(0, curtemp.Count() - 1)) - 32) / 1.8).ToString() + CEL;
                        else
                            _weatherMediaInfo.CurTemperature = "-" + DoubleToInt((32 - Convert.ToInt32(curtemp.Substring(0, curtemp.Count() - 1))) / 1.8).ToString() + CEL;
                    }
                }
                catch (Exception)
                {
                    _weatherMediaInfo.CurTemperature = "";
                }

            }
            _weatherMediaInfo.UpdateSign();
        }

        /// <summary>
        /// 将摄氏度转换成华氏度显示
        /// </summary>
        public void ConvertCToF()
        {
            // Acts only for Fahrenheit display. It restores the first cached yahoo strings, which
            // SetWeatherInfo stored unconverted. If the list is null or has no such entry, it does
            // nothing, not even UpdateSign.
            if (_weatherMediaInfo.TemperatureUnit == TemperatureUnit.Fahrenheit)//将摄氏度转换成华氏度
            {
                if (ConfigFileManager.SrcValueOfWeather.WSrcValueList != null)
                {
                    foreach (SrcValueOfWeatherItem obj in ConfigFileManager.SrcValueOfWeather.WSrcValueList)
                    {
                        if (obj.WeatherSource == WeatherSourceEnum.yahoo)
                        {
                            _weatherMediaInfo.Temperature = obj.SrcTemperature;
                            _weatherMediaInfo.CurTemperature = obj.SrcCurtempe;
                            _weatherMediaInfo.UpdateSign();
                            return;
                        }
                    }
                }
            }
        }

        #region 辅助方法

        /// <summary>
        /// 设置天气信息到媒体中
        /// </summary>
        private void SetWeatherInfo()
        {
            _weatherMediaInfo.Weather = _weatherInfo.Weather;
            // Apostrophes are removed from the weather and wind text before display.
            _weatherMediaInfo.Weather = _weatherMediaInfo.Weather.Replace("'", "");
            _weatherMediaInfo.WindPower = _weatherInfo.Wind;
            _weatherMediaInfo.WindPower = _weatherMediaInfo.WindPower.Replace("'", "");
            // Humidity is copied as delivered. Both temperatures are first set to the source
            // strings, so Fahrenheit display needs no further step.
            _weatherMediaInfo.Humidity = _weatherInfo.CurrentHumidity;
            _weatherMediaInfo.Temperature = _weatherInfo.Temperature;
            _weatherMediaInfo.CurTemperature = _weatherInfo.CurrentTemperature;

            // Celsius display converts from the raw _weatherInfo strings, not from the media
            // fields just set.
            if (_weatherMediaInfo.TemperatureUnit == TemperatureUnit.Celsius)
            {
                ConvertFToC(_weatherInfo.Temperature, _weatherInfo.CurrentTemperature);
            }
            _weatherMediaInfo.UpdateSign();
            // Caching the raw strings lets ConvertCToF restore them without refetching. The entry
            // is keyed only by source, so all YahooWeather instances share it. The first yahoo
            // entry is updated in place, one is appended only when none exists, and a null list
            // caches nothing.
            if (ConfigFileManager.SrcValueOfWeather.WSrcValueList != null)
            {
                foreach (var obj in ConfigFileManager.SrcValueOfWeather.WSrcValueList)
                {
                    if (obj.WeatherSource == WeatherSourceEnum.yahoo)
                    {
                        obj.SrcTemperature = _weatherInfo.Temperature;
                        obj.SrcCurtempe = _weatherInfo.CurrentTemperature;
                        return;
                    }
                }
                ConfigFileManager.SrcValueOfWeather.WSrcValueList.Add(new SrcValueOfWeatherItem()
                {
                    WeatherSource = WeatherSourceEnum.yahoo,
                    SrcTemperature = _weatherInfo.Temperature,
                    SrcCurtempe = _weatherInfo.CurrentTemperature
                });
            }
        }

        /// <summary>
        /// Same text-based half-up rounding as in HefengWeather: 2.8 gives 3, 2.2 gives 2, and a
        /// whole value such as 3 has no point and returns as is.
        /// </summary>
        private int DoubleToInt(Double value)
        {
            string[] _temp = value.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
            if (_temp.Count() > 1)
            {
                var temp = _temp[1].Substring(0, 1);
                if (Convert.ToInt32(temp) >= 5)
                    return Convert.ToInt32(_temp[0]) + 1;
                else
                    return Convert.ToInt32(_temp[0]);
            }
            else
            {
                return Convert.ToInt32(_temp[0]);
            }
        }

        #endregion

        #region 获取雅虎天气
        private void LoadYahooWeather()
        {
            string errorCode = null;
            // An empty or null city code skips the fetch, and a false return from GetWeather
            // leaves the media unchanged.
            if (_weatherMediaInfo.CityNewCode != "" && _weatherMediaInfo.CityNewCode != null)
            {
                if (WeatherFromYahoo.GetWeather(_weatherMediaInfo.CityNewCode, true, ref _weatherInfo, ref errorCode))
                {
                    SetWeatherInfo();
                }
            }
        }
        #endregion
    }
}
