/*
 * Holds one pair of ambient and screen brightness values for an editable row, together with a
 * border thickness and an enabled flag for each input. Both value setters store only strings made
 * of digits; any other string is dropped silently and the previous value stays. Thickness fields
 * start as zero on every side and the enabled flags start false, unless the six-argument
 * constructor sets them.
 */
#region ------------------------- 命名空间 -------------------------
using System.Text.RegularExpressions;
using System.Windows;
using Evtavo.Platform.ViewModel;
#endregion

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl
{
    /// <summary>
    /// 环境亮度屏幕亮度边框及状态
    /// </summary>
    public class InvirScreenRelatedParam : ViewModelBase
    {
        /// <summary>
        /// 屏幕亮度值
        /// </summary>
        private string _screenBrightValue = "";
        /// <summary>
        /// Starts as an empty string, so binding shows a blank box rather than null.
        /// </summary>
        public string ScreenBrightValue
        {
            get { return _screenBrightValue; }
            set
            {
                // For example, "42" is stored, while "4a", "-1" and "4.5" are ignored and the old
                // value stays. The * lets "" through, so a box can be cleared. Because $ also
                // matches before a final newline, "42\n" passes too. A null value makes IsMatch
                // throw ArgumentNullException.
                Regex regex = new Regex("^[0-9]*$");
                if (!regex.IsMatch(value))
                {
                    return;
                }
                SetProperty(ref _screenBrightValue, value);
            }
        }

        /// <summary>
        /// 环境亮度值
        /// </summary>
        private string _invirBrightValue = "";
        public string InvirBrightValue
        {
            get { return _invirBrightValue; }
            set
            {
                // Same check as ScreenBrightValue, so the same accepted and rejected examples
                // apply to the ambient value.
                Regex regex = new Regex("^[0-9]*$");
                if (!regex.IsMatch(value))
                {
                    return;
                }
                SetProperty(ref _invirBrightValue, value);
            }
        }

        /// <summary>
        /// 环境亮度边框
        /// </summary>
        private Thickness _invirBorderThickness;
        public Thickness InvirBorderThickness
        {
            get { return _invirBorderThickness; }
            set { SetProperty(ref _invirBorderThickness, value); }
        }

        /// <summary>
        /// 环境亮度是否可用
        /// </summary>
        private bool _invirIsEnabled;
        public bool InvirIsEnabled
        {
            get { return _invirIsEnabled; }
            set { SetProperty(ref _invirIsEnabled, value); }
        }

        /// <summary>
        /// 屏幕亮度边框
        /// </summary>
        private Thickness _screenBorderThickness;
        public Thickness ScreenBorderThickness
        {
            get { return _screenBorderThickness; }
            set { SetProperty(ref _screenBorderThickness, value); }
        }

        /// <summary>
        /// 屏幕亮度是否可用
        /// </summary>
        private bool _screenIsEnabled;
        public bool ScreenIsEnabled
        {
            get { return _screenIsEnabled; }
            set { SetProperty(ref _screenIsEnabled, value); }
        }

        /// <summary>
        /// 环境亮度参数
        /// </summary>
        public InvirScreenRelatedParam()
        {

        }

        /// <summary>
        /// 环境亮度参数
        /// </summary>
        /// <param name="invir">环境亮度值</param>
        /// <param name="screen">屏幕亮度</param>
        public InvirScreenRelatedParam(string invir, string screen)
        {
            // Values go through the digit-checking setters, so a rejected argument leaves that
            // value as its initial "".
            ScreenBrightValue = screen;
            InvirBrightValue = invir;
        }

        /// <summary>
        /// 环境亮度参数
        /// </summary>
        /// <param name="invir">环境亮度值</param>
        /// <param name="screen">屏幕亮度</param>
        /// <param name="invirThick">环境亮度边框</param>
        /// <param name="invirEnabled">环境亮度可用性</param>
        /// <param name="screenThick">屏幕亮度边框</param>
        /// <param name="screenEnabled">屏幕亮度可用性</param>
        public InvirScreenRelatedParam(string invir, string screen,Thickness invirThick,bool invirEnabled,Thickness screenThick,bool screenEnabled)
        {
            // The two values are checked as in the two-argument constructor. The borders and flags
            // are assigned as given.
            ScreenBrightValue = screen;
            InvirBrightValue = invir;
            InvirBorderThickness = invirThick;
            InvirIsEnabled = invirEnabled;
            ScreenBorderThickness = screenThick;
            ScreenIsEnabled = screenEnabled;
        }
    }
}
