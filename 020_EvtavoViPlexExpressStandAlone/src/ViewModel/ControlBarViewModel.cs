/*
 * Holds two view models: one for a playback control bar and one for a screen-monitor preview
 * window. ControlBarViewModel turns the play, pause, resume, replay, stop and explain commands
 * into calls on the preview instance aliased as log and into writes to GlobalVariable and the
 * player config file. It then reports each step to its host through ChangeWindowAndBarAction with
 * a numeric code. After its view loads, a one-second timer enables the monitor button while
 * several screens are attached and no monitor is running, and restarts the monitor when the player
 * rectangle changes size. MonitorWindowViewModel copies the screen area in rect every 50 ms and
 * shows it through MonitorSource.
 */
using Evtavo.Platform.BLL.StandAlone;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.Class;
using Evtavo.ViPlex.Express.StandAlone.View;
using Evtavo.ViPlex.Express.Views.View;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using log = Evtavo.Platform.BLL.Preview.PreviewBLL;
using System.Xml.Serialization;
using System.Xml.XPath;
using Evtavo.Platform.Log.LogForNet;
using System.Threading;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    /// <summary>
    /// 控制播放条
    /// </summary>
    public class ControlBarViewModel : ViewModelBase
    {
        /// <summary>
        /// IsPlaying starts as a copy of GlobalVariable.IsAutoOpenPlay, so the bar first shows the
        /// playing state when auto-open play is on.
        /// </summary>
        public ControlBarViewModel()
        {
            PropertyChanged += ModelPropertyChanged;
            // Stored once, so every StartMonitor call passes the same delegate, which sets
            // IsMonitoring to false when invoked.
            closeDel = CloseMonitorDel;
            bool result = GlobalVariable.IsAutoOpenPlay;
            if (result == true)
            {
                IsPlaying = true;
            }
            else
            {
                IsPlaying = false;
            }
        }

        /// <summary>
        /// Has only a default case, so no property change of this view model triggers any action.
        /// </summary>
        private void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                default:
                    break;
            }
        }

        public Action<Int32Rect> setRectAction;

        /// <summary>
        /// view加载好之后执行
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnLoaded, arg =>
                {
                    return true;
                });
            }
        }
        /// <summary>
        /// view加载好之后执行
        /// </summary>
        /// <param name="obj"></param>
        public void OnLoaded(object obj)
        {
            StartMontor();
        }

        /// <summary>
        /// Replaces any running timer with a new one, so repeated loads keep a single tick source.
        /// The old timer is stopped and disposed before the reference is dropped.
        /// </summary>
        private void StartMontor()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            // The loop body runs once: the constructor assigns timer, so the next check ends the
            // loop after a 100 ms pause on the calling thread.
            while (timer == null)
            {
                timer = new System.Timers.Timer(1000);
                Thread.Sleep(100);
            }
            timer.Enabled = true;//是否执行 Elapsed 事件
            // Elapsed is raised about every 1000 ms on a thread-pool thread. The handler is
            // attached only to the new timer, so the disposed one no longer drives the button.
            timer.Elapsed += TimerFlushBtn;
            timer.Start();
        }

        /// <summary>
        /// This initial timer is never started here. The first StartMontor call stops and disposes
        /// it before creating the running one.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer(1000);

        #region 播放相关



        bool _isPlaying;
        /// <summary>
        /// 播放状态,true:as正在播放，false as 暂停播放
        /// </summary>
        public bool IsPlaying
        {
            get => _isPlaying;
            set
            {
                SetProperty(ref _isPlaying, value);
            }
        }

        bool _jianKongEnabled;
        private MonitorWindowViewModel MonitorViewModel;

        /// <summary>
        /// 监控按钮是否可用
        /// </summary>
        public bool JianKongEnabled
        {
            get => _jianKongEnabled;
            set
            {
                SetProperty(ref _jianKongEnabled, value);
            }
        }

        /// <summary>
        /// Runs on a timer thread and moves its work to the UI dispatcher, because JianKongEnabled
        /// raises change notification for the view. The button is reset to false on each tick.
        /// </summary>
        private void TimerFlushBtn(object sender, System.Timers.ElapsedEventArgs e)
        {
            Application.Current.Dispatcher.InvokeAsync(new Action(() =>
            {
                JianKongEnabled = false;
                // Example: with one screen the button stays disabled. With two screens it is
                // enabled only while IsMonitoring is false.
                if (System.Windows.Forms.Screen.AllScreens != null && System.Windows.Forms.Screen.AllScreens.Count() > 1)
                {
                    if (!IsMonitoring)
                    {
                        JianKongEnabled = true;
                    }
                    else
                    {
                        JianKongEnabled = false;
                        var rect = StandAloneConfigHelper.GetVplayerRect();
                        // Only the size is compared, so moving the player without resizing it does
                        // not restart the monitor. Example: tempRect 1920x1080 and a new rect of
                        // 1280x720 start the monitor again at 1280x720 and store that rect.
                        if (rect.Width != tempRect.Width || rect.Height != tempRect.Height)
                        {
                            log.GetInstance().StartMonitor(ConfigFileManager.VplayerMultilingualFile, "MonitorWindowTitle", rect.Width, rect.Height, closeDel);
                            tempRect = rect;
                        }
                    }
                }

            }));
        }

        Evtavo.Play.commonDelegate closeDel { get; set; }
        /// <summary>
        /// Last rect passed to StartMonitor; it is 0x0 until the first monitor start.
        /// </summary>
        Int32Rect tempRect { get; set; }
        /// <summary>
        /// 正在监控
        /// </summary>
        public bool IsMonitoring { get; set; }

        public MonitorWindow mw { get; set; }

        /// <summary>
        /// 监控Commmand
        /// </summary>
        public ICommand JianKongCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnJianKongCommand, arg =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// 监控Commmand
        /// </summary>
        /// <param name="obj"></param>
        public void OnJianKongCommand(object obj)
        {
            // Runs synchronously on the UI dispatcher. ShowDialog blocks until the tip is
            // dismissed, so the monitor starts only afterwards, at the player rectangle size read
            // at that moment.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                string monitorInfo = ResourceDictionaryManager.GetResource("MonitorTips", null);
                new ShowTipsAndNeverTip("MonitorTips", monitorInfo)
                {
                    Topmost=true
                }.ShowDialog();

                var rect = StandAloneConfigHelper.GetVplayerRect();
                log.GetInstance().StartMonitor(ConfigFileManager.VplayerMultilingualFile, "MonitorWindowTitle", rect.Width, rect.Height, closeDel);
                IsMonitoring = true;
                // Recording the size here keeps the next timer tick from restarting the monitor
                // that was just started.
                tempRect = rect;
            }));
        }

        /// <summary>
        /// 关闭监视器
        /// </summary>
        /// <param name="_result"></param>
        private void CloseMonitorDel(Evtavo.Play.EnNovaPlayerResult _result)
        {
            IsMonitoring = false;
        }

        /// <summary>
        /// Re-enables the button, clears the monitoring flag and disposes the refresh timer. After
        /// this, TimerFlushBtn stops running until StartMontor is called again.
        /// </summary>
        private void Mw_Closed(object sender, EventArgs e)
        {
            JianKongEnabled = true;
            IsMonitoring = false;
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Start播放按钮
        /// </summary>
        public ICommand StartPlayCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnStartPlayCommand, arg =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// Start播放按钮
        /// </summary>
        /// <param name="obj"></param>
        public void OnStartPlayCommand(object obj)
        {
            // Passes code 2, the same code the stop command sends; the start command itself
            // changes no state.
            ChangeWindowAndBarAction?.Invoke(true, 2);
        }

        /// <summary>
        /// 设置窗口的大小的action
        /// </summary>
        public Action<bool, int> ChangeWindowAndBarAction { get; set; }

        /// <summary>
        /// RePlay播放按钮
        /// </summary>
        public ICommand RePlayCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnRePlayCommand, arg =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// RePlay播放按钮
        /// </summary>
        /// <param name="obj"></param>
        public void OnRePlayCommand(object obj)
        {
            // Replay makes no preview call of its own. It sets the global and local playing flags
            // and leaves the rest to the host through code 7.
            GlobalVariable.IsPlaying = true;
            IsPlaying = true;
            ChangeWindowAndBarAction?.Invoke(true, 7);
        }

        /// <summary>
        /// ResumePaly播放按钮
        /// </summary>
        public ICommand ResumePlayCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnResumePlayCommand, arg =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// ResumePaly播放按钮
        /// </summary>
        /// <param name="obj"></param>
        public void OnResumePlayCommand(object obj)
        {
            //继续播放
            log.GetInstance().ResumePlay();
            // Order: the preview resumes first, then both playing flags become true, then the host
            // gets code 4.
            GlobalVariable.IsPlaying = true;
            IsPlaying = true;
            ChangeWindowAndBarAction?.Invoke(true, 4);
        }

        /// <summary>
        /// Pause播放按钮
        /// </summary>
        public ICommand PausePlayCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnPausePlayCommand, arg =>
                {
                    return true;
                });
            }
        }
        /// <summary>
        /// Pause播放按钮
        /// </summary>
        /// <param name="obj"></param>
        public void OnPausePlayCommand(object obj)
        {
            //暂停播放
            log.GetInstance().PausePlay();
            // Mirrors resume: the preview pauses, both playing flags become false and the host
            // gets code 3.
            GlobalVariable.IsPlaying = false;
            IsPlaying = false;
            ChangeWindowAndBarAction?.Invoke(true, 3);
        }

        /// <summary>
        /// Stop播放按钮
        /// </summary>
        public ICommand StopPlayCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnStopPlayCommand, arg =>
                {
                    return true;
                });
            }
        }
        /// <summary>
        /// Stop播放按钮
        /// </summary>
        /// <param name="obj"></param>
        public void OnStopPlayCommand(object obj)
        {
            //停止播放
            //关闭监视器

            if (IsMonitoring == true)
            {
                // Only the flag is cleared. On the next tick, with several screens attached, the
                // timer sees no monitor running and re-enables the button.
                IsMonitoring = false;
            }
            // Stop leaves the bar in the playing state and turns on auto play before sending the
            // start code 2. Only after the host has handled that code does the preview instance
            // stop.
            GlobalVariable.IsPlaying = true;
            IsPlaying = true;
            GlobalVariable.IsAutoPlay = true;
            //重新播放
            ChangeWindowAndBarAction?.Invoke(true, 2);
            log.GetInstance().StopPlay();

            // Persists the playing state for the player as "True", "False" and the current
            // GlobalVariable.PlayPath, because bool.ToString yields capitalized text.
            ConfigFileManager.SetKeyAndValue("IsOnPlay", true.ToString(), ConfigFileLocationEnum.VplayerConfigFile);
            ConfigFileManager.SetKeyAndValue("IsPlayDark", false.ToString(), ConfigFileLocationEnum.VplayerConfigFile);
            ConfigFileManager.SetKeyAndValue("PlayPath", GlobalVariable.PlayPath, ConfigFileLocationEnum.VplayerConfigFile);
        }

        /// <summary>
        /// 说明Commmand
        /// </summary>
        public ICommand ExplanCommand
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnExplanCommand, arg =>
                {
                    return true;
                });
            }
        }
        /// <summary>
        /// 说明Commmand
        /// </summary>
        /// <param name="obj"></param>
        public void OnExplanCommand(object obj)
        {
            ChangeWindowAndBarAction?.Invoke(true, 1);
        }

        #endregion //播放相关
    }

    /// <summary>
    /// rect must be set through SetRect before the view loads. OnLoaded sizes the window from rect
    /// and starts the capture timer that fills MonitorSource.
    /// </summary>
    public class MonitorWindowViewModel : ViewModelBase
    {
        public MonitorWindowViewModel()
        {
            PropertyChanged += ModelPropertyChanged;
        }
        public Int32Rect rect { get; set; }

        private void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                default:
                    break;
            }
        }


        ImageSource _monitorSource;
        public ImageSource MonitorSource
        {
            get => _monitorSource;
            set
            {
                SetProperty(ref _monitorSource, value);
            }
        }

        /// <summary>
        /// Both sizes stay at 512 until OnLoaded copies them from rect.
        /// </summary>
        int _windowHeight = 512;
        public int WindowHeight
        {
            get => _windowHeight;
            set
            {
                SetProperty(ref _windowHeight, value);
            }
        }

        int _windowWidth = 512;
        public int WindowWidth
        {
            get => _windowWidth;
            set
            {
                SetProperty(ref _windowWidth, value);
            }
        }

        /// <summary>
        /// view加载好之后执行
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnLoaded, arg =>
                {
                    return true;
                });
            }
        }
        /// <summary>
        /// view加载好之后执行
        /// </summary>
        /// <param name="obj"></param>
        public void OnLoaded(object obj)
        {
            WindowHeight = rect.Height;
            WindowWidth = rect.Width;
            // 50 ms allows up to 20 captures a second, each on a thread-pool thread.
            timerPreview = new System.Timers.Timer(50);
            timerPreview.Enabled = true;//是否执行 Elapsed 事件
            timerPreview.Elapsed += timerPreviewFlushBorder;
            timerPreview.Start();
        }

        private bool IsCloseed { get; set; }
        /// <summary>
        /// view关闭后执行
        /// </summary>
        public ICommand Closed
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnClosed, arg =>
                {
                    return true;
                });
            }
        }
        /// <summary>
        /// view关闭后执行
        /// </summary>
        /// <param name="obj"></param>
        public void OnClosed(object obj)
        {
            // Stops and drops the capture timer. An Elapsed call already queued on a pool thread
            // can still run once after Stop.
            if (timerPreview != null)
            {
                timerPreview.Stop();
                timerPreview.Dispose();
                timerPreview = null;
            }
        }
        /// <summary>
        /// 设置显示矩形框
        /// </summary>
        /// <param name="inputRect"></param>
        public void SetRect(Int32Rect inputRect)
        {
            rect = inputRect;
        }

        /// <summary>
        /// Captures the screen area in rect into a bitmap on the timer thread. On the UI thread it
        /// then writes the image as Monitor.png in the config folder, in JPEG format, and loads its
        /// thumbnail into MonitorSource.
        /// </summary>
        private void timerPreviewFlushBorder(object sender, System.Timers.ElapsedEventArgs e)
        {
            System.Drawing.Bitmap image = null;
            System.Drawing.Graphics g = null;
            try
            {
                // retryAfter starts at DateTime.MinValue, so the first tick always proceeds. It is
                // pushed forward only by the save or load error handler below.
                if (DateTime.Now < retryAfter)
                {
                    return;
                }
                if (IsCloseed == true)
                {
                    var timer = sender as System.Timers.Timer;
                    if (timer != null)
                    {
                        timer.Dispose();
                        timer.Stop();
                        return;
                    }
                }
                // If rect has a zero width or height, for example when SetRect was never called,
                // the Bitmap constructor throws ArgumentException. The outer catch disposes what
                // exists, and the next tick tries again.
                image = new System.Drawing.Bitmap(rect.Width, rect.Height);
                var originSize = new System.Drawing.Size(rect.Width, rect.Height);
                g = System.Drawing.Graphics.FromImage(image);
                // Screen coordinates: rect (1920, 0, 1280, 720) copies the 1280x720 block whose
                // top-left corner is at screen x=1920, y=0 into the bitmap at 0,0.
                g.CopyFromScreen(rect.X, rect.Y, 0, 0, originSize);
                g.Dispose();

                // Invoke waits for the UI thread, so the bitmap is still undisposed while it is
                // saved. It is disposed only after the save and load have finished.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        if (image != null)
                        {
                            image.Save(ConfigFileManager.DefaultConfigFilePath + @"\Monitor.png", System.Drawing.Imaging.ImageFormat.Jpeg);
                            MonitorSource = FileManager.GetMonitorThumbImage(ConfigFileManager.DefaultConfigFilePath + @"\Monitor.png");
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.log.Error("Monitor.png -" + ex.ToString());
                        // After a save or load error the following ticks are skipped for 1 s.
                        retryAfter = DateTime.Now.AddSeconds(1);
                    }
                }));
                image.Dispose();
                while (image != null)
                {
                    image = null;
                }

            }
            catch (Exception)
            {
                g?.Dispose();
                image?.Dispose();
            }
        }

        System.Timers.Timer timerPreview;
        private DateTime retryAfter = DateTime.MinValue;
    }
}
