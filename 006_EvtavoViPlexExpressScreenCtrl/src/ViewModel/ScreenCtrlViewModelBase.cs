/*
 * A base view model for screen-control pages. It reads a terminal's settings back and shows the
 * outcome by swapping placeholder pages into PartContent or AllContent. The actual work comes from
 * outside through ReadBackDelegate, ApplyDelegate, ReadBackedAction and ClearViewAction; this
 * class wraps them in a waiting box and maps their results to view states. Replacing
 * SelectScreenList starts an automatic read-back only when exactly one terminal is selected and it
 * is logged in. The first item of the list is the terminal that both read-back and apply target,
 * and SwitchView updates bound properties on the UI thread.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Model;
using Evtavo.Platform.Global;
using Newtonsoft.Json;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Helper;
using System.Windows;
using Evtavo.ViPlex.Express.Views.Controls.Common;
using Evtavo.Platform.BLL;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    /// <summary>
    /// 全彩屏客户端界面Model基类
    /// </summary>
    public class ScreenCtrlViewModelBase : ViewModelBase
    {
        public ScreenCtrlViewModelBase()
        {
            // Listening to its own change events is what lets setting SelectScreenList start the
            // read-back or clear logic in ModelPropertyChangedBase.
            this.PropertyChanged += ModelPropertyChangedBase;
        }

        #region Field
        /// <summary>
        ///选中屏列表名称
        /// </summary>
        private string _selectScreenListName;

        private bool _hasAllContent;

        /// <summary>
        /// 当前内容的状态 true=IsEnable
        /// </summary>
        private bool _hasPartContent;

        /// <summary>
        /// This value and asynchronousWaitingTimes are passed to WaitForFlag.WaitForSomeFlag during
        /// ReadBack. Together they control how long it waits for the completion flag before showing
        /// the timeout page.
        /// </summary>
        protected int asynchronousWaitingStep = 100;

        protected int asynchronousWaitingTimes = 100;
        /// <summary>
        /// 内容部分的界面
        /// </summary>
        private UserControl _partContent;

        /// <summary>
        /// 整个界面的
        /// </summary>
        private UserControl _allContent;
        protected ObservableCollection<ScreenProtoModel> _selectScreenList;

        /// <summary>
        /// 所有终端
        /// </summary>
        protected ObservableCollection<ScreenProtoModel> _screenList;

        private string _dateTimeNow;

        private bool _isReadBackEnabled;

        /// <summary>
        /// SwitchView sets this to null when a read-back starts.
        /// </summary>
        private bool? _isNeedUpgrade = false;


        private bool _applyIsEnabled = false;

        /// <summary>
        /// Both delegates take the terminal's Sn. ReadBack treats a null result as an unsupported
        /// model, false as failure and true as success. Apply treats both null and false as
        /// failure.
        /// </summary>
        public delegate bool? ReadBackEventHandler(string string1);

        private bool _isHasPartContent;



        #endregion

        #region Protery

        public ReadBackEventHandler ReadBackDelegate
        {
            get; set;
        }

        public ReadBackEventHandler ApplyDelegate
        {
            get; set;
        }

        public Action<string> ReadBackedAction
        {
            get; set;
        }

        public Action ClearViewAction
        {
            get; set;
        }

        public ObservableCollection<ScreenProtoModel> SelectScreenList
        {
            get
            {
                return _selectScreenList;
            }
            set
            {
                SetProperty(ref _selectScreenList, value, "SelectScreenList");
            }
        }

        public ObservableCollection<ScreenProtoModel> ScreenList
        {
            get
            {
                return _screenList;
            }
            set
            {
                SetProperty(ref _screenList, value, "ScreenList");
            }
        }

        public string DateTimeNow
        {
            get
            {
                return _dateTimeNow;
            }
            set
            {
                SetProperty(ref _dateTimeNow, value, "DateTimeNow");
            }
        }

        public bool IsReadBackEnabled
        {
            get
            {
                return _isReadBackEnabled;
            }
            set
            {
                SetProperty(ref _isReadBackEnabled, value, "IsReadBackEnabled");
            }
        }

        public bool IsHasPartContent
        {
            get
            {
                return _isHasPartContent;
            }
            set
            {
                SetProperty(ref _isHasPartContent, value, "IsHasPartContent");
            }
        }

        /// <summary>
        /// 是否需要升级
        /// </summary>
        public bool? IsNeedUpgrade
        {
            get
            {
                return _isNeedUpgrade;
            }
            set
            {
                SetProperty(ref _isNeedUpgrade, value, "IsNeedUpgrade");
            }
        }


        public bool ApplyIsEnabled
        {
            get
            {
                return _applyIsEnabled;
            }
            set
            {
                SetProperty(ref _applyIsEnabled, value, "ApplyIsEnabled");
            }
        }

        #region PartContentPro

        /// <summary>
        /// 选中屏列表名称
        /// </summary>
        public string SelectScreenListName
        {
            get
            {
                return _selectScreenListName;
            }
            set
            {
                SetProperty(ref _selectScreenListName, value, "SelectScreenListName");
            }
        }

        /// <summary>
        /// 全部内容部分生效状态  
        /// </summary>
        public bool HasAllContent
        {
            get
            {
                return _hasAllContent;
            }
            set
            {
                SetProperty(ref _hasAllContent, value, "HasAllContent");
            }
        }

        /// <summary>
        /// 分开内容生效状态  true=Enable Fasle=disEnable
        /// </summary>
        public bool HasPartContent
        {
            get
            {
                return _hasPartContent;
            }
            set
            {
                SetProperty(ref _hasPartContent, value, "HasPartContent");
            }
        }

        /// <summary>
        /// 内容部分界面
        /// </summary>
        public UserControl PartContent
        {
            get
            {
                return _partContent;
            }
            set
            {
                SetProperty(ref _partContent, value, "PartContent");
            }
        }

        /// <summary>
        /// 完整
        /// </summary>
        public UserControl AllContent
        {
            get
            {
                return _allContent;
            }
            set
            {
                SetProperty(ref _allContent, value, "AllContent");
            }
        }

        #endregion

        #endregion


        private void ModelPropertyChangedBase(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // The timestamp is refreshed on every replacement of the list, even when the list
                // is null or has several items.
                case "SelectScreenList": DateTimeNow = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);

                    if (_selectScreenList != null)
                    {
                        // With zero or several terminals selected, only the read-back button is
                        // disabled; the view state stays as it was.
                        if (_selectScreenList.Count != 1)
                        {
                            IsReadBackEnabled = false;
                            return;
                        }
                        else
                        {
                            // A single terminal that is not logged in gets an empty time and the
                            // unconnected page instead of a read-back.
                            if (((ScreenProto)SelectScreenList[0]).State != ScreenStateEnum.LOGIN)
                            {

                                DateTimeNow = "";
                                ClearView();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // A null list leaves everything else unchanged.
                        return;
                    }
                    ReadBack();
                    return;

            }

        }

        private void ReadBack()
        {
            string customMessage = ResourceDictionaryManager.GetResource("UC_PlaylistManage_ReadBacking").ToString();
            string customMessageSu = ResourceDictionaryManager.GetResource("UC_Reastart_ReadbackSuccess").ToString();
            string customMessageEr = ResourceDictionaryManager.GetResource("UC_Reastart_ReadbackError").ToString();
            bool? result = false;
            // Flag is shared by the completion callback and the wait: the callback sets it to 1,
            // and WaitForSomeFlag watches it through ref.
            var Flag = 0;
            var asynchronousNumber = 0;
            // task1 runs behind the waiting box. It shows the Reading state, starts
            // ReadBackDelegate asynchronously with BeginInvoke, and blocks on the flag; if the
            // flag never reaches 1, it shows ReadOvertime.
            var task1 = new Action(() =>
            {
                SwitchView(CommonViewStatusEnum.Reading);
                ReadBackDelegate?.BeginInvoke(((ScreenProto)SelectScreenList[0])?.Sn, (r) =>
                {
                    Flag = 1;
                    if (r.IsCompleted)
                    {
                        // result keeps its initial false unless this callback completes; EndInvoke
                        // returns the delegate's value, including null.
                        result = ReadBackDelegate?.EndInvoke(r);
                    }
                }, null);
                var hasResult = WaitForFlag.WaitForSomeFlag(1, ref Flag, asynchronousWaitingStep, asynchronousWaitingTimes);
                if (!hasResult)
                {
                    SwitchView(CommonViewStatusEnum.ReadOvertime);
                }
            });
            // task2 ignores its string argument. It reports the terminal's Sn to ReadBackedAction
            // and then maps result: null shows ModelUnSupport, false shows ReadFailed, and true
            // shows Normal with Apply disabled.
            var task2 = new Action<string>((r) =>
            {
                ReadBackedAction?.Invoke(((ScreenProto)SelectScreenList[0])?.Sn);
                if (result.HasValue)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        ApplyIsEnabled = false;
                        if (!result.Value)
                        {
                            SwitchView(CommonViewStatusEnum.ReadFailed);
                        }
                        else
                        {
                            SwitchView(CommonViewStatusEnum.Normal);
                        }
                    }));
                }
                else
                {
                    SwitchView(CommonViewStatusEnum.ModelUnSupport);
                }
            });

            // The success and error texts are passed as null here, so the box gets only the
            // reading text.
            Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowCallBackResult(task1, customMessage, null, null, task2);

        }

        private void ClearView()
        {
            // ClearViewAction and the switch run on the UI thread because both may touch bound
            // controls.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ClearViewAction?.Invoke();
                SwitchView(CommonViewStatusEnum.TerminalUnConnected);
            }));
        }

        /// <summary>
        /// 部分界面切换
        /// </summary>
        /// <param name="viewStatus"></param>
        protected void SwitchView(CommonViewStatusEnum viewStatus)
        {

            // Everything runs through the dispatcher, because new UserControls are created here
            // and bound properties are set.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // These three flags reset to true on every call; the cases below lower the ones
                // their state needs.
                HasAllContent = true;
                IsReadBackEnabled = true;
                IsHasPartContent = true;
                // The header shows the first terminal's alias and the current time, or "--" for
                // both when the list is null or empty.
                if (SelectScreenList?.Count > 0)
                {
                    SelectScreenListName = ((ScreenProto)SelectScreenList[0]).Alias;
                    this.DateTimeNow = DateTime.Now.ToString();
                }
                else
                {
                    SelectScreenListName = "--";
                    this.DateTimeNow = "--";
                }
                switch (viewStatus)
                {
                    // Normal only re-enables the part area and keeps whatever PartContent already
                    // holds.
                    case CommonViewStatusEnum.Normal: HasPartContent = true; break;
                    case CommonViewStatusEnum.TerminalUnConnected: HasPartContent = false; IsReadBackEnabled = false; PartContent = new DefaultPage_Unconnected(); break;//取消按键
                    case CommonViewStatusEnum.ReadOvertime: HasPartContent = false; PartContent = new DefaultPage_ReadOvertime(); break;
                    case CommonViewStatusEnum.ReadFailed: HasPartContent = false; PartContent = new DefaultPage_Failed(); break;
                    // Reading hides the part area and clears PartContent; IsNeedUpgrade becomes
                    // null until a result arrives.
                    case CommonViewStatusEnum.Reading:
                        IsNeedUpgrade = null;
                        HasPartContent = false;
                        PartContent = null;
                        IsHasPartContent = false;
                        break;
                    case CommonViewStatusEnum.ModelUnSupport:
                        HasPartContent = false;
                        IsReadBackEnabled = false;
                        PartContent = new DefaultPage_NotSupport();
                        break;
                    // An empty terminal list replaces the whole area through AllContent and leaves
                    // HasPartContent as reset above.
                    case CommonViewStatusEnum.EmptyTerminalList:
                        IsReadBackEnabled = false;
                        HasAllContent = false;
                        AllContent = new DefaultPage_EmptyTerminal();
                        break;
                    case CommonViewStatusEnum.NotMulti:
                        IsReadBackEnabled = false;
                        HasPartContent = false;
                        SelectScreenListName = "--";
                        DateTimeNow = "--";
                        PartContent = new DefaultPage_NotMulti();
                        break;
                }
                // The page background brush is parsed from a resource string and applied to
                // whichever placeholder page is set.
                string pageBGCorlor = ResourceDictionaryManager.GetResourceObj("WindowContentBackground").ToString();
                BrushConverter brushConverter = new BrushConverter();
                if (PartContent != null) PartContent.Background = (System.Windows.Media.Brush)brushConverter.ConvertFromString(pageBGCorlor);
                if (AllContent != null) AllContent.Background = (System.Windows.Media.Brush)brushConverter.ConvertFromString(pageBGCorlor);
            }));
        }
        public ICommand ReadBackClick
        {
            get
            {
                return new DelegateCommand<object>(this.OnReadBackClick, arg => true);
            }
        }

        /// <summary>
        /// The manual read-back skips the count and login checks of the automatic path; it still
        /// needs at least one item in SelectScreenList.
        /// </summary>
        public void OnReadBackClick(object obj)
        {
            ReadBack();
        }

        public ICommand ApplyCommand
        {
            get
            {
                return new DelegateCommand<object>(this.OnApplyCommand, arg => true);
            }
        }

        public void OnApplyCommand(object obj)
        {
            Apply();
        }

        private void Apply()
        {
            string customMessage = ResourceDictionaryManager.GetResource("UC_Reastart_IsSetting").ToString();
            string customMessageSu = ResourceDictionaryManager.GetResource("UC_Reastart_SetSuccess").ToString();
            string customMessageEr = ResourceDictionaryManager.GetResource("UC_Reastart_SetError").ToString();
            // The waiting box gets 1 when ApplyDelegate returns true, and -1 when it returns false
            // or null or no delegate is set. Only a true result disables Apply.
            Func<int> func = new Func<int>(() =>
            {
                var hb = ApplyDelegate?.Invoke(((ScreenProto)SelectScreenList[0])?.Sn);
                if (hb == null)
                {
                    return -1;
                }
                else
                {
                    if (hb == true)
                    {
                        ApplyIsEnabled = false;
                    }
                    return hb == true ? 1 : -1;
                }
            });

            // act ignores its string argument and reports the same terminal's Sn to
            // ReadBackedAction.
            var act = new Action<string>((r) =>
            {
                ReadBackedAction?.Invoke(((ScreenProto)SelectScreenList[0])?.Sn);
            });

            Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowCallBackResult(func, customMessage, customMessageSu, customMessageEr, act);

        }

        /// <summary>
        /// Runs work behind the waiting box with the setting texts that Apply shows
        /// (UC_Reastart_IsSetting, UC_Reastart_SetSuccess, UC_Reastart_SetError); callBack then
        /// gets the box's result.
        /// </summary>
        protected static void ShowSetting(Func<int> work, Action<string> callBack = null)
        {
            // Being static, this shows the setting texts without an instance; it passes the
            // resource objects directly rather than their ToString values.
            Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowCallBackResult(work, ResourceDictionaryManager.GetResource("UC_Reastart_IsSetting"),
                ResourceDictionaryManager.GetResource("UC_Reastart_SetSuccess"),
                ResourceDictionaryManager.GetResource("UC_Reastart_SetError"), callBack);
        }


    }

}
