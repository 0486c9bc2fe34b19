using Evtavo.Platform.Global;

namespace Evtavo.Platform.Configs
{
    /// <summary>
    /// The cloud addresses the program calls. The weather service's is the setting "WeatherGetURL"
    /// (user config) when given, else URLModel's default.
    /// </summary>
    public static class URLManager
    {
        public static URLModel URLModel { get; } = Load();

        private static URLModel Load()
        {
            var model = new URLModel();
            string weatherGet = ConfigFileManager.GetValueByKey("WeatherGetURL");
            if (!string.IsNullOrEmpty(weatherGet))
            {
                model.WeatherURLModel.WeatherGet = weatherGet;
            }
            return model;
        }
    }
}
