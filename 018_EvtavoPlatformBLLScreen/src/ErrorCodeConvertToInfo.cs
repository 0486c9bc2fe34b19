/*
 * Maps an error code to its interface message; code 5, for instance, reads the resource key
 * "ErrorCodeInfo5".
 */
using Evtavo.Platform.Global;

namespace Evtavo.Platform.BLL.Screen
{
    /// <summary>
    /// 错误码转为界面提示（资源 "ErrorCodeInfo" + 错误码）
    /// </summary>
    public static class ErrorCodeConvertToInfo
    {
        public static string GetInfo(int errorCode)
        {
            return ResourceDictionaryManager.GetResource("ErrorCodeInfo" + errorCode);
        }
    }
}
