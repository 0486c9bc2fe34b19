/*
 * Drives the program-import dialog. It holds the rows to import, an export path and an enable flag
 * for the buttons, and handles import events that an InteractionListener passes to ExportCallBack.
 * Each event type updates the rows whose ProgramName matches the event key, on the UI dispatcher:
 * Start resets them, Progress adds increments, CompleteOne marks success and scrolls the grid, and
 * ProgramFailed marks failure and sends a report. The grid used for scrolling is only known after
 * the Loaded command has run. Replacing ProgramDataList calls FlushDataGrid, and results and
 * button actions go out through CallBack as enum names.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.ReportData;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.ScreenControl;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;
using Evtavo.Platform.Model.Bll;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.Interaction
{
    /// <summary>
    /// 节目导入的视图模型
    /// </summary>
    public class Playlist_ImportViewModel : ViewModelBase
    {
        /// <summary>
        /// Selects which report category and label ReportUserData receives for each success or
        /// failure.
        /// </summary>
        private bool isAdvanceProgram = false;

        /// <summary>
        /// Set by OnLoaded; while it is still null, CompleteOne skips scrolling.
        /// </summary>
        private DataGrid DataGridPro = null;
        #region 构造函数

        public Playlist_ImportViewModel()
        {
            // Subscribing to its own PropertyChanged means that assigning a new ProgramDataList
            // through SetProperty calls FlushDataGrid. Adding items to the existing collection
            // does not.
            this.PropertyChanged += ModelPropertyChanged;
            // Every import event reaches ExportCallBack through this listener.
            listener = new InteractionListener<FileTransfered>(ExportCallBack);
            // Assigned to the field, not the property, so no PropertyChanged is raised and
            // FlushDataGrid does not run here.
            _programDataList = new ObservableCollection<ProgramData>();
            // Buttons start disabled, enabled once the program list is loaded and again by the AllComplete event.
            CanNotOpr();
        }

        /// <summary>
        /// 监听属性变化
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ProgramDataList":
                    FlushDataGrid();
                    break;
                case "SelectedItems":
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The setter writes the field without raising PropertyChanged, so bound controls are not
        /// told of changes.
        /// </summary>
        public bool IsAdvanceProgram
        {
            get
            {
                return isAdvanceProgram;
            }
            set
            {
                isAdvanceProgram = value;
            }
        }
        #endregion

        #region 相关属性

        private ObservableCollection<ProgramData> _programDataList;
        /// <summary>
        /// 要导入的节目
        /// </summary>
        public ObservableCollection<ProgramData> ProgramDataList
        {
            get { return _programDataList; }
            set { SetProperty(ref _programDataList, value); }
        }

        private string _exportPath;
        /// <summary>
        /// 导出的路径
        /// </summary>
        public string ExportPath
        {
            get { return _exportPath; }
            set { SetProperty(ref _exportPath, value); }
        }


        private bool _isEnableOpr;
        /// <summary>
        /// 是否能按按钮
        /// </summary>
        public bool IsEnableOpr
        {
            get { return _isEnableOpr; }
            set { SetProperty(ref _isEnableOpr, value); }
        }


        /// <summary>
        /// No change notification; the shown code only ever sets it to false, in AllComplete.
        /// </summary>
        public bool IsImporting { get; set; }
        #endregion


        #region 导出相关

        public InteractionListener<FileTransfered> listener { get; set; }

        /// <summary>
        /// 导入过程回调
        /// </summary>
        /// <param name="result"></param>
        private void ExportCallBack(CallBackResult<FileTransfered> result)
        {
            switch (result.Type)
            {
                // On overall failure each row is given Percent "1", empty text and ShowPercent
                // "Show". Because these updates are queued with InvokeAsync, they may run after
                // the buttons are disabled and Close is sent.
                case CallBackTypeEnum.Fail:
                    foreach (var item in ProgramDataList)
                    {

                        Application.Current.Dispatcher.InvokeAsync(new Action(() =>
                        {
                            item.Percent = "1";
                            item.ShowText = string.Empty;
                            item.ShowPercent = "Show";
                        }));
                    }
                    CanNotOpr();
                    // Formatting an enum value with "{0}" gives its member name, for example
                    // "Close".
                    CallBack?.Invoke(string.Format("{0}", CallBackEnum.Close));
                    break;
                case CallBackTypeEnum.Gohome:
                    CallBack?.Invoke(string.Format("{0}", CallBackEnum.ShowStopPanel));
                    break;
                case CallBackTypeEnum.ProgramFailed:
                    // Stays empty unless the value parses to Space or NoProgramInfos, and is
                    // passed to the failure report in every case.
                    string errorTip = "";
                    PathErrorType Type;
                    // Enum.TryParse accepts a member name or number; if the value doesn't parse,
                    // no dialog is built but the report is still sent with an empty tip.
                    if (Enum.TryParse(result.Value, out Type))
                    {
                        // Invoke is synchronous, so errorTip is set before the report lines below
                        // read it.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            DialogWindow d = new DialogWindow();
                            DialogBoxViewModel dialog = (DialogBoxViewModel)d.DataContext;
                            switch (Type)
                            {
                                case PathErrorType.NoError:
                                    break;
                                case PathErrorType.MediaIsNoExist:
                                    break;
                                case PathErrorType.Space:
                                    string targetError = ResourceDictionaryManager.GetResource("ErrorCodeInfo20")??"";
                                    errorTip = targetError;
                                    dialog.SetDialogType(Views.Enum.DialogTypeEnum.No, targetError);
                                    break;
                                case PathErrorType.NoProgramInfos:
                                    dialog.SetDialogType(Views.Enum.DialogTypeEnum.No, ResourceDictionaryManager.GetResource("ErrorCodeInfo19")??"");
                                    errorTip = ResourceDictionaryManager.GetResource("ErrorCodeInfo19")??"";
                                    break;
                                default:
                                    break;
                            }
                            // The dialog is shown only for failures with no program key; a failure
                            // that has a key is shown on its matching row instead.
                            if (result.Key == null)
                                d.ShowDialog();
                        }));
                    }
                    if (isAdvanceProgram)
                        ReportUserData.ProgramMgReport("express_super_program", result.Key, "Express导入高级节目", false, errorTip);
                    else
                        ReportUserData.ProgramMgReport("express_program_management", result.Key, "Express导入节目", false, errorTip);
                    // Every row whose ProgramName equals the key is marked failed; if no row
                    // matches, nothing changes.
                    if (result.Key != null)
                    {
                        foreach (ProgramData item in _programDataList)
                        {
                            if (item.ProgramName == result.Key)
                            {
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    item.ShowTextColor = ResourceDictionaryManager.GetResource("FalseRed");
                                    item.ShowText = ResourceDictionaryManager.GetResource("ImportError");
                                    item.IsFail = true;
                                }));
                            }
                        }
                    }
                    CanNotOpr();
                    break;
                case CallBackTypeEnum.Success:
                    break;
                case CallBackTypeEnum.ERROR:
                    break;
                case CallBackTypeEnum.Progress:
                    // Values are increments, not totals: a row at "40" that receives "15" becomes
                    // "55".
                    if (result.Value != null)
                    {
                        double Result = 0;
                        if (double.TryParse(result.Value, out Result))
                        {
                            foreach (var item in _programDataList)
                            {
                                if (item.ProgramName == result.Key)
                                {
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        // Percent is kept as a string, so it is converted before
                                        // the increment is added.
                                        double percent = CustomConvert.ToDouble(item.Percent);
                                        double r = percent + Result;
                                        // The sum is stored only when it is below 100, so progress
                                        // never reaches 100 here. For example, 90 + 15 = 105
                                        // leaves the row at 90 until CompleteOne sets "100".
                                        if (r < 100)
                                        {
                                            item.Percent = r.ToString();
                                        }
                                    }));
                                }
                            }
                        }
                    }
                    break;
                case CallBackTypeEnum.CompleteOne:
                    if (result.Key != null)
                    {
                        foreach (var item in _programDataList)
                        {
                            if (item.ProgramName == result.Key)
                            {
                                // The success report is sent once for each matching row, before
                                // the UI update runs.
                                if (isAdvanceProgram)
                                    ReportUserData.ProgramMgReport("express_super_program", result.Key, "Express导入高级节目", true, null);
                                else
                                    ReportUserData.ProgramMgReport("express_program_management", result.Key, "Express导入节目", true, null);
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    item.Percent = "100";
                                    item.ShowTextColor = ResourceDictionaryManager.GetResource("TrueGreen");
                                    item.ShowText = ResourceDictionaryManager.GetResource("ImportSuccess");
                                    // Each grid item with the same ProgramName is scrolled into
                                    // view in turn.
                                    if (DataGridPro != null)
                                    {
                                        foreach (var it in DataGridPro.Items)
                                        {
                                            if (it is ProgramData)
                                            {
                                                ProgramData p = it as ProgramData;
                                                if (p.ProgramName == item.ProgramName)
                                                {
                                                    DataGridPro.ScrollIntoView(it);
                                                    
                                                }
                                            }
                                        }
                                    }
                                    
                                }));
                            }
                        }
                    }
                    break;
                case CallBackTypeEnum.AllComplete:
                    // The end of the import re-enables the buttons and clears IsImporting.
                    IsImporting = false;
                    CanOpr();
                    break;
                case CallBackTypeEnum.Start:
                    // Progress adds to the current Percent, so this reset to "0" is what makes the
                    // running sums start from zero.
                    foreach (var item in ProgramDataList)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            item.Percent = "0";
                            item.ShowText = string.Empty;
                        }));
                    }
                    break;
                default:
                    break;
            }
        }

        private void CanOpr()
        {
            // SetProperty raises PropertyChanged, so controls bound to IsEnableOpr update.
            IsEnableOpr = true;
        }
        private void CanNotOpr()
        {
            IsEnableOpr = false;
        }
        #endregion

        /// <summary>
        /// A loaded program list can be imported: Confirm is enabled.
        /// </summary>
        private void FlushDataGrid()
        {
            // A null or empty list leaves the flag unchanged; this method never sets it back to
            // false.
            if (_programDataList != null && _programDataList.Count > 0)
            {
                CanOpr();
            }
        }

        /// <summary>
        /// 回调方法
        /// </summary>
        public Action<string> CallBack { get; set; }

        #region 按钮操作

        /// <summary>
        /// A new command is created on every get; the command parameter is expected to be the
        /// DataGrid.
        /// </summary>
        public ICommand Loaded
        {
            get { return new DelegateCommand<object>(OnLoaded, arg => true); }
        }

        /// <summary>
        /// Null or non-DataGrid arguments are ignored, so a grid captured earlier stays in place.
        /// </summary>
        public void OnLoaded(object obj)
        {
            if (obj != null)
            {
                if (obj is DataGrid)
                {
                    DataGridPro = obj as DataGrid;
                }
            }
        }
        public ICommand CallBackCommand
        {
            get { return new DelegateCommand<object>(OnCallBackCommand, arg => true); }
        }

        /// <summary>
        /// 处理回调命令
        /// </summary>
        /// <param name="obj"></param>
        public void OnCallBackCommand(object obj)
        {
            if (obj != null)
            {
                // The parameter goes through Convert.ToInt32 and is mapped to a CallBackEnum
                // member whose name is then sent. A non-numeric string throws, and an int with no
                // matching member is sent as its number.
                CallBackEnum e = (CallBackEnum)Enum.ToObject(typeof(CallBackEnum),
                                          Convert.ToInt32(obj));
                CallBack?.Invoke(string.Format("{0}", e));
            }
        }
        #endregion
    }
}
