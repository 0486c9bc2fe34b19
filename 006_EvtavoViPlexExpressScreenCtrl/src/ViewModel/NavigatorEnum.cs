using Evtavo.Platform.Model;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    /// <summary>
    /// 导航Enum
    /// </summary>
    public enum NavigatorEnum
    {
        /// <summary>
        /// These numbers are used directly as SelectedViewIndex through Convert.ToInt32. For
        /// example, TerminalUpgrade gives 10. Renumbering an entry changes which page the
        /// hyperlinks open.
        /// </summary>
        PlayManagement = 0,
        ServerConfiguration = 1,
        NetworkConfiguration = 2,
        BrightnessAdjust = 3,
        ColorTemperature = 4,
        ScreenOnOffCtrl = 5,
        TimingConfiguration = 6,
        RestartConfiguration = 7,
        ScreenConfiguration = 8,
        VideoSource =9,
        TerminalUpgrade=10,
        TerminalMonitor=11,
        TerminalInformation=12,
        MediaLog = 13,
        FontManagement = 14,
        ThirdPartySoftwareManager = 15,
        FireWall = 16,
        PowerControl=17,
        RadiofrequencyControl=18,
        Sensor=19,
        PublicNetConfig=20,
        Authorization=21,
        OnOffManager = 22,
        StandAlonePlay = 23,
        StartingUpLogo =24,
        AutoSplice =25

    }
}
