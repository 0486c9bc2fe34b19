/*
 * Lists when an action runs, IMMEDIATELY (1) or BY_CONDITIONS (2), stored as a short.
 */
namespace Evtavo.Platform.DAL.Player.Access.Model
{
    public enum ExcutionType:short
    {
        IMMEDIATELY = 1,
        BY_CONDITIONS =2
    }
}
