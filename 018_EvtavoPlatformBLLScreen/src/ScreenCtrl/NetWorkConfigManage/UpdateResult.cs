namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.NetWorkConfigManage
{
    /// <summary>
    /// 远程进度返回
    /// </summary>
    public class UpdateResult
    {
        /// <summary>
        /// 远程状态
        /// </summary>
        public int updateResult { get; set; }
        /// <summary>
        /// 远程更新进度
        /// [1,100]
        /// </summary>
        public int updateProgress { get; set; }
    }
}
