namespace Evtavo.Platform.Configs
{
    /// <summary>
    /// The functions a terminal supports, as its function list reports them (a version and the
    /// sections in ConfigInfo). A new one supports nothing: every section is there, all off.
    /// </summary>
    public class SupportedFunctionConfig
    {
        /// <summary>
        /// Version is null on a new object.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Each new object gets its own ConfigInfo, so a new config never has a null ConfigInfo.
        /// </summary>
        public SFConfigInfo ConfigInfo { get; set; } = new SFConfigInfo();
    }

    /// <summary>The sections of a function list (the classes of Configs) and its single switches.</summary>
    public class SFConfigInfo
    {
        public Network Network { get; set; } = new Network();
        public VideoSource VideoSource { get; set; } = new VideoSource();
        public RadioFrequencyManage RFManage { get; set; } = new RadioFrequencyManage();
        public Monitoring Monitoring { get; set; } = new Monitoring();
        public TimeControl TimeControl { get; set; } = new TimeControl();
        public Resolution Resolution { get; set; } = new Resolution();
        public ReceiveCardClass ReceiveCard { get; set; } = new ReceiveCardClass();
        public PlayManager PlayManager { get; set; } = new PlayManager();
        public ScreenConfig ScreenConfig { get; set; } = new ScreenConfig();
        public BrightnessConfig BrightConfig { get; set; } = new BrightnessConfig();
        public UpgradeConfig UGConfig { get; set; } = new UpgradeConfig();
        public DeviceInfo DeviceInfo { get; set; } = new DeviceInfo();
        public PowerManager PowerManager { get; set; } = new PowerManager();
        public SensorBoard SensorBoard { get; set; } = new SensorBoard();
        public InfraredDetector InfraredDetector { get; set; } = new InfraredDetector();
        public Logcat Logcat { get; set; } = new Logcat();
        public DevService DevService { get; set; } = new DevService();
        public DeviceState DeviceState { get; set; } = new DeviceState();
        public Rotation Rotation { get; set; } = new Rotation();
        public ReverseServer ReverseServer { get; set; } = new ReverseServer();
        /// <summary>
        /// The single switches are plain bools and default to false.
        /// </summary>
        public bool Reboot { get; set; }
        public bool ScreenPower { get; set; }
        public bool SyncPlay { get; set; }
        public bool VideoSourceSwitch { get; set; }
        public bool Update { get; set; }
        public bool Screenshot { get; set; }
        public bool TimeZone { get; set; }
        public bool Voice { get; set; }
        public bool Light { get; set; }
        public bool UpdateOS { get; set; }
        /// <summary>
        /// This switch is separate from Network.Wifi; setting one leaves the other unchanged.
        /// </summary>
        public bool Wifi { get; set; }
        public bool Care { get; set; }
        public bool Vnnox { get; set; }
        public bool Playlog { get; set; }
        public bool ColorTemperature { get; set; }
        public bool FontManager { get; set; }
        public bool TerminalInfo { get; set; }
        public bool CustomResolution { get; set; }
    }

    /// <summary>Network section: the kinds of connection and the 4G functions.</summary>
    public class Network
    {
        /// <summary>
        /// IsSupport and every other switch of the section start false on a new Network.
        /// </summary>
        public bool IsSupport { get; set; }
        public bool Wifi { get; set; }
        public bool Wired { get; set; }
        public bool AP { get; set; }
        public bool Mobile { get; set; }
        public bool Apn { get; set; }
        public bool AirPlane { get; set; }
        public bool Log4G { get; set; }
        public bool NetStateFor4G { get; set; }
        public bool Restart4GModule { get; set; }
        public bool WorkStateFor4G { get; set; }
    }
}
