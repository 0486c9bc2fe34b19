/*
 * Two enums for screen status control: one says whether a set command changes the mode or the
 * state, the other marks status as Manual, Timing or None.
 */
using Evtavo.Platform.Model;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ScreenStatusControl.Model;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ScreenStatusControl.Model
{
    /// <summary>
    /// 设置命令类型的类型
    /// </summary>
    public enum SetCommandType
    {
        SetMode,
        SetState
    }

    /// <summary>
    /// 屏体状态的类型
    /// </summary>
    public enum ScreenStatusType
    {
        Manual,
        Timing,
        None
    }
}
