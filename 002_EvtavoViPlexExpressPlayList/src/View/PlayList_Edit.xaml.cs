/*
 * Handles closing of the playlist editing window and its native cursor messages, using the
 * PlayListEditViewModel held in DataContext. On close it first stops any running playback, then
 * asks the user whether to close during widget loading or preview. It then decides whether unsaved
 * edits exist by comparing a fresh serialization of the playlist model with a stored snapshot
 * string. Only when they differ does it show a three-way dialog whose callback sets e.Cancel.
 * DfValueManager values and media date configuration are cleared whenever the close goes ahead,
 * and also on dialog exit.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Model;
using Evtavo.Platform.Source.DBModel;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.Platform.Helper;
using Evtavo.Public.Net.WebSock.Login;
using Utilities;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// PlayList_Edit.xaml 的交互逻辑
    /// </summary>
    public partial class PlayList_Edit : Window
    {
        /// <summary>
        /// Standard Win32 message id for WM_SETCURSOR.
        /// </summary>
        private const int WM_SETCURSOR = 0x0020;
        public PlayList_Edit()
        {
            InitializeComponent();
            WindowHelper.RepairWindowBehavior(this);
        }

        /// <summary>
        /// Window procedure hook with the HwndSource signature. It returns IntPtr.Zero and never
        /// sets handled, so every message still reaches default processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SETCURSOR)
            {
                // Only these two exact lParam values trigger the flash and shake; any other
                // WM_SETCURSOR is ignored.
                if (lParam.ToInt32() == 0x202FFFE || lParam.ToInt32() == 0x201FFFE)
                {
                    this.FlashWindow(3, 100);
                    Shake();
                }
            }
            return System.IntPtr.Zero;
        }
        /// <summary>
        /// Hard cast, so DataContext must be a PlayListEditViewModel here, unlike Window_Closing,
        /// which null-checks it.
        /// </summary>
        private void Shake()
        {
            PlayListEditViewModel playListEditViewModel = (PlayListEditViewModel)this.DataContext;
            playListEditViewModel.Shake();
        }
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            PlayListEditViewModel pem = (PlayListEditViewModel)this.DataContext;
            if (pem != null)
            {
                // Playback is stopped and the daemon logged out before any prompt, so this happens
                // even if a later dialog cancels the close.
                if (pem.IsOnPlaying)
                {
                    pem.ClosePlay();
                    DaemonServiceRegister.GetInstance().LogoutDaemon();
                }
                // Declining the prompt sets e.Cancel and returns immediately, skipping the preview
                // and unsaved-change checks.
                if (pem.IsLoadingWidget)
                {
                    bool res=DialogHelper.ShowDialog(ResourceDictionaryManager.GetResource("PlaylistEditColseerror"), DialogTypeEnum.Width320Height170);
                    if (res) { }
                    else {
                        e.Cancel = true;
                        return;
                    }
                }
                // Confirming closes the preview and falls through to the unsaved-change check;
                // declining keeps the window open.
                if (pem.IsPreviewing)
                {
                    bool res = DialogHelper.ShowDialog(ResourceDictionaryManager.GetResource("IsVPlayerPlaying"), DialogTypeEnum.Width320Height170);
                    if (res)
                    {
                        pem.ClosePreview();
                    }
                    else {
                        e.Cancel = true;
                        return;
                    }
                }
                // Compares a fresh serialization with the TempPlayListModel snapshot; equal
                // strings mean no edits.
                string sV = Evtavo.Platform.JsonConvert.iJsonConvert.SerializeObject(pem.PlayListModel, 1);
                if (sV == pem.TempPlayListModel)
                {
                    // In insert-play mode, DF values are saved before being cleared, even when
                    // nothing changed.
                    if (pem.IsInsertPlay)
                    {
                        DfValueManager.SaveAllTheDfValue();
                    }
                    e.Cancel = false;
                    DfValueManager.ClearAllTheDfValue();
                }
                else
                {
                    DialogWindow dd = new DialogWindow();
                    dd.Owner = System.Windows.Application.Current.MainWindow;
                    DialogBoxViewModel vm = (DialogBoxViewModel)dd.DataContext;
                    dd.Owner = pem.OwnerWindow;
                    if (pem.IsInsertPlay) {
                        vm.Content = ResourceDictionaryManager.GetResource("CloseInsetTip");
                        // "1" saves the DF values and allows the close; "-1" and "0" both keep the
                        // window open. Data is cleared in every case.
                        vm.Callback = new Action<string>((string res)=> {
                            switch (res)
                            {
                                case "-1"://取消
                                    e.Cancel = true;
                                    break;
                                case "1"://yes
                                    e.Cancel = false;
                                    DfValueManager.SaveAllTheDfValue();
                                    break;
                                case "0"://no
                                    e.Cancel = true;
                                    break;
                            }
                            DfValueManager.ClearAllTheDfValue();
                            if(ConfigFileManager.MediaDateConfigFile!=null)ConfigFileManager.MediaDateConfigFile.MediaDateConfig.Clear();
                        });
                    }
                    else
                    {
                        ((DialogBoxViewModel)dd.DataContext).Content = ResourceDictionaryManager.GetResource("PlaylistEditView_CloseTip");
                        // "-1" keeps the window open; "1" closes only if SavePlaylist returns
                        // true; "0" closes without saving. Any other string leaves e.Cancel at its
                        // incoming value.
                        vm.Callback = new Action<string>((string res) => {
                            if (res == "-1")//取消
                            {
                                e.Cancel = true;
                            }
                            if (res == "1")//yes
                            {
                                bool saveResult = pem.SavePlaylist();
                                if (saveResult)
                                {
                                    e.Cancel = false;
                                    // IsChangedPlaylistItem is set on both the save-success and
                                    // save-failure paths.
                                    pem.IsChangedPlaylistItem = true;
                                }
                                else
                                {
                                    e.Cancel = true;
                                    pem.IsChangedPlaylistItem = true;
                                }
                            }
                            if (res == "0")//no
                            {
                                pem.IsChangedPlaylistItem = true;
                                e.Cancel = false;
                            }
                            // This cleanup runs for every result, including "-1", where the window
                            // stays open.
                            DfValueManager.ClearAllTheDfValue();
                            if (ConfigFileManager.MediaDateConfigFile != null) ConfigFileManager.MediaDateConfigFile.MediaDateConfig.Clear();//关闭的时候清空已经插件的数据
                            DfValueManager.ClearAllTheDfValue();
                        });
                    }
                   // e.Cancel is only set inside the callbacks, so the close decision depends on
                   // the callback having run before ShowDialog returns.
                   dd.ShowDialog();
                }
            }
        }

        private void PlaylistEditWindow_MouseLeave(object sender, MouseEventArgs e)
        {
        }
    }
}
