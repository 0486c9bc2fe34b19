/*
 * Fills a shared WeatherMediaInfo with weather text for the chosen area and switches its
 * temperatures between Celsius and Fahrenheit. The constructor stores the WeatherMediaInfo and
 * passes it to a HefengWeather helper, so both write into the same object. GetWeatherValue blanks
 * the fields and, when the source is hefeng, lets that helper fetch; the yahoo source and any
 * other source do nothing. GetWeatherInfoFromChinaGov instead looks up a city code through
 * WeatherFromChinaWeatherGov and copies the result in through SetWeatherInfo, which converts to
 * Fahrenheit first when that unit is selected. Both fetch paths hand their work to
 * TaskAsyncHelper.RunAsync.
 */
using System;
using System.Linq;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.JsonModel.WeatherMedia;
using Evtavo.Platform.Source.JsonModel;
using Nova.Net;

namespace Evtavo.Platform.Model.Bll.MediaDataBLL.WeatherMedia
{
    public class GetWeatherInfoOnArea
    {
        /// <summary>
        /// Target of every fetch and conversion in this class; the same instance is given to the
        /// HefengWeather helper, so both see each other's writes.
        /// </summary>
        private WeatherMediaInfo _weatherMediaInfo;
        private WeatherAboutVnnox _weatherAboutVnnox;
        private Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia.HefengWeather _hefengWeather;
        public GetWeatherInfoOnArea(WeatherMediaInfo weatherMediaInfo)
        {
            _weatherMediaInfo = weatherMediaInfo;
            _weatherAboutVnnox = new WeatherAboutVnnox();
            _hefengWeather = new Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia.HefengWeather
                (_weatherMediaInfo);
        }
        /// <summary>
        /// Blanks the fields before dispatching, so a hefeng fetch that fills nothing leaves empty
        /// text rather than the previous area's values, and a yahoo or unknown source leaves
        /// everything blank.
        /// </summary>
        public void GetWeatherValue()
        {
            TaskAsyncHelper.RunAsync(() =>
            {
                ClearInfo();
                switch (_weatherMediaInfo.WeatherSource)
                {
                    case (int)WeatherSourceEnum.hefeng:
                        _hefengWeather.GetWeatherInfoFromHefeng();
                        break;
                    case (int)WeatherSourceEnum.yahoo:
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Hands the unit switch to the helper only for hefeng; for other sources the shown text is
        /// left unchanged.
        /// </summary>
        public void TemperatureFToC()
        {
            switch (_weatherMediaInfo.WeatherSource)
            {
                case (int)WeatherSourceEnum.hefeng:
                    _hefengWeather.ConvertFToC();
                    break;
                case (int)WeatherSourceEnum.yahoo:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For hefeng, passes the currently shown range and current temperature strings to the
        /// helper; this class's own ConvertCToF is not used on this path.
        /// </summary>
        public void TemperatureCToF()
        {
            switch (_weatherMediaInfo.WeatherSource)
            {
                case (int)WeatherSourceEnum.hefeng:
                    _hefengWeather.ConvertCToF(_weatherMediaInfo.Temperature,
                        _weatherMediaInfo.CurTemperature);
                    break;
                case (int)WeatherSourceEnum.yahoo:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// A null or empty code does nothing. The fields are not cleared first, so when the lookup
        /// fails the weather shown before stays in place.
        /// </summary>
        public void GetWeatherInfoFromChinaGov(string selectCityCode)
        {
            TaskAsyncHelper.RunAsync(() =>
            {
                WeatherInfo weatherInfo = new WeatherInfo();
                if (selectCityCode != "" && selectCityCode != null)
                {
                    // The lookup fills weatherInfo through ref and reports success by its return
                    // value; fields are copied only when it returns true.
                    if (WeatherFromChinaWeatherGov.GetWeatherByCityCode(selectCityCode, ref weatherInfo))
                    {
                        SetWeatherInfo(weatherInfo);
                    }
                }
            });
        }
        private void ClearInfo()
        {
            _weatherMediaInfo.Weather = "";
            _weatherMediaInfo.Temperature = "";
            _weatherMediaInfo.WindPower = "";
            _weatherMediaInfo.Humidity = "";
            _weatherMediaInfo.CurTemperature = "";
        }
        /// <summary>
        /// Copies the lookup result, removing single quotes from the weather and wind text. With
        /// Fahrenheit selected it converts with isNotClick set, so the conversion runs without
        /// passing the Celsius check inside ConvertCToF. UpdateSign is called last, after every
        /// field holds its new value.
        /// </summary>
        private void SetWeatherInfo(WeatherInfo weatherInfo)
        {
            _weatherMediaInfo.Weather = weatherInfo.Weather;
            _weatherMediaInfo.Weather = _weatherMediaInfo.Weather.Replace("'", "");//将天气中的单引号去掉
            _weatherMediaInfo.WindPower = weatherInfo.Wind;
            _weatherMediaInfo.WindPower = _weatherMediaInfo.WindPower.Replace("'", "");//将风向中的单引号去掉
            _weatherMediaInfo.Humidity = weatherInfo.CurrentHumidity;
            if (_weatherMediaInfo.TemperatureUnit == TemperatureUnit.Fahrenheit)
            {
                ConvertCToF(weatherInfo.Temperature, weatherInfo.CurrentTemperature, true);
            }
            else
            {
                _weatherMediaInfo.Temperature = weatherInfo.Temperature;
                _weatherMediaInfo.CurTemperature = weatherInfo.CurrentTemperature;
            }
            _weatherMediaInfo.UpdateSign();
        }
        /// <summary>
        /// Splits a range such as "-5℃～3℃" at '～', strips any leading minus and the trailing unit
        /// character from each part, and applies F = C × 1.8 + 32, rounding with Convert.ToInt32
        /// (nearest integer, halves to even). It runs when the unit is Celsius or isNotClick is
        /// true. The low, high and current parts fail separately: a missing part, empty text or a
        /// non-number leaves just that piece empty.
        /// </summary>
        private void ConvertCToF(string temperature, string curTemperature, bool isNotClick)
        {
            if (_weatherMediaInfo.TemperatureUnit == TemperatureUnit.Celsius || isNotClick)
            {
                // Trace for "-5℃～3℃": "-5℃" yields 5 and 32 − 9 = 23, so "23"; "3℃" yields 3 × 1.8
                // + 32 = 37.4, rounded to "37"; Temperature becomes "23℉～37℉".
                string[] temp = temperature.Split('～');
                string tmp1, tmp2;
                string temperatureUnit = _weatherMediaInfo.AreaAttribute.Country == "中国" ? "" : "℉";//改为要求，华氏度后面加上℉
                int index = _weatherMediaInfo.AreaAttribute.Country == "中国" ? 0 : 1;
                // These fixed values replace the country-based choices above, so the low value
                // always loses exactly one trailing character and is followed by ℉.
                temperatureUnit = "℉";
                index = 1;

                try
                {
                    // For a negative value with magnitude c the result is 32 − 1.8c; when that
                    // drops below zero it is written as "-" plus 1.8c − 32, e.g. "-20℃" gives 36 −
                    // 32 = 4, shown as "-4".
                    if (temp[0][0] == '-')
                    {
                        if (32 - Convert.ToInt32(temp[0].Substring
                                        (1, temp[0].Count() - index - 1)) * 1.8 < 0)
                        {
                            tmp1 = "-" + Convert.ToInt32
                                (Convert.ToInt32(temp[0].Substring
                                (1, temp[0].Count() - index - 1)) * 1.8 - 32).ToString();
                        }
                        else
                        {
                            tmp1 = Convert.ToInt32
                                (32 - Convert.ToInt32(temp[0].Substring
                                (1, temp[0].Count() - index - 1)) * 1.8).ToString();
                        }
                    }
                    else
                    {
                        tmp1 = Convert.ToInt32
                            (Convert.ToInt32(temp[0].Substring
                            (0, temp[0].Count() - index)) * 1.8 + 32).ToString();
                    }
                }
                catch (Exception)
                {
                    tmp1 = "";
                }
                try
                {
                    // Same rule for the high value, which always drops exactly one trailing
                    // character.
                    if (temp[1][0] == '-')
                    {
                        if (32 - Convert.ToInt32(temp[1].Substring
                                (1, temp[1].Count() - 2)) * 1.8 < 0)
                        {
                            tmp2 = "-" + Convert.ToInt32
                                (Convert.ToInt32(temp[1].Substring
                                (1, temp[1].Count() - 2)) * 1.8 - 32).ToString();
                        }
                        else
                        {
                            tmp2 = (32 - Convert.ToInt32
                                (Convert.ToInt32(temp[1].Substring
                                (1, temp[1].Count() - 2)) * 1.8)).ToString();
                        }
                    }
                    else
                    {
                        tmp2 = Convert.ToInt32
                            (Convert.ToInt32(temp[1].Substring
                            (0, temp[1].Count() - 1)) * 1.8 + 32).ToString();
                    }
                }
                catch (Exception)
                {
                    tmp2 = "";
                }

                // A failed part leaves its slot empty, e.g. "23℉～℉" when the text had no '～'.
                _weatherMediaInfo.Temperature = tmp1 + temperatureUnit +
                    "～" + tmp2 + "℉";
                try
                {
                    if (curTemperature[0] == '-')
                    {
                        if (32 - Convert.ToInt32(curTemperature.Substring
                                (1, curTemperature.Count() - 2)) * 1.8 < 0)
                        {
                            _weatherMediaInfo.CurTemperature = "-" + Convert.ToInt32
                                (Convert.ToInt32(curTemperature.Substring
                                (1, curTemperature.Count() - 2)) * 1.8 - 32).ToString() +
                                "℉";
                        }
                        else
                        {
                            _weatherMediaInfo.CurTemperature = Convert.ToInt32
                                (32 - Convert.ToInt32(curTemperature.Substring
                                (1, curTemperature.Count() - 2)) * 1.8).ToString() +
                                "℉";
                        }
                    }
                    else
                    {
                        // Here the product is rounded before 32 is added: "2℃" gives 3.6, rounded
                        // to 4, so "36℉".
                        int curTemp = Convert.ToInt32
                            (Convert.ToInt32(curTemperature.Substring
                            (0, curTemperature.Count() - 1)) * 1.8) + 32;
                        _weatherMediaInfo.CurTemperature = curTemp.ToString() + "℉";
                    }
                }
                catch (Exception)
                {
                    _weatherMediaInfo.CurTemperature = "";
                }
            }
        }
    }
}
