using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{

  public class MutiSetResultViewModel : ViewModelBase
  {
    #region

    private double _windowsTop;
    private double _windowsLeft;
    private string _errorInfo;
    private string _windowsHeight;
    private bool _isOpenedChecked;
    private int _failedNum;
    private ObservableCollection<ScreenSetResult> _terminalInfoList;
    #endregion

    public MutiSetResultViewModel()
    {
      PropertyChanged += ModelPropertyChanged;
      _terminalInfoList = new ObservableCollection<ScreenSetResult>();
    }

    #region 
    public double WindowsTop
    {
      get { return _windowsTop; }
      set { SetProperty(ref _windowsTop, value, () => WindowsTop); }
    }
    public double WindowsLeft
    {
      get { return _windowsLeft; }
      set { SetProperty(ref _windowsLeft, value, () => WindowsLeft); }
    }
    public string ErrorInfo
    {
      get { return _errorInfo; }
      set { SetProperty(ref _errorInfo, value, () => ErrorInfo); }
    }
    public string WindowsHeight
    {
      get { return _windowsHeight; }
      set { SetProperty(ref _windowsHeight, value, () => WindowsHeight); }
    }
    public bool IsOpenedChecked
    {
      get { return _isOpenedChecked; }
      set { SetProperty(ref _isOpenedChecked, value, () => IsOpenedChecked); }
    }
    public int FailedNum
    {
      get { return _failedNum; }
      set { SetProperty(ref _failedNum, value, () => FailedNum); }
    }
    public ObservableCollection<ScreenSetResult> TerminalInfoList
    {
      get { return _terminalInfoList; }
      set { SetProperty(ref _terminalInfoList, value, () => TerminalInfoList); }
    }
    #endregion

    #region 
    public ICommand Loaded
    {
      get { return new DelegateCommand<object>(OnLoaded, arg => true); }
    }
    public void OnLoaded(object obj)
    {
      //设置窗口的位置居中
      FlushXYWH("260");
    }
    public ICommand CloseCommand
    {
      get { return new DelegateCommand<object>(OnCloseCommand, arg => true); }
    }
    public void OnCloseCommand(object obj)
    {
      var win = (Window)obj;
      win.Close();
    }
    #endregion

    /// <summary>
    ///     add screen Failed info by ID
    /// </summary>
    /// <param name="screenProtoInfo"></param>
    /// <param name="errorCode"></param>
    public void AddFailedInfo(ScreenProtoModel screenProtoInfo, int errorCode)
    {
      if (screenProtoInfo == null)
        return;

      try
      {
        var reason = "";
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
          //没有设置成功，就是终端成功断开或连接
          if (errorCode == -1)
          {
            //1 logout  0 offline 
            if (screenProtoInfo.State == ScreenStateEnum.LOGOUT)
            {
              reason = ResourceDictionaryManager.GetResource("ErrorInfo_TerminalLogout");
            }
            if (screenProtoInfo.State == ScreenStateEnum.OFFLINE)
            {
              reason = ResourceDictionaryManager.GetResource("ErrorInfo_TerminalOffline");
            }
          }
          else
          {
            reason = ErrorCodeConvertToInfo.GetInfo(errorCode);
          }


          var info = TerminalInfoList.FirstOrDefault(x => x.Sn == screenProtoInfo.Sn);
          if (info != null)
          {
            info.Reason = reason;
          }
          else
          {
            TerminalInfoList.Add(new ScreenSetResult(
              screenProtoInfo.State, screenProtoInfo.Alias, screenProtoInfo.Ip, reason) { Sn = screenProtoInfo.Sn });
            FailedNum = TerminalInfoList.Count;
            ErrorInfo = AssemblyFailedInfo();
          };
        }));
      }
      catch(Exception ex)
      {
#if DEBUG
        Nova.LCT.GigabitSystem.Log.SystemLogCtrl.Warn("AddFailedInfo:" + ex.Message + ex.StackTrace);                  //由线程访问导致的错误处理日志打印
#endif
      }

    }
    /// <summary>
    /// 添加无法设置成功的显示信息,参数reason表示从大屏获取的消息
    /// </summary>
    /// <param name="screenProtoInfo"></param>
    /// <param name="errorStr">从大屏获取的消息</param>
    public void AddFailedInfo(ScreenProtoModel screenProtoInfo, string errorStr)
    {
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        var info = TerminalInfoList.FirstOrDefault(x => x.Sn == screenProtoInfo.Sn);
        if (info != null)
        {
          info.Reason = errorStr;
        }
        else
        {
          TerminalInfoList.Add(new ScreenSetResult(
            screenProtoInfo.State, screenProtoInfo.Alias, screenProtoInfo.Ip, errorStr) { Sn = screenProtoInfo.Sn });
          FailedNum = TerminalInfoList.Count;
          ErrorInfo = AssemblyFailedInfo();
        }

      }));
    }
    /// <summary>
    ///     Add ALL Failed info Invoke By ID
    /// </summary>
    public void AddFailedInfoAll(List<ScreenProtoModel> screenProtoInfoList)
    {
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        foreach (var item in screenProtoInfoList)
        {
          TerminalInfoList.Add(new ScreenSetResult
          {
            State = item.State,
            Name = item.Alias,
            Ip = item.Ip,
            Reason = ErrorCodeConvertToInfo.GetInfo(4),
            Sn = item.Sn
          });
        }

        FailedNum = TerminalInfoList.Count;
        ErrorInfo = AssemblyFailedInfo();
      }));

    }
    /// <summary>
    ///     Delete The Failed Que Info  
    /// </summary>
    /// <param name="sn"></param>
    public void DeleteFailedInfo(string sn)
    {
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        foreach (var item in TerminalInfoList)
        {
          if (item.Sn == sn)
          {
            TerminalInfoList.Remove(item);
            break;
          }
        }
        FailedNum = TerminalInfoList.Count;
        ErrorInfo = AssemblyFailedInfo();
      }));
    }

    public void SetFailedNum(int num)
    {
      FailedNum = num;
      ErrorInfo = AssemblyFailedInfo();
    }

    public void SetPara(MutiSetResultInfo info)
    {
      FailedNum = info.FailedNum;
      ErrorInfo = AssemblyFailedInfo();

      foreach (var screenResult in info.Detail)
      {
        TerminalInfoList.Add(screenResult);
      }
    }

    /// <summary>
    /// 不在线终端添加到失败列表中去,后续用到这个方法自动添加不在线终端
    /// </summary>
    /// <param name="mutiResult"></param>
    /// <param name="faildScreenList"></param>
    public void AddNotOnlineScreen(List<ScreenSetResult> mutiResult, ICollection<ScreenProtoModel> faildScreenList,bool isSetting=false)
    {
      {
        if (faildScreenList.Count() > 0)
        {
          foreach (var item in faildScreenList)
          {
            if (mutiResult.Where(x=>x.Ip==item.Ip&&x.Name==item.Alias).FirstOrDefault()==null)
            {
              if ((!isSetting&&item.State==ScreenStateEnum.LOGOUT) || item.SysScreenState== ScreenStateEnum.LOGOUT)
                mutiResult.Add(new ScreenSetResult
                {
                  Name = item.Alias,
                  Ip = item.Ip,
                  State = item.State,
                  Reason = ResourceDictionaryManager.GetResource("ErrorInfo_TerminalLogout")
                });
              if ((!isSetting&&item.State == ScreenStateEnum.OFFLINE)|| item.SysScreenState == ScreenStateEnum.OFFLINE)
                mutiResult.Add(new ScreenSetResult
                {
                  Name = item.Alias,
                  Ip = item.Ip,
                  State = item.State,
                  Reason = ResourceDictionaryManager.GetResource("ErrorInfo_TerminalOffline")
                });
            }
          }
        }
      }
    }


    private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "IsOpenedChecked":
          {
            if (IsOpenedChecked)
              FlushXYWH("494");
            else
              FlushXYWH("260");
          }
          break;
        default:
          break;
      }
    }

    private void FlushXYWH(string height)
    {
      WindowsHeight = height;

      var tWidth = SystemParameters.PrimaryScreenWidth;//这次是以电脑屏幕左上角为0.0来的
      var tHeight = SystemParameters.PrimaryScreenHeight;

      WindowsLeft = tWidth / 2 - 265;
      WindowsTop = tHeight / 2 - Convert.ToInt32(WindowsHeight) / 2;
    }



    private string AssemblyFailedInfo()
    {
      var stringBuilder = new StringBuilder();
      stringBuilder.Append(ResourceDictionaryManager.GetResource("MutiSet_Info_FailedNum"));
      stringBuilder.Append(" ");
      stringBuilder.Append(FailedNum.ToString());
      stringBuilder.Append("\r\n");
      stringBuilder.Append(ResourceDictionaryManager.GetResource("MutiSet_Info_Remind"));
      return stringBuilder.ToString();
    }

  }
}
