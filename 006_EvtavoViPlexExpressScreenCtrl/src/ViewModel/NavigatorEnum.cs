using Evtavo.Platform.Model;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    /// <summary>
    /// 导航Enum
    /// </summary>
    public enum NavigatorEnum
    {
        /// <summary>
        /// These numbers are used directly as SelectedViewIndex through Convert.ToInt32, and equal
        /// the Tags of ScreenCtrlNavigatorMini's buttons (0–21); pages without a button follow
        /// (22–25). For example, TerminalUpgrade gives 13. Renumbering an entry changes which page
        /// the hyperlinks open.
        /// </summary>
        PlayManagement = 0,
        ServerConfiguration = 12,
        NetworkConfiguration = 11,
        BrightnessAdjust = 1,
        ColorTemperature = 7,
        ScreenOnOffCtrl = 3,
        TimingConfiguration = 5,
        RestartConfiguration = 6,
        ScreenConfiguration = 22,
        VideoSource =2,
        TerminalUpgrade=13,
        TerminalMonitor=8,
        TerminalInformation=17,
        MediaLog = 9,
        FontManagement = 10,
        ThirdPartySoftwareManager = 23,
        FireWall = 24,
        PowerControl=14,
        RadiofrequencyControl=15,
        Sensor=16,
        PublicNetConfig=21,
        Authorization=25,
        OnOffManager = 4,
        StandAlonePlay = 18,
        StartingUpLogo =19,
        AutoSplice =20

    }
}
