/*
 * Result of a setting operation for one device identified by SN. It carries success, a
 * description, completion state, seconds remaining, the login outcome, a returned code and a
 * token, and all of them can be set after construction.
 */
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Model.Data
{
    public class CommonSetResult
    {
        /// <summary>
        /// Only SN is set here, so IsSuccess starts false, the strings null and RemainTime 0.
        /// </summary>
        public CommonSetResult(string sn)
        {
            SN = sn;
        }
        public CommonSetResult(string sn, bool isSuccess)
        {
            SN = sn;
            IsSuccess = isSuccess;
        }
        public string SN { get; set; }
        public bool IsSuccess { get; set; }
        public string Description { get; set; }
        // 是否已完成
        public bool IsComplete { get; set; }
        // 当前还剩下多少秒
        public int RemainTime { get; set; }
        // 返回结果是否登录成功
        public bool IsLogined { get; set; }
        // 返回的验证码
        public string EncryptCode { get; set; }
        // 返回服务器token
        public string Token { get; set; }
    }
}
