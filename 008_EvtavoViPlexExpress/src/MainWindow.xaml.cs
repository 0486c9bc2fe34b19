/*
 * Main application window. The constructor picks the theme and the OEM flag. Loaded sets the
 * titles, hooks the window procedure, adds firewall entries, loads fonts and playback in the
 * background, starts network tracking and schedules the first-run guides. KeyDown feeds typed keys
 * to m_KeyBackDoor, whose registered sequences open a debug dialog, toggle diagnose mode or show
 * btn_talroZo. Closing asks for confirmation in a modal dialog whose callback sets e.Cancel.
 * windows_Closed then releases SSH, network tracking, curl, search, helper processes and the
 * daemon, and forces the process to exit.
 */
using log4net;
using Evtavo.ViPlex.Express.AdvancedProgram.ViewModel;
using Evtavo.ViPlex.Express.Custom.RadioFrequency.View;
using Evtavo.ViPlex.Express.ViewModel;
using Evtavo.ViPlex.Express.View;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.Guide;
using Renci.SshNet;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

using ListBox = System.Windows.Controls.ListBox;
using Evtavo.Platform.BLL.ReportData;
using System.CodeDom.Compiler;
using System.Windows.Interop;
using System.Windows.Media;
using Evtavo.ViPlex.Express.ScreenManage;
using Evtavo.ViPlex.Express.ScreenManage.View;
using Evtavo.ViPlex.Express.ScreenManage.ViewModel;
using Evtavo.ViPlex.Express.PlayList.Control;
using System.Windows.Media.Imaging;
using Utilities;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using System.Windows.Controls;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.Play;
using System.ComponentModel;
using Evtavo.Platform.Models;
using Evtavo.Public.Net.WebSock.Login;
using Evtavo.Platform.Global;
using System.Threading.Tasks;
using Evtavo.Platform.DHCPServerControl;
using Evtavo.Platform.Model.Bll.ScreenManagement;
using Evtavo.Platform.BLL.Preview;
using Evtavo.Platform.Enums;

namespace Evtavo.ViPlex.Express {
    public partial class MainWindow : Window {
        /// <summary>
        /// Native flash call from user32.dll. WndProc flashes the window through
        /// WindowExtensions.FlashWindow instead.
        /// </summary>
        [DllImport("user32")]
        public static extern bool FlashWindow(System.IntPtr hWnd, bool bInvert);
        /// <summary>
        /// Hover popup: created on each mouse enter of the handy button and closed on mouse leave.
        /// The reference stays set after it is closed.
        /// </summary>
        private Evtavo.ViPlex.Express.View.HandyQrView handyQrView;
        private Evtavo.ViPlex.Express.View.FeedbackQrView feedbackQrView;
        /// <summary>
        /// Set only while the modal handy dialog is open, so ChangeHandyQrImage prefers it over
        /// handyQrView during that time.
        /// </summary>
        private Evtavo.ViPlex.Express.View.HandyShowView handyShow;
        
        /// <summary>
        /// Receives every key typed into this window from WindowsForm_KeyDown and matches the
        /// sequences registered by the three Add*BackDoor methods.
        /// </summary>
        private KeyboardIncantationMonitor m_KeyBackDoor = new KeyboardIncantationMonitor();

        /// <summary>
        /// Started at the end of WindowsForm_Loaded and stopped in windows_Closed.
        /// </summary>
        private NetworkInterfaceChangeTracker networkInterfaceChangeTracker = new NetworkInterfaceChangeTracker();

        /// <summary>
        /// WM_SETCURSOR是Windows系统中窗体函数接收到的一个消息。在Windows系统中，窗体函数接收的消息都在<winuser.h>中已经定义。
        /// </summary>
        private const int WM_SETCURSOR = 0X0020;
        /// <summary>
        /// Set by the delayed NewFunTip callback and cleared by NoTipAction, which closes it.
        /// </summary>
        private GuideWin guidewin;

        /// <summary>
        /// Sets the window up before it is shown. The theme comes from the themes file, where only
        /// the exact text "LightColor" selects the light theme. A missing file or any other content
        /// falls back to dark. The choice is applied through ChangeToSkinColor, so lastSkinItem
        /// must be set before that call.
        /// </summary>
        public MainWindow() {
            InitializeComponent();

            // Runs before any view-model setup, so the install report is sent even if later
            // configuration steps throw.
            Evtavo.Platform.BLL.ReportData.ReportUserData.InstalledReport();
            Evtavo.Platform.Helper.WindowHelper.RepairWindowBehavior(this);
            Evtavo.Platform.Global.GlobalVariable.MainWindow = this;

            // G_ExpressInfo must be filled before the IsOEM check below and before
            // WindowsForm_Loaded reads it again.
            Evtavo.Platform.Global.GlobalVariable.G_ExpressInfo = Evtavo.Platform.PCInfo.ExpressInfoHelper.GetExpressInfo();
            var model = DataContext as Evtavo.ViPlex.Express.ViewModel.MainWindowViewModel;

            //主题色配置
            string filePath = ConfigFileManager.ThemesPath;
            if (File.Exists(filePath)) {
                string themesName = File.ReadAllText(filePath);
                if (!string.IsNullOrEmpty(filePath) && themesName == "LightColor") {
                    this.LightColor.IsChecked = true;
                    model.lastSkinItem = this.LightColor;
                } else {
                    this.DarkColor.IsChecked = true;
                    model.lastSkinItem = this.DarkColor;
                }
            } else {
                this.DarkColor.IsChecked = true;
                model.lastSkinItem = this.DarkColor;
            }
            model.ChangeToSkinColor.Execute(model.lastSkinItem);
            // Only the exact string "False" counts as non-OEM. Any other value, including null,
            // hides the non-OEM features.
            if (Evtavo.Platform.Global.GlobalVariable.G_ExpressInfo.IsOEM != "False") {
                model.IsNotOEM = false;
            } else {
                model.IsNotOEM = true;
            }
            // Adds the setting with a default of "True" only when the key is absent, so a value
            // the user already saved is kept.
            if (ConfigFileManager.GetValueByKey("RemeberPasswordEnabled", (int)ConfigFileManager.UserConfigType.EnumSetting) == null) {
                ConfigFileManager.SetKeyAndValue("RemeberPasswordEnabled", "True", (int)ConfigFileManager.UserConfigType.EnumSetting);
            }
        }

        /// <summary>
        /// Works on handyShow, else on the handy QR window. "ZH" picks the China QR image, and every other
        /// language or a missing setting picks the foreign one.
        /// </summary>
        public void ChangeHandyQrImage() {
            if (handyShow != null || handyQrView != null) {
                if (ConfigFileManager.GetValueByKey("CurrentLanguage", (int)ConfigFileManager.UserConfigType.EnumSetting) == "ZH") {
                    ((this.handyShow?.DataContext ?? this.handyQrView?.DataContext) as HandyshowModel)?.ChangeHandyqr_china();
                    return;
                }
                ((this.handyShow?.DataContext ?? this.handyQrView?.DataContext) as HandyshowModel)?.ChangeHandyqr_foreign();
            }
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// Kills every running process named videoconverterthrift or ffmpeg, compared in lower
        /// case. Processes this application did not start are killed too, and an exception from
        /// Kill reaches the caller.
        /// </summary>
        private void KillConverter() {
            Process[] processList = Process.GetProcesses();

            for (int i = 0; i < processList.Length; i++) {
                if (processList[i].ProcessName.ToString().ToLower() == "videoconverterthrift") {
                    processList[i].Kill();
                };
                if (processList[i].ProcessName.ToString().ToLower() == "ffmpeg") {
                    processList[i].Kill();
                };

            }
        }

        /// <summary>
        /// Window-procedure hook added in WindowsForm_Loaded. handled is never set and the return
        /// value is zero, so every message still reaches normal WPF processing. This hook only adds
        /// a flash for two specific lParam values.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled) {
            switch (msg) {
                case WM_SETCURSOR:

                    //WM_SETCURSOR消息：当鼠标引起光标在某个窗口中移动且鼠标输入未被捕获时，就会发送此消息给某个窗口。       
                    if ((lParam.ToInt32() == 33751038) || (lParam.ToInt32() == 33685502)) {
                        WindowExtensions.FlashWindow(this, 3, 100);
                    }
                    break;
                default:
                    break;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Depth-first search of the visual tree. It returns the first descendant of type T in
        /// pre-order, checking each child before that child's own subtree. It returns null when
        /// nothing matches or parent has no children.
        /// </summary>
        private T GetVisualChild<T>(DependencyObject parent) where T : Visual {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++) {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null) {
                    child = GetVisualChild<T>(v);
                }
                if (child != null) {
                    break;
                }
            }
            return child;
        }
        
        private void treeview_MouseWheel(object sender, MouseWheelEventArgs e) {

        }

        /// <summary>
        /// Final teardown. A log line is written before each stage, so the log shows how far
        /// shutdown got. Any exception is logged and the process is killed, so the application
        /// always ends here.
        /// </summary>
        private void windows_Closed(object sender, EventArgs e) {
            try {
                FileManager.WriteToFileAppend(DataUtil.ExeFailLogPath, "关闭所有打开的ssh");
                // Every cached SSH client is disconnected. A null entry is skipped through the
                // null-conditional call.
                foreach (KeyValuePair<string, SshClient> item in DataUtil.sshClients) {
                    item.Value?.Disconnect();
                }
                FileManager.WriteToFileAppend(DataUtil.ExeFailLogPath, "关闭DHCP服务");
                networkInterfaceChangeTracker?.StopTracking();


                FileManager.WriteToFileAppend(DataUtil.ExeFailLogPath, "释放curl资源");
                Evtavo.Public.Net.Ftp.CurlForDll.curl_global_cleanup();
                FileManager.WriteToFileAppend(DataUtil.ExeFailLogPath, "关闭搜索并kill部分进程");
                new ScreenMgmtBLL().CloseSearch();
                KillConverter();
                DaemonServiceRegister.GetInstance().LogoutDaemon();
                // Application.Shutdown only requests shutdown. The preview playback is closed
                // after it, and Environment.Exit below ends the process even if other threads are
                // still running.
                System.Windows.Application.Current.Shutdown();
                PreviewBLL.GetInstance().CLosePlay();
                FileManager.WriteToFileAppend(DataUtil.ExeFailLogPath, "Environment.Exit");
                Environment.Exit(Environment.ExitCode);
            } catch (Exception ex) {
                FileManager.WriteToFileAppend(DataUtil.ExeFailLogPath, "windows_Closed Exception:" + ex.Message + ", StackTrace: " + ex.StackTrace);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Runs once the window has a handle. That handle is required for the HwndSource hook
        /// below.
        /// </summary>
        private void WindowsForm_Loaded(object sender, RoutedEventArgs e) {
            this.Icon = new BitmapImage(new Uri(System.Windows.Forms.Application.StartupPath + "\\Images\\logo.ico", UriKind.RelativeOrAbsolute));
            this.logopng.Source = new BitmapImage(new Uri(System.Windows.Forms.Application.StartupPath + "\\Images\\Logo.png", UriKind.RelativeOrAbsolute));
            // Title and version fall back to fixed defaults when the system-info config lacks
            // them. Under "ZH" the Chinese title from GetTitleZH replaces both the header text and
            // the window title.
            this.MainText.Text = Evtavo.Platform.Global. ConfigFileManager.GetValueByKey("Title", (int)ConfigFileManager.UserConfigType.EnumSystemInfo) ?? "ViPlex Express";

            this.VersionText.Text = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("Version", (int)ConfigFileManager.UserConfigType.EnumSystemInfo) ?? "V0.0.9";
            this.Title = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("Title", (int)ConfigFileManager.UserConfigType.EnumSystemInfo) ?? "ViPlex Express";

            var language = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CurrentLanguage", (int)ConfigFileManager.UserConfigType.EnumSetting);
            var titleZH = Evtavo.Platform.Global.ConfigFileManager.GetTitleZH();

            if (language != null && language == "ZH") {

                this.MainText.Text = titleZH;
                this.Title = titleZH;
            }

            if (Evtavo.Platform.Global.GlobalVariable.MainWindow == null) {
                Evtavo.Platform.Global.GlobalVariable.MainWindow = this;
            }

            WindowInteropHelper wih = new WindowInteropHelper(this);
            HwndSource hwndSource = HwndSource.FromHwnd(wih.Handle);
            hwndSource.AddHook(this.WndProc);

            // Hub init, killing leftover converter processes and adding firewall entries for this
            // executable and the bundled ffmpeg are best-effort. A failure skips the remaining
            // steps in the block silently.
            try {
                InitHubUnity.Init();

                KillConverter();

                var path = System.Windows.Forms.Application.ExecutablePath;
                var name = System.Windows.Forms.Application.ProductName;
                Evtavo.Platform.Model.Bll.FireWall.FireWallBLL.GetInstance().NetFwAddApps(name, path);

                var ffmpegPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "VideoConverter", "ffmpeg.exe");
                var ffmpegName = "ffmpeg";
                Evtavo.Platform.Model.Bll.FireWall.FireWallBLL.GetInstance().NetFwAddApps(ffmpegName, ffmpegPath);
            } catch (Exception) {
            }

            // Building FontFamilyList on a background thread fills the font cache early. Without
            // this, the first time the font picker opens it waits several seconds.
            TaskAsyncHelper.RunAsync(() => {
                //展示界面，异步更新cho当前机器支持的字体列表（要等几秒，影响第一次点开字体选择控件）
                _ = new FontFamilyList();
            }, null, null);

            AddBackDoor();
            AddDiagnoseBackDoor();
            AddTalroZoBackDoor();




            // The worker task only marshals Init back onto the UI thread with a blocking Invoke.
            // Init therefore runs on the dispatcher after the current Loaded work returns control.
            Task.Factory.StartNew(() => {
                Application.Current.Dispatcher.Invoke(() => {
                    PlayInitializer.GetInstance().Init();
                });

            });
            
            NewFunTip();

            // Marks the application as started in the settings file.
            ConfigFileManager.SetKeyAndValue("IsExpressStart", "true", (int)ConfigFileManager.UserConfigType.EnumSetting);

            networkInterfaceChangeTracker.StartTracking();

            //判断是否显示引导
            if (Evtavo.Platform.Global.GlobalVariable.G_ExpressInfo.IsOEM == "False") {
                var isShowPinflingRadar = ConfigFileManager.GetValueByKey("PingJLingShow", (int)ConfigFileManager.UserConfigType.EnumSetting);
                if (StartModeSelctWindowViewModel.IsFirststartup || isShowPinflingRadar == null) {
                    if (isShowPinflingRadar == null) {
                        ConfigFileManager.AddValueAndKey("PingJLingShow", "PingJLingShow", (int)ConfigFileManager.UserConfigType.EnumSetting);
                    }
                    if (Evtavo.Platform.Global.GlobalVariable.G_ExpressInfo.IsOEM == "False") {
                        PingJLingView pingJLingView = new PingJLingView();
                        pingJLingView.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Version key shared by NewFunTip, which computes it, and NoTipAction, which stores
        /// "false" under it.
        /// </summary>
        string key = "";
        private void NewFunTip() {
            var verArr = (ConfigFileManager.GetValueByKey("Version", (int)ConfigFileManager.UserConfigType.EnumSystemInfo) ?? "V2.0.0").Split('.');
            //左侧版本号至少三位
            if (verArr.Count() > 2) {
                key = verArr[0].Replace("V", "") + "." + verArr[1] + "." + verArr[2];
            } else {
                key = "2.0.0";
            }

            // The tip is shown when the key is absent or still "true". An absent key is first
            // stored as "true", so each version shows its tip until the user turns it off.
            if (ConfigFileManager.GetValueByKey(key, (int)ConfigFileManager.UserConfigType.EnumNewFunTip) == null ||
                ConfigFileManager.GetValueByKey(key, (int)ConfigFileManager.UserConfigType.EnumNewFunTip) == "true") {
                if (ConfigFileManager.GetValueByKey(key, (int)ConfigFileManager.UserConfigType.EnumNewFunTip) == null) {
                    ConfigFileManager.SetKeyAndValue(key, "true", (int)ConfigFileManager.UserConfigType.EnumNewFunTip);
                }
                // Waits five seconds on a pool thread, then queues the modal guide on the UI
                // thread, pointed at menuIcon.
                Task.Factory.StartNew(() => {
                    Task.Delay(5000).Wait();
                    Application.Current.Dispatcher.InvokeAsync(() => {
                        List<GuideModel> guideModels = new List<GuideModel>() {
                            new GuideModel() { Uc = menuIcon, Content = ResourceDictionaryManager.GetResource("110NewFunTip", null)},
                        };
                        guidewin = new GuideWin(this, guideModels, HintUCPosition.LeftDown, NoTipAction, 260, 117);
                        guidewin.ShowDialog();
                    });
                });
            }
        }

        /// <summary>
        /// Callback from GuideWin. It always closes and clears the guide. Only a value of 1 stores
        /// "false" under the current version key, so any other value lets the tip return on the
        /// next start.
        /// </summary>
        private void NoTipAction(int obj) {
            this.guidewin.Close();
            this.guidewin = null;
            if (obj == 1) {
                ConfigFileManager.SetKeyAndValue(key, "false", (int)ConfigFileManager.UserConfigType.EnumNewFunTip);
            }
        }

        /// <summary>
        /// Registers a nine-key typed sequence whose handler opens the debug-mode configuration
        /// dialog.
        /// </summary>
        private void AddBackDoor() {
            KeyboardIncantationMonitor.KeysIncantation inc = this.m_KeyBackDoor.NewIncantation() as KeyboardIncantationMonitor.KeysIncantation;//创建一个对象
            inc.AddKey(System.Windows.Forms.Keys.D);
            inc.AddKey(System.Windows.Forms.Keys.E);
            inc.AddKey(System.Windows.Forms.Keys.B);
            inc.AddKey(System.Windows.Forms.Keys.U);
            inc.AddKey(System.Windows.Forms.Keys.G);
            inc.AddKey(System.Windows.Forms.Keys.M);
            inc.AddKey(System.Windows.Forms.Keys.O);//添加了按键。
            inc.AddKey(System.Windows.Forms.Keys.D);
            inc.AddKey(System.Windows.Forms.Keys.E);
            inc.IncantationCantillatedReport += new IncantationReport(BackdoorHandler);
            this.m_KeyBackDoor.AddIncantation(inc);//加入监控器。
        }

        /// <summary>
        /// Typing N O V A S O F T toggles the btn_talroZo button and IsShowPublicnetConfig. Hiding
        /// the button also clears the system session.
        /// </summary>
        private void AddTalroZoBackDoor() {
            KeyboardIncantationMonitor.KeysIncantation inc = this.m_KeyBackDoor.NewIncantation() as KeyboardIncantationMonitor.KeysIncantation;//创建一个对象
            inc.AddKey(System.Windows.Forms.Keys.N);
            inc.AddKey(System.Windows.Forms.Keys.O);
            inc.AddKey(System.Windows.Forms.Keys.V);
            inc.AddKey(System.Windows.Forms.Keys.A);
            inc.AddKey(System.Windows.Forms.Keys.S);
            inc.AddKey(System.Windows.Forms.Keys.O);
            inc.AddKey(System.Windows.Forms.Keys.F);
            inc.AddKey(System.Windows.Forms.Keys.T);//添加了按键。
            inc.IncantationCantillatedReport += new IncantationReport(TalroZoBackdoorHandler);
            this.m_KeyBackDoor.AddIncantation(inc);//加入监控器。
        }

        /// <summary>
        /// Also flips IsShowPublicnetConfig on every match, so that flag and the button's
        /// visibility stay in step only if both start out matching.
        /// </summary>
        private void TalroZoBackdoorHandler(IIncantation tInc) {
            GlobalVariable.IsShowPublicnetConfig = !GlobalVariable.IsShowPublicnetConfig;
            if (btn_talroZo.Visibility == Visibility.Visible) {
                btn_talroZo.Visibility = Visibility.Collapsed;
                //终端管理配置隐藏，清空CloudSession
                new ScreenMgmtBLL().ClearSysSession();
            } else {
                btn_talroZo.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Registers the eight-key sequence that toggles diagnose mode through
        /// DiagnoseBackdoorHandler.
        /// </summary>
        private void AddDiagnoseBackDoor() {
            KeyboardIncantationMonitor.KeysIncantation inc = this.m_KeyBackDoor.NewIncantation() as KeyboardIncantationMonitor.KeysIncantation;//创建一个对象
            inc.AddKey(System.Windows.Forms.Keys.S);
            inc.AddKey(System.Windows.Forms.Keys.E);
            inc.AddKey(System.Windows.Forms.Keys.L);
            inc.AddKey(System.Windows.Forms.Keys.F);
            inc.AddKey(System.Windows.Forms.Keys.T);
            inc.AddKey(System.Windows.Forms.Keys.E);
            inc.AddKey(System.Windows.Forms.Keys.S);
            inc.AddKey(System.Windows.Forms.Keys.T);//添加了按键。
            inc.IncantationCantillatedReport += new IncantationReport(DiagnoseBackdoorHandler);
            this.m_KeyBackDoor.AddIncantation(inc);//加入监控器。
        }
        /// <summary>
        /// Queued on the dispatcher so the view model is changed on the UI thread. The three flags
        /// are flipped together each time, so repeated matches switch them all on and off as a
        /// group.
        /// </summary>
        private void DiagnoseBackdoorHandler(IIncantation tInc) {
            Application.Current.Dispatcher.InvokeAsync(() => {
                var model = (MainWindowViewModel)this.DataContext;
                //切换诊断模式标记;
                model.IsDiagnoseMode = !model.IsDiagnoseMode;
                //诊断模式开关。
                Evtavo.Platform.Global.GlobalVariable.IsDiagnose = !Evtavo.Platform.Global.GlobalVariable.IsDiagnose;
                //自定义屏幕项修改开关。
                Evtavo.Platform.Global.GlobalVariable.IsModifyUserDefine = !Evtavo.Platform.Global.GlobalVariable.IsModifyUserDefine;
                // When leaving diagnose mode, every open terminal diagnose window is closed. The
                // loop works on a copy, so if Close removes entries from _tvmList, the enumeration
                // is not disturbed.
                if (!model.IsDiagnoseMode) {
                    List<TerminalDiagnoseView> tdList = new List<TerminalDiagnoseView>();
                    foreach (var item in ScreenMgmtViewModel._tvmList) {
                        tdList.Add(item);
                    }
                    foreach (var item in tdList) {
                        item.Close();
                    }
                }
            });
        }
        /// <summary>
        /// Opens the debug-mode dialog modally. Results "1" and "0" both close it, and any other
        /// result leaves it open.
        /// </summary>
        private void BackdoorHandler(IIncantation tInc) {
            DebugModeConfigView dv = new DebugModeConfigView();
            (dv.DataContext as DebugModeViewModel).InfoChanged = new Action<string>((string res) => {
                if (res == "1") {
                    dv.Close();
                } else if (res == "0") {
                    dv.Close();
                };
            });
            dv.ShowDialog();

        }

        /// <summary>
        /// For letter keys, the WPF and WinForms enum values differ by 21. For example, Key.A is
        /// 44, and 44 + 21 = 65, which is Keys.A. This lets the typed letters match the sequences
        /// registered with System.Windows.Forms.Keys.
        /// </summary>
        private void WindowsForm_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            //将 WPF 里的 Key 枚举值转换为 WinForm 里的 Key 枚举值
            System.Windows.Forms.Keys key = (System.Windows.Forms.Keys)e.Key + 21;
            this.m_KeyBackDoor.Append(key);

        }

        /// <summary>
        /// DragMove throws when the left button is not pressed at the moment it is called. The
        /// empty catch ignores that case.
        /// </summary>
        private void WindowsForm_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                DragMove();
            } catch { }
        }


        private void WindowsForm_MouseEnter(object sender, MouseEventArgs e) {

        }

        /// <summary>
        /// The dialog is modal, so its callback has set e.Cancel before this handler returns. "-1"
        /// and "0" keep the window open. "1" reports the exit and logs out the daemon service
        /// before allowing the close. Any other result leaves e.Cancel unchanged.
        /// </summary>
        private void WindowsForm_Closing(object sender, CancelEventArgs e) {


            DialogBox dialog = new DialogBox();
            DialogBoxPlaylistViewModel viewModel = (DialogBoxPlaylistViewModel)dialog.DataContext;
            dialog.Owner = this;
            var currentLanguage = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CurrentLanguage", (int)ConfigFileManager.UserConfigType.EnumSetting);
            try {
                // ZH and JP join the two resources with no space, and other languages add a space.
                // EN uses its own ExitTip text. When no language is configured, Connent is not set
                // at all.
                if (currentLanguage != null) {
                    switch (currentLanguage) {
                        case "ZH":
                            viewModel.Connent = ResourceDictionaryManager.GetResource("DialogTitle_Confirm", null) + ResourceDictionaryManager.GetResource("UC_Exception_Quit", null) + "?";
                            break;
                        case "EN":
                            viewModel.Connent = ResourceDictionaryManager.GetResource("ExitTip", null) + "?";
                            break;
                        case "JP":
                            viewModel.Connent = ResourceDictionaryManager.GetResource("DialogTitle_Confirm", null) + ResourceDictionaryManager.GetResource("UC_Exception_Quit", null) + "?";
                            break;
                        default:
                            viewModel.Connent = ResourceDictionaryManager.GetResource("DialogTitle_Confirm", null) + " " + ResourceDictionaryManager.GetResource("UC_Exception_Quit", null) + "?";
                            break;
                    }
                }
            } catch (Exception) {
                viewModel.Connent = "Are you sure you want to exit ViPlex Express?";
            }

            viewModel.groupInfoChanged = new Action<string>((string res) => {
                if (res == "-1") {
                    e.Cancel = true;
                } else if (res == "1") {
                    ReportUserData.StartAndExitReport(EXPRESSSTATUSENUM.PROGRAME_END);
                    DaemonServiceRegister.GetInstance().LogoutDaemonService();
                    e.Cancel = false;
                } else if (res == "0") {
                    e.Cancel = true;
                }

            });
            dialog.ShowDialog();
        }

        /// <summary>
        /// Each activation points GlobalVariable.MainWindow back at this window.
        /// </summary>
        private void WindowsForm_Activated(object sender, EventArgs e) {
            Evtavo.Platform.Global.GlobalVariable.MainWindow = this;
        }

        /// <summary>
        /// A new popup is created on every enter. ChangeHandyQrImage must run after assignment so
        /// it has a window to update.
        /// </summary>
        private void handybutton_MouseEnter(object sender, MouseEventArgs e) {
            handyQrView = new Evtavo.ViPlex.Express.View.HandyQrView();
            ChangeHandyQrImage();
            handyQrView.Show();
        }

        /// <summary>
        /// handyShow is cleared after the modal dialog closes, so later calls to ChangeHandyQrImage
        /// fall back to handyQrView.
        /// </summary>
        private void MenuHandy_Click(object sender, RoutedEventArgs e) {
            handyShow = new Evtavo.ViPlex.Express.View.HandyShowView();
            ChangeHandyQrImage();
            handyShow.ShowDialog();
            handyShow = null;
        }

        private void handybutton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            handyQrView.Close();
        }

        private void feedbackbutton_MouseEnter(object sender, MouseEventArgs e) {
            feedbackQrView = new Evtavo.ViPlex.Express.View.FeedbackQrView();
            feedbackQrView.Show();
        }

        private void feedbackbutton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            feedbackQrView.Close();
        }

        /// <summary>
        /// The button is unchecked right away so it stays clickable. The login page is then opened
        /// in the default browser, with the Chinese page for "ZH" and the international page for
        /// any other language. Launch failures are ignored.
        /// </summary>
        private void LoginToggleButton_Click(object sender, RoutedEventArgs e) {
            //去除选中状态，否则点击后状态会变为不可点击。
            var toggleButton = sender as Views.Controls.TwoImageToggleButton;
            if (toggleButton != null) {
                toggleButton.IsChecked = false;
            }
            var cnUrl = "https://cn.pingjl.com/#/login?lang=zh-cn";
            var enUrl = "https://www.pingjl.com/?l=en&quick=1";
            var currentLanguage = GlobalVariable.CurrentLanguage;
            try {
                if (currentLanguage == "ZH") {
                    Process.Start(new ProcessStartInfo(cnUrl));
                } else {
                    Process.Start(new ProcessStartInfo(enUrl));
                }
            } catch (Exception) {
            }
        }
    }
}
