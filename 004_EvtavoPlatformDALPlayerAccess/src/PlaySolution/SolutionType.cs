/*
 * Holds only one solution type, DEFAULT, with value 0.
 */
namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    public enum SolutionType
    {
        DEFAULT = 0
    }
}
