namespace Evtavo.Platform.Model.JsonModel.OnlineUG
{
    /// <summary>
    /// One entry of File\UG\OnlineUpgradeURL.json: the upgrade host folder of a product.
    /// </summary>
    public class UGURLConfig
    {
        public string productName { get; set; }
        public string url { get; set; }
    }
}
