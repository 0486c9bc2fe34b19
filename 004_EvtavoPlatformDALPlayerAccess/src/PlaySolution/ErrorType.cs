/*
 * Separates request failures from file transfer failures, with values 0 and 1.
 */
namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    public enum ErrorType
    {
        RequestError, fileTransferError
    }
}
