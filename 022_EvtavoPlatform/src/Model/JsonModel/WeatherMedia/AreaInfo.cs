/*
 * Maps a nested area file in JSON onto plain classes: a root with a list of countries, each
 * country with default province and city names and a list of provinces, each province with cities,
 * and each city with towns. JSON keys are capitalised singular names such as "Province" bound to
 * list properties. Each constructor creates an empty list, so a missing key leaves an empty
 * collection rather than null. None of these classes raise change notifications.
 */
using Evtavo.Platform.Source.JsonModel;
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace Evtavo.Platform.Model.JsonModel.WeatherMedia
{
    public class AreaFileInfo
    {
        public AreaFileInfo()
        {
            CountryList = new ObservableCollection<Country>();
        }
        [JsonProperty("Country")]
        public ObservableCollection<Country> CountryList { get; set; }
    }

    public class Country
    {
        public Country()
        {
            ProvinceList = new ObservableCollection<Province>();
        }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("DefaultProvince")]
        public string DefaultProvince { get; set; }
        [JsonProperty("DefaultCity")]
        public string DefaultCity { get; set; }
        [JsonProperty("Province")]
        public ObservableCollection<Province> ProvinceList { get; set; }
    }

    public class Province
    {
        public Province()
        {
            this.CityList = new ObservableCollection<City>();
        }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("City")]
        public ObservableCollection<City> CityList { get; set; }
    }

    public class City
    {
        public City()
        {
            TownList = new ObservableCollection<Town>();
        }
        [JsonProperty("Name")]
        public string Name { get; set; }
        /// <summary>
        /// A city carries two codes, ChinaCode and WeatherCode, kept as strings, while a town has
        /// only ChinaCode.
        /// </summary>
        [JsonProperty("ChinaCode")]
        public string ChinaCode { get; set; }
        [JsonProperty("WeatherCode")]
        public string WeatherCode { get; set; }
        [JsonProperty("Town")]
        public ObservableCollection<Town> TownList { get; set; }
    }

    public class Town
    {
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("ChinaCode")]
        public string ChinaCode { get; set; }
    }
}
