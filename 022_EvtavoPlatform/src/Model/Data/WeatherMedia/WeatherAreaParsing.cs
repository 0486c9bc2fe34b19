/*
 * Reads a country, province, city and county tree from weatherData.xml and fills caller-supplied
 * string collections one level at a time. The constructor loads the file and caches the Country
 * nodes. Each public lookup finds the named node at its level, stores that node's children in a
 * field and lists their names. Calls must therefore go country, then province, then city. Results
 * are appended to the collections passed in and are never cleared here.
 */
using Evtavo.Platform.Global;
using System.Collections.ObjectModel;
using System.Xml;

namespace Evtavo.Platform.Model.Data.WeatherMedia
{
    public class WeatherAreaParsing
    {
        /// <summary>
        /// This is a static field, so it can be reassigned before an instance is created; the
        /// constructor reads it at that moment.
        /// </summary>
        public static string XmlFilePath = $@"{ConfigFileManager.AppWorkPath}\XmlFile\weatherData.xml";
        XmlDocument doc;
        XmlElement root;
        XmlNodeList CountrylistNodes;
        XmlNodeList ProvincelistNodes;
        XmlNodeList CitylistNodes;
        XmlNodeList CountylistNodes;
        public WeatherAreaParsing()
        {
            doc = new XmlDocument();
            // Load throws if the file is missing or malformed, so construction fails instead of
            // leaving an empty tree.
            doc.Load(XmlFilePath);
            root = doc.DocumentElement;
            // The absolute path requires the root element to be CountryList; any other root gives
            // an empty node list, and every later lookup finds nothing.
            CountrylistNodes = root.SelectNodes("/CountryList/Country");

        }

        /// <summary>
        /// 获取全部国家列表
        /// </summary>
        public void GetCountryList(ObservableCollection<string> countryList)
        {
            foreach (XmlNode xn in CountrylistNodes)
            {
                XmlElement xe = (XmlElement)xn;
                foreach (XmlAttribute xa in xe.Attributes)
                {
                    if (xa.Name == "Name")
                    {
                        countryList.Add(xa.Value);
                    }
                }
            }
        }

        /// <summary>
        /// 获取对应国家 的省列表
        /// </summary>
        public void GetProvinceList(ObservableCollection<string> provinceList, string countryName)
        {
            foreach (XmlNode xn in CountrylistNodes)
            {
                XmlElement xe = (XmlElement)xn;
                foreach (XmlAttribute xa in xe.Attributes)
                {
                    if (xa.Name == "Name" && xa.Value == countryName)
                    {
                        // The break leaves only the attribute loop, so a second country with the
                        // same name also appends its provinces and its children replace
                        // ProvincelistNodes. With no match, the field keeps whatever an earlier
                        // call set.
                        ProvincelistNodes = xn.ChildNodes;
                        GetProvinceList(provinceList);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// 获取对应省下的所有市和对应的天气代码（天气代码暂时没用）
        /// </summary>
        public void GetCityNameAndCodeList(ObservableCollection<string> cityList, ObservableCollection<string> cityCodeList, ObservableCollection<string> chinaCityCodeList, string provinceName)
        {
            // ProvincelistNodes is set only by GetProvinceList; before a matching call it is null,
            // and this loop throws NullReferenceException.
            foreach (XmlNode xn in ProvincelistNodes)
            {
                XmlElement xe = (XmlElement)xn;
                foreach (XmlAttribute xa in xe.Attributes)
                {
                    if (xa.Name == "Name" && xa.Value == provinceName)
                    {
                        CitylistNodes = xn.ChildNodes;
                        GetCityNameAndCodeList(cityList, cityCodeList, chinaCityCodeList);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 获取对应市下的所有区（区域不能更新）
        /// </summary>
        public void GetCountyList(ObservableCollection<string> countyList, string cityName)
        {
            // This depends on CitylistNodes from GetCityNameAndCodeList in the same way.
            foreach (XmlNode xn in CitylistNodes)
            {
                XmlElement xe = (XmlElement)xn;
                foreach (XmlAttribute xa in xe.Attributes)
                {

                    if (xa.Name == "Name" && xa.Value == cityName)
                    {
                        CountylistNodes = xn.ChildNodes;
                        GetCountyList(countyList);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// 获取省列表
        /// </summary>
        private void GetProvinceList(ObservableCollection<string> provinceList)
        {
            foreach (XmlNode xn in ProvincelistNodes)
            {
                // Every child node is cast to XmlElement, so a comment or other non-element child
                // makes the cast throw.
                XmlElement xe = (XmlElement)xn;
                foreach (XmlAttribute xa in xe.Attributes)
                {
                    if (xa.Name == "Name")
                    {
                        provinceList.Add(xa.Value);
                    }
                }
            }
        }



        /// <summary>
        /// 获取城市列表和对应的weather代码
        /// </summary>
        private void GetCityNameAndCodeList(ObservableCollection<string> cityList, ObservableCollection<string> cityCodeList, ObservableCollection<string> chinaCityCodeList)
        {
            foreach (XmlNode xn in CitylistNodes)
            {
                XmlElement xe = (XmlElement)xn;
                // Attributes are matched by name, so their order in the XML does not matter. A
                // city lacking one of them leaves the three lists at different lengths. A city
                // with Name and WeatherCode but no ChinaCode adds to two lists only, and indexes
                // stop lining up after it.
                foreach (XmlAttribute xa in xe.Attributes)
                {
                    if (xa.Name == "Name")
                    {
                        cityList.Add(xa.Value);
                    }
                    else if (xa.Name == "WeatherCode")
                    {
                        cityCodeList.Add(xa.Value);
                    }
                    else if (xa.Name == "ChinaCode")
                    {
                        chinaCityCodeList.Add(xa.Value);
                    }
                }
            }
        }


        /// <summary>
        /// 获取区列表
        /// </summary>
        private void GetCountyList(ObservableCollection<string> countyList)
        {
            foreach (XmlNode xn in CountylistNodes)
            {
                XmlElement xe = (XmlElement)xn;
                foreach (XmlAttribute xa in xe.Attributes)
                {
                    // Only the Name attribute is read for counties; no code lists are kept at this
                    // level.
                    if (xa.Name == "Name")
                    {
                        countyList.Add(xa.Value);
                    }
                }
            }
        }
    }
}
