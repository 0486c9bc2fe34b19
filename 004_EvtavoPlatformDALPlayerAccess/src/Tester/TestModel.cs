/*
 * Selects serial or parallel mode; SERIAL, value 0, is the default.
 */
namespace Evtavo.Platform.DAL.Player.Access.Tester
{
    public enum TestModel
    {
        SERIAL, //串行
        PARALLEL, //并行
    }
}
