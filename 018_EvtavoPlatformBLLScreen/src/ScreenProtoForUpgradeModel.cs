/*
 * Extends a screen model with the bindable state an upgrade list needs: selection, version
 * numbers, progress, error display and upgrade state. A wrapped Screen reports upgrade outcomes
 * and upgrade eligibility through events. This object handles those events to update its state,
 * write to the upgrade log and clear the selection. Run passes the object to whatever UGState
 * StateRecorder holds. The package properties at the end carry version, size, path and kind.
 */
using Evtavo.Platform.BLL.Screen.ScreenCtrl.Upgrade.StateMachine;
using Evtavo.Platform.Global;
using System.Windows.Media;


namespace Evtavo.Platform.BLL.Screen
{
  public class ScreenProtoForUpgradeModel : ScreenProtoModel
  {
    /// <summary>
    /// Rows start enabled.
    /// </summary>
    private bool _isEnabled = true;
    private ScreenProtoModel _screen;
    private bool _isSelected;
    private bool _isNetWorkState;
    private string _systemNumber;
    private string _firmwareNumber;
    private string _fpgaNumber;
    private string _productName;
    private string _progressPercent;
    private bool _isUpgradeCheckErrorInfo;
    private string _upgradeCheckErrorInfo;
    private bool _isProgressBarVisible;
    /// <summary>
    /// The percentage text starts visible. Inside this class, only IsProgressBarVisible turning
    /// true sets it.
    /// </summary>
    private bool _isProgressVisible = true;
    private UpgradeStateEnum _upgradeState;
    private bool _isUpgrading;
    /// <summary>
    /// Result text starts white.
    /// </summary>
    private Brush _resultInfoColor = new SolidColorBrush(Colors.White);
    private string _errorInfo;
    private bool _isUpgradeOtherUser;
    private bool _isErrorInfoVisible;
    private bool _isOtaUpgrading;
    public bool _isDownErrorVisible;

    /// <summary>
    /// Only this constructor seeds the state machine with PrepareState.
    /// </summary>
    public ScreenProtoForUpgradeModel()
    {
      this.StateRecorder = new PrepareState();
    }

    /// <summary>
    /// Copies the listed identity, connection and login members from model. It sets neither Screen
    /// nor StateRecorder, so Run does nothing and setting IsSelected to true throws until both are
    /// assigned.
    /// </summary>
    public ScreenProtoForUpgradeModel(ScreenProtoModel model)
    {
      this.Sn = model.Sn;
      this.Passwd = model.Passwd;
      this.Percent = model.Percent;
      this.HasUserLogined = model.HasUserLogined;
      this.Height = model.Height;
      this.Ip = model.Ip;
      this.Key = model.Key;
      this.Alias = model.Alias;
      this.BusinessPort = model.BusinessPort;
      this.FtpPort = model.FtpPort;
      this.Width = model.Width;
      this.SyssetFtpPort = model.SyssetFtpPort;
      this.SysSetPort = model.SysSetPort;
      this.SyssetTcpPort = model.SyssetTcpPort;
      this.UnbindingFlag = model.UnbindingFlag;
      this.User = model.User;
      this.LoginedUsernames = model.LoginedUsernames;
      this.State = model.State;
      this.ModuleId = model.ModuleId;
      this.ProductName = model.ProductName;
      this.Platform = model.Platform;
      this.SysVersion = model.SysVersion;
      this.token = model.token;
      this.TerminalEntrancePortHttps = model.TerminalEntrancePortHttps;
    }

    public ScreenProtoModel Screen
    {
      get
      {
        return this._screen;
      }
      set
      {
        // SetProperty stores the value before the handlers are attached, so assigning null stores
        // null and then throws. Handlers on a previously assigned screen are not removed, and
        // assigning the same screen again adds CanUGChangeEvent a second time.
        this.SetProperty<ScreenProtoModel>(ref this._screen, value, nameof (Screen));
        this._screen.AddUGSuccessEventHandler(nameof (ScreenProtoForUpgradeModel), new ScreenProtoModel.UGSucHandler(this._screen_UGSuccessEvent));
        this._screen.CanUGChangeEvent += new ScreenProtoModel.CanUGChangeHandler(this._screen_CanUGChangeEvent);
      }
    }

    /// <summary>
    /// Losing eligibility clears the selection; regaining it does not select the row again.
    /// </summary>
    private void _screen_CanUGChangeEvent(bool canUG)
    {
      if (canUG)
        return;
      this.IsSelected = false;
    }

    /// <summary>
    /// Either outcome sets the matching UpgradeState and appends a line with the wrapped screen's
    /// Sn to the upgrade log. Percent is forced to 100 in both cases.
    /// </summary>
    private void _screen_UGSuccessEvent(bool isSuc, string sn)
    {
      if (isSuc)
      {
        this.UpgradeState = UpgradeStateEnum.UpgradeSuccessed;
        FileManager.WriteToFileAppend(DataUtil.UpgradeLogPath, this._screen.Sn + " 升级成功");
      }
      else
      {
        this.UpgradeState = UpgradeStateEnum.UpgradeFailed;
        FileManager.WriteToFileAppend(DataUtil.UpgradeLogPath, this._screen.Sn + " 升级包下发后失败");
      }
      this.Percent = 100.0;
    }

    public bool IsEnabled
    {
      get
      {
        return this._isEnabled;
      }
      set
      {
        this.SetProperty<bool>(ref this._isEnabled, value, nameof (IsEnabled));
      }
    }

    public bool IsSelected
    {
      get
      {
        return this._isSelected;
      }
      set
      {
        // Selecting is ignored while the wrapped screen cannot be upgraded, and it needs Screen to
        // be set. Deselecting always goes through.
        if (value && !this.Screen.CanUG)
          return;
        this.SetProperty<bool>(ref this._isSelected, value, nameof (IsSelected));
      }
    }

    public bool IsNetWorkState
    {
      get
      {
        return this._isNetWorkState;
      }
      set
      {
        this.SetProperty<bool>(ref this._isNetWorkState, value, nameof (IsNetWorkState));
      }
    }

    public string SystemNumber
    {
      get
      {
        return this._systemNumber;
      }
      set
      {
        this.SetProperty<string>(ref this._systemNumber, value, nameof (SystemNumber));
      }
    }

    public string FirmwareNumber
    {
      get
      {
        return this._firmwareNumber;
      }
      set
      {
        this.SetProperty<string>(ref this._firmwareNumber, value, nameof (FirmwareNumber));
      }
    }

    public string FpgaNumber
    {
      get
      {
        return this._fpgaNumber;
      }
      set
      {
        this.SetProperty<string>(ref this._fpgaNumber, value, nameof (FpgaNumber));
      }
    }

    public string ProductName
    {
      get
      {
        return this._productName;
      }
      set
      {
        this.SetProperty<string>(ref this._productName, value, nameof (ProductName));
      }
    }

    public string ProgressPercent
    {
      get
      {
        return this._progressPercent;
      }
      set
      {
        this.SetProperty<string>(ref this._progressPercent, value, nameof (ProgressPercent));
      }
    }

    public bool IsUpgradeCheckErrorInfo
    {
      get
      {
        return this._isUpgradeCheckErrorInfo;
      }
      set
      {
        this.SetProperty<bool>(ref this._isUpgradeCheckErrorInfo, value, nameof (IsUpgradeCheckErrorInfo));
      }
    }

    public string UpgradeCheckErrorInfo
    {
      get
      {
        return this._upgradeCheckErrorInfo;
      }
      set
      {
        this.SetProperty<string>(ref this._upgradeCheckErrorInfo, value, nameof (UpgradeCheckErrorInfo));
      }
    }

    public bool IsProgressBarVisible
    {
      get
      {
        return this._isProgressBarVisible;
      }
      set
      {
        this.SetProperty<bool>(ref this._isProgressBarVisible, value, nameof (IsProgressBarVisible));
        // Showing the bar also shows the percentage text; hiding the bar leaves the text as it
        // was.
        if (!value)
          return;
        this.IsProgressVisible = value;
      }
    }

    public bool IsProgressVisible
    {
      get
      {
        return this._isProgressVisible;
      }
      set
      {
        this.SetProperty<bool>(ref this._isProgressVisible, value, nameof (IsProgressVisible));
      }
    }

    public UpgradeStateEnum UpgradeState
    {
      get
      {
        return this._upgradeState;
      }
      set
      {
        // Any state other than UpgradeFailed or DownLoadFailed hides the error info before it is
        // stored. The two failure states leave IsErrorInfoVisible unchanged and do not turn it on.
        switch (value)
        {
          case UpgradeStateEnum.UpgradeFailed:
          case UpgradeStateEnum.DownLoadFailed:
            break;
          default:
            this.IsErrorInfoVisible = false;
            break;
        }
        this.SetProperty<UpgradeStateEnum>(ref this._upgradeState, value, nameof (UpgradeState));
      }
    }

    public bool IsUpgrading
    {
      get
      {
        return this._isUpgrading;
      }
      set
      {
        this.SetProperty<bool>(ref this._isUpgrading, value, nameof (IsUpgrading));
      }
    }

    public Brush ResultInfoColor
    {
      get
      {
        return this._resultInfoColor;
      }
      set
      {
        this.SetProperty<Brush>(ref this._resultInfoColor, value, nameof (ResultInfoColor));
      }
    }

    public string ErrorInfo
    {
      get
      {
        return this._errorInfo;
      }
      set
      {
        this.SetProperty<string>(ref this._errorInfo, value, nameof (ErrorInfo));
      }
    }

    public bool IsUpgradeOtherUser
    {
      get
      {
        return this._isUpgradeOtherUser;
      }
      set
      {
        this.SetProperty<bool>(ref this._isUpgradeOtherUser, value, nameof (IsUpgradeOtherUser));
      }
    }

    public bool IsErrorInfoVisible
    {
      get
      {
        return this._isErrorInfoVisible;
      }
      set
      {
        this.SetProperty<bool>(ref this._isErrorInfoVisible, value, nameof (IsErrorInfoVisible));
      }
    }

    public bool IsOtaUpgrading
    {
      get
      {
        return this._isOtaUpgrading;
      }
      set
      {
        this.SetProperty<bool>(ref this._isOtaUpgrading, value, nameof (IsOtaUpgrading));
      }
    }

    public bool IsDownErrorVisible
    {
      get
      {
        return this._isDownErrorVisible;
      }
      set
      {
        this.SetProperty<bool>(ref this._isDownErrorVisible, value, nameof (IsDownErrorVisible));
      }
    }

    /// <summary>
    /// Holds the current upgrade state object; Run passes this model to it.
    /// </summary>
    public UGState StateRecorder { get; set; }

    public void Run()
    {
      UGState stateRecorder = this.StateRecorder;
      if (stateRecorder == null)
        return;
      stateRecorder.Run(this);
    }

    /// <summary>
    /// The package properties are plain auto-properties and do not go through SetProperty.
    /// </summary>
    public string PkgVersion { get; set; }

    public long PkgSize { get; set; }

    public string PkgPath { get; set; }

    public bool IsSysPkg { get; set; }
  }
}
