using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.StandAlone.ViewModel;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// Preferences of V mode (PreferenceSettingViewModel): start with Windows. The switch shows the stored
    /// AutoStart; closing enables the owner, which disabled itself while this is open.
    /// </summary>
    public partial class PreferenceSettingWindow : Window
    {
        [DllImport("user32.dll")]
        private extern static Boolean EnableWindow(IntPtr hWnd, Boolean bEnable);

        public PreferenceSettingWindow()
        {
            InitializeComponent();
            ((PreferenceSettingViewModel)DataContext).AutoStart = ConfigFileManager.GetValueByKey("AutoStart", ConfigFileLocationEnum.VplayerConfigFile) == "true";
            Closed += (sender, e) => EnableWindow(new WindowInteropHelper(Owner).Handle, true);
        }
    }
}
