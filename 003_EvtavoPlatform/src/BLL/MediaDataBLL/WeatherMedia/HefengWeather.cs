/*
 * Fetches weather for one WeatherMediaInfo from a web endpoint and writes formatted results back
 * into that object. GetWeatherInfoFromHefeng chooses a wind field from the city code and language
 * and sends the request on a background task. It then hands the response to OnGetResultFromhf,
 * which fills weather, temperatures, wind and humidity in Celsius, converts them with ConvertCToF
 * for Fahrenheit display, and calls UpdateSign. The raw Celsius strings are also stored under the
 * hefeng source in the shared ConfigFileManager.SrcValueOfWeather list. ConvertFToC copies them
 * back when the unit switches to Celsius, so it has nothing to restore until a response has
 * arrived.
 */
using System;
using System.Linq;
using System.Threading.Tasks;


using Evtavo.Platform.Global;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.Model.JsonModel.WeatherMedia;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Configs;
using Evtavo.Platform.Enums;

namespace Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia
{
    public class HefengWeather
    {
        /// <summary>
        /// Unit and separator for range strings such as "3℃~12℃". ConvertCToF splits on CONNECTOR
        /// and drops the final unit character of each part.
        /// </summary>
        private const string CEL = "℃";
        private const string FAH = "℉";
        private const char CONNECTOR = '~';

        /// <summary>
        /// Replaced by each response, so after OnGetResultFromhf it holds the last reply as parsed.
        /// </summary>
        private WeatherAboutVnnox _weatherAboutVnnox = null;
        private WeatherMediaInfo _weatherMediaInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="weatherMediaInfo"></param>
        public HefengWeather(WeatherMediaInfo weatherMediaInfo)
        {
            _weatherAboutVnnox = new WeatherAboutVnnox();
            _weatherMediaInfo = weatherMediaInfo;
        }

        /// <summary>
        /// 获取天气信息
        /// </summary>
        public void GetWeatherInfoFromHefeng()
        {
            TaskAsyncHelper.RunAsync(() =>
            {
                // An empty or null city code sends no request and leaves the media unchanged.
                if (_weatherMediaInfo.CityNewCode != "" && _weatherMediaInfo.CityNewCode != null)
                {
                    string windType = "";
                    // CN city codes with a Chinese language ask for wind_sc, and every other case
                    // asks for wind_spd. OnGetResultFromhf repeats this test to pick the Wind or
                    // Windspeed field. The code needs at least two characters, since Substring(0,
                    // 2) throws otherwise.
                    if (_weatherMediaInfo.CityNewCode.Substring(0, 2) == "CN" && (_weatherMediaInfo.Language == "ZH" || _weatherMediaInfo.Language == "zh_cn"))
                        windType = "wind_sc";
                    else
                        windType = "wind_spd";
                    _weatherMediaInfo.WindType = windType;
                    // The inner task is started but not awaited, so the outer lambda returns at
                    // once. OnGetResultFromhf later runs on a thread-pool thread and writes to the
                    // media from there.
                    System.Threading.Tasks.Task.Run(async () =>
                    {
                        var result = await HttpRequestHelper.HttpGetRequestAsync(URLManager.URLModel.WeatherURLModel.WeatherGet + "?city=" + _weatherMediaInfo.CityNewCode + "&lang=" + _weatherMediaInfo.Language + "&wind_type=" + windType, null);
                        OnGetResultFromhf(result);
                    });
                }
            });
        }

        /// <summary>
        /// 将华氏度转换成摄氏度显示
        /// </summary>
        public void ConvertFToC()
        {
            // Acts only for Celsius display. It restores the cached Celsius strings from the first
            // hefeng entry instead of converting text. If the list is null or has no such entry,
            // it does nothing, not even UpdateSign.
            if (_weatherMediaInfo.TemperatureUnit == TemperatureUnit.Celsius)//将华氏度转换成摄氏度
            {
                if (ConfigFileManager.SrcValueOfWeather.WSrcValueList != null)
                {
                    foreach (SrcValueOfWeatherItem obj in ConfigFileManager.SrcValueOfWeather.WSrcValueList)
                    {
                        if (obj.WeatherSource == WeatherSourceEnum.hefeng)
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

        /// <summary>
        /// Expects Celsius text with each part ending in one unit character, e.g. temperature
        /// "-5℃~10℃" and curtemp "7℃". It rewrites Temperature and CurTemperature only for
        /// Fahrenheit display and calls UpdateSign in every case. Feeding it its own output would
        /// treat Fahrenheit numbers as Celsius.
        /// </summary>
        public void ConvertCToF(string temperature, string curtemp)
        {
            if (_weatherMediaInfo.TemperatureUnit == TemperatureUnit.Fahrenheit)//将摄氏度转换成华氏度
            {
                string[] _aTemperature = temperature.Split(CONNECTOR);
                string weatherTemperature1;
                string weatherTemperature2;

                try
                {
                    // For a negative part, Substring(1, Count - 2) strips the minus and the unit,
                    // so "-5℃" gives 5; 32 - 5 × 1.8 = 23 is not below zero, giving "23". For
                    // "-20℃", 32 - 36 is negative, so the text is "-" plus 36 - 32, giving "-4". A
                    // positive part such as "10℃" gives 10 × 1.8 + 32 = 50.
                    if (_aTemperature[0][0] == '-')
                    {
                        if (32 - Convert.ToInt32((_aTemperature[0].Substring(1, _aTemperature[0].Count() - 2))) * 1.8 < 0) //防止出现负数摄氏度
                            weatherTemperature1 = "-" + DoubleToInt(Convert.ToInt32((_aTemperature[0].Substring(1, _aTemperature[0].Count() - 2))) * 1.8 - 32).ToString();
                        else//防止出现“-0”
                            weatherTemperature1 = DoubleToInt(32 - Convert.ToInt32((_aTemperature[0].Substring(1, _aTemperature[0].Count() - 2))) * 1.8).ToString();
                    }
                    else
                        weatherTemperature1 = DoubleToInt(Convert.ToInt32(_aTemperature[0].Substring(0, _aTemperature[0].Count() - 1)) * 1.8 + 32).ToString();
                }
                catch (Exception)
                {
                    // Any failure, such as a non-numeric or empty part, blanks only this bound
                    // instead of aborting the conversion.
                    weatherTemperature1 = "";
                }

                try
                {
                    // Same conversion for the upper bound. Text without CONNECTOR throws on index
                    // 1 here, so "10℃" alone becomes "50℉~℉".
                    if (_aTemperature[1][0] == '-')
                    {
                        if (32 - Convert.ToInt32((_aTemperature[1].Substring(1, _aTemperature[1].Count() - 2))) * 1.8 < 0) //防止出现负数摄氏度
                            weatherTemperature2 = "-" + DoubleToInt(Convert.ToInt32((_aTemperature[1].Substring(1, _aTemperature[1].Count() - 2))) * 1.8 - 32).ToString();
                        else
                            weatherTemperature2 = (32 - DoubleToInt(Convert.ToInt32((_aTemperature[1].Substring(1, _aTemperature[1].Count() - 2))) * 1.8)).ToString();
                    }
                    else
                        weatherTemperature2 = DoubleToInt(Convert.ToInt32(_aTemperature[1].Substring(0, _aTemperature[1].Count() - 1)) * 1.8 + 32).ToString();
                }
                catch (Exception)
                {
                    weatherTemperature2 = "";
                }
                _weatherMediaInfo.Temperature = weatherTemperature1 + FAH + CONNECTOR + weatherTemperature2 + FAH;

                try
                {
                    if (curtemp[0] == '-')
                    {
                        if (32 - Convert.ToInt32((curtemp.Substring(1, curtemp.Count() - 2))) * 1.8 < 0) //防止出现负数摄氏度
                            _weatherMediaInfo.CurTemperature = "-" + DoubleToInt(Convert.ToInt32((curtemp.Substring(1, curtemp.Count() - 2))) * 1.8 - 32).ToString() + FAH;
                        else
                            _weatherMediaInfo.CurTemperature = DoubleToInt(32 - Convert.ToInt32((curtemp.Substring(1, curtemp.Count() - 2))) * 1.8).ToString() + FAH;
                    }
                    else
                    {
                        // Rounding before adding 32 gives the same integer as rounding after,
                        // since 32 is whole. For example, "7℃" gives 12.6, rounded to 13, then
                        // 45℉.
                        var temp = DoubleToInt(Convert.ToInt32(curtemp.Substring(0, curtemp.Count() - 1)) * 1.8) + 32;
                        _weatherMediaInfo.CurTemperature = temp + FAH;
                    }
                }
                catch (Exception)
                {
                    // A bad current value blanks CurTemperature entirely, with no unit character.
                    _weatherMediaInfo.CurTemperature = "";
                }
            }
            _weatherMediaInfo.UpdateSign();
        }

        /// <summary>
        /// 回应
        /// </summary>
        /// <param name="obj"></param>
        private void OnGetResultFromhf(string obj)
        {
            // Anything other than a parsed reply with code 21000001 leaves every media field as it
            // was.
            _weatherAboutVnnox = JsonConvert.iJsonConvert.DeserializeObject<WeatherAboutVnnox>(obj);
            if (_weatherAboutVnnox != null && _weatherAboutVnnox.Code == 21000001)
            {
                _weatherMediaInfo.Weather = _weatherAboutVnnox.Weather.WeatherValue;
                // Built from the reply's minimum then maximum, so 3 and 12 give "3℃~12℃". This
                // Celsius text is what ConvertCToF parses.
                _weatherMediaInfo.Temperature = _weatherAboutVnnox.Weather.MinTemp + CEL + CONNECTOR + _weatherAboutVnnox.Weather.MaxTemp + CEL;
                // Uses the same test as the request, so the wind text matches the field asked for.
                // Chinese-language CN cities get a level with the localized "Level" resource;
                // everything else gets a speed in km/h.
                if (_weatherMediaInfo.CityNewCode != null && _weatherMediaInfo.CityNewCode != "" && _weatherMediaInfo.CityNewCode.Substring(0, 2) == "CN" && (_weatherMediaInfo.Language == "ZH" || _weatherMediaInfo.Language == "zh_cn"))
                    _weatherMediaInfo.WindPower = _weatherAboutVnnox.Weather.WindDirection + " " + _weatherAboutVnnox.Weather.Wind + ResourceDictionaryManager.GetResource("Level");
                else
                    _weatherMediaInfo.WindPower = _weatherAboutVnnox.Weather.WindDirection + " " + _weatherAboutVnnox.Weather.Windspeed + "km/h";
                _weatherMediaInfo.Humidity = _weatherAboutVnnox.Weather.Humidity + "%";
                _weatherMediaInfo.CurTemperature = _weatherAboutVnnox.Weather.Temperature + CEL;

                // Overwrites the Celsius strings just set; Celsius display keeps them unchanged.
                if (_weatherMediaInfo.TemperatureUnit == TemperatureUnit.Fahrenheit)//将摄氏度转换成华氏度
                {
                    ConvertCToF(_weatherMediaInfo.Temperature, _weatherMediaInfo.CurTemperature);
                }

                _weatherMediaInfo.UpdateSign();
                // The unconverted Celsius strings are cached so ConvertFToC can restore them
                // without another request. The entry is keyed only by source, so every
                // HefengWeather instance shares it and the latest reply wins. The first hefeng
                // entry is updated in place, a new one is added only when none exists, and nothing
                // is cached when the list is null.
                if (ConfigFileManager.SrcValueOfWeather.WSrcValueList != null)
                {
                    foreach (SrcValueOfWeatherItem obj1 in ConfigFileManager.SrcValueOfWeather.WSrcValueList)
                    {
                        if (obj1.WeatherSource == WeatherSourceEnum.hefeng)
                        {
                            obj1.SrcTemperature = _weatherAboutVnnox.Weather.MinTemp + CEL + CONNECTOR + _weatherAboutVnnox.Weather.MaxTemp + CEL;
                            obj1.SrcCurtempe = _weatherAboutVnnox.Weather.Temperature + CEL;
                            return;
                        }
                    }
                    ConfigFileManager.SrcValueOfWeather.WSrcValueList.Add(new SrcValueOfWeatherItem()
                    {
                        WeatherSource = WeatherSourceEnum.hefeng,
                        SrcTemperature = _weatherAboutVnnox.Weather.MinTemp + CEL + CONNECTOR + _weatherAboutVnnox.Weather.MaxTemp + CEL,
                        SrcCurtempe = _weatherAboutVnnox.Weather.Temperature + CEL
                    });
                }

            }
        }

        /// <summary>
        /// Rounds half up by text. It formats with invariant culture, splits at the point, and adds
        /// one to the whole part when the first decimal digit is 5 or more, so 23.4 gives 23 and
        /// 26.6 gives 27. A value without a point returns its whole part. For a negative value the
        /// added one moves toward zero, so -2.5 gives -1.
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
                return Convert.ToInt32(_temp[0]);
        }
    }
}
