/*
 * Groups weather service endpoints. URLModel creates a WeatherURLModel in its constructor, and
 * that object starts with four preset endpoint strings for city data, weather lookup, custom data
 * upload and city search, each replaceable through its setter.
 */
namespace Evtavo.Platform.Configs
{
    public class URLModel
    {
        private WeatherURLModel _weatherURLModel;
        /// <summary>
        /// Because the constructor fills WeatherURLModel, a new URLModel never starts with a null
        /// WeatherURLModel, though the setter can still assign null.
        /// </summary>
        public URLModel()
        {
            WeatherURLModel = new WeatherURLModel();
        }
        public WeatherURLModel WeatherURLModel
        {
            get { return _weatherURLModel; }
            set { _weatherURLModel = value; }
        }
    }

    public class WeatherURLModel
    {
        /// <summary>
        /// Each default holds until a caller or a deserializer assigns another value.
        /// </summary>
        private string _weatherCity = "http://download.weather-host.example/api_host/weather_city.json";
        public string WeatherCity
        {
            get { return _weatherCity; }
            set { _weatherCity = value; }
        }

        private string _weatherGet = "http://api-weather.weather-host.example/api/weather/integration";
        public string WeatherGet
        {
            get { return _weatherGet; }
            set { _weatherGet = value; }
        }

        public string _weatherUpload = "http://api-weather.weather-host.example/api/city/saveCustomData";
        public string WeatherUpload
        {
            get { return _weatherUpload; }
            set { _weatherUpload = value; }
        }

        public string _weatherCityList = "http://api-weather.weather-host.example/api/city/search";
        public string WeatherCityList
        {
            get { return _weatherCityList; }
            set { _weatherCityList = value; }
        }
    }
}
