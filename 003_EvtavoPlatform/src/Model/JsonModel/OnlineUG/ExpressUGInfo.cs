namespace Evtavo.Platform.Model.JsonModel.OnlineUG
{
    /// <summary>
    /// The annexesDescription of the Express package: its version code, compared with the local
    /// "VersionCode" by SelfUpgradeBLL.CheckIsNeedUG.
    /// </summary>
    public class ExpressUGInfo
    {
        public string versionCode { get; set; }
    }
}
