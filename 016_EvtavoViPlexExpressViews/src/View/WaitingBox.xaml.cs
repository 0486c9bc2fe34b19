using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// WaitingBox.xaml 的交互逻辑. Show* runs a piece of work on a worker thread behind this modal box
    /// and returns once the work has ended or the user has left the box; ShowResult/ShowResource show a
    /// message that closes itself after some seconds.
    /// </summary>
    public partial class WaitingBox : Window
    {
        private const string ImagePath = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/";

        System.Threading.CancellationTokenSource cancellationTokenSource = null;
        private bool IsRuningNow { get; set; } = false;
        private bool _confirmExit = false;
        private bool _isChangedSize = false;

        DialogWindow dw = null;

        public WaitingBox()
        {
            InitializeComponent();
            Owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && !(w is WaitingBox))
                ?? ((GlobalVariable.MainWindow?.IsLoaded ?? false) ? GlobalVariable.MainWindow : null);
        }

        /// <summary>
        /// Set while a progress text longer than the first message is shown: the box then grows with it.
        /// </summary>
        public bool IsChangedSize
        {
            get { return _isChangedSize; }
            set
            {
                _isChangedSize = value;
                Dispatcher.BeginInvoke(new Action(() => SizeToContent = value ? SizeToContent.WidthAndHeight : SizeToContent.Height));
            }
        }

        /// <summary>
        /// Replaces the message while the work runs; may be called from any thread.
        /// </summary>
        public void SetRunTimeText(string text)
        {
            Dispatcher.BeginInvoke(new Action(() => txtMessage.Text = text));
        }

        #region 等待框
        /// <param name="showResult">after the work, show successMessage (result 1) or errorMessage (any other)</param>
        /// <param name="timeOut">milliseconds after which the close button appears if the work still runs (0: never)</param>
        /// <param name="canAbsoluteExit">the close button is there from the start</param>
        /// <param name="confirmExit">leaving the box while the work runs asks first</param>
        public static void Show(Action action, string message = null, string successMessage = null, string errorMessage = null,
            bool showResult = true, bool topmost = false, int timeOut = 0, bool canAbsoluteExit = false, bool confirmExit = false)
        {
            Run(ToFunc(action), message, successMessage, errorMessage, showResult, false, topmost, timeOut, canAbsoluteExit, confirmExit, out _);
        }

        public static void Show(Func<int> func, string message = null, string successMessage = null, string errorMessage = null,
            bool showResult = true, bool topmost = false, int timeOut = 0, bool canAbsoluteExit = false, bool confirmExit = false)
        {
            Run(func, message, successMessage, errorMessage, showResult, false, topmost, timeOut, canAbsoluteExit, confirmExit, out _);
        }

        /// <summary>
        /// box is set as soon as the box exists, so progress can be written to it while the work runs;
        /// callBack gets "close" when the user left the box, else the result code.
        /// </summary>
        public static void Show(Action action, out WaitingBox box, string message, string successMessage, string errorMessage, Action<string> callBack,
            bool showResult = true, bool topmost = false, int timeOut = 0, bool canAbsoluteExit = false, bool confirmExit = false)
        {
            string result = Run(ToFunc(action), message, successMessage, errorMessage, showResult, false, topmost, timeOut, canAbsoluteExit, confirmExit, out box);
            callBack?.Invoke(result);
        }

        /// <summary>
        /// The box can be left at any time; callBack then gets "close", else "1" (or "-1" when the work threw).
        /// </summary>
        public static void ShowCallBackResult(Action action, string message = null, string successMessage = null, string errorMessage = null, Action<string> callBack = null)
        {
            callBack?.Invoke(Run(ToFunc(action), message, successMessage, errorMessage, true, false, false, 0, true, false, out _));
        }

        public static void ShowCallBackResult(Func<int> func, string message = null, string successMessage = null, string errorMessage = null, Action<string> callBack = null)
        {
            callBack?.Invoke(Run(func, message, successMessage, errorMessage, true, false, false, 0, true, false, out _));
        }

        public static void ShowCallBackResult(Action action, Action<WaitingBox> callBack)
        {
            Run(ToFunc(action), null, null, null, false, false, false, 0, true, false, out WaitingBox box);
            callBack?.Invoke(box);
        }

        /// <summary>
        /// Like ShowCallBackResult, but only 1 shows successMessage and only -1 errorMessage: other
        /// codes are left to callBack.
        /// </summary>
        public static void ShowCallBackResultNoFlag(Func<int> func, string message = null, string successMessage = null, string errorMessage = null, Action<string> callBack = null)
        {
            callBack?.Invoke(Run(func, message, successMessage, errorMessage, true, true, false, 0, true, false, out _));
        }

        private static Func<int> ToFunc(Action action)
        {
            return () => { action?.Invoke(); return 1; };
        }

        private static string Run(Func<int> func, string message, string successMessage, string errorMessage, bool showResult, bool noFlag,
            bool topmost, int timeOut, bool canAbsoluteExit, bool confirmExit, out WaitingBox box)
        {
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
            {
                WaitingBox inner = null;
                string res = Application.Current.Dispatcher.Invoke(() => Run(func, message, successMessage, errorMessage, showResult, noFlag, topmost, timeOut, canAbsoluteExit, confirmExit, out inner));
                box = inner;
                return res;
            }
            WaitingBox win = new WaitingBox();
            box = win;
            win.txtMessage.Text = message ?? "";
            win.Topmost = topmost;
            win._confirmExit = confirmExit;
            win.btnClose.Visibility = canAbsoluteExit ? Visibility.Visible : Visibility.Collapsed;
            win.cancellationTokenSource = new CancellationTokenSource();
            win.IsRuningNow = true;
            int? code = null;
            win.Loaded += (sender, e) =>
            {
                Task.Factory.StartNew(() =>
                {
                    int r;
                    try
                    {
                        r = func();
                    }
                    catch (Exception)
                    {
                        r = -1;
                    }
                    win.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Nothing to do when the user has already left the box.
                        if (!win.IsRuningNow)
                            return;
                        win.IsRuningNow = false;
                        code = r;
                        win.Close();
                    }));
                }, win.cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                if (timeOut > 0)
                {
                    DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(timeOut) };
                    timer.Tick += (s, a) => { timer.Stop(); win.btnClose.Visibility = Visibility.Visible; };
                    timer.Start();
                }
            };
            win.ShowDialog();
            if (code == null)
                return "close";
            if (showResult)
            {
                if (code == 1 && !string.IsNullOrEmpty(successMessage))
                    ShowResult(successMessage, true);
                else if ((noFlag ? code == -1 : code != 1) && !string.IsNullOrEmpty(errorMessage))
                    ShowResult(errorMessage, false);
            }
            return code.ToString();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (IsRuningNow && _confirmExit)
            {
                dw = new DialogWindow();
                dw.Owner = this;
                DialogBoxViewModel dbvm = (DialogBoxViewModel)dw.DataContext;
                dbvm.Content = ResourceDictionaryManager.GetResource("OperationErrorTip", null);
                dbvm.Callback = (res) =>
                {
                    if (res == "1" && IsRuningNow)
                        Leave();
                };
                dw.ShowDialog();
            }
            else
            {
                Leave();
            }
        }

        /// <summary>
        /// The user leaves the box: the work is told to stop but is not waited for.
        /// </summary>
        private void Leave()
        {
            IsRuningNow = false;
            Close();
            cancellationTokenSource?.Cancel();
        }
        #endregion

        #region 结果提示
        /// <param name="showButton">seconds after which the close button appears</param>
        /// <param name="seconds">seconds after which the message closes itself</param>
        /// <param name="isSuccess">null: a tip, true: a success, false: a failure</param>
        public static void ShowResult(string message, int showButton = 5, int seconds = 5, bool? isSuccess = null)
        {
            ShowMessage(message, isSuccess, null, showButton, seconds, false);
        }

        /// <param name="isDialog">the caller waits until the message is closed</param>
        public static void ShowResult(string message, bool isSuccess, int showButton = 5, int seconds = 5, bool isDialog = false)
        {
            ShowMessage(message, isSuccess, null, showButton, seconds, isDialog);
        }

        public static void ShowResource(string key, int showButton = 5, int seconds = 5)
        {
            ShowResult(ResourceDictionaryManager.GetResource(key, null), showButton, seconds);
        }

        public static void ShowResource(string key, bool isSuccess, int showButton = 5, int seconds = 5, bool isDialog = false)
        {
            ShowResult(ResourceDictionaryManager.GetResource(key, null), isSuccess, showButton, seconds, isDialog);
        }

        public static void ShowResource(string key, Color foreground, int showButton = 5, int seconds = 5)
        {
            ShowMessage(ResourceDictionaryManager.GetResource(key, null), null, new SolidColorBrush(foreground), showButton, seconds, false);
        }

        private static void ShowMessage(string message, bool? isSuccess, Brush foreground, int showButton, int seconds, bool isDialog)
        {
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.Invoke(() => ShowMessage(message, isSuccess, foreground, showButton, seconds, isDialog));
                return;
            }
            WaitingBox win = new WaitingBox();
            win.txtMessage.Text = message ?? "";
            if (foreground != null)
                win.txtMessage.Foreground = foreground;
            win.waitBox.Visibility = Visibility.Collapsed;
            win.imgResult.Visibility = Visibility.Visible;
            win.imgResult.Source = new BitmapImage(new Uri(ImagePath + (isSuccess == null ? "waring.png" : isSuccess.Value ? "information.png" : "error.png"), UriKind.Relative));
            int elapsed = 0;
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            timer.Tick += (sender, e) =>
            {
                elapsed++;
                if (elapsed >= showButton)
                    win.btnClose.Visibility = Visibility.Visible;
                if (elapsed >= seconds)
                    win.Close();
            };
            win.Closed += (sender, e) => timer.Stop();
            if (showButton <= 0)
                win.btnClose.Visibility = Visibility.Visible;
            timer.Start();
            if (isDialog)
                win.ShowDialog();
            else
                win.Show();
        }
        #endregion
    }
}
