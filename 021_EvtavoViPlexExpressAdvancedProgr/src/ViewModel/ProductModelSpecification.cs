using System.Collections.Generic;
using System.IO;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;

namespace Evtavo.ViPlex.Express.AdvancedProgram.ViewModel
{
    /// <summary>
    /// One device model a combined program can be made for: its series (big model), its model (small model) and
    /// the product name a terminal reports for it.
    /// </summary>
    public class ProductModelSpecificationModel
    {
        public string ModelName { get; set; }
        public string SmallModelName { get; set; }
        public string ProductName { get; set; }
    }

    /// <summary>
    /// The device models listed in File\JsonFile\DeviceInformation.json (series TU and TB, see Item).
    /// </summary>
    public static class ProductModelSpecificationData
    {
        public static List<ProductModelSpecificationModel> GetProductModelSpecificationDataList()
        {
            var list = new List<ProductModelSpecificationModel>();
            string json = File.ReadAllText(ConfigFileManager.AppWorkPath + @"\File\JsonFile\DeviceInformation.json");
            Item item = iJsonConvert.DeserializeObject<Item>(json);
            foreach (var series in typeof(Item).GetProperties())
            {
                object models = series.GetValue(item);
                foreach (var model in series.PropertyType.GetProperties())
                {
                    if (models != null && model.GetValue(models) != null)
                    {
                        list.Add(new ProductModelSpecificationModel { ModelName = series.Name, SmallModelName = model.Name, ProductName = model.Name });
                    }
                }
            }
            return list;
        }
    }
}
