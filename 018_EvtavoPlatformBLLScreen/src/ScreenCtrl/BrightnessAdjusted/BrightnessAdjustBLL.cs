/*
 * Sends a screen's brightness settings through BrightnessAdjust and reads them back, relaying each
 * DAL result to a callback supplied by the caller. Each public method first stores the caller's
 * callback in a field. It then starts a DAL call with the screen's serial number, IP, HTTPS
 * entrance port and token, and passes private handlers that read that field when the DAL reports
 * success or error. For the intelligent scheme, rows of per-period settings become either a float
 * or an integer solution. Each row becomes one condition with a start and end time and a cron
 * expression, and the BrightConfig flags in ConfigFileManager choose the variant.
 */
using Evtavo.Platform.DAL.Player.Access.Brightness;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.Global;
using static Evtavo.Platform.Global.ConfigFileManager;
using Evtavo.Platform.Hub;
using Evtavo.Platform.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.BrightnessAdjusted
{
    public class BrightnessAdjustBLL
    {
        #region 私有字段
        /// <summary>
        /// Performs every device request. It is created once in the constructor and reused by all
        /// methods.
        /// </summary>
        BrightnessAdjust _brightnessAdjust;
        /// <summary>
        /// A single BrightnessModel is reused across calls. SetBrightnessAdjustmentModel overwrites
        /// its model and module type each time before sending it.
        /// </summary>
        BrightnessModel _brightnessModel;
        /// <summary>
        /// These callbacks are saved by the public methods and invoked by the private handlers. A
        /// new call replaces the saved callback, so a response is delivered to whichever callback
        /// was stored most recently for that operation.
        /// </summary>
        private Action<BrightnessAdjustModel> _onGetModelSuccess;
        private Action<bool, ResultInfo<object>> _setModelResult;
        private Action _onGetError;
        private Action<bool, ResultInfo<object>> _setIntellgentParamsResult;
        private Action<BrightSolution, FloatBrightSolution, bool> _getIntellgentParamsResult;
        /// <summary>
        /// Rows saved by SetIntellgentBrightnessAdjustParam. GetCondition and GetFloatCondition
        /// read them, so this field must be set before either runs.
        /// </summary>
        private ObservableCollection<IntelligentBrightnessAdjustInfo> _intellgentBrightparam;
        #endregion

        #region 构造
        public BrightnessAdjustBLL()
        {
            _brightnessAdjust = new BrightnessAdjust();
            _brightnessModel = new BrightnessModel();
        }
        #endregion

        #region 方法
        /// <summary>
        /// 设置亮度调节模型
        /// </summary>
        /// <param name="scModel"></param>
        /// <param name="model"></param>
        /// <param name="setModelResult"></param>
        public void SetBrightnessAdjustmentModel(ScreenProtoModel scModel,
            BrightnessAdjustModel model,
            Action<bool, ResultInfo<object>> setModelResult)
        {
            // Stored before the request so that OnSetModelSuccess and OnSetModelError can report
            // true or false together with the DAL's ResultInfo.
            _setModelResult = setModelResult;
            _brightnessModel.BrightnessAdjustModel = model;
            // The module type is always Screen here, whatever model is passed in.
            _brightnessModel.ModuleType = ModuleType.Screen;
            _brightnessAdjust.SetModel(scModel.Sn, _brightnessModel,
                        OnSetModelSuccess,
                        OnSetModelError, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
        }
        /// <summary>
        /// 获取亮度调节模型
        /// </summary>
        /// <param name="scModel"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        public void GetBrightnessAdjustmentModel(ScreenProtoModel scModel, Action<BrightnessAdjustModel> onSuccess, Action onError)
        {
            // Both callbacks are stored before GetModel starts, so whichever handler fires has a
            // target.
            _onGetModelSuccess = onSuccess;
            _onGetError = onError;
            _brightnessAdjust.GetModel(scModel.Sn,
                OnGetModelSuccess, OnGetModelError, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
        }
        /// <summary>
        /// 设置智能亮度调节参数
        /// </summary>
        /// <param name="scModel"></param>
        /// <param name="intellgentBrightparam"></param>
        /// <param name="setIntellgentParamsResult"></param>
        public void SetIntellgentBrightnessAdjustParam(ScreenProtoModel scModel, ObservableCollection<IntelligentBrightnessAdjustInfo> intellgentBrightparam, Action<bool, ResultInfo<object>> setIntellgentParamsResult)
        {
            _intellgentBrightparam = intellgentBrightparam;
            _setIntellgentParamsResult = setIntellgentParamsResult;
            // Both solution objects are built, but only one is filled and sent, depending on
            // FloatValue.
            BrightSolution brightSolution = new BrightSolution(PlatFormType.Application, PlatForm.SampAppClient);
            FloatBrightSolution floatBrightSolution = new FloatBrightSolution(PlatFormType.Application, PlatForm.SampAppClient);
            // FloatValue alone selects the float format when setting. Reading needs three flags,
            // as in GetIntellgentBrightnessAdjustParam.
            if (ConfigFileManager.SupportedFunctionConfig.ConfigInfo.BrightConfig.FloatValue)
            {
                GetFloatCondition(floatBrightSolution);
                _brightnessAdjust.SetAdjustSolution(scModel.Sn, floatBrightSolution, OnSetIntellgentParamsSuccess, OnSetIntellgentParamsError, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
                // Returning here keeps the integer solution from also being built and sent.
                return;
            }
            GetCondition(brightSolution);
            _brightnessAdjust.SetAdjustSolution(scModel.Sn, brightSolution, OnSetIntellgentParamsSuccess, OnSetIntellgentParamsError, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
        }
        /// <summary>
        /// 获取智能亮度调节参数
        /// </summary>
        /// <param name="scModel"></param>
        /// <param name="getIntellgentParamsResult"></param>
        public void GetIntellgentBrightnessAdjustParam(ScreenProtoModel scModel, Action<BrightSolution, FloatBrightSolution, bool> getIntellgentParamsResult)
        {
            _getIntellgentParamsResult = getIntellgentParamsResult;
            // The float read is used only when Validity, CompleteCron and FloatValue are all true.
            // Otherwise the integer request runs, and the callback receives a BrightSolution in
            // its first argument.
            if (ConfigFileManager.SupportedFunctionConfig.ConfigInfo.BrightConfig.Validity && ConfigFileManager.SupportedFunctionConfig.ConfigInfo.BrightConfig.CompleteCron && ConfigFileManager.SupportedFunctionConfig.ConfigInfo.BrightConfig.FloatValue)
            {
                // A default-constructed BrSendData is sent without further setup.
                BrSendData param = new BrSendData();
                _brightnessAdjust.GetFloatAdjustSolution(scModel.Sn, OnGetIntellgentParamsSucceed, OnGetIntellgentParamsError, param, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
                return;
            }
            _brightnessAdjust.GetAdjustSolution(scModel.Sn, OnGetIntellgentParamsSucceed, OnGetIntellgentParamsError, scModel.Ip, scModel.TerminalEntrancePortHttps, scModel.token);
        }
        #endregion

        #region 小数版亮度方案
        /// <summary>
        /// Builds the float solution from _intellgentBrightparam, turning one row into one
        /// FloatCondition. It writes defaulted start and end dates back into the caller's rows.
        /// </summary>
        private void GetFloatCondition(FloatBrightSolution floatBrightSolution)
        {
            // Type and the solution-wide enable flag are set once; each condition's own enable
            // flag comes from its row.
            floatBrightSolution.Type = "BRIGHTNESS";
            floatBrightSolution.IsConditionsEnable = true;
            for (int i = 0; i < _intellgentBrightparam.Count; i++)
            {
                FloatCondition newCondition = new FloatCondition();
                // A row counts as automatic only if its AdjustType equals the localized text of
                // the ScreenCtl_BrightAdjust_Auto resource. Any other value is treated as a
                // constant brightness.
                if (ResourceDictionaryManager.GetResource("ScreenCtl_BrightAdjust_Auto") == _intellgentBrightparam[i].AdjustType)
                {
                    newCondition.ConditionType = ConditionType.Segment;
                    // Args order is: max environment, min environment, max screen, min screen,
                    // then segment count. The values come from the shared
                    // AutoBrightnessAdjustInfo, not from the row, so every automatic row carries
                    // the same segment data.
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MaxInvirBrightValue);
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MinInvirBrightValue);
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MaxScreenBrightValue);
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MinScreenBrightValue);
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.FloatSegmentList.Count);
                    newCondition.Segments = BrightnessAdjustInfo.AutoBrightnessAdjustInfo.FloatSegmentList;
                    newCondition.OpticalFailureInfo = BrightnessAdjustInfo.AutoBrightnessAdjustInfo.FloatOpticalFailureInfo;
                }
                else
                {
                    newCondition.ConditionType = ConditionType.Const;
                    // float.Parse throws on empty or non-numeric TimedBrightValue text, which
                    // stops the whole build before any request is sent.
                    newCondition.Args.Add(float.Parse(_intellgentBrightparam[i].TimedBrightValue));
                    newCondition.Segments = null;
                    newCondition.OpticalFailureInfo = null;
                }
                // An empty start date becomes today's short date string. It is stored back into
                // the row, so the caller's collection changes.
                if (_intellgentBrightparam[i].StartDate == null || _intellgentBrightparam[i].StartDate == "")
                {
                    _intellgentBrightparam[i].StartDate = DateTime.Now.Date.ToShortDateString();
                }
                // new TimeSpan(0, 0, 0).ToString() yields "00:00:00", so a condition starts at
                // midnight of its start date.
                newCondition.StartTime = _intellgentBrightparam[i].StartDate + " " + new TimeSpan(0, 0, 0).ToString();
                if (_intellgentBrightparam[i].EndDate == null || _intellgentBrightparam[i].EndDate == "")
                {
                    // An empty end date is stored back as the localized all-time text, which the
                    // next line then recognizes.
                    _intellgentBrightparam[i].EndDate = ResourceDictionaryManager.GetResource("AS_AllTime");
                }
                // The all-time text maps to the fixed far end time shown. Any other end date runs
                // until 23:59:59 of that day.
                newCondition.EndTime = _intellgentBrightparam[i].EndDate == ResourceDictionaryManager.GetResource("AS_AllTime") ? "4016-06-06 23:59:59" : _intellgentBrightparam[i].EndDate + " 23:59:59";
                // The generator's arguments are begin time, day of month, month, day of week and
                // year, as case 0 shows. Index 0 means once on the start date, 1 every day, 2 the
                // checked weekdays, 3 the checked days of the month, and 4 every day of the
                // checked months. Any other index adds no cron entry.
                switch (_intellgentBrightparam[i].RepeatWayIndex)
                {
                    case 0:
                        // Convert.ToDateTime uses the current culture, the same culture that
                        // ToShortDateString used for a defaulted start date, so that value parses
                        // back.
                        DateTime dt = Convert.ToDateTime(_intellgentBrightparam[i].StartDate);
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, dt.Day.ToString(), dt.Month.ToString(), "?", dt.Year.ToString()));
                        break;
                    case 1:
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, "*", "*", "?", "*"));
                        break;
                    case 2:
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, "?", "*", GetWeekStr(_intellgentBrightparam[i]), "*"));
                        break;
                    case 3:
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, GetMonthStr(_intellgentBrightparam[i]), "*", "?", "*"));
                        break;
                    case 4:
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, "*", GetYearStr(_intellgentBrightparam[i]), "?", "*"));
                        break;
                    default:
                        break;
                }
                newCondition.IsConditionEnable = _intellgentBrightparam[i].IsUsed;
                // Conditions are added in row order, so the device receives them in the same order
                // as the rows.
                floatBrightSolution.Conditions.Add(newCondition);
            }
            // SegmentConfig is always filled from the shared automatic settings, even when no row
            // is automatic or the collection is empty.
            floatBrightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MaxInvirBrightValue);
            floatBrightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MinInvirBrightValue);
            floatBrightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MaxScreenBrightValue);
            floatBrightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MinScreenBrightValue);
            floatBrightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.FloatSegmentList.Count);
            floatBrightSolution.SegmentConfig.Segments = BrightnessAdjustInfo.AutoBrightnessAdjustInfo.FloatSegmentList;
            floatBrightSolution.SegmentConfig.OpticalFailureInfo = BrightnessAdjustInfo.AutoBrightnessAdjustInfo.FloatOpticalFailureInfo;
            // The timestamp is the local time at build time, in 24-hour format.
            floatBrightSolution.TimeStamp = (DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
        }
        #endregion

        #region 整数版亮度方案
        /// <summary>
        /// Builds the integer solution the same way as GetFloatCondition, but uses Condition,
        /// SegmentList and OpticalFailureInfo in place of their float counterparts.
        /// </summary>
        private void GetCondition(BrightSolution brightSolution)
        {
            brightSolution.Type = "BRIGHTNESS";
            brightSolution.IsConditionsEnable = true;
            for (int i = 0; i < _intellgentBrightparam.Count; i++)
            {
                Condition newCondition = new Condition();
                if (ResourceDictionaryManager.GetResource("ScreenCtl_BrightAdjust_Auto") == _intellgentBrightparam[i].AdjustType)
                {
                    newCondition.ConditionType = ConditionType.Segment;
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MaxInvirBrightValue);
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MinInvirBrightValue);
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MaxScreenBrightValue);
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MinScreenBrightValue);
                    // The segment count comes from the integer SegmentList, so it matches the
                    // Segments assigned on the next line.
                    newCondition.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.SegmentList.Count);
                    newCondition.Segments = BrightnessAdjustInfo.AutoBrightnessAdjustInfo.SegmentList;
                    newCondition.OpticalFailureInfo = BrightnessAdjustInfo.AutoBrightnessAdjustInfo.OpticalFailureInfo;
                }
                else
                {
                    newCondition.ConditionType = ConditionType.Const;
                    // The constant value is parsed as a float even in the integer solution.
                    // Parsing throws on empty or non-numeric text.
                    newCondition.Args.Add(float.Parse(_intellgentBrightparam[i].TimedBrightValue));
                    newCondition.Segments = null;
                    newCondition.OpticalFailureInfo = null;
                }
                if (_intellgentBrightparam[i].StartDate == null || _intellgentBrightparam[i].StartDate == "")
                {
                    // As in the float version, the defaulted date is written back into the
                    // caller's row.
                    _intellgentBrightparam[i].StartDate = DateTime.Now.Date.ToShortDateString();
                }
                newCondition.StartTime = _intellgentBrightparam[i].StartDate + " " + new TimeSpan(0, 0, 0).ToString();
                if (_intellgentBrightparam[i].EndDate == null || _intellgentBrightparam[i].EndDate == "")
                {
                    _intellgentBrightparam[i].EndDate = ResourceDictionaryManager.GetResource("AS_AllTime");
                }
                // The same end-time rule as the float version: all-time text maps to the fixed far
                // value, and any other date ends at 23:59:59.
                newCondition.EndTime = _intellgentBrightparam[i].EndDate == ResourceDictionaryManager.GetResource("AS_AllTime") ? "4016-06-06 23:59:59" : _intellgentBrightparam[i].EndDate + " 23:59:59";
                // RepeatWayIndex is mapped to cron fields exactly as in GetFloatCondition.
                switch (_intellgentBrightparam[i].RepeatWayIndex)
                {
                    case 0:
                        DateTime dt = Convert.ToDateTime(_intellgentBrightparam[i].StartDate);
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, dt.Day.ToString(), dt.Month.ToString(), "?", dt.Year.ToString()));
                        break;
                    case 1:
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, "*", "*", "?", "*"));
                        break;
                    case 2:
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, "?", "*", GetWeekStr(_intellgentBrightparam[i]), "*"));
                        break;
                    case 3:
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, GetMonthStr(_intellgentBrightparam[i]), "*", "?", "*"));
                        break;
                    case 4:
                        newCondition.Cron.Add(CronExpressionGenerat.GeneratCronExpression(_intellgentBrightparam[i].BeginTime, "*", GetYearStr(_intellgentBrightparam[i]), "?", "*"));
                        break;
                    default:
                        break;
                }
                newCondition.IsConditionEnable = _intellgentBrightparam[i].IsUsed;
                brightSolution.Conditions.Add(newCondition);
            }
            // The same five SegmentConfig args in the same order, taken from the integer segment
            // list.
            brightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MaxInvirBrightValue);
            brightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MinInvirBrightValue);
            brightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MaxScreenBrightValue);
            brightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.MinScreenBrightValue);
            brightSolution.SegmentConfig.Args.Add(BrightnessAdjustInfo.AutoBrightnessAdjustInfo.SegmentList.Count);
            brightSolution.SegmentConfig.Segments = BrightnessAdjustInfo.AutoBrightnessAdjustInfo.SegmentList;
            brightSolution.SegmentConfig.OpticalFailureInfo = BrightnessAdjustInfo.AutoBrightnessAdjustInfo.OpticalFailureInfo;
            brightSolution.TimeStamp = (DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
        }
        #endregion

        #region 方法

        /// <summary>
        /// Maps the checked weekdays to numbers, with Sunday as 1 through Saturday as 7. For
        /// example, Monday and Wednesday give "2,4," and then "2,4" after the trailing comma is
        /// trimmed. With nothing checked, the result is "?".
        /// </summary>
        string GetWeekStr(IntelligentBrightnessAdjustInfo bjInfo)
        {
            string result = "";
            result += bjInfo.WeekSelect.IsCheckedSun ? "1," : "";
            result += bjInfo.WeekSelect.IsCheckedMon ? "2," : "";
            result += bjInfo.WeekSelect.IsCheckedTue ? "3," : "";
            result += bjInfo.WeekSelect.IsCheckedWed ? "4," : "";
            result += bjInfo.WeekSelect.IsCheckedThu ? "5," : "";
            result += bjInfo.WeekSelect.IsCheckedFri ? "6," : "";
            // Saturday adds no comma because it is always last; TrimEnd removes the comma left by
            // any earlier day.
            result += bjInfo.WeekSelect.IsCheckedSat ? "7" : "";
            result = result.TrimEnd(',');
            if (result == "")
            {
                return "?";
            }
            return result;
        }

        /// <summary>
        /// Maps the selected days of the month, 1 through 31, to a comma list. For example, days 1
        /// and 15 give "1,15". With no day selected, the result is "?".
        /// </summary>
        string GetMonthStr(IntelligentBrightnessAdjustInfo bjInfo)
        {
            string result = "";
            result += bjInfo.MonthSelect.IsNo1Selected ? "1," : "";
            result += bjInfo.MonthSelect.IsNo2Selected ? "2," : "";
            result += bjInfo.MonthSelect.IsNo3Selected ? "3," : "";
            result += bjInfo.MonthSelect.IsNo4Selected ? "4," : "";
            result += bjInfo.MonthSelect.IsNo5Selected ? "5," : "";
            result += bjInfo.MonthSelect.IsNo6Selected ? "6," : "";
            result += bjInfo.MonthSelect.IsNo7Selected ? "7," : "";
            result += bjInfo.MonthSelect.IsNo8Selected ? "8," : "";
            result += bjInfo.MonthSelect.IsNo9Selected ? "9," : "";
            result += bjInfo.MonthSelect.IsNo10Selected ? "10," : "";
            result += bjInfo.MonthSelect.IsNo11Selected ? "11," : "";
            result += bjInfo.MonthSelect.IsNo12Selected ? "12," : "";
            result += bjInfo.MonthSelect.IsNo13Selected ? "13," : "";
            result += bjInfo.MonthSelect.IsNo14Selected ? "14," : "";
            result += bjInfo.MonthSelect.IsNo15Selected ? "15," : "";
            result += bjInfo.MonthSelect.IsNo16Selected ? "16," : "";
            result += bjInfo.MonthSelect.IsNo17Selected ? "17," : "";
            result += bjInfo.MonthSelect.IsNo18Selected ? "18," : "";
            result += bjInfo.MonthSelect.IsNo19Selected ? "19," : "";
            result += bjInfo.MonthSelect.IsNo20Selected ? "20," : "";
            result += bjInfo.MonthSelect.IsNo21Selected ? "21," : "";
            result += bjInfo.MonthSelect.IsNo22Selected ? "22," : "";
            result += bjInfo.MonthSelect.IsNo23Selected ? "23," : "";
            result += bjInfo.MonthSelect.IsNo24Selected ? "24," : "";
            result += bjInfo.MonthSelect.IsNo25Selected ? "25," : "";
            result += bjInfo.MonthSelect.IsNo26Selected ? "26," : "";
            result += bjInfo.MonthSelect.IsNo27Selected ? "27," : "";
            result += bjInfo.MonthSelect.IsNo28Selected ? "28," : "";
            result += bjInfo.MonthSelect.IsNo29Selected ? "29," : "";
            result += bjInfo.MonthSelect.IsNo30Selected ? "30," : "";
            result += bjInfo.MonthSelect.IsNo31Selected ? "31" : "";
            result = result.TrimEnd(',');
            if (result == "")
            {
                return "?";
            }
            return result;
        }

        /// <summary>
        /// Maps the selected months, January as 1 through December as 12, to a comma list for the
        /// cron month field. For example, March and November give "3,11". With none selected, the
        /// result is "?".
        /// </summary>
        string GetYearStr(IntelligentBrightnessAdjustInfo bjInfo)
        {
            string result = "";
            result += bjInfo.YearSelect.IsJanSelected ? "1," : "";
            result += bjInfo.YearSelect.IsFebSelected ? "2," : "";
            result += bjInfo.YearSelect.IsMarSelected ? "3," : "";
            result += bjInfo.YearSelect.IsAprSelected ? "4," : "";
            result += bjInfo.YearSelect.IsMaySelected ? "5," : "";
            result += bjInfo.YearSelect.IsJunSelected ? "6," : "";
            result += bjInfo.YearSelect.IsJulSelected ? "7," : "";
            result += bjInfo.YearSelect.IsAugSelected ? "8," : "";
            result += bjInfo.YearSelect.IsSepSelected ? "9," : "";
            result += bjInfo.YearSelect.IsOctSelected ? "10," : "";
            result += bjInfo.YearSelect.IsNovSelected ? "11," : "";
            result += bjInfo.YearSelect.IsDecSelected ? "12" : "";
            result = result.TrimEnd(',');
            if (result == "")
            {
                return "?";
            }
            return result;
        }

        /// <summary>
        /// Set-model handlers pass the DAL's ResultInfo through, adding only the success flag.
        /// </summary>
        void OnSetModelError(ResultInfo<object> obj)
        {
            _setModelResult.Invoke(false, obj);
        }
        void OnSetModelSuccess(ResultInfo<object> obj)
        {
            _setModelResult.Invoke(true, obj);
        }
        /// <summary>
        /// Only the BrightnessAdjustModel inside the returned BrightnessModel reaches the caller.
        /// </summary>
        void OnGetModelSuccess(ResultInfo<BrightnessModel> obj)
        {
            _onGetModelSuccess.Invoke(obj.t.BrightnessAdjustModel);
        }
        /// <summary>
        /// The error details are dropped, because the stored error callback takes no arguments.
        /// </summary>
        void OnGetModelError(ResultInfo<object> obj)
        {
            _onGetError.Invoke();
        }
        void OnSetIntellgentParamsError(ResultInfo<object> obj)
        {
            _setIntellgentParamsResult.Invoke(false, obj);
        }
        void OnSetIntellgentParamsSuccess(ResultInfo<object> obj)
        {
            _setIntellgentParamsResult.Invoke(true, obj);
        }
        void OnGetIntellgentParamsError(ResultInfo<object> obj)
        {
            // Error code 19 is reported as success with both solutions null, so the caller sees
            // true but receives no scheme. Every other error reports false.
            if (obj.ErrorCode == 19)
            {
                _getIntellgentParamsResult(null, null, true);
                return;
            }
            _getIntellgentParamsResult(null, null, false);
        }
        /// <summary>
        /// Of the two overloads, each DAL call binds to the one matching its delegate type. Integer
        /// results arrive in the first callback slot and float results in the second.
        /// </summary>
        void OnGetIntellgentParamsSucceed(ResultInfo<BrightSolution> obj)
        {
            _getIntellgentParamsResult(obj.t, null, true);
        }
        void OnGetIntellgentParamsSucceed(ResultInfo<FloatBrightSolution> obj)
        {
            _getIntellgentParamsResult(null, obj.t, true);
        }
        #endregion
    }
}
