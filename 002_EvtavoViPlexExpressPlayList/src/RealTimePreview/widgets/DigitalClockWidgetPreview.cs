/*
 * Previews a digital clock widget through functions in a native preview library.
 * ProcessWidgetDataMetadata turns the widget's metadata into a DigitalClockContent. It looks up
 * the clock's zone in the Android time zone list to fill in its GMT offset. The public setters
 * send one clock property at a time to the native widget identified by WidgetId. Each setter goes
 * through a base-class helper that converts the value to a string or to JSON first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Evtavo.Platform.Model.Data.TimeZone;
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.Source.Data;

namespace Evtavo.ViPlex.Express.PlayList.RealTimePreview.widgets
{
    internal class DigitalClockWidgetPreview : WidgetPreviewBase
    {

        #region
        /// <summary>
        /// Native entry points; each setter's int result is whatever the matching call returns
        /// through the base helper.
        /// </summary>
        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr NDigitalClock_createWidget();

        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int NDigitalClock_setDataTimeRegular(IntPtr id, IntPtr regular);

        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int NDigitalClock_setFontStyle(IntPtr id, IntPtr fontStyle);

        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int NDigitalClock_setZone(IntPtr id, IntPtr zone);

        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int NDigitalClock_setGMT(IntPtr id, IntPtr gmt);

        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int NDigitalClock_setWeekTemplates(IntPtr id, IntPtr templates);

        [DllImport("apppreviewcore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int NDigitalClock_setSuffixTemplates(IntPtr id, IntPtr templates);
        #endregion

        /// <summary>
        /// Without a container, IntPtr.Zero is passed as the container id.
        /// </summary>
        public DigitalClockWidgetPreview(WidgetData widgetData) : this(IntPtr.Zero, widgetData)
        {
        }

        public DigitalClockWidgetPreview(IntPtr containerId, WidgetData widgetData) : base(containerId, widgetData)
        {
        }

        /// <summary>
        /// Accepts either an already typed DigitalClockContent or something whose string form is
        /// DigitalClockContent JSON.
        /// </summary>
        protected override object ProcessWidgetDataMetadata(object metadata)
        {
            DigitalClockContent digitalClock = null;
            if (metadata is DigitalClockContent clockContent)
            {
                digitalClock = clockContent;
            }
            else
            {
                // Any other metadata is parsed from its ToString text.
                digitalClock = Evtavo.Platform.JsonConvert.iJsonConvert.DeserializeObject<DigitalClockContent>(metadata.ToString());
            }

            // If parsing yields null, the base class handles the metadata instead.
            if (digitalClock == null) return base.ProcessWidgetDataMetadata(metadata);

            var zoneList = TimeZoneTool.GetTimeZoneList(TimeZoneTool.DeviceTimeZoneType.Android);
            // The zone must equal a TimeZoneID exactly; with no match, Zone and Gmt stay as they
            // came in.
            var custome = zoneList.FirstOrDefault(r => r.TimeZoneID == digitalClock.Zone);
            if (custome != null)
            {
                // If the matched entry reports IsDaylightTime, NormalOffset is used, otherwise
                // Offset.
                digitalClock.Gmt = custome.IsDaylightTime ? custome.NormalOffset : custome.Offset;
                digitalClock.Zone = custome.TimeZoneID;
            }

            // This default also applies when the matched entry has an empty offset.
            if (string.IsNullOrEmpty(digitalClock.Gmt)) digitalClock.Gmt = "GMT+08:00";
            return digitalClock;
        }

        protected override int GetWidgetType()
        {
            return 3;
        }

        public int SetFontStyle(TextAttributesContent textProperty)
        {
            // The text attributes are serialized to JSON before the native call.
            return ConvertJsonAndExecute(this.WidgetId, textProperty, NDigitalClock_setFontStyle);
        }

        public int SetTimeZone(string timeZone)
        {
            // The zone string is passed as is, not as JSON.
            return ConvertStringAndExecute(this.WidgetId, timeZone, NDigitalClock_setZone);
        }

        public int SetGMT(string gmt)
        {
            return ConvertStringAndExecute(this.WidgetId, gmt, NDigitalClock_setGMT);
        }

        public int SetDataTimeRegular(string regular)
        {
            return ConvertStringAndExecute(this.WidgetId, regular, NDigitalClock_setDataTimeRegular);
        }

        /// <summary>
        /// The whole list goes across as one JSON array.
        /// </summary>
        public int SetWeekTemplates(List<string> templates)
        {
            return ConvertJsonAndExecute(this.WidgetId, templates, NDigitalClock_setWeekTemplates);
        }

        /// <summary>
        /// Sent as one JSON array, like the week templates.
        /// </summary>
        public int SetSuffixTemplates(List<string> templates)
        {
            return ConvertJsonAndExecute(this.WidgetId, templates, NDigitalClock_setSuffixTemplates);
        }
    }
}
