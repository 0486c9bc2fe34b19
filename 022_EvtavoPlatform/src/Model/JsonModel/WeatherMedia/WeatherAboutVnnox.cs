/*
 * Maps a weather query response onto plain classes. WeatherAboutVnnox is the envelope, holding a
 * Weather object under "weather", a message and an int code. Weather holds the reading itself as
 * strings under the keys in its attributes: air quality index and level, city code, country,
 * condition and condition code, temperature with maximum and minimum, humidity, and wind
 * direction, force and speed. Neither class raises change notifications, and no value is parsed or
 * validated.
 */
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.WeatherMedia
{
    public class WeatherAboutVnnox
    {
        public WeatherAboutVnnox()
        {
            // Created up front so Weather is non-null on a new envelope; a JSON null for "weather"
            // would still replace it with null.
            this.Weather = new Weather();
        }

        private Weather _weather;

        [JsonProperty("weather")]
        public Weather Weather
        {
            get { return _weather; }
            set { _weather = value; }
        }


        private string _message;

        [JsonProperty("message")]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        private int _code;

        /// <summary>
        /// The envelope code is an int, while Weather.Code is a string.
        /// </summary>
        [JsonProperty("code")]
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }

    public class Weather
    {
        private string _aqi;
        /// <summary>
        /// AQI空气指数
        /// </summary>
        [JsonProperty("aqi")]
        public string Aqi
        {
            get { return _aqi; }
            set { _aqi = value; }
        }

        private string _airQuality;
        /// <summary>
        /// AQI空气质量
        /// </summary>
        [JsonProperty("airQuality")]
        public string AirQuality
        {
            get { return _airQuality; }
            set { _airQuality = value; }
        }

        private string _cityCode;
        /// <summary>
        /// 城市代码
        /// </summary>
        [JsonProperty("cityCode")]
        public string CityCode
        {
            get { return _cityCode; }
            set { _cityCode = value; }
        }

        private string _country;
        /// <summary>
        /// 国家
        /// </summary>
        [JsonProperty("country")]
        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }


        /// <summary>
        /// The JSON key "weather" maps to WeatherValue because C# does not allow a member to share
        /// the name of its enclosing type, Weather.
        /// </summary>
        private string _weatherValue;
        /// <summary>
        /// 天气状况
        /// </summary>
        [JsonProperty("weather")]
        public string WeatherValue
        {
            get { return _weatherValue; }
            set { _weatherValue = value; }
        }

        private string _code;
        /// <summary>
        /// 天气编号
        /// </summary>
        [JsonProperty("code")]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Temperatures stay strings, so any units or symbols in the JSON are kept as sent, and a
        /// numeric comparison needs parsing first.
        /// </summary>
        private string _temperature;
        /// <summary>
        /// 温度
        /// </summary>
        [JsonProperty("temp")]
        public string Temperature
        {
            get { return _temperature; }
            set { _temperature = value; }
        }

        private string _humidity;
        /// <summary>
        /// 湿度
        /// </summary>
        [JsonProperty("humidity")]
        public string Humidity
        {
            get { return _humidity; }
            set { _humidity = value; }
        }

        private string _windDirection;
        /// <summary>
        /// 风向
        /// </summary>
        [JsonProperty("windDirection")]
        public string WindDirection
        {
            get { return _windDirection; }
            set { _windDirection = value; }
        }

        private string _wind;
        /// <summary>
        /// 风力
        /// </summary>
        [JsonProperty("wind")]
        public string Wind
        {
            get { return _wind; }
            set { _wind = value; }
        }

        /// <summary>
        /// Bound to "windSpeed"; the C# name uses a lowercase s.
        /// </summary>
        private string _windspeed;
        /// <summary>
        /// 风速
        /// </summary>
        [JsonProperty("windSpeed")]
        public string Windspeed
        {
            get { return _windspeed; }
            set { _windspeed = value; }
        }

        private string _maxTemp;

        /// <summary>
        /// MaxTemp and MinTemp read the keys "tempMax" and "tempMin".
        /// </summary>
        [JsonProperty("tempMax")]
        public string MaxTemp
        {
            get { return _maxTemp; }
            set { _maxTemp = value; }
        }

        private string _minTemp;

        [JsonProperty("tempMin")]
        public string MinTemp
        {
            get { return _minTemp; }
            set { _minTemp = value; }
        }
    }
}
