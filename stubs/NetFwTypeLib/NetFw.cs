// Plain stand-in for the Windows Firewall COM types (NetFwTypeLib, not served): the members 003's FireWallBLL uses. The objects come from the COM classes HNetCfg.FwMgr and HNetCfg.FwAuthorizedApplication, which exist only on Windows.
using System.Collections;

namespace NetFwTypeLib
{
    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwProfile
    {
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    /// <summary>The programs the firewall lets through; enumerates INetFwAuthorizedApplication.</summary>
    public interface INetFwAuthorizedApplications : IEnumerable
    {
        void Add(INetFwAuthorizedApplication app);
    }

    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        string ProcessImageFileName { get; set; }
        bool Enabled { get; set; }
    }
}
