namespace Evtavo.Platform.BLL.Preview
{
    /// <summary>
    /// 虚拟播控机的可见性判断
    /// </summary>
    public class VplayerVisibleResult
    {
        /// <summary>
        /// 键值
        /// </summary>
        public string key;
        /// <summary>
        /// 可见性
        /// </summary>
        public int visible;
      
    }
}
