/*
 * Two distinct values; Np and WinViplex are aliases of NovaPlanform (1).
 */
namespace Evtavo.Platform.DAL.Player.Access.Upgrade
{
    public enum PlantformType
    {
        ThirdPartPlantform,
        NovaPlanform,
        Np = NovaPlanform,
        WinViplex = NovaPlanform
    }
}
