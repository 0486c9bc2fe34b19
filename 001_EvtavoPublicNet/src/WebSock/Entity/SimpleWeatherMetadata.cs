/*
 * Weather widget settings: the place as nested Area strings, a temperature unit, a regular string,
 * a one-line flag, an effect and text attributes. The TemperatureUnit names are static fields, not
 * constants, so they can be reassigned at run time.
 */
namespace Evtavo.Public.Net.WebSock.Entity
{
    public class SimpleWeatherMetadata
    {
        public Area area;
        public string temperatureUnit;
        public string regular;
        public bool isShowInOneLine;
        public Effect effect;
        public TextAttribute textAttributes;

        public class Area
        {
            public string country;
            public string province;
            public string city;
            public string cityCode;
            public string county;
        }

        public class TemperatureUnit
        {
            public static string Celsius = "Celsius";
            public static string Fahrenheit = "Fahrenheit";
        }
    }
}
