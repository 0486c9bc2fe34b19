/*
 * Backs a wireless remote-control window. It lists the serial ports, opens and closes the chosen
 * one through RadioFrequencyBLL, and sends screen, playback and brightness commands to the
 * receiver named by GroupID. The constructor hooks ModelPropertyChanged to the class's own
 * PropertyChanged, so setting properties drives behaviour: a new LightValue sends a brightness
 * command, and changes to the resend options are written to the config file. Each send runs inside
 * a TaskAsyncHelper.RunAsync delegate, only after CheckInput passes, and repeats once in
 * single-package mode or OrderRepeats + 1 times otherwise. SetTips reports each result in SendTip
 * and TipColor, and it closes the port whenever a send fails.
 */
using System;
using System.Collections.ObjectModel;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.RadioFrequency;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using System.IO.Ports;
using System.Windows.Input;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.Custom.RadioFrequency.ViewModel
{
    public class RadioFrequencyMainWindow : ViewModelBase
    {
        /// <summary>
        /// Set true by the constructor. The first LightValue change clears it and is skipped
        /// without sending; later changes send normally.
        /// </summary>
        private bool IsFristBlood;
        /// <summary>
        /// 属性-无线遥控——灯光调光Filed
        /// </summary>
        private int _lightViewValue;
        /// <summary>
        /// 属性-无线遥控——灯光调光的值
        /// </summary>
        private int _lightValue;
        /// <summary>
        /// 备选COM口默认值
        /// </summary>
        private string _selectedItem;
        /// <summary>
        /// 按钮显示名称默认值
        /// </summary>
        private string _btnContent;
        /// <summary>
        /// 备选COM口集合
        /// </summary>
        private ObservableCollection<string> _comList;
        /// <summary>
        /// 无线接收卡ID Field
        /// </summary>
        private string _groupID;
        /// <summary>
        /// 播放切换节目名称
        /// </summary>
        private string _playName;
        /// <summary>
        /// 显示Tip颜色
        /// </summary>
        private string _tipColor;
        /// <summary>
        /// 显示Tip
        /// </summary>
        private string _sendTip;
        /// <summary>
        /// 停用多包连发设置
        /// </summary>
        private bool _checkedSinglePackage = true;
        
        /// <summary>
        /// 是否停用组合框控件
        /// </summary>
        private bool _isComBoxEnabled;
        /// <summary>
        /// 是否打开串口
        /// </summary>
        private bool _isOpened;
        /// <summary>
        /// 是否可点击Field
        /// </summary>
        private bool _isCanClick;
        /// <summary>
        /// 启用多包连发
        /// </summary>
        private bool _checkedMultiplePackagesTemp=false;
        /// <summary>
        /// Set to the inverse of CheckedSinglePackage when a port opens. Together with
        /// _isAdvancedShow it decides CheckedMultiplePackagesTemp.
        /// </summary>
        private bool _checkedMultiplePackages = false;
        private bool _isAdvancedShow = false;
        /// <summary>
        /// TempTip and Count drive the running counter in SetTips. Count restarts at 1 whenever a
        /// different tip resource is shown.
        /// </summary>
        private string TempTip;
        private int Count = 1;
        /// <summary>
        /// 重发次数
        /// </summary>
        private int orderRepeats = 2;
        /// <summary>
        /// 重发间隔时间
        /// </summary>
        private int orderInterval = 600;

        public RadioFrequencyMainWindow()
        {
            LightViewValue = 10;
            IsFristBlood = true;
            IsComBoxEnabled = true;
            // The port list is taken once, at construction.
            ComList = new ObservableCollection<string>(SerialPort.GetPortNames());
            BtnContent = ResourceDictionaryManager.GetResource("TD_Open");
            // Subscribed last, so the assignments above do not run ModelPropertyChanged. ComList
            // is filled but its first port is not preselected, and IsCanClick stays false until a
            // port is picked.
            PropertyChanged += ModelPropertyChanged;
        }

        /// <summary>
        /// viewModel的属性值变化监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        { 
            // Dispatches on the changed property's name; any name not listed falls to default and
            // does nothing.
            switch (e.PropertyName)
            {
                case "SelectedItem":
                    //监听选中最新的备选com口
                    if (string.IsNullOrWhiteSpace(SelectedItem))
                    {
                        IsCanClick = false;
                        break;
                    }
                    IsCanClick = true;
                    break;
                // Replacing ComList preselects its first port, which re-enters this handler
                // through the SelectedItem case. An empty list disables clicking.
                case "ComList":
                    if (ComList.Count > 0)
                    {
                        SelectedItem = ComList.FirstOrDefault();
                        IsCanClick = true;
                    }
                    else
                    {
                        
                        IsCanClick = false;
                    }
                    break;
                case "LightValue":
                    // The brightness send runs inside the delegate given to
                    // TaskAsyncHelper.RunAsync, and so do the pauses between repeats.
                    TaskAsyncHelper.RunAsync(()=>
                    {
                        if (IsFristBlood)
                        {
                            IsFristBlood = false;
                            return;
                        }
                        if (!CheckInput())
                            return;
                    try
                    {
                        // This local Count is separate from the field Count that SetTips uses.
                        // Starting at -1, Enumerable.Range(Count, tempRepeats - Count) yields
                        // tempRepeats + 1 items. Single-package mode gives Range(-1, 1), which is
                        // one send with index 0. OrderRepeats 2 gives Range(-1, 3), which is three
                        // sends with indices 0, 1 and 2.
                        var Count = -1;
                        var tempRepeats = 0;
                        int tempInterval = 600;
                        if (CheckedSinglePackage == false)
                        { tempRepeats = OrderRepeats;//多包重发次数
                            tempInterval = orderInterval;//多包发送时间间隔
                        }
                        
                        foreach (var item in Enumerable.Range(Count, tempRepeats - Count))
                        {
                            Count++;
                            // The incremented Count is passed as the send index and LightValue as
                            // text; each successful send advances the SetTips counter.
                            RadioFrequencyBLL.GetInstance(GroupID).OperatCommand(RadioFrequencyOperationType.BrightnessAdjust_Set, Count, LightValue.ToString());
                            SetTips("ScreenCtl_BrightnessAdjust");
                            Thread.Sleep(tempInterval);
                        }
                    }
                    catch (Exception)
                    {
                        // The catch sits outside the loop, so the first exception (including one
                        // thrown by Enumerable.Range when OrderRepeats is below -1) ends the
                        // remaining repeats, reports failure and closes the port.
                        SetTips("ScreenCtl_BrightnessAdjust", false);
                    }
                });
                    break;
                case "OrderRepeats":
                    // Every change is persisted here. This includes the values that OpenSerialPort
                    // loads from the config, which are therefore written straight back.
                    ConfigFileManager.SetKeyAndValue("OrderRetryTime", orderRepeats.ToString()); //重发次数
                    break;
                case "OrderInterval":
                    ConfigFileManager.SetKeyAndValue("OrderRetryInterval", orderInterval.ToString());//重发时间间隔
                    break;
                case "CheckedSinglePackage":
                    ConfigFileManager.SetKeyAndValue("CheckedSinglePackage", CheckedSinglePackage.ToString());//单包发送记录
                    break;
                default:
                    break;
            }
        }



        #region binding control properties

        /// <summary>
        /// LightView属性
        /// </summary>
        public int LightViewValue
        {
            get => _lightViewValue;

            set
            {
                // Values outside 0–100 are dropped silently: the old value stays and SetProperty
                // is not called.
                if (value >= 0 && value <= 100)
                    SetProperty(ref _lightViewValue, value);
            }
        }

        /// <summary>
        /// Light属性
        /// </summary>
        public int LightValue
        {
            get => _lightValue;

            set
            {
                // The same 0–100 guard stops brightness stepping at the ends. With LightValue at
                // 100, BrightnessAdjust_Add tries 101, which is dropped, so no brightness command
                // is sent.
                if (value >= 0 && value <= 100)
                    SetProperty(ref _lightValue, value);
            }
        }

        public string SelectedItem
        {
            get => _selectedItem;

            set => SetProperty(ref _selectedItem, value);
        }

        public string BtnContent
        {
            get => _btnContent;

            set => SetProperty(ref _btnContent, value);
        }

        public ObservableCollection<string> ComList
        {
            get => _comList;

            set => SetProperty(ref _comList, value);
        }

        public string GroupID
        {
            get => _groupID;

            set => SetProperty(ref _groupID, value);
        }

        public string PlayName
        {
            get => _playName;

            set => SetProperty(ref _playName, value);
        }

        public string TipColor
        {
            get => _tipColor;

            set => SetProperty(ref _tipColor, value);
        }

        public string SendTip
        {
            get => _sendTip;

            set => SetProperty(ref _sendTip, value);
        }


        public bool IsComBoxEnabled
        {
            get => _isComBoxEnabled;

            set => SetProperty(ref _isComBoxEnabled, value);
        }

        public bool IsOpened
        {
            get => _isOpened;

            set => SetProperty(ref _isOpened, value);
        }

        public bool IsCanClick
        {
            get => _isCanClick;

            set => SetProperty(ref _isCanClick, value);
        }
        

#endregion

        #region on execute command

        /// <summary>
        /// 连接COM口命令
        /// </summary>
        public ICommand ComSelectedCommand
        {
            // A new DelegateCommand is built on every get, and its can-execute check always
            // returns true.
            get { return new DelegateCommand<object>(OnComSelectedCommand, (arg) => { return true; }); }
        }

        /// <summary>
        /// 打开/关闭COM口命令
        /// </summary>
        /// <param name="obj"></param>
        public void OnComSelectedCommand(object obj)
        {
            // The button caption doubles as the open/closed state. It equals the TD_Open text
            // until OpenSerialPort succeeds and switches it to the Close text.
            if (BtnContent == ResourceDictionaryManager.GetResource("TD_Open"))
            {
                // With no port selected nothing happens. After a failed open, OpenSerialPort has
                // already reported the failure and the combo box stays enabled.
                if (SelectedItem != null && OpenSerialPort(SelectedItem))
                {
                    IsComBoxEnabled = false;
                }
            }
            else
            {
                // After a successful close the combo box is enabled again, so another port can be
                // chosen.
                if (SelectedItem != null && CloseSerialPort(SelectedItem))
                {
                    BtnContent = ResourceDictionaryManager.GetResource("TD_Open");
                    IsOpened = false;
                    IsComBoxEnabled = true;
                }
            }
        }
        
        /// <summary>
        /// 增加实例打开指定的串口
        /// </summary>
        /// <param name="serialName">串口名称</param>
        /// <returns>打开成功返回true,打开失败返回false</returns>
        private bool OpenSerialPort(string serialName)
        {
            // Opens the chosen port through the BLL's manager (false when it cannot be opened), then
            // marks it open and loads the settings.
            try
            {
                // The port name must be set on the manager before the manager's OpenSerialPort is
                // called; any exception from these steps is reported as a failed open.
                var manager = RadioFrequencyBLL.GetInstance(GroupID).BLLRadioFrequencyManager;
                manager._serialPortName = serialName;
                manager.OpenSerialPort();
            }
            catch (Exception)
            {
                // Passing false to SetTips also calls the BLL's ClosePort.
                SetTips("TD_Open", false);
                return false;
            }
            // The caption switches to Close only after a successful open, and OnComSelectedCommand
            // reads that caption as the open state.
            BtnContent = ResourceDictionaryManager.GetResource("Close");
            //从配置文件中获取订单重试次数和重试间隔时间
            //多包发送
            string strOrderRetryTime = ConfigFileManager.GetValueByKey("OrderRetryTime");
            // A missing key falls back to 2 repeats and a 600 ms interval. Setting these
            // properties fires their ModelPropertyChanged cases, which write the values back to
            // the config.
            OrderRepeats = (string.IsNullOrEmpty(strOrderRetryTime)) ? 2 : int.Parse(strOrderRetryTime);
            string strOrderRetryInterval = ConfigFileManager.GetValueByKey("OrderRetryInterval");
            OrderInterval = (string.IsNullOrEmpty(strOrderRetryInterval)) ? 600 : Int32.Parse(strOrderRetryInterval);
            //停用多包连发设置
            string strCheckedSinglePackage = ConfigFileManager.GetValueByKey("CheckedSinglePackage");
            // A missing key means multi-package sending (false), unlike the field's initial true.
            // CheckedMultiplePackages is then set to the opposite value, which also refreshes
            // CheckedMultiplePackagesTemp.
            CheckedSinglePackage = string.IsNullOrEmpty(strCheckedSinglePackage) ? false : bool.Parse(strCheckedSinglePackage);
            CheckedMultiplePackages = !CheckedSinglePackage; 
            IsOpened = true;
            return true;
        }

        /// <summary>
        /// 增加实例关闭指定串口
        /// </summary>
        /// <param name="serialName">串口名称</param>
        /// <returns>关闭成功返回true,关闭失败返回false</returns>
        private bool CloseSerialPort(string serialName)
        {
            try
            {
                // The null-conditional chain skips closing when the BLL, its manager or its port
                // is null, and that case still returns true. Only an exception from Close or
                // Dispose returns false, which leaves the button in its Close state.
                if (RadioFrequencyBLL.GetInstance(GroupID)?.BLLRadioFrequencyManager?.SerialPort != null)
                {
                    RadioFrequencyBLL.GetInstance(GroupID).BLLRadioFrequencyManager.SerialPort.Close();
                    RadioFrequencyBLL.GetInstance(GroupID).BLLRadioFrequencyManager.SerialPort.Dispose();
                }
                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 控制指令命令
        /// </summary>
        public ICommand OperatCommand
        {
            get { return new DelegateCommand<object>(OnOperatCommand, (arg) => { return true; }); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [停用 多包连发设置].
        /// </summary>
        /// <value>
        /// <c>true</c> if [停用 多包连发设置]; otherwise, <c>false</c>.
        /// </value>
        public bool CheckedSinglePackage
        {
            // Starts true until OpenSerialPort loads it from the config; each change is written
            // back by ModelPropertyChanged.
            get => _checkedSinglePackage;
            set
            {
                SetProperty(ref _checkedSinglePackage, value);
            }
        }

        private void SetCheckedMultiplePackagesTemp()
        {
            // True only when multi-package sending is on and the advanced panel is shown. Both
            // setters below call this after their own change.
            CheckedMultiplePackagesTemp = _checkedMultiplePackages && _isAdvancedShow;
        }
        /// <summary>
        /// 启用多包连发临时值
        /// </summary>
        public bool CheckedMultiplePackagesTemp
        {
            get => _checkedMultiplePackagesTemp;
            set
            {
                SetProperty(ref _checkedMultiplePackagesTemp, value);
            }
        }
        /// <summary>
        /// 启用多包连发
        /// </summary>
        public bool CheckedMultiplePackages
        {
            get => _checkedMultiplePackages;
            set
            {
                SetProperty(ref _checkedMultiplePackages, value);
                SetCheckedMultiplePackagesTemp();
            }
        }

        /// <summary>
        /// 启用高级按钮
        /// </summary>
        public bool IsAdvancedShow
        {
            get => _isAdvancedShow;
            set
            {
                SetProperty(ref _isAdvancedShow, value);
                SetCheckedMultiplePackagesTemp();
            }
        }

        /// <summary>
        /// 控制指令命令
        /// </summary>
        /// <param name="obj"></param>
        public void OnOperatCommand(object obj)
        {
            // Validation, parsing and the send loop all run inside the RunAsync delegate. A failed
            // CheckInput shows its tip and sends nothing.
            TaskAsyncHelper.RunAsync(()=>
            {
                if (!CheckInput())
                    return;

                // Uses the same repeat scheme as the LightValue case. Range(-1, tempRepeats + 1)
                // gives one pass in single-package mode and OrderRepeats + 1 passes otherwise,
                // with Count 0, 1, … used as the send index.
                var Count = -1;
                var tempRepeats = 0;//多包重发次数
                int tempInterval = 600;//多包发送时间间隔
                if (CheckedSinglePackage == false)
                {
                    tempRepeats = OrderRepeats;
                    tempInterval = orderInterval;
                }
                
                foreach (var item in Enumerable.Range(Count, tempRepeats - Count))
                {
                    Count++;
                    // obj is read through its string form as the enum's integer value; for
                    // example, a command parameter "3" becomes the member whose value is 3. It is
                    // parsed again on every pass.
                    var type = (RadioFrequencyOperationType) Enum.ToObject(typeof(RadioFrequencyOperationType), Convert.ToInt32(obj.ToString()));
        
                    switch (type)
                    {
                        //关机
                        case RadioFrequencyOperationType.ScreenStatusControl_Black:
                            try
                            {
                                // Each send case passes the selected port name and the pass index.
                                // A success advances the SetTips counter, while a failure shows
                                // red and closes the port. Because the catch is inside the loop,
                                // the remaining passes still run.
                                RadioFrequencyBLL.GetInstance(GroupID).OperatCommand(type, SelectedItem, Count);

                                SetTips("SSR_ShutDownScreen");
                            }
                            catch (Exception)
                            {
                                SetTips("SSR_ShutDownScreen", false);
                            }
                            break;

                        //开机
                        case RadioFrequencyOperationType.ScreenStatusControl_Normal:
                            try
                            {
                                RadioFrequencyBLL.GetInstance(GroupID).OperatCommand(type, SelectedItem, Count);

                                SetTips("SSR_ScreenShowNormal");
                            }
                            catch (Exception)
                            {
                                SetTips("SSR_ScreenShowNormal", false);
                            }
                            break;

                        //开始
                        case RadioFrequencyOperationType.PlayManager_Start:
                            try
                            {
                                RadioFrequencyBLL.GetInstance(GroupID).OperatCommand(type, SelectedItem, Count);

                                SetTips("PlayStart");
                            }
                            catch (Exception)
                            {
                                // A failed Play is sent once more from the catch; an exception
                                // from this second send is ignored.
                                try
                                {
                                    RadioFrequencyBLL.GetInstance(GroupID).OperatCommand(type, SelectedItem, Count);
                                }
                                catch (Exception)
                                {
                                }

                                SetTips("PlayStart", false);
                            }
                            break;

                        //停止
                        case RadioFrequencyOperationType.PlayManager_Stop:
                            try
                            {
                                RadioFrequencyBLL.GetInstance(GroupID).OperatCommand(type, SelectedItem, Count);

                                SetTips("PlayStop");
                            }
                            catch (Exception)
                            {
                                SetTips("PlayStop", false);
                            }

                            break;

                        //暂停
                        case RadioFrequencyOperationType.PlayManager_Pause:
                            try
                            {
                                RadioFrequencyBLL.GetInstance(GroupID).OperatCommand(type, SelectedItem, Count);

                                SetTips("PlayPause");
                            }
                            catch (Exception)
                            {
                                SetTips("PlayPause", false);
                            }

                            break;

                        //切换节目
                        case RadioFrequencyOperationType.PlayManager_PlaySomeone:
                            try
                            {
                                // A blank PlayName shows a tip and returns from the whole
                                // delegate, so no further passes run.
                                if (string.IsNullOrWhiteSpace(PlayName))
                                {
                                    WaitingBox.ShowResource("RadioFrequency_PlayNameTip",5,5);
                                    return;
                                }

                                var parm = PlayName;
                                RadioFrequencyBLL.GetInstance(GroupID).OperatCommand(type, SelectedItem, Count, parm);
                                SetTips("PlaySwitch");
                            }
                            catch (Exception)
                            {
                                SetTips("PlaySwitch", false);
                            }
                            break;

                        //调亮
                        case RadioFrequencyOperationType.BrightnessAdjust_Add:
                            // Add and Reduce send nothing themselves. The new LightValue reaches
                            // ModelPropertyChanged, whose LightValue case starts its own repeat
                            // loop (after the first change, which IsFristBlood skips). So with
                            // OrderRepeats 2 in multi-package mode, Add raises brightness by 3
                            // over three passes, and each of those starts a three-send
                            // BrightnessAdjust_Set.
                            int temp1 = LightValue + 1;
                            LightValue = temp1;
                            break;

                        //调暗
                        case RadioFrequencyOperationType.BrightnessAdjust_Reduce:
                            int temp2 = LightValue - 1;
                            LightValue = temp2;
                            break;

                        default:
                            break;
                    }
                    // The pause follows every pass, including the last one and passes whose case
                    // sent nothing.
                    Thread.Sleep(tempInterval);
                }
            });
        }



        /// <summary>
        /// 高级按钮命令
        /// </summary>
        public ICommand AdvanceButtonDownCommand
        {
            get { return new DelegateCommand<object>(OnAdvanceButtonDownCommand, (arg) => { return true; }); }
        }

        /// <summary>
        /// 启用、收起高级菜单栏
        /// </summary>
        /// <param name="obj"></param>
        public void OnAdvanceButtonDownCommand(object obj)
        {
            // Toggling recomputes CheckedMultiplePackagesTemp through the IsAdvancedShow setter.
            IsAdvancedShow = !IsAdvancedShow;
        }
        
        /// <summary>
        /// 发送指令Tip栏
        /// </summary>
        /// <param name="tipResource">Tip 内容</param>
        /// <param name="result">是否成功</param>
        private void SetTips(string tipResource, bool result = true)
        {
            // Example: three successful PlayStart sends in a row show counters 1, 2 and 3, and a
            // PlayStop after them restarts at 1. A failure shows no counter and does not advance
            // it.
            if (tipResource != TempTip)
            {
                TempTip = tipResource;
                Count = 1;
            }
            if (result)
            {
                TipColor = ResourceDictionaryManager.GetResource("TrueGreen");
                SendTip = string.Format("\"{0}\"{1}...{2}", ResourceDictionaryManager.GetResource(tipResource),
                    ResourceDictionaryManager.GetResource("Tips_SendSuccess"), Count++);
            }
            else
            {
                TipColor = ResourceDictionaryManager.GetResource("FalseRed");
                SendTip = "\"" + ResourceDictionaryManager.GetResource(tipResource) + "\"" +
                          ResourceDictionaryManager.GetResource("Tips_SendFailed");
                // Every failure report also closes the BLL's port, while BtnContent and IsOpened
                // are left as they were.
                RadioFrequencyBLL.GetInstance(GroupID).ClosePort();
            }
        }


        /// <summary>
        /// 检测串口和ID
        /// </summary>
        /// <returns>串口与ID都必须通过检测，方可以发送指令</returns>
        private bool CheckInput()
        {
            // The port check runs first, so when neither a port nor a GroupID is present only the
            // port tip appears.
            if (!RadioFrequencyBLL.GetInstance(GroupID).IsHasSerialPort())
            {
                WaitingBox.ShowResource("RadioFrequency_PlayNameTip1",5,5);
                return false;
            }
            if (string.IsNullOrWhiteSpace(GroupID))
            {
                WaitingBox.ShowResource("RadioFrequency_GroupIDTip",5,5);
                
                return false;
            }
            return true;
        }

        #endregion

        #region 多包发送重发选项
        /// <summary>
        /// 多包发送重发的次数
        /// </summary>
        /// <value>重发次数</value>
        public int OrderRepeats
        {
            get => orderRepeats;
            set
            {
                // There is no range check here. Each change is written to the config by
                // ModelPropertyChanged, and a value below -1 makes Enumerable.Range throw in the
                // send loops.
                SetProperty(ref orderRepeats, value);
            }
        }

        /// <summary>
        /// 多包发送重发的间隔时间
        /// </summary>
        /// <value>多包发送的间隔时间</value>
        public int OrderInterval
        {
            get => orderInterval;
            set
            {
                // Used as the Thread.Sleep milliseconds between multi-package sends; each change
                // is written to the config by ModelPropertyChanged.
                SetProperty(ref orderInterval, value);
            }
        }
        #endregion


    }
}
