/*
 * START (0) and DONE (1); an unset field reads as START.
 */
namespace Evtavo.Platform.DAL.Player.Access.Tester
{
    /// <summary>
    /// 测试状态
    /// </summary>
    public enum TestState
    {
        START,
        DONE
    }
}
