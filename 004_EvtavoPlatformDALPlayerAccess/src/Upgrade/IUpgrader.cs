/*
 * Upgrade takes sn, parameters and a listener; Abort answers with a bool.
 */
namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    public interface IUpgrader
    {
        void Upgrade(string sn, UpgradeParameter param, UpgradeListener listener);
        /// <summary>
        /// 升级过程中是否可终止
        /// </summary>
        bool Abort();
    }
}
