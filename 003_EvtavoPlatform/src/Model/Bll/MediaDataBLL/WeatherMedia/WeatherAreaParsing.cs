/*
 * Reads a country, province, city and county hierarchy from weatherData.xml under the application
 * work path and appends the names at each level to collections the caller supplies. The file is
 * loaded once in the constructor, which also selects the country nodes. Each level's lookup finds
 * nodes whose Name attribute matches and stores their children in a field that the next level
 * reads. The calls must therefore go country, province, city, county, and a level adds nothing
 * until the level above has matched. Results are only appended; the collections are never cleared
 * here.
 */
using Evtavo.Platform.Global;
using System.Collections.ObjectModel;
using System.Xml;

namespace Evtavo.Platform.Model.Bll.MediaDataBLL.WeatherMedia
{
    public class WeatherAreaParsing
    {
        private XmlDocument doc = null;
        private XmlElement root = null;
        /// <summary>
        /// Each list holds the children of the last matched node one level up, and it keeps its old
        /// value when a later lookup finds no match.
        /// </summary>
        private XmlNodeList CountrylistNodes = null;
        private XmlNodeList ProvincelistNodes = null;
        private XmlNodeList CitylistNodes = null;
        private XmlNodeList CountylistNodes = null;
        public static string XmlFilePath = ConfigFileManager.AppWorkPath + "\\File\\XmlFile\\weatherData.xml";
        public WeatherAreaParsing()
        {
            doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            // Load throws if the file is missing or is not well-formed XML, so the constructor
            // fails with it.
            doc.Load(XmlFilePath);
            root = doc.DocumentElement;
            // The path is absolute, so the document element must be CountryList for any Country
            // node to be found.
            CountrylistNodes = root.SelectNodes("/CountryList/Country");
        }
        public void GetCountryList(ObservableCollection<string> countryList)
        {
            if (CountrylistNodes != null)
            {
                foreach (XmlNode item in CountrylistNodes)
                {
                    foreach (XmlAttribute attr in item.Attributes)
                    {
                        if (attr.Name == "Name")
                        {
                            countryList.Add(attr.Value);
                        }
                    }
                }
            }
        }
        public void GetProvinceList(ObservableCollection<string> provinceList,
            string countryName)
        {
            if (CountrylistNodes != null)
            {
                foreach (XmlNode item in CountrylistNodes)
                {
                    foreach (XmlAttribute attr in item.Attributes)
                    {
                        // The break exits only the attribute loop. If several countries share the
                        // name, each one's provinces are added, and the field ends up holding the
                        // last one's children.
                        if (attr.Name == "Name" && attr.Value == countryName)
                        {
                            ProvincelistNodes = item.ChildNodes;
                            GetProvinceList(provinceList);
                            break;
                        }
                    }
                }
            }
        }
        private void GetProvinceList(ObservableCollection<string> provinceList)
        {
            foreach (XmlNode item in ProvincelistNodes)
            {
                foreach (XmlAttribute attr in item.Attributes)
                {
                    if (attr.Name == "Name")
                    {
                        provinceList.Add(attr.Value);
                    }
                }
            }
        }
        /// <summary>
        /// Depends on ProvincelistNodes having been set by GetProvinceList; each matching province
        /// fills all three lists in one pass.
        /// </summary>
        public void GetCityNameAndCodeList(ObservableCollection<string> cityList, ObservableCollection<string> cityCodeList,
            ObservableCollection<string> chinaCityCodeList, string provinceName)
        {
            if (ProvincelistNodes != null)
            {
                foreach (XmlNode item in ProvincelistNodes)
                {
                    foreach (XmlAttribute attr in item.Attributes)
                    {
                        if (attr.Name == "Name" && attr.Value == provinceName)
                        {
                            CitylistNodes = item.ChildNodes;
                            GetCityNameAndCodeList(cityList, cityCodeList, chinaCityCodeList);
                            break;
                        }
                    }
                }
            }
        }
        private void GetCityNameAndCodeList(ObservableCollection<string> cityList, ObservableCollection<string> cityCodeList,
            ObservableCollection<string> chinaCityCodeList)
        {
            foreach (XmlNode item in CitylistNodes)
            {
                foreach (XmlAttribute attr in item.Attributes)
                {
                    // Each attribute goes to its own list, so the three lists stay index-aligned
                    // only while every city has Name, WeatherCode and ChinaCode; a city missing
                    // one shifts all later entries in that list.
                    if (attr.Name == "Name")
                    {
                        cityList.Add(attr.Value);
                    }
                    else if (attr.Name == "WeatherCode")
                    {
                        cityCodeList.Add(attr.Value);
                    }
                    else if (attr.Name == "ChinaCode")
                    {
                        chinaCityCodeList.Add(attr.Value);
                    }
                }
            }
        }
        /// <summary>
        /// Reads CitylistNodes, which GetCityNameAndCodeList set from its last matching province.
        /// </summary>
        public void GetCountyList(ObservableCollection<string> countyList, string cityName)
        {
            if (CitylistNodes != null)
            {
                foreach (XmlNode item in CitylistNodes)
                {
                    foreach (XmlAttribute attr in item.Attributes)
                    {
                        if (attr.Name == "Name" && attr.Value == cityName)
                        {
                            CountylistNodes = item.ChildNodes;
                            GetCountyList(countyList);
                            break;
                        }
                    }
                }
            }
        }
        private void GetCountyList(ObservableCollection<string> countyList)
        {
            foreach (XmlNode item in CountylistNodes)
            {
                foreach (XmlAttribute attr in item.Attributes)
                {
                    if (attr.Name == "Name")
                    {
                        countyList.Add(attr.Value);
                    }
                }
            }
        }
    }
}
