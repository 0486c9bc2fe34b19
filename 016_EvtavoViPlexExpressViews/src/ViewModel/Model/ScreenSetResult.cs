using  Evtavo.Platform.Enums;

namespace Evtavo.ViPlex.Express.Views.ViewModel.Model
{
  /// <summary>
  /// 单屏幕参数设置结果的模型
  /// </summary>
  public class ScreenSetResult
    {
        #region property

      /// <summary>
      /// 终端状态
      /// </summary>
      public ScreenStateEnum State { get; set; }
      /// <summary>
      /// 终端名称
      /// </summary>
      public string Name { get; set; }
      /// <summary>
      /// 终端IP
      /// </summary>
      public string Ip { get; set; }
      /// <summary>
      /// 错误码
      /// </summary>
      public int ErrorCode { get; set; }
      /// <summary>
      /// 错误原因
      /// </summary>
      public string Reason { get; set; }
      /// <summary>
      /// 终端序列号
      /// </summary>
      public string Sn { get; set; }

        #endregion

      #region constructor

      /// <summary>
      /// Used with object initialisers. Rows built that way set only the fields named.
      /// </summary>
      public ScreenSetResult()
      {
      }

      /// <summary>
      /// This leaves ErrorCode at 0 and Sn null, so rows built here carry no serial number for Sn
      /// lookups.
      /// </summary>
      public ScreenSetResult(ScreenStateEnum state, string name, string ip, string errorReason)
      {
        State = state;
        Name = name;
        Ip = ip;
        Reason = errorReason;
      }

      #endregion
  }
}
