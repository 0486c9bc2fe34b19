namespace Evtavo.Platform.DAL.Player.Access.PlaySolution
{
    /// <summary>
    /// 播放状态
    /// <br>停止</br>
    /// <br>暂停</br>
    /// <br>播放中</br> 
    /// </summary>
    public enum PlayState
    {
        /// <summary>
        /// Stopped is 0, so an unset value reads as stopped; Paused is 1 and Playing is 2.
        /// </summary>
        Stopped = 0, Paused, Playing
    }
}
