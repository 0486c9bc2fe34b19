/*
 * Runs a device self-check from a WPF window: it starts the check over HTTPS, polls its progress,
 * shows a result for each module and fetches the PDF report. The constructor copies the token, IP
 * and HTTPS port from a ScreenProtoModel, and the port decides which URL set every request uses.
 * OnLoaded fetches any existing report and starts getTestStatus, which polls on a background task
 * and pushes progress into bound properties through the dispatcher. OnStartTest posts the start
 * request; on an accepted code, setState resets the view and starts polling again. Each module
 * result passes through ResultPictureAndText, and the end of a run passes through CheckComplete.
 * downloadFile caches the report under a local folder and keeps its file name in the name field,
 * which OnViewResult and OnDownResult then read.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Newtonsoft.Json;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.TerminalMonitor;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.HTTP;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.View.TerminalMonitor;
using Evtavo.ViPlex.Express.Views.Enum;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    /// <summary>
    /// Every bound property raises change notification through SetProperty. All image rotation is
    /// delegated to the IViewInteraction given to the constructor.
    /// </summary>
    public class EquipmentSelfTestViewModel : ViewModelBase
    {
        #region 变量
        //当前连接的token值
        private string token;
        //当前连接的ip
        private string ip;
        //下载的文件网址
        private string fileUrl;
        //端口
        private int port;
      
        /// <summary>
        /// NoStart and IsStart move as a pair. setState and each in-progress poll set NoStart false
        /// and IsStart true. CheckComplete sets IsStart back to false but leaves NoStart unchanged.
        /// </summary>
        bool _noStart = true;
        public bool NoStart
        {
            get { return _noStart; }
            set { SetProperty(ref _noStart, value); }
        }
        bool _isStart = false;
        public bool IsStart
        {
            get { return _isStart; }
            set { SetProperty(ref _isStart, value); }
        }
        private ScreenProtoModel screen;
        private ScreenStateEnum state;
        private string name;
        //硬件检测的颜色
        string _foregroundColor_Hardware;
        public string ForegroundColor_Hardware
        {
            get { return _foregroundColor_Hardware; }
            set { SetProperty(ref _foregroundColor_Hardware, value); }
        }
        //工作状况的颜色
        string _foregroundColor_WorkingCondition;
        public string ForegroundColor_WorkingCondition
        {
            get { return _foregroundColor_WorkingCondition; }
            set { SetProperty(ref _foregroundColor_WorkingCondition, value); }
        }
        //显示设备的颜色
        string _foregroundColor_Display;
        public string ForegroundColor_Display
        {
            get { return _foregroundColor_Display; }
            set { SetProperty(ref _foregroundColor_Display, value); }
        }
        //软件与网络的颜色
        string _foregroundColor_Network;
        public string ForegroundColor_Network
        {
            get { return _foregroundColor_Network; }
            set { SetProperty(ref _foregroundColor_Network, value); }
        }

        //检测完毕之后问号颜色是否正常
        string _foregroundColor_complete = "#FFFFFFFF";
        /// <summary>
        /// Colour of the completion marker. CheckComplete sets the same value that abnormal rows
        /// use when any module failed, and the white default otherwise. setState restores the
        /// default.
        /// </summary>
        public string ForegroundColor_complete
        {
            get { return _foregroundColor_complete; }
            set { SetProperty(ref _foregroundColor_complete, value); }
        }
        //设备自检的进度
        double _testSchedule;
        /// <summary>
        /// Holds a percentage. getTestStatus rounds completed/total to two decimals and multiplies
        /// by 100, and CheckComplete puts it back to 0.
        /// </summary>
        public double TestSchedule
        {
            get { return _testSchedule; }
            set { SetProperty(ref _testSchedule, value); }
        }

        string _startSelfTest;
        public string StartSelfTest
        {
            get { return _startSelfTest; }
            set { SetProperty(ref _startSelfTest, value); }
        }

        string _reportName;
        public string ReportName
        {
            get { return _reportName; }
            set { SetProperty(ref _reportName, value); }
        }

        string _detectionPrompt;
        public string DetectionPrompt
        {
            get { return _detectionPrompt; }
            set { SetProperty(ref _detectionPrompt, value); }
        }

        string _detection_Hardware;
        public string Detection_Hardware
        {
            get { return _detection_Hardware; }
            set { SetProperty(ref _detection_Hardware, value); }
        }

        string _detection_WorkingCondition;
        public string Detection_WorkingCondition
        {
            get { return _detection_WorkingCondition; }
            set { SetProperty(ref _detection_WorkingCondition, value); }
        }

        string _detection_Display;
        public string Detection_Display
        {
            get { return _detection_Display; }
            set { SetProperty(ref _detection_Display, value); }
        }

        string _detection_Network;
        public string Detection_Network
        {
            get { return _detection_Network; }
            set { SetProperty(ref _detection_Network, value); }
        }

        bool _btnShow;
        /// <summary>
        /// Shows the report buttons. It becomes true when OnLoaded gets a report file name or when
        /// a run ends, and setState sets it false.
        /// </summary>
        public bool BtnShow
        {
            get { return _btnShow; }
            set { SetProperty(ref _btnShow, value); }
        }

        string _completePicture;
        public string CompletePicture
        {
            get { return _completePicture; }
            set { SetProperty(ref _completePicture, value); }
        }

        bool _isHardwareShow;
        /// <summary>
        /// The four Is*Show flags reveal the Detection_* text and colour of their row. They are
        /// true for abnormal (2) or undetected (3) results, false for passed (1) or checking (0),
        /// and setState clears them all.
        /// </summary>
        public bool IsHardwareShow
        {
            get { return _isHardwareShow; }
            set { SetProperty(ref _isHardwareShow, value); }
        }
        bool _isWorkingConditionShow;
        public bool IsWorkingConditionShow
        {
            get { return _isWorkingConditionShow; }
            set { SetProperty(ref _isWorkingConditionShow, value); }
        }
        bool _isDisplayShow;
        public bool IsDisplayShow
        {
            get { return _isDisplayShow; }
            set { SetProperty(ref _isDisplayShow, value); }
        }
        bool _isNetworkShow;
        public bool IsNetworkShow
        {
            get { return _isNetworkShow; }
            set { SetProperty(ref _isNetworkShow, value); }
        }
        string _tipsPicture1;
        /// <summary>
        /// TipsPicture1 to TipsPicture3 hold the icon for ModuleId 1 to 3, and TipsPicture4 takes
        /// every other ModuleId. setState blanks all four.
        /// </summary>
        public string TipsPicture1
        {
            get { return _tipsPicture1; }
            set { SetProperty(ref _tipsPicture1, value); }
        }
        string _tipsPicture4;
        public string TipsPicture4
        {
            get { return _tipsPicture4; }
            set { SetProperty(ref _tipsPicture4, value); }
        }
        string _tipsPicture2;
        public string TipsPicture2
        {
            get { return _tipsPicture2; }
            set { SetProperty(ref _tipsPicture2, value); }
        }
        string _tipsPicture3;
        public string TipsPicture3
        {
            get { return _tipsPicture3; }
            set { SetProperty(ref _tipsPicture3, value); }
        }
        bool _isComplete;
        public bool IsComplete
        {
            get { return _isComplete; }
            set { SetProperty(ref _isComplete, value); }
        }
        string _checkStatusPicture = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/testing.png";
        /// <summary>
        /// Starts as the testing image. The first abnormal module switches it to the exception
        /// image, and setState switches it back.
        /// </summary>
        public string CheckStatusPicture
        {
            get { return _checkStatusPicture; }
            set { SetProperty(ref _checkStatusPicture, value); }
        }

        bool _testIsOrNoEnabled = true;
        /// <summary>
        /// Disabled by setState while a run is in progress, and enabled again by CheckComplete.
        /// </summary>
        public bool TestIsOrNoEnabled
        {
            get { return _testIsOrNoEnabled; }
            set { SetProperty(ref _testIsOrNoEnabled, value); }
        }

        /// <summary>
        /// Only the two-argument constructor assigns this command. With the parameterless
        /// constructor it stays null.
        /// </summary>
        public ICommand Loaded { get; set; }

        /// <summary>
        /// Stays 0 until a poll sees state 1 and is then set to 1. It makes RotateImage fire only
        /// once per run, and only a value of 1 lets a finished state trigger completion handling.
        /// setState resets it to 0.
        /// </summary>
        private int num = 0;
     
        //完成的个数
        private int completeCount = 0;
        //完成当中出问题的个数
        private int comleteErrorCount = 0;
        //窗口
        private readonly IViewInteraction _viewInteraction;
        /// <summary>
        /// Set true once any module reports state 0, and never reset in this class. From then on,
        /// results 1 and 2 stop the per-module checking rotation.
        /// </summary>
        bool pictureOneStatus = false;
        #endregion 变量
        #region 构造函数
        /// <summary>
        /// 自检构造函数
        /// </summary>
        public EquipmentSelfTestViewModel()
        {
        }

        /// <summary>
        /// A null viewInteraction throws ArgumentNullException. sc is dereferenced at once, so a
        /// null sc fails here too. The stored port later chooses the URL path in every request
        /// method.
        /// </summary>
        public EquipmentSelfTestViewModel(IViewInteraction viewInteraction, ScreenProtoModel sc)
        {

            _viewInteraction = viewInteraction ?? throw new ArgumentNullException("viewInteraction");
            token = sc.token;
            ip = sc.Ip;
            screen = sc;
            port = sc.TerminalEntrancePortHttps;
            // The canExecute lambda always returns true, so the view can run OnLoaded whenever it
            // fires.
            Loaded = new DelegateCommand<object>(OnLoaded, (arg) => { return true; });

        }
        #endregion 构造函数
        #region 方法
        /// <summary>
        /// 进入页面开始查询
        /// </summary>
        public void OnLoaded(object obj)
        {
            // OnLoaded runs on the UI thread. downloadFile blocks that thread for the HTTP request
            // and any file download before polling begins.
            StartSelfTest = ResourceDictionaryManager.GetResource("Start_SelfTest", null);
            DetectionPrompt = ResourceDictionaryManager.GetResource("Detection_Prompt", null);
            ReportName = ResourceDictionaryManager.GetResource("Detection_LastReport", null);
            // Every failure path inside downloadFile returns an empty string, so in that case the
            // report buttons stay hidden.
            if (!string.IsNullOrEmpty(downloadFile()))//如果生成文件则把按钮显示s
            {
                BtnShow = true;
            }
            // getTestStatus is async void, so OnLoaded returns at once. If no run is in progress,
            // the first poll ends with no UI change because num is still 0.
            getTestStatus();
        }
        #endregion 方法
        #region 开始自检(调用静音信息)
        /// <summary>
        /// 开始自检(调用静音信息)
        /// </summary>
        public ICommand StartTest { get { return new DelegateCommand<object>(OnStartTest, (arg) => { return true; }); } }

        /// <summary>
        /// Sends the start request synchronously on the calling thread. On an accepted code it
        /// switches to the waiting view and starts polling. A null result or a rejected code shows
        /// an error dialog and marks the screen OFFLINE. Exceptions are caught and nothing else
        /// happens.
        /// </summary>
        public void OnStartTest(object obj)
        {

            string Url;
            // The same port test appears in downloadFile and getTestStatus. Port 16674 uses the
            // terminal/extend/v1 paths and any other port uses the plain /api paths on 16673.
            if (port == 16674)
            {
                Url = "https://" + ip + ":16674" + "//terminal/extend/v1/api/selfcheck/start";
            }
            else
            {
                Url = "https://" + ip + ":16673" + "//api/selfcheck/start";
            }
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The body carries a single parameter named param, whose value is the JSON text
            // {"source":2}. The GET endpoints send the same source=2 as a query string.
            parameters.Add("param", "{\"source\":2}");
            try
            {
                string content = HttpRequestHelper.CreatePostHttpsResponse(Url, token, parameters);
                TestStarOrStoptResult jsonResultte = iJsonConvert.DeserializeObject<TestStarOrStoptResult>(content);
                // A response that does not deserialize is handled like a failed start: the error
                // dialog is shown, then the screen is marked OFFLINE outside the dispatcher.
                if (jsonResultte == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        showDialogWindow(ResourceDictionaryManager.GetResource("Error_StartCommond", null));
                    });
                    screen.State = ScreenStateEnum.OFFLINE;
                    return;
                }
                // Both code 0 and code 16 count as accepted. setState then resets every module row
                // and calls getTestStatus.
                if (jsonResultte.Code == 0 || jsonResultte.Code == 16)
                {
                    setState();
                }
                else
                {
                    // For any other code the same dialog is shown, and here the OFFLINE state is
                    // set inside the dispatcher call.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        showDialogWindow(ResourceDictionaryManager.GetResource("Error_StartCommond", null));
                        screen.State = ScreenStateEnum.OFFLINE;
                    });
                    return;
                }
            }
            catch (Exception ex)
            {
               
            }

        }
        #endregion


        #region //下载文件
        /// <summary>
        /// 下载文件
        /// </summary>
        public string downloadFile()
        {
            // Returns the report's local file name, or an empty string when there is no usable
            // report. It also sets the name field, but only on some of its paths.
            string Url;
            if (port == 16674)
            {
                Url = "https://" + ip + ":16674" + "//terminal/extend/v1/api/selfcheck/pdf?source=2";
            }
            else
            {
                Url = "https://" + ip + ":16673" + "/api/selfcheck/pdf?source=2";
            }
            try
            {
                // GETs the report location and deserializes it into PdfResult. A Data of null with
                // code 0 throws here and lands in the outer catch.
                string content = HttpRequestHelper.CreateGetHttpsResponse(Url, token, null);
                PdfResult jsonResult = iJsonConvert.DeserializeObject<PdfResult>(content);
                // This path shows a timed message box and returns an empty string without clearing
                // name. OnViewResult reads the field, so it can still hold an earlier value here.
                if (jsonResult == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        WaitingBox.ShowResource("Error_ReportCommond", false, 5, 5, true);
                    });
                    return "";
                }
                if (jsonResult.Code == 0)
                {
                    // The port chooses which field holds the location: PdfPath for 16674 and
                    // PdfUrl otherwise. An empty field returns an empty string and leaves name as
                    // it was.
                    if (port == 16674)
                    {
                        if (string.IsNullOrEmpty(jsonResult.Data.PdfPath))
                        {
                            return "";
                        }
                        else
                        {
                            fileUrl = jsonResult.Data.PdfPath;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(jsonResult.Data.PdfUrl))
                        {
                            return "";
                        }
                        else
                        {
                            fileUrl = jsonResult.Data.PdfUrl;
                        }
                    }

                    // The file name is the last segment after splitting on both slash kinds. For
                    // example, "/mnt/a/report.pdf" splits into "", "mnt", "a", "report.pdf", so
                    // name becomes "report.pdf".
                    var names = fileUrl.Split('/', '\\');
                    name = names[names.Length - 1];
                    // Rejecting "." and ".." and any name holding invalid file-name characters
                    // keeps name a single entry inside the report folder.
                    if (name == "." || name == ".." || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    {
                        name = "";
                        return "";
                    }
                    //拼接文档存储地址
                    string pdfDirectory = Path.Combine(ConfigFileManager.ConfigPath, "SelfTestPdf");
                    // Creates the report folder on first use so the later download has a target
                    // directory.
                    if (!Directory.Exists(pdfDirectory))
                    {
                        DirectoryInfo d = new DirectoryInfo(pdfDirectory);
                        d.Create();
                    }
                    // The client is disposed when the using block ends, after at most one
                    // download.
                    using (var httpClient = new DeviceWebClient())
                    {
                        try
                        {
                            //SelfTestPdf文件赢拼接，SelfTestPdf=C:\ProgramData\ViPlexExpress\Config\SelfTestPdf
                            //判断相同文件存在则不进行下载
                            string pdfFileFullName = Path.Combine(ConfigFileManager.SelfTestPdf, name);
                            // If a file with this name already exists it is reused without
                            // downloading. A newer report under the same name is therefore not
                            // fetched again.
                            if (!File.Exists(pdfFileFullName))
                            {
                                if (port == 16674)
                                {
                                    //拿到的地址需要替换为设备的https地址

                                    httpClient.DownloadFile(jsonResult.Data.PdfPath.Replace("/mnt", "https://" + ip + ":16674"), @"C:\ProgramData\ViPlexExpress\Config\SelfTestPdf\" + name);
                                }
                                else
                                {
                                    // For the other port, PdfUrl is already a full URL and is
                                    // downloaded as given.
                                    httpClient.DownloadFile(jsonResult.Data.PdfUrl, @"C:\ProgramData\ViPlexExpress\Config\SelfTestPdf\" + name);

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed download is appended to ThisFailedLog.txt, and name is
                            // cleared so the method returns an empty string.
                            FileManager.WriteToFileAppend(Path.Combine(ConfigFileManager.LogFilePath, "ThisFailedLog.txt"), ex.ToString());
                            name = "";
                        }
                    }
                }
                else
                {
                    // A non-zero code clears name, so both the return value and the field become
                    // empty.
                    name = "";
                }
                return name;
            }
            catch (Exception ex)
            {
                // This catch covers request, parse and null-Data failures. It returns an empty
                // string but does not touch name.
                return "";
              
            }
        }

        /// <summary>
        /// 仅对报告下载请求接受设备的自签名证书
        /// </summary>
        private class DeviceWebClient : WebClient
        {
            protected override WebRequest GetWebRequest(Uri address)
            {
                WebRequest request = base.GetWebRequest(address);
                HttpWebRequest httpRequest = request as HttpWebRequest;
                if (httpRequest != null)
                {
                    httpRequest.ServerCertificateValidationCallback = (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => { return true; };
                }
                return request;
            }
        }
        #endregion
        #region 查看结果
        /// <summary>
        /// Like StartTest, this builds a fresh always-enabled command on each read.
        /// </summary>
        public ICommand ViewResult { get { return new DelegateCommand<object>(OnViewResult, (arg) => { return true; }); } }
        /// <summary>
        /// 查看结果
        /// </summary>
        /// <param name="obj"></param>
        public void OnViewResult(object obj)
        {
            // The return value is ignored and the name field is read instead. A non-empty name is
            // handed to Process.Start as a path under the fixed report folder.
            downloadFile();
            if (!string.IsNullOrEmpty(name))
            {
                System.Diagnostics.Process.Start(@"C:\ProgramData\ViPlexExpress\Config\SelfTestPdf\" + name);
            }
           
        }
        #endregion
        #region 下载
        /// <summary>
        /// Like the other commands, this builds a fresh always-enabled command on each read.
        /// </summary>
        public ICommand DownResult { get { return new DelegateCommand<object>(OnDownResult, (arg) => { return true; }); } }
        /// <summary>
        /// 下载检测报告
        /// </summary>
        /// <param name="obj"></param>
        public void OnDownResult(object obj)
        {
            // Refreshes the local copy first, then asks the user where to save it. Cancelling the
            // dialog leaves the local copy in place.
            downloadFile();
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Filter = "(*.pdf)|*.pdf";
            System.Windows.Forms.DialogResult dialogResult = sfd.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // When name is empty or null, Path.Combine yields the folder itself. File.Copy
                // then throws, and the catch below logs the error.
                string pdfFileFullName = Path.Combine(ConfigFileManager.SelfTestPdf, name ?? "");
               string filePath = sfd.FileName; 

                try
                {
                    // The third argument lets the copy overwrite an existing file at the chosen
                    // destination.
                    File.Copy(pdfFileFullName, filePath, true);
                }
                catch (Exception ex)
                {
                    FileManager.WriteToFileAppend(Path.Combine(ConfigFileManager.LogFilePath, "ThisFailedLog.txt"), ex.ToString());
                }

            }

        }

        #endregion


        #region 获取设备检测状态
        //前端智能调用一次
        /// <summary>
        /// 获取设备检测状态
        /// </summary>
        public async void getTestStatus()
        {
            // Polls the device until it stops reporting state 1, updating progress and module rows
            // each time. Completion is shown only if a running state was seen since the last
            // setState. Any error or non-zero code ends the loop.
            string URL;
            // Controls the loop. Each pass clears it first, and only a state 1 reply sets it
            // again, so any other reply or failure ends polling.
            bool isCheckEnabled = true;
            if (port == 16674)
            {
                URL = "https://" + ip + ":16674" + "//terminal/extend/v1/api/selfcheck/process?source=2";
            }
            else
            {
                URL = "https://" + ip + ":16673" + "/api/selfcheck/process?source=2";
            }
            // The loop runs on a thread-pool task. Changes that touch the view, dialogs and image
            // rotation go through Application.Current.Dispatcher.Invoke.
            await Task.Run(() =>
            {
                //开始自检后延迟，否则结果还是没有重来
                Thread.Sleep(5 * 100);
                // The only wait is the 500 ms before the first request. While the device keeps
                // reporting state 1, requests follow one another directly.
                while (isCheckEnabled)
                {
                    try
                    {
                        //先不进行自检，等第一次调用设置为true;
                        isCheckEnabled = false;
                        string content;
                        content = HttpRequestHelper.CreateGetHttpsResponse(URL, token, null);
                        TestInfoResult jsonResult = iJsonConvert.DeserializeObject<TestInfoResult>(content);
                        // A reply that does not deserialize shows the testing error dialog, marks
                        // the screen OFFLINE and ends the task.
                        if (jsonResult == null)
                        {
                            isCheckEnabled = false;
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                showDialogWindow(ResourceDictionaryManager.GetResource("Error_TestingCommond", null));
                            });
                            screen.State = ScreenStateEnum.OFFLINE;
                            return;
                        }
                        if (jsonResult?.Code == 0)
                        {
                            if (jsonResult?.Data.State == 1)
                            {
                                isCheckEnabled = true;
                                // The overall rotation starts only on the first state 1 reply
                                // after num was 0, so later polls in the same run do not restart
                                // it.
                                if (num == 0)
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        _viewInteraction.RotateImage();
                                    });
                                }
                                num = 1;
                                NoStart = false;
                                IsStart = true;
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    StartSelfTest = ResourceDictionaryManager.GetResource("Ing_SelfTest", null);
                                    DetectionPrompt = ResourceDictionaryManager.GetResource("Detection_Testing", null);
                                    // For example, 3 completed of 7 total gives 0.428..., which
                                    // rounds to 0.43, so about 43 is shown.
                                    TestSchedule = Math.Round((double)jsonResult.Data.CompletedCheckNum / (double)jsonResult.Data.TotalCheckNum, 2) * 100;
                                    if (jsonResult.Data.ModuleResultList?.Count > 0)
                                    {
                                        // The counters are rebuilt from scratch on each poll. For
                                        // module states 1, 2, 0 and 3, completeCount ends at 2 and
                                        // comleteErrorCount at 1.
                                        completeCount = 0;
                                        comleteErrorCount = 0;
                                        foreach (var item in jsonResult.Data.ModuleResultList)
                                        {
                                            if (item.ModuleState == 1 || item.ModuleState == 2)
                                            {
                                                completeCount++;
                                            }
                                            if (item.ModuleState == 2)
                                            {
                                                comleteErrorCount++;
                                            }
                                            // The prompt is rewritten on every item, so after the
                                            // loop it shows the final completed count.
                                            DetectionPrompt = string.Format(ResourceDictionaryManager.GetResource("Detection_CompleteCount", null).ToString(), completeCount);
                                            ResultPictureAndText(item.ModuleId, item.ModuleState);
                                        }
                                    }
                                });
                            }
                            else
                            {
                                // A state other than 1 ends polling. If a running state was seen
                                // before, the completion view is shown; otherwise the task returns
                                // without changing anything.
                                if (num == 1)
                                {
                                    //停止
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                    // CheckComplete picks the completion picture from
                                    // comleteErrorCount as last counted during an in-progress
                                    // poll. The final module list below is redrawn but not
                                    // recounted.
                                    CheckComplete(jsonResult);

                                    if (jsonResult.Data.ModuleResultList?.Count > 0)
                                    {
                                        foreach (var item in jsonResult.Data.ModuleResultList)
                                        {
                                            ResultPictureAndText(item.ModuleId, item.ModuleState);
                                        }
                                    }
                                    BtnShow = true;
                                    ReportName = ResourceDictionaryManager.GetResource("View_Report", null);
                                    });
                                }
                                // Leaving the lambda ends the task, because isCheckEnabled is
                                // already false at this point.
                                return;
                            }
                        }
                        else
                        {
                            // A non-zero code shows a timed message box and stops polling.
                            isCheckEnabled = false;
                            WaitingBox.ShowResource("Detection_testingError", false, 5, 5, true);
                            break;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception in a pass, including a failed request, shows the testing
                        // error dialog and stops polling. Confirming that dialog closes the
                        // window.
                        isCheckEnabled = false;
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            showDialogWindow(ResourceDictionaryManager.GetResource("Error_TestingCommond", null));
                        });
                        break;
                    }
                }

            });

        }
     
        #endregion

        #region 检测完之后把界面修改为开始自检
        /// <summary>
        /// Switches the view back to a startable state once a run ends, and stops the overall
        /// rotation that getTestStatus started.
        /// </summary>
        public void CheckComplete(TestInfoResult jsonResult)
        {
            TestIsOrNoEnabled = true;
            TestSchedule = 0;
            IsStart = false;
            IsComplete = true;
            // A single abnormal module is enough to show the error picture, the mistake prompt and
            // the error colour.
            if (comleteErrorCount > 0)
            {
                CompletePicture = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/completeError.png";
                DetectionPrompt = ResourceDictionaryManager.GetResource("Detection_Mistake", null);
                ForegroundColor_complete = "#FFDE5A5A";
            }
            else
            {
                CompletePicture = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/complete.png";
                DetectionPrompt = ResourceDictionaryManager.GetResource("Detection_Complete", null);
                ForegroundColor_complete = "#FFFFFFFF";


            }
            StartSelfTest = ResourceDictionaryManager.GetResource("Detection_Again", null);
            // Stops the rotation started by RotateImage on the first state 1 poll.
            _viewInteraction.StopRotataImage();
        }

        #endregion


        #region 显示检测结果图片和文字
        /// <summary>
        /// Updates one module row from its result. It runs on the UI thread, both during polling
        /// and when a run finishes.
        /// </summary>
        public void ResultPictureAndText(int ModuleId, int ModuleState)
        {
            // ModuleState values 1, 2, 3 and 0 are handled, and any other value changes nothing.
            // Inside each case, ModuleId 1 to 3 pick a row and every other id falls to the fourth
            // row.
            switch (ModuleState)//检测结果
            {
                // A passed module hides its detail row and shows the normal icon. Its earlier
                // Detection_* text and colour stay set, but hidden.
                case 1://检测通过
                    switch (ModuleId)
                    {
                        case 1:
                            IsHardwareShow = false;
                            TipsPicture1 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/normal.png";
                            break;
                        case 2:
                            IsWorkingConditionShow = false;
                            TipsPicture2 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/normal.png";
                            break;
                        case 3:
                            IsDisplayShow = false;
                            TipsPicture3 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/normal.png";
                            break;
                        default:
                            IsNetworkShow = false;
                            TipsPicture4 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/normal.png";
                            break;
                    }
                    // The checking rotation is stopped only if some module reported state 0
                    // earlier.
                    if (pictureOneStatus)
                    {
                        _viewInteraction.StopRotataCheckImage();
                    }
                    break;

                case 2://异常
                    switch (ModuleId)
                    {
                        case 1://硬件检测异常   
                            Detection_Hardware = ResourceDictionaryManager.GetResource("Detection_Abnormal", null);
                            ForegroundColor_Hardware = "#FFDE5A5A";
                            IsHardwareShow = true;
                            TipsPicture1 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/abnormal.png";
                            break;
                        case 2:
                            Detection_WorkingCondition = ResourceDictionaryManager.GetResource("Detection_Abnormal", null);
                            ForegroundColor_WorkingCondition = "#FFDE5A5A";
                            IsWorkingConditionShow = true;
                            TipsPicture2 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/abnormal.png";
                            break;
                        case 3:
                            Detection_Display = ResourceDictionaryManager.GetResource("Detection_Abnormal", null);
                            ForegroundColor_Display = "#FFDE5A5A";
                            IsDisplayShow = true;
                            TipsPicture3 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/abnormal.png";
                            break;
                        default:
                            Detection_Network = ResourceDictionaryManager.GetResource("Detection_Abnormal", null);
                            ForegroundColor_Network = "#FFDE5A5A";
                            IsNetworkShow = true;
                            TipsPicture4 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/abnormal.png";
                            break;
                    }
                    // Any abnormal module switches the overall status picture to the exception
                    // image. setState restores it for the next run.
                    CheckStatusPicture = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/testException.png";
                    if (pictureOneStatus)
                    {
                        _viewInteraction.StopRotataCheckImage();
                    }
                    break;

                // An undetected module shows its detail row with the undetected text and colour.
                // Unlike states 1 and 2, it leaves the checking rotation running.
                case 3://未检测
                    switch (ModuleId)
                    {
                        case 1://硬件检测
                            IsHardwareShow = true;
                            Detection_Hardware = ResourceDictionaryManager.GetResource("Detection_Undetected", null);
                            ForegroundColor_Hardware = "#FF8A00";
                            TipsPicture1 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/undetected.png";
                            break;
                        case 2://工作状况
                            Detection_WorkingCondition = ResourceDictionaryManager.GetResource("Detection_Undetected", null);
                            ForegroundColor_WorkingCondition = "#FF8A00";
                            IsWorkingConditionShow = true;
                            TipsPicture2 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/undetected.png";
                            break;
                        case 3://显示
                            Detection_Display = ResourceDictionaryManager.GetResource("Detection_Undetected", null);
                            ForegroundColor_Display = "#FF8A00";
                            IsDisplayShow = true;
                            TipsPicture3 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/undetected.png";
                            break;
                        default:
                            Detection_Network = ResourceDictionaryManager.GetResource("Detection_Undetected", null);//软件与网络
                            ForegroundColor_Network = "#FF8A00";
                            IsNetworkShow = true;
                            TipsPicture4 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/undetected.png";
                            break;
                    }
                    break;
                // A module still in progress shows the checking animation. It also starts the
                // rotation for its ModuleId and marks pictureOneStatus, so later results can stop
                // that rotation.
                case 0:
                    switch (ModuleId)
                    {
                        case 1:
                            IsHardwareShow = false;
                            TipsPicture1 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/checking.gif";
                            break;
                        case 2:
                            IsWorkingConditionShow = false;
                            TipsPicture2 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/checking.gif";
                            break;
                        case 3:
                            IsDisplayShow = false;
                            TipsPicture3 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/checking.gif";
                            break;
                        default:
                            IsNetworkShow = false;
                            TipsPicture4 = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/checking.gif";
                            break;
                    }

                    pictureOneStatus = true;
                    _viewInteraction.RotateCheckImage(ModuleId);
                    break;

            }
        }

        #endregion


        #region 弹出框(警告提示等)

        /// <summary>
        /// Shows a modal error dialog owned by the self-test window. The parameter named name hides
        /// the field of the same name inside this method. ShowDialog blocks its caller until the
        /// dialog closes.
        /// </summary>
        public void showDialogWindow(string name)
        {
            DialogWindow window = new DialogWindow();
            window.Owner = GlobalVariable.EquipmentSelfTestWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The cast assumes the window's DataContext is a DialogBoxViewModel; any other type
            // throws InvalidCastException here.
            DialogBoxViewModel dialogBox = (DialogBoxViewModel)window.DataContext;
            dialogBox.TipsVisibility = Visibility.Visible;
            dialogBox.ImagSource = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/nova/Error.png";
            dialogBox.ImageFlag = DialogTypeEnum.YESNO;
            // Only the right-hand confirm button is visible, labelled with the MakeSure resource.
            dialogBox.LeftButtonIsVisible = Visibility.Hidden;
            dialogBox.RightButtomText = ResourceDictionaryManager.GetResource("MakeSure", null);
            dialogBox.Content = name;
            // Results "0" and "-2" both close the self-test window through the view interaction.
            // Any other result leaves it open.
            dialogBox.Callback = (string res) => Application.Current.Dispatcher.Invoke(() =>
            {
                if (res == "0")
                {
                    _viewInteraction.CloseWindow();
                }
                if (res == "-2")
                {
                    _viewInteraction.CloseWindow();
                }
            });
            window.ShowDialog();
        }
        #endregion


        #region 等待状态
        /// <summary>
        /// Puts the view into the running state after OnStartTest gets an accepted code. It blanks
        /// all module icons and detail rows, hides the report buttons and restores the default
        /// status picture and completion colour.
        /// </summary>
        public void setState()
        {
            TestIsOrNoEnabled = false;
            IsComplete = false;
            NoStart = false;
            IsStart = true;
            StartSelfTest = ResourceDictionaryManager.GetResource("Ing_SelfTest", null);
            DetectionPrompt = ResourceDictionaryManager.GetResource("Detection_Testing", null);
            ForegroundColor_complete = "#FFFFFFFF";
            CheckStatusPicture = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/ScreenCtrl/TeminalMonitor/testing.png";
            TipsPicture1 = "";
            TipsPicture2 = "";
            TipsPicture3 = "";
            TipsPicture4 = "";
            IsHardwareShow = false;
            IsWorkingConditionShow = false;
            IsDisplayShow = false;
            IsNetworkShow = false;
            BtnShow = false;
            // Resetting num lets the next state 1 poll start the overall rotation again, and lets
            // a finished state show completion only after that poll.
            num = 0;
            // Starts a new polling task for the run just accepted. This method returns without
            // waiting for it.
            getTestStatus();
        }
        #endregion
    }

}
