/*
 * Drives the native colorful-text preview widget through P/Invoke calls into apppreviewcore.dll,
 * and feeds it settings from the playlist's colorful-text models. ProcessWidgetDataMetadata
 * normalizes incoming metadata into a ColorfulTextMediaInfo and converts its scroll speed.
 * AfterCreateWidget and FlushWidget grab a PNG snapshot of the rendered widget into the temp
 * folder. Each Set* wrapper returns false without calling native code while WidgetId is
 * IntPtr.Zero, so they only take effect after the base class has created the widget. The grouped
 * Set*Proprity methods apply whole property objects by calling several wrappers in a fixed order,
 * and they ignore the individual results.
 */
using Evtavo.Platform;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.JsonModel.ColorfulText;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Source.JsonModel.RichText;
using System;
using Newtonsoft.Json;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace Evtavo.ViPlex.Express.PlayList.RealTimePreview.widgets
{
    /// <summary>
    /// Preview of a colorful-text widget, built on WidgetPreviewBase, which supplies WidgetId and
    /// the string/JSON execution helpers used below.
    /// </summary>
    class ColorfulTextWidgetPreview : WidgetPreviewBase
    {
        /// <summary>
        /// Every native entry point uses the cdecl convention and returns an int status that the
        /// wrappers treat as success only when it is 0; string-like values such as colors, paths,
        /// text and font families travel as IntPtr, and bool parameters are marshaled as 4-byte
        /// Win32 BOOL values.
        /// </summary>
        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr NColorfulText_createWidget();

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setColorfulEnable(IntPtr widget, [MarshalAs(UnmanagedType.Bool)] bool enable);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setColors(IntPtr widget, IntPtr colors);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setColorfulType(IntPtr widget, int type);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setTexturePath(IntPtr widget, IntPtr path);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setStroke(IntPtr widget, [MarshalAs(UnmanagedType.Bool)] bool enable);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setStrokeWidth(IntPtr widget, int width);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setStrokeColor(IntPtr widget, IntPtr color);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setDisplayType(IntPtr widget, int type);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setScrollType(IntPtr widget, int type);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setScrollSpeed(IntPtr widget, int speed);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setScrollHeadTail(IntPtr widget, [MarshalAs(UnmanagedType.Bool)] bool enable);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setScrollDirection(IntPtr widget,int direction);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setScrollHeadTailSpacing(IntPtr widget, int spacing);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setBackgroundColor(IntPtr widget, IntPtr color);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setBlink(IntPtr widget, [MarshalAs(UnmanagedType.Bool)] bool enable);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setYOffset(IntPtr widget, int offset);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setText(IntPtr widget, IntPtr text);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setTextColor(IntPtr widget, IntPtr color);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setFontSize(IntPtr widget, int size);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setFontFamily(IntPtr widget, IntPtr family);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setFontBold(IntPtr widget, [MarshalAs(UnmanagedType.Bool)] bool bold);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setFontItalic(IntPtr widget, [MarshalAs(UnmanagedType.Bool)] bool italic);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setFontUnderline(IntPtr widget, [MarshalAs(UnmanagedType.Bool)] bool enable);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setLineSpacing(IntPtr widget, int spacing);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setLetterSpacing(IntPtr widget, int spacing);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setVerticalAlignment(IntPtr widget, int vAlign);

        [DllImport("apppreviewcore.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NColorfulText_setHorizontalAlignment(IntPtr widget, int hAlign);



        #region Init

        /// <summary>
        /// With no container handle, IntPtr.Zero is passed on to the base constructor.
        /// </summary>
        public ColorfulTextWidgetPreview(WidgetData widgetData) : this(IntPtr.Zero, widgetData) { }

        public ColorfulTextWidgetPreview(IntPtr containerId, WidgetData widgetData) : base(containerId, widgetData)
        {
        }

        /// <summary>
        /// Accepts metadata that is either already a ColorfulTextMediaInfo or something whose
        /// ToString yields its JSON form, and returns a model whose scroll speed has been run
        /// through GetSpeedByPix.
        /// </summary>
        protected override object ProcessWidgetDataMetadata(object metadata)
        {
            ColorfulTextMediaInfo metaInfo = null;
            // A typed instance is used as it is; any other object is deserialized from its string
            // form.
            ColorfulTextMediaInfo mi_ = metadata as ColorfulTextMediaInfo;
            if (mi_ != null)
            {
                metaInfo = mi_;
            }
            else
            {
                metaInfo = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo>(metadata.ToString());
            }
            // When deserialization yields null, the base class handles the metadata unchanged and
            // no speed conversion happens.
            if (metaInfo == null)
            {
                return base.ProcessWidgetDataMetadata(metadata);
            }

            // The speed is rewritten on the object returned by CopyObject, not on metaInfo itself,
            // and that object is what is returned.
            var newMetaInfo = iJsonConvert.CopyObject(metaInfo);
            // GetSpeedByPix is called with false here, while SetScrollSpeed passes the caller's
            // speedByPixelEnable flag.
            newMetaInfo.ContentInfo.ScrollAttributes.Effect.Speed = GetSpeedByPix(false, newMetaInfo.ContentInfo.ScrollAttributes.Effect.Speed);
            return newMetaInfo;
        }

        /// <summary>
        /// The base creation step must run first, so the widget exists before its image is grabbed.
        /// </summary>
        protected override void AfterCreateWidget()
        {
            base.AfterCreateWidget();

            // The snapshot is named after the widget's uuid; for example, uuid "abc" gives
            // "abc.png" under ConfigFileManager.TempFilePath, so repeated grabs for the same
            // widget reuse one file name.
            var imageSavePath = System.IO.Path.Combine(Evtavo.Platform.Global.ConfigFileManager.TempFilePath, WidgetData.uuid.ToString() + ".png");
            GrabWidgetImage(imageSavePath, true);
        }

        /// <summary>
        /// After the base flush, AfterCreateWidget runs again, so every flush also grabs a fresh
        /// snapshot to the same uuid-based path.
        /// </summary>
        public override void FlushWidget()
        {
            base.FlushWidget();
            AfterCreateWidget();
        }

        protected override int GetWidgetType()
        {
            return (int)WidgetSourceType.ColorfulText;
        }
        #endregion

        #region use to control colorfultext widget in apppreview
        // 设置炫彩效果开启或关闭
        public bool SetColorfulEnable(bool enable)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            // The native result is reduced to a bool, and any non-zero code counts as failure.
            var code = NColorfulText_setColorfulEnable(this.WidgetId, enable);
            return code == 0;
        }
        // 设置炫彩效果颜色组
        public bool SetColors(string colors)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            // A null colors string is replaced with "" before it is handed on; this call uses the
            // ConvertStringAndExecute overload without the explicit WidgetId argument.
            var code = this.ConvertStringAndExecute(colors ?? "", NColorfulText_setColors);
            return code == 0;
        }
        // 设置炫彩效果类型
        private bool SetColorfulType(int type)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setColorfulType(this.WidgetId, type);
            return code == 0;
        }
        // 设置炫彩效果纹理路径
        private bool SetTexturePath(string path)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            // A null, empty or nonexistent path returns false before any native call, because
            // File.Exists returns false for all of these.
            if (!System.IO.File.Exists(path))
            {
                return false;
            }
            // Backslashes become forward slashes before the path is passed on; for example,
            // "C:\tmp\a.png" is sent as "C:/tmp/a.png".
            var code = this.ConvertStringAndExecute(this.WidgetId, path.Replace("\\", "/"), NColorfulText_setTexturePath);
            return code == 0;
        }
        // 设置描边开启或关闭
        public bool SetStroke(bool enable)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setStroke(this.WidgetId, enable);
            return code == 0;
        }
        // 设置描边宽度
        public bool SetStrokeWidth(int width)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setStrokeWidth(this.WidgetId, width);
            return code == 0;
        }
        // 设置描边颜色
        public bool SetStrokeColor(string color)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            // The color string is passed as given; unlike SetBackgroundColor, a null or empty
            // value gets no default.
            var code = this.ConvertStringAndExecute(this.WidgetId, color, NColorfulText_setStrokeColor);
            return code == 0;
        }
        // 设置走马灯 BlOCK SCROLL
        public bool SetDisplayType(string type)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            // The comparison is exact and case-sensitive: only "SCROLL" maps to 1, and every other
            // value, including "BLOCK", "scroll" or null, maps to 2.
            int iType = type=="SCROLL" ? 1 : 2;
            var code = NColorfulText_setDisplayType(this.WidgetId, iType);
            return code == 0;
        }
        // 滚动文字 设置走马灯样式 单次 重复
        public bool SetScrollType(int type)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setScrollType(this.WidgetId, type);
            return code == 0;
        }
        // 滚动文字 设置走马灯速度
        public bool SetScrollSpeed(bool speedByPixelEnable, int speed)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            // The speed sent to native code is the result of GetSpeedByPix, not the raw argument.
            speed = GetSpeedByPix(speedByPixelEnable, speed);
            var code = NColorfulText_setScrollSpeed(this.WidgetId, speed);
            return code == 0;
        }
        // 滚动文字 设置走马灯头尾相连
        public bool SetScrollHeadTail(bool enable)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setScrollHeadTail(this.WidgetId, enable);
            return code == 0;
        }
        // 滚动文字 设置走马灯移动方式
        public bool SetScrollDirection(int direction)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setScrollDirection(this.WidgetId, direction);
            return code == 0;
        }
        // 滚动文字 设置走马灯头尾间隔
        public bool SetScrollHeadTailSpacing(int spacing)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setScrollHeadTailSpacing(this.WidgetId, spacing);
            return code == 0;
        }
        // 设置背景颜色
        public bool SetBackgroundColor(string color)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            // A null or empty color is sent as "transparent".
            if (string.IsNullOrEmpty(color))
            {
                color = "transparent";
            }
            var code = this.ConvertStringAndExecute(this.WidgetId, color, NColorfulText_setBackgroundColor);
            return code == 0;
        }
        // 设置背景闪烁效果开启
        public bool SetBlink(bool enable)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setBlink(this.WidgetId, enable);
            return code == 0;
        }
        // 设置对话框Y轴偏移量
        public bool SetYOffset(int offset)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setYOffset(this.WidgetId, offset);
            return code == 0;
        }
        // 设置文本
        public bool SetText(string text)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = this.ConvertStringAndExecute(this.WidgetId, text, NColorfulText_setText);
            return code == 0;
        }
        // 设置文本颜色
        public bool SetTextColor(string color)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = this.ConvertStringAndExecute(this.WidgetId, color, NColorfulText_setTextColor);
            return code == 0;
        }
        // 设置字体大小
        public bool SetFontSize(int size)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setFontSize(this.WidgetId, size);
            return code == 0;
        }
        // 设置字体
        public bool SetFontFamily(string family)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = this.ConvertStringAndExecute(this.WidgetId, family, NColorfulText_setFontFamily);
            return code == 0;
        }
        // 设置字体粗体开启或关闭
        public bool SetFontBold(bool bold)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setFontBold(this.WidgetId, bold);
            return code == 0;
        }
        // 设置字体斜体开启或关闭
        public bool SetFontItalic(bool italic)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setFontItalic(this.WidgetId, italic);
            return code == 0;
        }
        // 设置字体下划线开启或关闭
        public bool SetFontUnderline(bool enable)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setFontUnderline(this.WidgetId, enable);
            return code == 0;
        }
        // 设置换行间距
        public bool SetLineSpacing(int spacing)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setLineSpacing(this.WidgetId, spacing);
            return code == 0;
        }
        // 设置文字间距
        public bool SetLetterSpacing(int spacing)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            var code = NColorfulText_setLetterSpacing(this.WidgetId, spacing);
            return code == 0;
        }
        // 设置纵向对齐方式
        public bool SetVerticalAlignment(string verticalAlignment)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            // Only the exact strings "TOP" and "CENTER" map to 0 and 1; any other value, including
            // null or lower case, falls through to 2.
            int iVAlign = verticalAlignment == "TOP" ? 0 : verticalAlignment == "CENTER" ? 1 : 2;
            var code = NColorfulText_setVerticalAlignment(this.WidgetId, iVAlign);
            return code == 0;
        }
        // 设置横向对齐方式
        public bool SetHorizontalAlignment(string horizontalAlignment)
        {
            if (this.WidgetId == IntPtr.Zero)
            {
                return false;
            }
            // Only the exact strings "LEFT" and "CENTER" map to 0 and 1; every other value falls
            // through to 2.
            int iHAlign = horizontalAlignment == "LEFT" ? 0 : horizontalAlignment == "CENTER" ? 1 : 2;
            var code = NColorfulText_setHorizontalAlignment(this.WidgetId, iHAlign);
            return code == 0;
        }

        /// <summary>
        /// Applies a ColorfulTextProperty in a fixed order: the colorful switch, then its colors,
        /// the stroke switch, then its color and width, letter spacing, and finally the font
        /// settings through SetFontProperty. Return values of the individual setters are discarded.
        /// </summary>
        public void SetTextProprity(ColorfulTextProperty textProperty)
        {
            //炫彩属性
            this.SetColorfulEnable(textProperty.ColorfulEnable);
            // Colors are sent only when the effect is enabled; when it is disabled, the widget
            // keeps whatever colors it had before.
            if (textProperty.ColorfulEnable)
            {
                // The color list is joined with commas; for example, ["#FF0000", "#00FF00"]
                // becomes "#FF0000,#00FF00".
                this.SetColors(string.Join(",", textProperty.EffectTypeInfo.ColorList));
            }
            //描边属性
            this.SetStroke(textProperty.StrokeEnable);
            // Stroke color and width are sent only when stroke is on, and the color goes before
            // the width.
            if (textProperty.StrokeEnable)
            {
                this.SetStrokeColor(textProperty.StrokeColor);
                this.SetStrokeWidth(textProperty.StrokeWidth);
            }
            //字间距
            this.SetLetterSpacing(textProperty.LetterSpacing);
            this.SetFontProperty(textProperty);
           
        }
        /// <summary>
        /// Maps the single CustomFontStyle value onto the separate native bold and italic flags,
        /// and then applies the underline and font family.
        /// </summary>
        public void SetFontProperty(ColorfulTextProperty textProperty)
        {
            this.SetTextColor(textProperty.TextColor);
            this.SetFontSize(textProperty.Font.Size);

            // BoldItalic sets both flags; for example, Bold gives bold=true and italic=false, and
            // BoldItalic gives true and true.
            bool thisFontBold = textProperty.Font.Style == CustomFontStyle.Bold
                || textProperty.Font.Style == CustomFontStyle.BoldItalic;
            this.SetFontBold(thisFontBold);
            bool thisFontItalic = textProperty.Font.Style == CustomFontStyle.Italic
                || textProperty.Font.Style == CustomFontStyle.BoldItalic;
            this.SetFontItalic(thisFontItalic);

            this.SetFontUnderline(textProperty.Font.IsUnderline);
            // Only the first family in the list is used; with an empty list, the widget's current
            // font family is left unchanged.
            if (textProperty.Font.Family.Count > 0)
            {
                this.SetFontFamily(textProperty.Font.Family[0]);
            }
        }

        /// <summary>
        /// Applies scroll settings in this order: type, speed, head-tail link, direction, then
        /// head-tail spacing.
        /// </summary>
        public void SetScrollProprity(ScrollAttributes scrollAttributes)
        {
            //走马灯效果
            int type = scrollAttributes.Effect.SpeedByPixelEnable ? 1 : 0;//单次
            // The scroll type is derived from SpeedByPixelEnable: true sends 1 and false sends 0.
            this.SetScrollType(type);
            this.SetScrollSpeed(scrollAttributes.Effect.SpeedByPixelEnable, scrollAttributes.Effect.Speed);
            this.SetScrollHeadTail(scrollAttributes.Effect.IsHeadTail);
            // MoveType is passed as its underlying enum integer value.
            this.SetScrollDirection((int)scrollAttributes.Effect.MoveType);
            // HeadTailSpacing is stored as a string and parsed with int.Parse, so a non-numeric or
            // empty value throws a FormatException and a null value an ArgumentNullException;
            // either way the method stops after the direction has already been applied.
            this.SetScrollHeadTailSpacing(int.Parse(scrollAttributes.Effect.HeadTailSpacing));
        }
        public void SetParagraphProprity(Paragraph paragraphAttributes)
        {
            //对齐方式
            this.SetLineSpacing((int)paragraphAttributes.LineSpacing);
            this.SetVerticalAlignment(paragraphAttributes.VerticalAlignment);
            this.SetHorizontalAlignment(paragraphAttributes.HorizontalAlignment);
        }

        //需要传入当前炫彩类型info
        internal void SetEffectProprity(ColorfulTextEffectTypeInfo effectTypeInfo)
        {
            int widgetType = (int)effectTypeInfo.EffectType;
            // Effect values 0 to 3 map to native colorful types 1 to 4 (for example, 0 becomes 1
            // and 3 becomes 4), and the colors are sent after the type.
            if (widgetType <= 3)
            {
                this.SetColorfulType(widgetType+1);
                this.SetColors(string.Join(",", effectTypeInfo.ColorList));
            }
            else
            {
                // Values above 3 send only the texture path, which SetTexturePath rejects when the
                // file does not exist.
                this.SetTexturePath(effectTypeInfo.TempTexturePath);
            }
        }

        #endregion //use to control colorfultext widget in apppreview
    }
}
