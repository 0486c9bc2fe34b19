/*
 * Four-level logging contract, each method taking any object as its message.
 */
namespace Evtavo.Public.Diagnostic
{
    interface ILoger
    {
        void Warn(object msg);

        void Info(object msg);

        void Debug(object msg);

        void Error(object msg);
    }
}
