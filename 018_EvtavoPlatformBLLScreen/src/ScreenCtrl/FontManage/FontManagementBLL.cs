/*
 * Runs three font operations against one screen: pushing a font set, reading back the installed
 * font names, and deleting fonts. Each public method looks up the screen by serial number in
 * ScreenProtoStore. It passes that screen's Ip, HTTPS entrance port and token to a FontManagement
 * call and stores the caller's Action<bool> in a field, which a private completion handler invokes
 * later. Read-back results and update progress are written into the shared FontManagementInfo
 * object. Because the callbacks and that target live in fields, a second call of the same kind
 * before the first completes sends the first one's result to the newer callback.
 */
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.FontManagement;
using Evtavo.Platform.Global;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.FontManage
{
    public class FontManagementBLL
    {
        /// <summary>
        /// Font source path handed to UpdateFontFileInfo; only the path constructor sets it, so
        /// after the parameterless constructor UpdateFontInfo passes null.
        /// </summary>
        private string _srcFontPath;
        private string _sn;
        /// <summary>
        /// Target that OnSuccess, OnError and resultOfFileUpdate write into: whichever
        /// FontManagementInfo the latest UpdateFontInfo or ReadBackFontInfo call supplied.
        /// </summary>
        private FontManagementInfo _fontManagementInfo;
        private ObservableCollection<FontInfo> _fontInfoList;
        private FontManagement _fontManagement;
        private Action<bool> _updateEnd;
        private Action<bool> _getFontInfoResult;
        private Action<bool> _deleteFontInfoResult;

        public FontManagementBLL()
        {
            _fontInfoList = new ObservableCollection<FontInfo>();
            _fontManagement = new FontManagement();
        }

        public FontManagementBLL(string path)
        {
            _srcFontPath = path;
            _fontInfoList = new ObservableCollection<FontInfo>();
            _fontManagement = new FontManagement();
        }



        /// <summary>
        /// 更新字体信息
        /// </summary>
        public void UpdateFontInfo(FontManagementInfo fontManagementInfo, ObservableCollection<SystemFontInfo> fontList, Action<bool> result)
        {
            _sn = fontManagementInfo.Sn;
            _fontManagementInfo = fontManagementInfo;
            _updateEnd = result;

            // Each SystemFontInfo is wrapped in a new FontInfo built from its FontInfo member,
            // since the upload call takes a FontInfo collection.
            for (int i = 0; i < fontList.Count(); i++)
            {
                _fontInfoList.Add(new FontInfo(fontList[i].FontInfo));
            }
            // A separate FontManagement instance performs the upload; resultOfFileUpdate receives
            // status changes, and _updateEnd goes straight to the DAL, so the DAL itself reports
            // the final outcome.
            FontManagement fontManagementUpdate = new FontManagement();

            var screen = ScreenProtoStore.GetInstance().GetScreen(fontManagementInfo.Sn);
            fontManagementUpdate.UpdateFontFileInfo(fontManagementInfo.Sn, _srcFontPath, _fontInfoList, resultOfFileUpdate, _updateEnd, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        /// <summary>
        /// 读回指定屏幕当前字体库信息
        /// </summary>
        public void ReadBackFontInfo(FontManagementInfo fontManagementInfo, Action<bool> result)
        {
            _sn = fontManagementInfo.Sn;
            var screen = ScreenProtoStore.GetInstance().GetScreen(_sn);
            _getFontInfoResult = result;
            _fontManagementInfo = fontManagementInfo;
            // Cleared before the request so the font text is empty while the read is pending.
            fontManagementInfo.FontInfoString = "";
            _fontManagement.GetFontInfo(_sn, OnSuccess, OnError, null, screen.Ip, screen.TerminalEntrancePortHttps, screen.token);
        }

        public void DeleteFontInfo(string sn, DeleteFontList deleteFontList, Action<bool> result)
        {
            _deleteFontInfoResult = result;
            var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
            _fontManagement.DeleteFontInfo(sn, deleteFontList, OnDeleteSucceed, OnDeleteError, screen.Ip, screen.TerminalEntrancePortHttps, screen.token, null);
        }

        private void OnDeleteError(ResultInfo<object> obj)
        {
            _deleteFontInfoResult(false);
        }

        private void OnDeleteSucceed(ResultInfo<object> obj)
        {
            _deleteFontInfoResult(true);
        }

        /// <summary>
        /// Joins the returned names with commas and trims the trailing one: names A and B build
        /// "A,B," and end as "A,B". An empty list leaves the string empty.
        /// </summary>
        private void OnSuccess(ResultInfo<FontNames> obj)
        {
            _fontManagementInfo.FontInfoString = "";
            for (int i = 0; i < obj.t.FontNameList.Count; i++)
            {
                _fontManagementInfo.FontInfoString += obj.t.FontNameList[i].FontName + ",";
                _fontManagementInfo.FontNameList = obj.t.FontNameList;
            }
            _fontManagementInfo.FontInfoString = _fontManagementInfo.FontInfoString.TrimEnd(',');
            _getFontInfoResult(true);
        }

        private void OnError(ResultInfo<object> obj)
        {
            _fontManagementInfo.FontInfoString = "";
            _getFontInfoResult(false);
        }

        /// <summary>
        /// Maps upload status to display state; item1 is an UpdatePopup.UpdateStatus value, and
        /// percent is a percentage while transferring but an error code once Finished. Waiting
        /// shows the updating text in white and enables the control; Transfering records the
        /// percent and switches to the success text in green at exactly 100; Finished shows red
        /// text and disables the control. Other statuses are ignored.
        /// </summary>
        private void resultOfFileUpdate(int item1, int percent)
        {
            string strValue = "";
            switch (item1)
            {
                case (int)UpdatePopup.UpdateStatus.Waiting:
                    // Invoke runs the property updates on the WPF UI thread and blocks the
                    // reporting thread until they complete.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        strValue = ResourceDictionaryManager.GetResource("ScreenCtl_FontManage_Updating");
                        _fontManagementInfo.UpdateResultInfo = strValue;
                        _fontManagementInfo.IsVisibility = Visibility.Visible;
                        _fontManagementInfo.ResultInfoColor = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                        _fontManagementInfo.IsEnabled = true;
                    });
                    break;
                case (int)UpdatePopup.UpdateStatus.Transfering:
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (percent == 100)
                        {
                            strValue = ResourceDictionaryManager.GetResource("ScreenCtl_FontManage_UpdateSuccess");
                            _fontManagementInfo.Percent = percent;
                            _fontManagementInfo.UpdateFontPercent = percent.ToString();
                            _fontManagementInfo.UpdateResultInfo = strValue;
                            _fontManagementInfo.ResultInfoColor = new SolidColorBrush(Color.FromRgb(96, 198, 93));
                        }
                        else
                        {
                            _fontManagementInfo.Percent = percent;
                            _fontManagementInfo.UpdateFontPercent = percent.ToString();
                        }
                    });
                    break;
                case (int)UpdatePopup.UpdateStatus.Finished:
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // A known error code gets its own message;
                        // ErrorType_WritingxtEmbedMetaData, or a code with no message, falls back
                        // to the generic failure text.
                        if ((int)ErrorType.ErrorType_WritingxtEmbedMetaData != percent &&
                            ErrorCodeConvertToInfo.GetInfo(percent) != null)
                        {
                            _fontManagementInfo.UpdateResultInfo = ErrorCodeConvertToInfo.GetInfo(percent);
                        }
                        else
                        {
                            strValue = ResourceDictionaryManager.GetResource("ScreenCtl_FontManage_UpdateFailed");
                            _fontManagementInfo.UpdateResultInfo = strValue;
                        }
                        _fontManagementInfo.IsVisibility = Visibility.Visible;
                        _fontManagementInfo.ResultInfoColor = new SolidColorBrush(Color.FromRgb(240, 70, 70));
                        _fontManagementInfo.IsEnabled = false;
                    });
                    break;
                default:
                    break;
            }
        }
    }
}
