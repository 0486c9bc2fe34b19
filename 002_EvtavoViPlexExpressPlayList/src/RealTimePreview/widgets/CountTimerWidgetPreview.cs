/*
 * Wraps the native countdown-timer preview widget in apppreviewcore.dll. It serializes font,
 * date/time and display settings into JSON or strings for the base class helpers to send. Unlike
 * the colorful-text wrappers, these methods do not check WidgetId for IntPtr.Zero, and they return
 * the raw native int status instead of a bool.
 */
using Evtavo.Platform;
using Evtavo.Platform.Model.JsonModel.CountDown;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Source.JsonModel.RichText;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Evtavo.ViPlex.Express.PlayList.RealTimePreview.widgets
{
    class CountTimerWidgetPreview : WidgetPreviewBase
    {
        #region 动态库函数
        /// <summary>
        /// The native setters are cdecl and take the widget handle plus either an int or an IntPtr
        /// payload for strings and JSON.
        /// </summary>
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr NTimer_createWidget();
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int NTimer_setFontStyle(IntPtr widgetId, IntPtr fontStyle);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int NTimer_setName(IntPtr widgetId, IntPtr name);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int NTimer_setModel(IntPtr widgetId, int timeStyle);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int NTimer_setDataTimeStyle(IntPtr widgetId, IntPtr dataStyle);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int NTimer_setContent(IntPtr widgetId, IntPtr content);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int NTimer_setDisplayStyle(IntPtr widgetId, IntPtr displayStyle);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int NTimer_setBackground(IntPtr widgetId, IntPtr color);
        #endregion
        #region 初始化函数
        public CountTimerWidgetPreview(WidgetData widgetData) : this(IntPtr.Zero, widgetData) { }

        public CountTimerWidgetPreview(IntPtr containerId, WidgetData widgetData) : base(containerId, widgetData)
        {
        }

        protected override int GetWidgetType()
        {
            return (int)WidgetSourceType.CountdownTimer;
        }
        #endregion //初始化函数
        #region C#包装动态库函数
        /// <summary>
        /// The whole TextProperty object is handed to ConvertJsonAndExecute together with the
        /// native setter.
        /// </summary>
        public int SetFontStyle(TextProperty textProperty)
        {
            return this.ConvertJsonAndExecute(textProperty, NTimer_setFontStyle);
        }
        public int SetModel(CountdownType countdownType)
        {
            // Only CountdownType.Y2M2D2H2M2S maps to 0; every other countdown type is sent as 1.
            return NTimer_setModel(this.WidgetId, countdownType == CountdownType.Y2M2D2H2M2S ? 0 : 1);
        }
        public int SetDataTimeStyle(DateTime dateTime,string timeStr)
        {
            // The date is formatted 24-hour with a literal T and no fraction or offset; ":" in a
            // custom format string is the current culture's time separator. The Tuple pairs this
            // formatted date with timeStr as one payload.
            Tuple<string, string> data = new Tuple<string, string>(dateTime.ToString("yyyy-MM-ddTHH:mm:ss"), timeStr);
            return this.ConvertJsonAndExecute(data, NTimer_setDataTimeStyle);
        }
        public int SetContent(string content)
        {
            return this.ConvertStringAndExecute(content, NTimer_setContent);
        }
        /// <summary>
        /// The four display options are packed into a single Tuple in parameter order, so the
        /// native side receives them as one JSON payload.
        /// </summary>
        public int SetDisplayStyle(bool isMultiLine,string regularNew,string regular,List<CDUnit> units)
        {
            Tuple<bool, string, string, List<CDUnit>> data =
                new Tuple<bool, string, string, List<CDUnit>> (isMultiLine, regularNew, regular, units);
            return this.ConvertJsonAndExecute(data, NTimer_setDisplayStyle);
        }
        public int SetBackground(string color)
        {
            // The color string is passed on unchanged; no default is substituted for null or empty
            // values.
            return this.ConvertStringAndExecute(color, NTimer_setBackground);
        }
        #endregion //C#包装动态库函数

    }
}
