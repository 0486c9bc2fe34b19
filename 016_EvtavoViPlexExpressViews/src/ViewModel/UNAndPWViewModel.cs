/*
 * Holds a user name, which defaults to "admin", and a password filtered on input. On confirm it
 * checks that neither is blank, passes both to the VerifySuccess callback and closes the window
 * given as the command parameter. Cancel only closes that window.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{
  public class UNAndPWViewModel : ViewModelBase
  {
    #region 字段
    private string _user = "admin";
    private string _password;

    /// <summary>
    /// Must be set, normally through BindSuccessEvent, before a successful confirm, because
    /// OnConfirm invokes it without a null check.
    /// </summary>
    public Action<string, string> VerifySuccess { get; set; }

    public string User
    {
      get { return _user; }
      set
      {
        SetProperty(ref _user, value, () => User);
      }
    }
    public string Password
    {
      get { return _password; }
      set
      {
        // Any value with a character outside 0x21-0x7E, or one containing a CJK ideograph, is
        // dropped silently and the old password is kept. For example, "ab c" is rejected because
        // space is 0x20. A null value throws in IsMatch.
        var bo = new Regex("^[a-zA-Z0-9\\x21-\\x7e]*$");
        var regEx = new Regex("[\u4e00-\u9fa5]");
        if (!bo.IsMatch(value) || regEx.IsMatch(value)) return;
        SetProperty(ref _password, value, () => Password);
      }
    }
    #endregion

    public UNAndPWViewModel()
    {
      ConfirmCmd = new DelegateCommand<object>(OnConfirm, arg => true);
      CancelCmd = new DelegateCommand<object>(OnCancel, arg => true);
    }

    #region
    public void BindSuccessEvent(Action<string, string> verifySuccess)
    {
      VerifySuccess = verifySuccess;
    }

    /// <summary>
    /// 校验用户名和密码，通过后回调并关闭窗口
    /// </summary>
    /// <param name="obj">参数</param>
    public void OnConfirm(object obj)
    {
      // On a blank field the tip is shown and the method returns, so the window stays open.
      if (String.IsNullOrWhiteSpace(User))
      {
        WaitingBox.ShowResource("ScreenMgt_UserNameNullTips",5,5);
        return;
      }
      if (String.IsNullOrWhiteSpace(Password))
      {
        WaitingBox.ShowResource("NullPassword",5,5);
        return;
      }
      VerifySuccess.Invoke(User, Password);
      if (obj != null)
      {
        // The command parameter is expected to be the Window to close.
        var win = obj as Window;
        win.Close();
      }
    }
    /// <summary>
    /// 当取消按钮执行是调用的方法
    /// </summary>
    /// <param name="obj">取消按钮的参数</param>
    public void OnCancel(object obj)
    {
      if (obj != null)
      {
        var win = obj as Window;
        win.Close();
      }
    }

    public ICommand ConfirmCmd { get; set; }
    public ICommand CancelCmd { get; set; }
    #endregion
  }
}
