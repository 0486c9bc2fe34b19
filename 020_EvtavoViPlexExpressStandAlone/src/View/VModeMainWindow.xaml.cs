/*
 * Code-behind for the main window. On construction it registers itself as the global main window,
 * sends an install report and watches its own visibility, so the guide popup follows it and the
 * playlist grid refreshes when it is shown. On load it links the playlist view model's callbacks
 * to the window view model, starts player plugin setup, may show a new-feature guide keyed by the
 * configured version, logs into daemon services and sends a start report. Closing asks for
 * confirmation unless the view model's IsClose is set, and a confirmed exit logs out, resets
 * global play flags and ends the process. Menu handlers open the feedback, preference and about
 * windows.
 */
using Evtavo.Platform.BLL.Preview;
using Evtavo.Platform.BLL.ReportData;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Source.Data;
using Evtavo.Play;
using Evtavo.Public.Net.WebSock.Login;
using Evtavo.ViPlex.Express.PlayList.Control;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.ViewModel;
using Evtavo.ViPlex.Express.Views.Guide;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.StandAlone.Class;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// VModeMainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VModeMainWindow : Window
    {
        /// <summary>
        /// Disables this window's native handle while a modeless child window is open, so the child
        /// behaves like a modal dialog without ShowDialog.
        /// </summary>
        [DllImport("user32.dll")]
        private extern static Boolean EnableWindow(IntPtr hWnd, Boolean bEnable);

        #region "前置设置"

        /// <summary>
        /// Guide popup opened by NewFunTip; it is null when no guide is open and is reset to null
        /// in NoTipAction after it closes.
        /// </summary>
        GuideWin guidewin = null;
        #endregion

        private enum EnSelectTheme
        {
            Program = 0,
            Cloud = 1,
            FeedBack = 2
        }

        /// <summary>
        /// Records which menu checkbox was checked when the pointer entered the user manual item,
        /// so the click handler can restore it.
        /// </summary>
        private EnSelectTheme selectTheme;

        public VModeMainWindow()
        {
            InitializeComponent();
            GlobalVariable.MainWindow = this;

            //初始化软件界面时访问服务器
            ReportUserData.InstalledReport();
            // Visibility changes after construction drive both the guide popup's visibility and
            // the playlist refresh.
            this.IsVisibleChanged += VModeMainWindow_IsVisibleChanged;
        }

        /// <summary>
        /// 窗口显示隐藏状态改变Add监听
        /// </summary>
        private void VModeMainWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is VModeMainWindow)
            {
                VModeMainWindow mainUI = (VModeMainWindow)sender;
                if (guidewin != null)
                {
                    // Keeps the guide popup in step with this window, so hiding the main window
                    // also hides the guide.
                    guidewin.Visibility = mainUI.Visibility;
                }
                if (mainUI.Visibility == Visibility.Visible)
                {
                    // The playlist grid is refreshed only when the Grid's DataContext is a
                    // playlist manager view model; any other type is ignored.
                    if (this.Grid.DataContext is UC_PlayListManageViewModel)
                    {
                        UC_PlayListManageViewModel playListMgeVM = (UC_PlayListManageViewModel)this.Grid.DataContext;
                        playListMgeVM.FlushDataGrid();
                    }
                }
            }
        }

        /// <summary>
        /// 处理退出程序
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.DataContext is VModelMainWindowViewModel)
            {
                // When IsClose is true, no dialog is shown and the close goes ahead uncancelled.
                if (!((VModelMainWindowViewModel)this.DataContext).IsClose)
                {
                    DialogBox dialog = new DialogBox();
                    DialogBoxPlaylistViewModel box = (DialogBoxPlaylistViewModel)dialog.DataContext;
                    dialog.Owner = this;
                    // The prompt text depends on the configured language. A null value leaves the
                    // dialog's default content, ZH and JP join the two resources without a space,
                    // EN uses a single exit tip, and any other code puts a space between the two
                    // resources.
                    switch (ConfigFileManager.GetValueByKey("CurrentLanguage", 0))
                    {
                        case null:
                            break;
                        case "ZH":
                            box.Connent = ResourceDictionaryManager.GetResource("DialogTitle_Confirm") + ResourceDictionaryManager.GetResource("UC_Exception_Quit") + "?";
                            break;
                        case "EN":
                            box.Connent = ResourceDictionaryManager.GetResource("ExitTip")+"?" ;
                            break;
                        case "JP":
                            box.Connent = ResourceDictionaryManager.GetResource("DialogTitle_Confirm") + ResourceDictionaryManager.GetResource("UC_Exception_Quit") + "?";
                            break;
                        default:
                            box.Connent = ResourceDictionaryManager.GetResource("DialogTitle_Confirm") + " " + ResourceDictionaryManager.GetResource("UC_Exception_Quit") + "?";
                            break;
                    }
                    // ShowDialog below blocks until the dialog answers, so this callback sets
                    // e.Cancel before Window_Closing returns. A reply of "1" exits, "0" and "-1"
                    // cancel the close, and any other reply leaves e.Cancel as it was.
                    box.groupInfoChanged = new Action<string>(res =>
                    {
                        if (res == "1")
                        {
                            e.Cancel = false;
                            // Logs out of the daemons and resets the global play flags before
                            // Environment.Exit ends the process, which never returns to the normal
                            // close sequence.
                            DaemonServiceRegister.GetInstance().LogoutDaemonService();
                            DaemonServiceRegister.GetInstance().LogoutDaemon();
                            GlobalVariable.IsPlaying = true;
                            GlobalVariable.IsOnPlay = true;
                            GlobalVariable.IsPlayDark = false;
                            GlobalVariable.IsAddNewEditWin = false;
                            PreviewBLL.GetInstance().NewLosePlay();

                            ReportUserData.StartAndExitReport(EXPRESSSTATUSENUM.EXIT);
                            Environment.Exit(0);
                        }
                        else if (res == "0")
                        {
                            e.Cancel = true;
                        }
                        else if (res == "-1")
                        {
                            e.Cancel = true;
                        }
                    });
                    dialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 加载Window事件
        /// </summary>
        private void EW_Loaded(object sender, RoutedEventArgs e)
        {
            // Falls back to "ViPlex Express" when the config holds no Title.
            Title = ConfigFileManager.GetValueByKey("Title", 1) ?? "ViPlex Express";

            if (this.Grid != null)
            {
                if (this.Grid.DataContext is UC_PlayListManageViewModel)
                {
                    UC_PlayListManageViewModel playlm = (UC_PlayListManageViewModel)this.Grid.DataContext;
                    //显示多个窗体界面时，可选择向哪个窗体同步节目表信息
                    if (this.DataContext is VModelMainWindowViewModel)
                    {
                        VModelMainWindowViewModel vm = (VModelMainWindowViewModel)this.DataContext;
                        // Links the two view models both ways: selection changes in the playlist
                        // grid reach the window view model, and the window view model can push a
                        // selection back into the grid.
                        playlm.PlayListModelChanged = vm.PlaylistDataSelectedChanged;//同步已选择播放列表对象
                        playlm.ConfirmEnableChanged = vm.OnConfirmEnableChange;
                        vm.SetPlaylistDataSelected = playlm.SetPlayListModelSelected;//按钮同步选择的播放列表对象
                    }
                }
            }

            //加载播放器插件，缩略图
            Task.Factory.StartNew(() =>
            {
                // Invoke sends the work back to the UI thread, so the background task only delays
                // Init until after Loaded; it does not run Init off the UI thread.
                App.Current.Dispatcher.Invoke(() =>
                {
                    //启动时加载插件服务
                    PlayInitializer.GetInstance().Init();
                });
            });

            NewFunTip();

            //注册所有Daemon设备信息
            DaemonServiceRegister.GetInstance().LoginDaemon();

            //窗口计入Topmost栈
            this.Topmost = true;
            // Setting Topmost to true and then false brings the window to the front once without
            // keeping it above other windows.
            this.Topmost = false;

            ReportUserData.StartAndExitReport(EXPRESSSTATUSENUM.START);

        }

        /// <summary>
        /// 新功能提示窗口
        /// </summary>
        string key = "";
        private void NewFunTip()
        {
            string[] Version = (ConfigFileManager.GetValueByKey("Version", 1)?? "V2.0.0").Split('.');
            if(Version.Length>2)
            {
                key = Version[0].Replace("V", "") + "."+ Version[1] +"."+ Version[2] ;
            }
            else
            {
                key = "2.0.0";
            }
            if (ConfigFileManager.GetValueByKey(key, 5) == null|| ConfigFileManager.GetValueByKey(key, 5) == "true")
            {
                if (ConfigFileManager.GetValueByKey(key, 5) == null)
                {
                    ConfigFileManager.SetKeyAndValue(key, "true", 5);
                }
                Task.Factory.StartNew(() =>
                {
                    // InvokeAsync queues the guide on the UI thread, so its ShowDialog does not
                    // block the Loaded handler; the guide is modal to this window.
                    App.Current.Dispatcher.InvokeAsync(() =>
                    {
                        List<GuideModel> guideModel = new List<GuideModel>();
                        guideModel.Add(new GuideModel { Uc = this.menuIcon, Content = ResourceDictionaryManager.GetResource("110NewFunTip") });
                        guidewin = new GuideWin(this, guideModel, HintUCPosition.Right, NoTipAction, 260, 117);
                        //Win7系统界面加载失败
                        guidewin.Visibility =this.Visibility;
                        guidewin.ShowDialog();
                    });
                });

            }
        }

        /// <summary>
        /// Runs when the guide is dismissed. An obj of 1 stores "false" under the version key so
        /// this version never shows the guide again; any other value closes it for this session
        /// only.
        /// </summary>
        private void NoTipAction(int obj)
        {
            this.guidewin.Close();
            this.guidewin = null;
            if (obj == 1)
            {
                ConfigFileManager.SetKeyAndValue(key, "false", 5);
            }
        }

        //选中“使用说明”，自动触发修改“CheckBoxList”的IsChecked属性，与Action互不影响
        private void UserManual_MouseEnter(object sender, MouseEventArgs e)
        {
            // If neither checkbox is checked, selectTheme keeps its earlier value.
            if (Program.IsChecked.Value)
            {
                selectTheme = EnSelectTheme.Program;
            }
            else if (CloudPlatform.IsChecked.Value)
            {
                selectTheme = EnSelectTheme.Cloud;
            }
        }


        private void UserManual_Click(object sender, RoutedEventArgs e)
        {
            // Restores the checkbox recorded on mouse enter, then opens the help file.
            if (selectTheme == EnSelectTheme.Program)
            {
                Program.IsChecked = true;
            }
            else if (selectTheme == EnSelectTheme.Cloud)
            {
                CloudPlatform.IsChecked = true;
            }
            HelpFlieManager.OpenTheVPlayerHelpFlie();
        }

        //打开反馈窗口
        private void Feedback_MenuItem_Click(object sender, RoutedEventArgs e)
        {

            // The owner's handle is taken before the child is created, and EnableWindow disables
            // it before Show; nothing in this method enables it again.
            var owner = new WindowInteropHelper(this).Handle;

            SubmitFeedback window = new SubmitFeedback();
            window.Owner = this;
            window.ShowInTaskbar = false;
            new WindowInteropHelper(window);
            EnableWindow(owner, false);
            window.Show();

        }

        /// <summary>
        /// 关于窗口
        /// </summary>
        private void MenuItem_Click_2(object sender, RoutedEventArgs e)
        {
            Window aboutView = new AboutView();
            // The owner is the application's main window, which need not be this instance.
            aboutView.Owner = Application.Current.MainWindow;
            aboutView.ShowDialog();
        }

        /// <summary>
        /// 偏好设置窗口
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the feedback window: the owner is disabled through user32 and the
            // preference window opens modeless.
            var owner = new WindowInteropHelper(this).Handle;
            
            PreferenceSettingWindow window = new PreferenceSettingWindow();
            window.Owner = this;
            window.ShowInTaskbar = false;
            new WindowInteropHelper(window);
            EnableWindow(owner, false);
            window.Show();

        }

        private void Refresh_button_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Grid.Test();
        }

        private void Refresh_button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the refresh button adds a playlist through the window view model;
            // with any other DataContext it does nothing.
            if (this.DataContext is VModelMainWindowViewModel)
            {
                VModelMainWindowViewModel main = this.DataContext as VModelMainWindowViewModel;
                if (main != null)
                    main.AddPlaylist();
            }
        }

    }
}
