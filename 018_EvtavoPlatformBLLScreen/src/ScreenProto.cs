/*
 * Represents one discovered screen as a bindable object whose setters go through ViewModelBase's
 * SetProperty, and which persists itself by serial number. The search-result constructor copies
 * network, size and login data, fills in fixed default credentials and a LOGOUT state, works out
 * an unbinding flag and a privacy JSON, and then saves to the database at once. The parameterless
 * constructor leaves every field at its default and saves nothing. Save2DB inserts or updates the
 * row by Sn, and Clone returns a shallow copy.
 */
using Evtavo.Platform.DAL;
using Evtavo.Platform.DAL.Player.Access.SysOuter;
using Evtavo.Platform.Enums;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.ViewModel;
using System;
using System.Linq;


namespace Evtavo.Platform.BLL.Screen
{
  public class ScreenProto : ViewModelBase, ICloneable
  {
    private string sn;
    private string ip;
    private int width;
    private int height;
    private string alias;
    private string user;
    private string passwd;
    private ScreenStateEnum state;
    private int sysSetPort;
    private int businessPort;
    private string key;
    private string loginedUsernames;
    private bool hasUserLogined;
    private int syssetFtpPort;
    private int syssetTcpPort;
    private int ftpPort;
    /// <summary>
    /// Written only by the Resolution setter; the Resolution getter never reads it.
    /// </summary>
    private string resolution;
    private bool isSelected;
    private double percent;
    private int unbindingFlag;
    /// <summary>
    /// Holds a serialized ScreenExtend with the privacy flags.
    /// </summary>
    private string publishInfo;
    private int moduleId;
    private string _productName;
    private string _functionConfig;

    public ScreenProto()
    {
    }

    public string Sn
    {
      get
      {
        return this.sn;
      }
      set
      {
        this.SetProperty<string>(ref this.sn, value, nameof (Sn));
      }
    }

    public string Ip
    {
      get
      {
        return this.ip;
      }
      set
      {
        this.SetProperty<string>(ref this.ip, value, nameof (Ip));
      }
    }

    public int Width
    {
      get
      {
        return this.width;
      }
      set
      {
        this.SetProperty<int>(ref this.width, value, nameof (Width));
      }
    }

    public int Height
    {
      get
      {
        return this.height;
      }
      set
      {
        this.SetProperty<int>(ref this.height, value, nameof (Height));
      }
    }

    public string Alias
    {
      get
      {
        return this.alias;
      }
      set
      {
        this.SetProperty<string>(ref this.alias, value, nameof (Alias));
      }
    }

    public string User
    {
      get
      {
        return this.user;
      }
      set
      {
        this.SetProperty<string>(ref this.user, value, nameof (User));
      }
    }

    public string Passwd
    {
      get
      {
        return this.passwd;
      }
      set
      {
        this.SetProperty<string>(ref this.passwd, value, nameof (Passwd));
      }
    }

    public ScreenStateEnum State
    {
      get
      {
        return this.state;
      }
      set
      {
        this.SetProperty<ScreenStateEnum>(ref this.state, value, nameof (State));
      }
    }

    public int SysSetPort
    {
      get
      {
        return this.sysSetPort;
      }
      set
      {
        this.SetProperty<int>(ref this.sysSetPort, value, nameof (SysSetPort));
      }
    }

    public int BusinessPort
    {
      get
      {
        return this.businessPort;
      }
      set
      {
        this.SetProperty<int>(ref this.businessPort, value, nameof (BusinessPort));
      }
    }

    public string Key
    {
      get
      {
        return this.key;
      }
      set
      {
        this.SetProperty<string>(ref this.key, value, nameof (Key));
      }
    }

    public string LoginedUsernames
    {
      get
      {
        return this.loginedUsernames;
      }
      set
      {
        this.SetProperty<string>(ref this.loginedUsernames, value, nameof (LoginedUsernames));
      }
    }

    public bool HasUserLogined
    {
      get
      {
        return this.hasUserLogined;
      }
      set
      {
        this.SetProperty<bool>(ref this.hasUserLogined, value, nameof (HasUserLogined));
      }
    }

    public int SyssetFtpPort
    {
      get
      {
        return this.syssetFtpPort;
      }
      set
      {
        this.SetProperty<int>(ref this.syssetFtpPort, value, nameof (SyssetFtpPort));
      }
    }

    public int SyssetTcpPort
    {
      get
      {
        return this.syssetTcpPort;
      }
      set
      {
        this.SetProperty<int>(ref this.syssetTcpPort, value, nameof (SyssetTcpPort));
      }
    }

    public int FtpPort
    {
      get
      {
        return this.ftpPort;
      }
      set
      {
        this.SetProperty<int>(ref this.ftpPort, value, nameof (FtpPort));
      }
    }

    /// <summary>
    /// The getter always builds the text from width and height; for example, 1920 and 1080 give
    /// "1920X1080".
    /// </summary>
    public string Resolution
    {
      get
      {
        return this.width.ToString() + "X" + this.height.ToString();
      }
      set
      {
        this.SetProperty<string>(ref this.resolution, value, nameof (Resolution));
      }
    }

    public bool IsSelected
    {
      get
      {
        return this.isSelected;
      }
      set
      {
        this.SetProperty<bool>(ref this.isSelected, value, nameof (IsSelected));
      }
    }

    public double Percent
    {
      get
      {
        return this.percent;
      }
      set
      {
        this.SetProperty<double>(ref this.percent, value, nameof (Percent));
      }
    }

    public int UnbindingFlag
    {
      get
      {
        return this.unbindingFlag;
      }
      set
      {
        this.SetProperty<int>(ref this.unbindingFlag, value, nameof (UnbindingFlag));
      }
    }

    public string PublishInfo
    {
      get
      {
        return this.publishInfo;
      }
      set
      {
        this.SetProperty<string>(ref this.publishInfo, value, nameof (PublishInfo));
      }
    }

    public int ModuleId
    {
      get
      {
        return this.moduleId;
      }
      set
      {
        this.SetProperty<int>(ref this.moduleId, value, nameof (ModuleId));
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

    public string FunctionConfig
    {
      get
      {
        return this._functionConfig;
      }
      set
      {
        this.SetProperty<string>(ref this._functionConfig, value, nameof (FunctionConfig));
      }
    }

    /// <summary>
    /// Building from a search result writes to the database through the final Save2DB call, so even
    /// a temporary object inserts or updates the row for its Sn.
    /// </summary>
    public ScreenProto(SearchResult searchResult, string user = "admin", string passwd = "123456", ScreenStateEnum state = ScreenStateEnum.LOGOUT)
    {
      this.sn = searchResult.Sn;
      this.ip = searchResult.IpAddress;
      this.width = searchResult.ScreenWidth;
      this.height = searchResult.ScreenHeight;
      this.alias = searchResult.ScreenAliasName;
      this.user = user;
      this.passwd = passwd;
      // Both sysSetPort and syssetTcpPort take SyssetTcpPort, while businessPort takes the plain
      // TcpPort.
      this.sysSetPort = searchResult.SyssetTcpPort;
      this.businessPort = searchResult.TcpPort;
      this.state = state;
      this.key = searchResult.Key;
      this.loginedUsernames = this.ToLoginedUserNames(searchResult.loginedUsernames);
      this.hasUserLogined = searchResult.HasUserLogined;
      this.syssetFtpPort = searchResult.SyssetFtpPort;
      this.syssetTcpPort = searchResult.SyssetTcpPort;
      this.ftpPort = searchResult.FtpPort;
      // The flag is 1 only when the Player app answered the search, and 0 for any other app.
      this.unbindingFlag = 0;
      if (searchResult.APKName == ConnectAPKNameEnum.Player)
        this.unbindingFlag = 1;
      ScreenExtend screenExtend = new ScreenExtend();
      // Privacy goes to IsSysPrivacy when the SystemSetting app answered and to IsPrivacy
      // otherwise; the other flag stays false.
      if (searchResult.APKName == ConnectAPKNameEnum.SystemSetting)
        screenExtend.IsSysPrivacy = searchResult.Privacy;
      else
        screenExtend.IsPrivacy = searchResult.Privacy;
      this.publishInfo = iJsonConvert.SerializeObject(screenExtend);
      // Runs last so that the saved row holds every field set above.
      this.Save2DB();
    }

    /// <summary>
    /// Returns a shallow MemberwiseClone; the copy is not saved to the database.
    /// </summary>
    public object Clone()
    {
      return this.MemberwiseClone();
    }

    /// <summary>
    /// Loads all rows, filters them by Sn in memory, and calls Add when none match or UpdateBySn
    /// when at least one does. So the first save of a new Sn inserts a row and later saves update
    /// it. Each call loads the full table.
    /// </summary>
    public void Save2DB()
    {
      DALGeneral<ScreenProto> instance = DALGeneral<ScreenProto>.GetInstance("nova_screenproto", nameof (Save2DB), 320, "F:\\jenkins\\workspace\\VPlayer\\StandAlone\\viplexExpress\\viplexexpress\\Evtavo.Platform.BLL.Screen\\ScreenProto.cs");
      var data = instance.GetModelList((string) null).Where(s => s.Sn == this.sn).ToList();

      if (data.Count == 0)
      {
        instance.Add(this);
      }
      else
      {
        instance.UpdateBySn(this);
      }
    }

    /// <summary>
    /// ["a","b"] gives "a,b", an empty array gives an empty string, and null gives null.
    /// </summary>
    protected string ToLoginedUserNames(string[] loginedUsernames)
    {
      if (loginedUsernames != null)
        return string.Join(",", loginedUsernames);
      return null;
    }
  }
}
