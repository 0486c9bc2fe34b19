namespace Evtavo.Platform.DAL.Player.Access.Common
{
    /// <summary>
    /// 通用
    /// </summary>
    public class CommonSetResult
    {
        /// <summary>
        /// Only SN is set; the flags start false and RemainTime starts at 0 until the caller fills
        /// them.
        /// </summary>
        public CommonSetResult(string sn)
        {
            SN = sn;
        }
        /// <summary>
        /// 测试单元SN号
        /// </summary>
        public string SN { get; set; }

        /// <summary>
        /// 操作是否成功（true：成功）
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 操作未成功（IsSuccess==false）后的描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 操作是否完成
        /// </summary>
        public bool IsComplete { get; set; }

        /// <summary>
        /// 操作完成后的剩余时间，（单位：秒）。
        /// </summary>
        public int RemainTime { get; set; }

        /// <summary>
        /// 操作回调是否登录成功（此回调不一定携带登录结果）
        /// </summary>
        public bool IsLogined { get; set; }

        /// <summary>
        /// 加密邮箱，
        /// </summary>
        public string EncryptCode { get; set; }
    }
}
