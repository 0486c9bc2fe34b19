namespace Evtavo.Platform.Model.JsonModel.OnlineUG
{
    /// <summary>
    /// One product's ProductUpgradeDescription.json on the upgrade host: the package to download
    /// and its notes. annexesDescription is the product's own JSON (for Express an ExpressUGInfo).
    /// </summary>
    public class ProductInfo
    {
        public string productVersion { get; set; }
        public string downloadAddress { get; set; }
        public string size { get; set; }
        public UGDescription upgradeDescription { get; set; }
        public object annexesDescription { get; set; }
    }
}
