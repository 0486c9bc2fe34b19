using Evtavo.Platform.Global;
using Evtavo.Platform.Log.LogForNet;
using Evtavo.Public.Net.Ftp;
using Evtavo.ViPlex.Express.StandAlone.ViewModel;
using Evtavo.ViPlex.Express.View;
using Evtavo.ViPlex.Express.Views.Themes;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Evtavo.ViPlex.Express
{
    /// <summary>
    /// The program's start: logging, curl, the saved theme, then StartModeSelectWindow, which opens
    /// the T or V mode window itself.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            Logger.Init();
            // Paired with curl_global_cleanup in MainWindow.windows_Closed.
            CurlForDll.curl_global_init((int)CurlInitFlag.All);

            // As MainWindow reads it: only "LightColor" in the themes file is the light theme.
            string themesPath = ConfigFileManager.ThemesPath;
            ThemeManager.SwitchTheme(File.Exists(themesPath) && File.ReadAllText(themesPath) == "LightColor" ? "Default" : "DarkTheme");

            // V mode's update check opens the program's CheckUpdateView.
            PlaylistViewModelStandAlone.ShowCheckUpdateView = info => new CheckUpdateView { UGInfo = info }.ShowDialog();

            // Its constructor may open the mode's window and close itself.
            var window = new StartModeSelectWindow();
            if (Windows.OfType<Window>().Contains(window))
            {
                window.Show();
            }
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
            var window = new ExceptionWindow();
            var model = (ExceptionWindowViewModel)window.DataContext;
            model.ExConntent = e.Exception.ToString();
            // Ignore (1) closes the window and the program goes on; Close ends the program itself.
            model.Callback = res =>
            {
                if (res == 1)
                {
                    window.Close();
                }
            };
            window.ShowDialog();
        }
    }
}
