/*
 * Drives the native analog-clock preview functions in apppreviewcore.dll, built on
 * WidgetPreviewBase. ProcessWidgetDataMetadata turns the widget's metadata into an AnalogClock
 * object. It fills in a default hour-scale font family and text color, then resolves the time zone
 * into an offset string. Each public setter sends one value to its native setter with WidgetId as
 * the first argument. Strings pass through ConvertStringAndExecute, style objects through
 * ConvertJsonAndExecute, and SetDateVisible calls its native function directly, and every setter
 * returns the int it gets back.
 */
using Evtavo.Platform.Model.Data.TimeZone;
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.Source.JsonModel.RichText;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Evtavo.ViPlex.Express.PlayList.RealTimePreview.widgets
{
    class AnalogClockWidgetPreview : WidgetPreviewBase
    {
        /// <summary>
        /// Every native setter takes the widget handle first and returns an int; the create
        /// function returns the handle as an IntPtr.
        /// </summary>
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern IntPtr NAnalogClock_createWidget();
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setName(IntPtr id, IntPtr name);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setTimeZone(IntPtr id, IntPtr timeZone);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setHourMarkerStyle(IntPtr id, IntPtr hourMarkerStyle);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setMinMarkerStyle(IntPtr id, IntPtr minMarkerStyle);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setHourMarkerColor(IntPtr id, IntPtr hourMarkerColor);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setMinMarkerColor(IntPtr id, IntPtr minMarkerColor);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setSecMarkerColor(IntPtr id, IntPtr secMarkerColor);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setDateVisible(IntPtr id, int visible);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setDateFontStyle(IntPtr id, IntPtr fontStyle);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setContent(IntPtr id, IntPtr content);
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int NAnalogClock_setFontStyle(IntPtr id, IntPtr fontStyle);

        /// <summary>
        /// Chains to the two-argument constructor with IntPtr.Zero as the container handle.
        /// </summary>
        public AnalogClockWidgetPreview(Evtavo.Platform.Source.Data.WidgetData widgetData)
            :this(IntPtr.Zero, widgetData)
        {
        }

        public AnalogClockWidgetPreview(IntPtr containerId, Evtavo.Platform.Source.Data.WidgetData widgetData)
            :base(containerId, widgetData)
        {
            
        }

        /// <summary>
        /// Accepts either an AnalogClock instance or anything whose ToString() deserializes to one.
        /// If deserialization yields null, the base class handles the metadata instead.
        /// </summary>
        protected override object ProcessWidgetDataMetadata(object metadata)
        {
            AnalogClock analogClockJson = null;
            if (metadata is AnalogClock)
            {
                analogClockJson = metadata as AnalogClock;
            }
            else
            {
                analogClockJson = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<AnalogClock>(metadata.ToString());
            }
            if (analogClockJson == null)
            {
                return base.ProcessWidgetDataMetadata(metadata);
            }
            // The defaults below are written to the object returned by CopyObject, not to
            // analogClockJson itself.
            AnalogClock jsonCopy =  Evtavo.Platform.JsonConvert.iJsonConvert.CopyObject<AnalogClock>(analogClockJson);
            if (jsonCopy.HourScale.TextAttributes.Font.Family == null)
            {
                // A null font family becomes a one-item list holding "Arial".
                jsonCopy.HourScale.TextAttributes.Font.Family = new System.Collections.ObjectModel.ObservableCollection<string>(new System.Collections.Generic.List<string>() { "Arial" });
            }
            if (jsonCopy.HourScale.TextAttributes.TextColor == null)
            {
                // A missing hour-scale text color falls back to the hour scale's own Color, read
                // from the uncopied object.
                jsonCopy.HourScale.TextAttributes.TextColor = analogClockJson.HourScale.Color;
            }

            // Looks up the zone whose TimeZoneID equals the stored TimeZone. When nothing matches,
            // TimeZone and Gmt keep their incoming values.
            var timeZoneList = TimeZoneTool.GetTimeZoneList(TimeZoneTool.DeviceTimeZoneType.DeviceTimeZoneNowDayLight);
            var timeZone = timeZoneList.FirstOrDefault(r => r.TimeZoneID == jsonCopy.TimeZone);
            if (timeZone != null)
            {
                jsonCopy.TimeZone = timeZone.TimeZoneID;
                // When the zone is in daylight time, Gmt takes NormalOffset; otherwise it takes
                // Offset.
                jsonCopy.Gmt = timeZone.IsDaylightTime ? timeZone.NormalOffset : timeZone.Offset;
            }
            if (string.IsNullOrEmpty(jsonCopy.Gmt))
            {
                // Used only when neither the metadata nor the lookup supplied a non-empty offset.
                jsonCopy.Gmt = "GMT+08:00";
            }
            return jsonCopy;
        }

        protected override int GetWidgetType()
        {
            return 1;
        }

        /// <summary>
        /// Sends zone and offset as one string joined by a semicolon. For example, timeZone "Z" and
        /// gmt "GMT+01:00" become "Z;GMT+01:00".
        /// </summary>
        public int SetTimeZone(string timeZone,string gmt)
        {
            return SetZoneOrColorOrContent(timeZone+";"+gmt,NAnalogClock_setTimeZone);
        }

        /// <summary>
        /// The hour and minute marker styles share SetStyle and differ only in the native function
        /// they pass.
        /// </summary>
        public int SetHourMarkerStyle(AnalogClockScale scale)
        {
            return SetStyle(scale,NAnalogClock_setHourMarkerStyle);
        }

        public int SetMinuteMarkerStyle(AnalogClockScale scale)
        {
            return SetStyle(scale,NAnalogClock_setMinMarkerStyle);
        }

        /// <summary>
        /// Hour, minute and second marker colors are sent as plain strings through the same helper
        /// as the time zone and content.
        /// </summary>
        public int SetHourMarkerColor(string color)
        {
            return SetZoneOrColorOrContent(color,NAnalogClock_setHourMarkerColor);
        }

        public int SetMinuteMarkerColor(string color)
        {
            return SetZoneOrColorOrContent(color,NAnalogClock_setMinMarkerColor);
        }

        public int SetSecondMarkerColor(string color)
        {
            return SetZoneOrColorOrContent(color,NAnalogClock_setSecMarkerColor);
        }

        public int SetContent(string content)
        {
            return SetZoneOrColorOrContent(content,NAnalogClock_setContent);
        }

        public int SetDateVisible(bool visible)
        {
            // The native setter takes an int flag, so true maps to 1 and false to 0.
            int visibleInt = visible ? 1 : 0;
            return NAnalogClock_setDateVisible(WidgetId,visibleInt);
        }

        /// <summary>
        /// Date text and main text fonts share SetFontStyle and differ only in the native target.
        /// </summary>
        public int SetDateFontStyle(TextProperty textProperty)
        {
            return SetFontStyle(textProperty,NAnalogClock_setDateFontStyle);
        }

        public int SetTextFontStyle(TextProperty textProperty)
        {
            return SetFontStyle(textProperty,NAnalogClock_setFontStyle);
        }

        /// <summary>
        /// Hands the TextProperty, WidgetId and native setter to ConvertJsonAndExecute and returns
        /// its result.
        /// </summary>
        private int SetFontStyle(TextProperty textProperty, Func<IntPtr, IntPtr, int> func)
        {
            return ConvertJsonAndExecute(WidgetId, textProperty, func);
        }
        /// <summary>
        /// Handles every plain-string setter: time zone, the three marker colors and content.
        /// </summary>
        private int SetZoneOrColorOrContent(string text,Func<IntPtr,IntPtr,int> func)
        {
            return ConvertStringAndExecute(WidgetId, text, func);
        }

        /// <summary>
        /// Hands the scale object, WidgetId and native setter to ConvertJsonAndExecute and returns
        /// its result.
        /// </summary>
        private int SetStyle(AnalogClockScale scale, Func<IntPtr, IntPtr, int> func)
        {
          return  ConvertJsonAndExecute(WidgetId,scale,func);
        }
    }
}
