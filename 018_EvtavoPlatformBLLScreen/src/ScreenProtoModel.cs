/*
 * Adds view state for one screen on top of ScreenProto, and most setters store their value through
 * the inherited SetProperty. The full-argument constructor fills the base fields and then calls
 * Save2DB, while the copying constructor takes another ScreenProto's fields and restores the
 * privacy flags from its PublishInfo JSON without saving. Upgrade availability flows from
 * CanUGOnline, or from CanUGLocal and CanTierDown, into CanUG depending on
 * GlobalVariable.IsOnlineUGFlag; CanUG raises CanUGChangeEvent, and UGIsSuccess calls handlers
 * registered by tag. The two weak-password flags fold into IsWeakPW and a resource text, and the
 * privacy flags are serialized through ExtendProperty into PublishInfo.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model;
using Evtavo.Platform.Model.JsonModel.OnlineUG;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Evtavo.Platform.BLL.Screen
{
    public class ScreenProtoModel : ScreenProto
    {
        public ScreenProtoModel() { }
        /// <summary>
        /// Copies every argument into the base properties and passes loginedUsernames through
        /// ToLoginedUserNames. It calls Save2DB last, so the save sees all of these values.
        /// Percent, UnbindingFlag, ProductName, FunctionConfig and PublishInfo are not set here.
        /// </summary>
        public ScreenProtoModel(string sn, string ip, int width, int height, string alias, string user, 
            string passwd, int sysSetPort, int businessPort, ScreenStateEnum state, string key, string[] loginedUsernames, 
            bool hasUserLogined, int syssetFtpPort, int syssetTcpPort, int ftpPort,int moduleId)
        {
            Sn = sn;
            Ip = ip;
            this.Width = width;
            this.Height = height;
            this.Alias = alias;
            this.User = user;
            this.Passwd = passwd;
            this.SysSetPort = sysSetPort;
            this.BusinessPort = businessPort;
            this.State = state;
            this.Key = key;
            this.LoginedUsernames = ToLoginedUserNames(loginedUsernames);
            this.HasUserLogined = hasUserLogined;
            this.SyssetFtpPort = syssetFtpPort;
            this.SyssetTcpPort = syssetTcpPort;
            this.FtpPort = ftpPort;
            this.ModuleId = moduleId;
            this.Save2DB();
        }
        /// <summary>
        /// Copies fields from another ScreenProto without calling Save2DB, so wrapping an existing
        /// record does not write it back. LoginedUsernames is assigned from the source as is, not
        /// through ToLoginedUserNames. The extension is rebuilt only when PublishInfo has text.
        /// </summary>
        public ScreenProtoModel(ScreenProto model)
        {
            Sn = model.Sn;
            Passwd = model.Passwd;
            Percent = model.Percent;
            HasUserLogined = model.HasUserLogined;
            Height = model.Height;
            Ip = model.Ip;
            Key = model.Key;
            Alias = model.Alias;
            BusinessPort = model.BusinessPort;
            FtpPort = model.FtpPort;
            Width = model.Width;
            SyssetFtpPort = model.SyssetFtpPort;
            SysSetPort = model.SysSetPort;
            SyssetTcpPort = model.SyssetTcpPort;
            UnbindingFlag = model.UnbindingFlag;
            User = model.User;
            ModuleId = model.ModuleId;

            LoginedUsernames = model.LoginedUsernames;
            State = model.State;
            ProductName = model.ProductName;
            FunctionConfig = model.FunctionConfig;

            // With a null or empty PublishInfo, PublishInfo and ExtendProperty stay unset and both
            // privacy flags stay false; the first later change to IsPrivacy or IsSysPrivacy then
            // creates a ScreenExtend.
            if (!string.IsNullOrEmpty(model.PublishInfo))
            {
                // If the JSON yields null, reading its flags below throws.
                var extend = iJsonConvert.DeserializeObject<ScreenExtend>(model.PublishInfo);
                // The deserialised extension and the stored PublishInfo are kept as they are, and
                // the flags are copied into the backing fields so nothing is re-serialised or saved.
                this._extendProperty = extend;
                this.PublishInfo = model.PublishInfo;
                this._isPrivacy = extend.IsPrivacy;
                this._isSysPrivacy = extend.IsSysPrivacy;
            }
        }



        #region property
        private string platform;
        public string Platform
        {
            get
            {
                return platform;
            }
            set
            {
                SetProperty<string>(ref this.platform, value);
            }
        }

        private string _spotsStateColor;
        public string SpotsStateColor
        {
            get { return _spotsStateColor; }
            set
            {
                SetProperty<string>(ref this._spotsStateColor, value);
            }
        }

        private string _spotsState;

        public string SpotsState
        {
            get { return _spotsState; }
            set
            {
                SetProperty<string>(ref this._spotsState, value);
            }
        }


        private bool _isSyssetLogin;
        public bool IsSyssetLogin
        {
            get { return _isSyssetLogin; }
            set
            {
                SetProperty<bool>(ref this._isSyssetLogin, value);
            }
        }
        private string _authorizationTip;
        public string AuthorizationTip
        {
            get { return _authorizationTip; }
            set
            {
                SetProperty<string>(ref this._authorizationTip, value);
            }
        }
        private string _size;

        /// <summary>
        /// The getter ignores _size and builds the text from Width and Height, so a 1920 by 1080
        /// screen reads "1920*1080". A value given to the setter is stored in _size but is never
        /// returned.
        /// </summary>
        public string Size
        {
            get
            {
                return Width.ToString() + "*" + Height.ToString();
            }
            set
            {
                SetProperty<string>(ref this._size, value);
            }
        }
        private bool _isOperateButtonVisible = false;
        public bool IsOperateButtonVisible
        {
            get
            {
                return _isOperateButtonVisible;
            }
            set
            {
                // Set first so the status and the buttons stay opposite: true hides the status and
                // false shows it. Setting IsOperateStatusVisible directly does not change this
                // property.
                IsOperateStatusVisible = !value;
                SetProperty<bool>(ref this._isOperateButtonVisible, value);
            }
        }

        /// <summary>
        /// Starts true to match the false default of _isOperateButtonVisible, so the status shows
        /// and the buttons are hidden until one is set.
        /// </summary>
        private bool _isOperateStatusVisible = true;
        public bool IsOperateStatusVisible
        {
            get
            {
                return _isOperateStatusVisible;
            }
            set
            {
                SetProperty<bool>(ref this._isOperateStatusVisible, value);
            }
        }
        private string _operateStatus;
        public string OperateStatus
        {
            get
            {
                return _operateStatus;
            }
            set
            {
                SetProperty<string>(ref this._operateStatus, value);
            }
        }
        private bool _isBizConnect;
        public bool IsBizConnect
        {
            get
            {
                return _isBizConnect;
            }
            set
            {
                SetProperty<bool>(ref this._isBizConnect, value);
            }
        }
        private bool _isSysConnect;
        public bool IsSysConnect
        {
            get
            {
                return _isSysConnect;
            }
            set
            {
                SetProperty<bool>(ref this._isSysConnect, value);
            }
        }

        private bool _isUserLougout;
        public bool IsUserLogout
        {
            get
            {
                return _isUserLougout;
            }
            set
            {
                SetProperty<bool>(ref this._isUserLougout, value);
            }
        }
        private bool _isSilence;
        public bool IsSilence
        {
            get
            {
                return _isSilence;
            }
            set
            {
                SetProperty<bool>(ref this._isSilence, value);
            }
        }
        private bool _isLogging;
        public bool IsLogging
        {
            get
            {
                return _isLogging;
            }
            set
            {
                SetProperty<bool>(ref this._isLogging, value);
            }
        }

        /// <summary>
        /// Plain auto-property, so changes skip SetProperty, unlike most properties here.
        /// </summary>
        public bool IsPublishFail { get; set; }

        private bool _isUsing;
        public bool IsUsing
        {
            get
            {
                return _isUsing;
            }
            set
            {
                SetProperty<bool>(ref this._isUsing, value);
            }
        }

        private bool _isSelectedEnable = true;
        public bool IsSelectedEnable
        {
            get { return _isSelectedEnable; }
            set
            {
                SetProperty<bool>(ref this._isSelectedEnable, value);
            }
        }
        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                SetProperty<bool>(ref this.isSelected, value);
            }
        }

        private bool _isVisible = true;
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                SetProperty<bool>(ref this._isVisible, value);
            }
        }

        /// <summary>
        /// Holds a visibility name as a string that starts at "Collapsed", not as a Visibility
        /// value.
        /// </summary>
        private string _decodingGuide = "Collapsed";
        public string DecodingGuide
        {
            get { return _decodingGuide; }
            set
            {
                SetProperty<string>(ref this._decodingGuide, value);
            }
        }

        /// <summary>
        /// Backs PublishTip only. It is separate from the base PublishInfo, which holds the
        /// serialized ScreenExtend.
        /// </summary>
        private string _publishInfo;
        public string PublishTip
        {
            get { return _publishInfo; }
            set
            {
                SetProperty<string>(ref this._publishInfo, value);
            }
        }

        private string _publishInfoColor = "#FFFFFF";
        public string PublishInfoColor
        {
            get { return _publishInfoColor; }
            set
            {
                SetProperty<string>(ref this._publishInfoColor, value);
            }
        }

        private string _showClearButton;
        public string ShowClearButton
        {
            get
            {
                // A null, blank or "Collapsed" value reads as "Collapsed", and any other string,
                // for example "Hidden" or "true", reads as "Visible", so bindings only ever get
                // those two names.
                if (string.IsNullOrWhiteSpace(_showClearButton) || _showClearButton == "Collapsed")
                {
                    return "Collapsed";
                }
                else
                {
                    return "Visible";
                }
            }
            set
            {
                SetProperty<string>(ref this._showClearButton, value);
            }
        }

        private string _showPercent;
        public string ShowPercent
        {
            get
            {
                // Uses the same two-value mapping as ShowClearButton: "Collapsed" for null, blank
                // or "Collapsed", and "Visible" for anything else.
                if (string.IsNullOrWhiteSpace(_showPercent) || _showPercent == "Collapsed")
                {
                    return "Collapsed";
                }
                else
                {
                    return "Visible";
                }
            }
            set
            {
                SetProperty<string>(ref this._showPercent, value);
            }
        }

        private string _overText = "-";
        public string OverText
        {
            get { return _overText; }
            set
            {
                SetProperty<string>(ref this._overText, value);
            }
        }
        private Visibility _playOverMark = Visibility.Collapsed;
        public Visibility PlayOverMark
        {
            get { return _playOverMark; }
            set
            {
                SetProperty<Visibility>(ref this._playOverMark, value);
            }
        }

        private Visibility _isSupportHDMI = Visibility.Collapsed;
        public Visibility IsSupportHDMI
        {
            get { return _isSupportHDMI; }
            set
            {
                SetProperty<Visibility>(ref this._isSupportHDMI, value);
            }
        }

        private bool _isProgramGuides;
        public bool IsProgramGuides
        {
            get { return _isProgramGuides; }
            set
            {
                SetProperty<bool>(ref this._isProgramGuides, value);
            }
        }

        private Visibility _hiddenWindowsCount = Visibility.Collapsed;
        public Visibility HiddenWindowsCount
        {
            get { return _hiddenWindowsCount; }
            set
            {
                SetProperty<Visibility>(ref this._hiddenWindowsCount, value);
            }
        }

        /// <summary>
        /// Starts as an empty list rather than null, and OverShowInfo below starts as a new empty
        /// instance, so both can be read before anything is assigned.
        /// </summary>
        private List<OverShowInfo> _specInfo = new List<OverShowInfo>();
        public List<OverShowInfo> SpecInfo
        {
            get { return _specInfo; }
            set
            {
                SetProperty<List<OverShowInfo>>(ref this._specInfo, value);
            }
        }
        private OverShowInfo _overShowInfo = new OverShowInfo();
        public OverShowInfo OverShowInfo
        {
            get { return _overShowInfo; }
            set
            {
                SetProperty<OverShowInfo>(ref this._overShowInfo, value);
            }
        }


        private bool _isSelectedScreen;
        public bool IsSelectedScreen
        {
            get { return _isSelectedScreen; }
            set
            {
                SetProperty<bool>(ref this._isSelectedScreen, value);
            }
        }

        private ScreenStateEnum _sysScreenState;
        public ScreenStateEnum SysScreenState
        {
            get { return _sysScreenState; }
            set
            {
                SetProperty<ScreenStateEnum>(ref this._sysScreenState, value);
            }
        }

        /// <summary>
        /// Built once per instance from the startup folder of the running WinForms executable
        /// followed by \Images\Connecting.gif. Because it is a public field, code that writes it
        /// directly bypasses SetProperty.
        /// </summary>
        public string _stateImagePath = System.Windows.Forms.Application.StartupPath + "\\Images\\Connecting.gif";
        public string StateImagePath
        {
            get { return _stateImagePath; }
            set
            {
                SetProperty<string>(ref this._stateImagePath, value);
            }
        }

        private string _RFInfo;
        public string RFInfo
        {
            get { return _RFInfo; }
            set
            {
                SetProperty<string>(ref this._RFInfo, value);
            }
        }
        private string _AuthorizationInfo;
        public string AuthorizationInfo
        {
            get { return _AuthorizationInfo; }
            set
            {
                SetProperty<string>(ref this._AuthorizationInfo, value);
            }
        }
        private bool _isDoingVb;
        public bool IsDoingVb
        {
            get { return _isDoingVb; }
            set
            {
                SetProperty<bool>(ref this._isDoingVb, value);
            }
        }

        private bool _isRedoVb;
        public bool IsRedoVb
        {
            get { return _isRedoVb; }
            set
            {
                SetProperty<bool>(ref this._isRedoVb, value);
            }
        }

        /// <summary>
        /// This field and the next three backing fields are public, so code that writes a field
        /// directly skips SetProperty. _cancelMediaTranscoding and _isAutoConnect start true.
        /// </summary>
        public bool _cancelMediaTranscoding = true;
        public bool CancelMediaTranscoding
        {
            get { return _cancelMediaTranscoding; }
            set
            {
                SetProperty<bool>(ref this._cancelMediaTranscoding, value);
            }
        }

        public bool _isAutoConnect = true;//自动连接
        public bool IsAutoConnect
        {
            get { return _isAutoConnect; }
            set
            {
                SetProperty<bool>(ref this._isAutoConnect, value);
            }
        }


        public int _terminalEntrancePortHttps;
        public int TerminalEntrancePortHttps
        {
            get { return _terminalEntrancePortHttps; }
            set
            {
                SetProperty<int>(ref this._terminalEntrancePortHttps, value);
            }
        }
        public int terminalEntrancePortWebSocket;
        public int TerminalEntrancePortWebSocket
        {
            get { return terminalEntrancePortWebSocket; }
            set
            {
                SetProperty<int>(ref this.terminalEntrancePortWebSocket, value);
            }
        }

        /// <summary>
        /// Starts at DateTime.MinValue. The setter writes the field directly and bypasses
        /// SetProperty.
        /// </summary>
        private DateTime searchTime = DateTime.MinValue;
        public DateTime SearchTime
        {
            get { return searchTime; }
            set { searchTime = value; }
        }

        private string _sysVersion;
        public string SysVersion
        {
            get
            {
                return _sysVersion;
            }
            set
            {
                SetProperty<string>(ref this._sysVersion, value);
            }
        }

        private string _softVersion;
        public string SoftVersion
        {
            get
            {
                return _softVersion;
            }
            set
            {
                SetProperty<string>(ref this._softVersion, value);
            }
        }



        private Visibility _hiddenTipOverWindows = Visibility.Collapsed;
        public Visibility HiddenTipOverWindows
        {
            get { return _hiddenTipOverWindows; }
            set
            {
                SetProperty<Visibility>(ref this._hiddenTipOverWindows, value);
            }
        }

        /// <summary>
        /// The CanUG setter raises CanUGChangeEvent with the new value on every assignment.
        /// </summary>
        public delegate void CanUGChangeHandler(bool canUG);

        public event CanUGChangeHandler CanUGChangeEvent;

        private bool _canUGOnline = false;
        public bool CanUGOnline
        {
            get
            {
                return _canUGOnline;
            }
            // Stores the value, and when it is true sets HasUpgradeTerminal on the
            // ScreenProtoStore instance; a false value never clears that store flag here. CanUG is
            // updated only when the online upgrade flag is set at the moment of this call. The
            // queued lambda reads CanUGOnline when it runs, so a newer value set before then is
            // the one copied.
            set
            {
                this.SetProperty<bool>(ref _canUGOnline, value);
                if(_canUGOnline)
                {
                    ScreenProtoStore.GetInstance().HasUpgradeTerminal = true;
                }
                if (GlobalVariable.IsOnlineUGFlag)
                {
                    DispatcherHelper.InvokeAsync(()=>
                    {
                        this.CanUG = this.CanUGOnline;
                    });
                }
            }
        }

        private bool _canUGLocal = false;
        public bool CanUGLocal
        {
            get
            {
                return _canUGLocal;
            }
            // Feeds CanUG only when GlobalVariable.IsOnlineUGFlag is false at set time. In online
            // mode the value is stored, but CanUG keeps following CanUGOnline.
            set
            {
                this.SetProperty<bool>(ref _canUGLocal, value);
                if (!GlobalVariable.IsOnlineUGFlag)
                {
                    DispatcherHelper.InvokeAsync(() =>
                    {
                        this.CanUG = this.CanUGLocal;
                    });
                }
            }
        }

        private bool _canTierDown = false;
        public bool CanTierDown
        {
            get { return _canTierDown; }
            // Also writes CanUG in local mode and shares it with CanUGLocal, so whichever of the
            // two queued assignments runs last decides CanUG. For example, setting CanUGLocal true
            // and then CanTierDown false can leave CanUG false.
            set
            {
                this.SetProperty<bool>(ref _canTierDown, value);
                if (!GlobalVariable.IsOnlineUGFlag)
                {
                    DispatcherHelper.InvokeAsync(() =>
                    {
                        this.CanUG = this._canTierDown;
                    });
                }

            }
        }
        private bool _canUG = false;
        public bool CanUG
        {
            get
            {
                return _canUG;
            }
            // CanUGChangeEvent fires on every assignment, including one that repeats the current
            // value, and it reports the stored value after SetProperty.
            set
            { 

                this.SetProperty<bool>(ref _canUG, value);
                CanUGChangeEvent?.Invoke(this.CanUG);
            }
        }

        public bool IsOnUG { get; set; }

        public bool IsUGSys { get; set; }

        public string VersionCompare { get; set; }

        private bool _uGIsSuccess = false;
        public bool UGIsSuccess
        {
            get
            {
                return _uGIsSuccess;
            }
            // Order matters. Registered handlers run first with the new value and Sn while
            // UGIsSuccess still returns the old value. A true value then sets CanUG to false,
            // which raises CanUGChangeEvent, and only after that is the field updated. Null
            // handlers in the dictionary are skipped.
            set
            {

                foreach (var item in UGSuccessEventDic)
                {
                    item.Value?.Invoke(value, this.Sn);
                }

                if (value)
                {
                    this.CanUG = false;//升级成功时
                }
                this.SetProperty<bool>(ref _uGIsSuccess, value);
            }
        }

        public string PkgUrl { get; set; }

        public UGDescription PkgDiscription { get; set; }

        public string PkgVersionCode { get; set; }

        public long PkgSize { get; set; }

        public delegate void UGSucHandler(bool isSuccess, string sn);

        /// <summary>
        /// Keyed by caller tag, so each tag holds at most one handler and registering a tag again
        /// replaces its handler instead of adding a second call.
        /// </summary>
        private Dictionary<string, UGSucHandler> UGSuccessEventDic = new Dictionary<string, UGSucHandler>();

        /// <summary>
        /// A null or empty tag is ignored. An existing tag is removed before the add, so Add never
        /// throws for a duplicate key. The handler itself may be null.
        /// </summary>
        public void AddUGSuccessEventHandler(string callbackTag, UGSucHandler handler)
        {
            if (string.IsNullOrEmpty(callbackTag))
            {
                return;
            }
            if (this.UGSuccessEventDic.ContainsKey(callbackTag))
            {
                this.UGSuccessEventDic.Remove(callbackTag);
            }
            this.UGSuccessEventDic.Add(callbackTag, handler);
        }

        /// <summary>
        /// Clears every registered handler at once, whatever tag added it.
        /// </summary>
        public void RemoveUGSuccessEventHandler()
        {
            this.UGSuccessEventDic.Clear();
        }

        private bool _isWeakPW;
        public bool IsWeakPW
        {
            get
            {
                return _isWeakPW;
            }
            set
            {
                this.SetProperty<bool>(ref _isWeakPW, value);
            }
        }

        private bool _isConnectWeakPW;
        public bool IsConnectWeakPW
        {
            get
            {
                return _isConnectWeakPW;
            }
            // Both weak-password setters recompute IsWeakPW as the OR of the two flags and rebuild
            // WeakPWInfo, so setting either one keeps the summary and the text current. For
            // example, connect true and AP false give IsWeakPW true with the connection message.
            set
            {
                this.SetProperty<bool>(ref _isConnectWeakPW, value);
                IsWeakPW = this.IsConnectWeakPW || this.IsAPWeakPW;
                BuildWeakPWInfo();
            }
        }

        private bool _isAPWeakPW;
        public bool IsAPWeakPW
        {
            get
            {
                return _isAPWeakPW;
            }
            set
            {
                this.SetProperty<bool>(ref _isAPWeakPW, value);
                IsWeakPW = this.IsConnectWeakPW || this.IsAPWeakPW;
                BuildWeakPWInfo();
            }
        }

        private string _weakPWInfo;
        public string WeakPWInfo
        {
            get
            {
                return _weakPWInfo;
            }
            set
            {
                this.SetProperty<string>(ref _weakPWInfo, value);
            }
        }



        #endregion

        /// <summary>
        /// Traced cases: both flags set give the combined resource and return early. Connect only
        /// matches the else-if, and the final if is false. AP only skips the else-if and reaches
        /// the final if. Neither flag leaves the empty string. The text comes from
        /// ResourceDictionaryManager by key.
        /// </summary>
        private void BuildWeakPWInfo()
        {
            WeakPWInfo = "";
            if (IsConnectWeakPW && IsAPWeakPW)
            {
                WeakPWInfo = ResourceDictionaryManager.GetResource("PW_ConnectAndApPWNotSafe");
                return;
            }
            else if (IsConnectWeakPW)
            {
                WeakPWInfo = ResourceDictionaryManager.GetResource("PW_ConnectPWNotSafe");
            }
            if (IsAPWeakPW)
            {
                WeakPWInfo = ResourceDictionaryManager.GetResource("PW_APPWNotSafe");
            }
        }

        #region 登陆关联属性
        private string _token;
        public string token
        {
            get { return _token; }
            set
            {
                SetProperty<string>(ref this._token, value);
            }
        }

        /// <summary>
        /// The setter assigns the field directly without SetProperty, unlike token above.
        /// </summary>
        private string _loginRet;
        public string LoginRet
        {
            get
            {
                return _loginRet;
            }
            set
            {
                _loginRet = value;
            }
        }
        #endregion

        #region 扩展数据项属性
        private bool _isPrivacy = false;
        /// <summary>
        /// 隐私模式
        /// </summary>
        public bool IsPrivacy
        {
            get
            {
                return _isPrivacy;
            }
            // After storing the value, UpdateExtention copies both privacy flags into
            // ExtendProperty and reserializes PublishInfo. IsSysPrivacy below does the same.
            set
            {
                this.SetProperty<bool>(ref this._isPrivacy, value);
                this.UpdateExtention();
            }
        }

        private bool _isSysPrivacy = false;
        /// <summary>
        /// 系统级隐私模式
        /// </summary>
        public bool IsSysPrivacy
        {
            get
            {
                return _isSysPrivacy;
            }
            set
            {
                this.SetProperty<bool>(ref this._isSysPrivacy, value);
                this.UpdateExtention();
            }
        }

        private ScreenExtend _extendProperty;

        public ScreenExtend ExtendProperty
        {
            get
            {
                return _extendProperty;
            }
            // Assigning a whole extension reserializes it into PublishInfo and calls Save2DB, so
            // this setter saves, while flag changes through UpdateExtention do not save by
            // themselves.
            set
            {
                this.SetProperty<ScreenExtend>(ref this._extendProperty, value);
                this.PublishInfo = iJsonConvert.SerializeObject(this.ExtendProperty);
                this.Save2DB();
            }
        }

        /// <summary>
        /// When no extension exists yet, creating one through the ExtendProperty setter serializes
        /// a new default ScreenExtend and runs Save2DB once. The flags are then copied in and
        /// PublishInfo is reserialized without another save. Later calls find the extension already
        /// present and only reassign PublishInfo.
        /// </summary>
        private void UpdateExtention()
        {
            if (this.ExtendProperty == null)
            {
                this.ExtendProperty = new ScreenExtend();
            }
            this.ExtendProperty.IsPrivacy = this.IsPrivacy;
            this.ExtendProperty.IsSysPrivacy = this.IsSysPrivacy;
            this.PublishInfo = iJsonConvert.SerializeObject(this.ExtendProperty);
        }
        #endregion

        /// <summary>
        /// Returns the Alias, or an empty string when the alias is null or empty, so a list showing
        /// this object never gets null text.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.Alias))
            {
                return this.Alias.ToString();
            }
            else
            {
                return "";
            }
        }

        private bool isSupportSync;
        public bool IsSupportSync
        {
            get { return isSupportSync; }
            set
            {
                SetProperty<bool>(ref this.isSupportSync, value);
            }
        }

    }
}
