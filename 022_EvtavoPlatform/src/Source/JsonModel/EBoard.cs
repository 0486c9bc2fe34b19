using Newtonsoft.Json;

namespace Evtavo.Platform.Source.JsonModel {
    /// <summary>
    /// 节目类型枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ContentType {
        /// <summary>
        /// 页面
        /// </summary>
        PAGE,
        /// <summary>
        /// 播放列表
        /// </summary>
        PLAYLIST
    }
    /// <summary>
    /// 播放规则枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum PlayRule {
        /// <summary>
        /// 时长
        /// </summary>
        DURATION,
        /// <summary>
        /// 视频时不会被截
        /// </summary>     
        TIMES
    }
    /// <summary>
    /// 画面比例 枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum DisplayRatio {
        /// <summary>
        /// 全屏
        /// </summary>
        FULL,
        /// <summary>
        /// 原始尺寸
        /// </summary>
        ORIGINAL_SIZE,
        /// <summary>
        /// 原始比例
        /// </summary>
        ORIGINAL_RATIO,
        /// <summary>
        /// 16-9
        /// </summary>
        R16_9,
        /// <summary>
        /// 4-3
        /// </summary>
        R4_3,
        /// <summary>
        /// 自定义
        /// </summary>
        CUSTOM
    }

    /// <summary>
    /// 播放方式 枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum SwitchingType {
        /// <summary>
        /// 轮切
        /// </summary>
        PAGE_SWITCH,
        /// <summary>
        /// 滚动播放 
        /// </summary>
        SCROLL,

        /// <summary>
        /// STATIC has no counterpart in CopyOfSwitchingType, so converting a STATIC value to that
        /// enum by name fails.
        /// </summary>
        STATIC,
        /// <summary>
        /// 平铺滚动：a spreadsheet rendered as one strip that scrolls up (the office widget's Excel view)
        /// </summary>
        Flat,
        /// <summary>
        /// 不播放（办公文档上下滚动只播一遍）
        /// </summary>
        nonePlay
    }
    /// <summary>
    /// 控件类型枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum WidgetType {
        /// <summary>
        /// 视频 widgetType1
        /// </summary>
        VIDEO,
        /// <summary>
        /// 图片widgetType 1
        /// </summary>
        PICTURE,
        /// <summary>
        /// GIF  widgetType 1
        /// </summary>
        GIF,
        /// <summary>
        /// HTML  widgetType1
        /// </summary>
        HTML,
        /// <summary>
        /// 插件H5 widgetType1
        /// </summary>
        PLUGIN_H5,
        /// <summary>
        /// 静态文本 widgetType2
        /// </summary>
        RICH_TEXT,
        /// <summary>
        /// 电子跑马灯 widgetType2
        /// </summary>
        ARCH_TEXT,
        /// <summary>
        /// 模拟时钟 widgetType3
        /// </summary>
        ANALOG_CLOCK,
        /// <summary>
        /// 数字时钟 widgetType3
        /// </summary>
        DIGITAL_CLOCK,
        /// <summary>
        /// RSS  widgetType4
        /// </summary>
        SIMPLE_RSS,
        /// <summary>
        /// 天气  widgetType5
        /// </summary>
        SIMPLE_WEATHER
    }
    /// <summary>
    /// 拾取策略 枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum PickPolicy {
        /// <summary>
        /// 顺序播放
        /// </summary>
        ORDER,
        /// <summary>
        /// 顺序播放n次后切换
        /// </summary>
        ORDER_n,
        /// <summary>
        /// 随机顺序播放
        /// </summary>
        RANDOM_ORDER,
        /// <summary>
        /// 随机顺序播放n次
        /// </summary>
        RANDOM_ORDER_n,
        /// <summary>
        /// 随机播放
        /// </summary>
        RANDOM,
        /// <summary>
        /// 随机播放n次 
        /// </summary>
        RANDOM_n,
        /// <summary>
        /// 随机播放n次后不重复 
        /// </summary>
        RANDOM_ESCAPE_n
    }

    /// <summary>
    /// 拾取类型 枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum PickType {
        /// <summary>
        /// 默认顺序播放
        /// </summary>
        DEFAULT,
        /// <summary>
        /// 临时替换
        /// </summary>
        TEMPORARILY_REPLACE,
        /// <summary>
        /// 相对临时播放
        /// </summary>
        RELATIVE_TEMPORARILY_PLAY,
        /// <summary>
        /// 绝对临时播放(只会播指定节目)
        /// </summary>
        ABS_TEMPORARILY_PLAY
    }
    /// <summary>
    /// 平滑滚动特效 枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum MoveType {
        /// <summary>
        /// 走马灯左移
        /// </summary>
        MARQUEE_LEFT,
        /// <summary>
        /// 走马灯右移
        /// </summary>
        MARQUEE_RIGHT,
        /// <summary>
        /// 走马灯下移
        /// </summary>
        MARQUEE_DOWN,
        /// <summary>
        /// 走马灯上移
        /// </summary>
        MARQUEE_UP,
        /// <summary>
        /// 时间轴特效
        /// </summary>
        NONE,
        /// <summary>
        /// 视频 图片顺时针旋转 
        /// </summary>
        CLOCK_WISE,
        /// <summary>
        /// 视频 图片逆时针旋转 
        /// </summary>
        ANTI_CLOCK_WISE,
        /// <summary>
        /// 视频 图片 全景播放 
        /// </summary>
        PAN_LEFT,
    }
    /// <summary>
    /// 倒计时类型枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CountdownType {
        /// <summary>
        /// 倒计时
        /// </summary>
        COUNT_DOWN,
        /// <summary>
        /// 正计时 
        /// </summary>
        COUNT_UP,
        /// <summary>
        /// 倒计时（编辑器中的选择）
        /// </summary>
        Countdown,
        /// <summary>
        /// 正计时（编辑器中的选择）
        /// </summary>
        Timing
    }
    /// <summary>
    /// 垂直文本编排枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum VTextAlignment {
        /// <summary>
        /// 居下 
        /// </summary>
        BOTTOM,
        /// <summary>
        /// 垂直居中
        /// </summary>
        CENTER,
        /// <summary>
        /// 居上
        /// </summary>
        TOP
    }
    /// <summary>
    /// 水平文本编排枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum HTextAlignment {
        LEFT,
        CENTER,
        RIGHT
    }
    /// <summary>
    /// 文字效果类型枚举
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ColorfulTextEffectType {
        /// <summary>
        /// 水平渐变
        /// </summary>
        GRADIENT_HORIZONTAL,
        /// <summary>
        /// 垂直渐变
        /// </summary>
        GRADIENT_VERTICAL,
        /// <summary>
        /// 斜着渐变
        /// </summary>
        GRADIENT_OBLIQUE,
        /// <summary>
        /// 渐入渐出渐变
        /// </summary>
        FADE_IN_FADE_OUT,
        /// <summary>
        /// 纹理
        /// </summary>
        TEXTURE,
        /// <summary>
        /// 动态纹理（异形字）
        /// </summary>
        Dynamic_Texture
    }
    /// <summary>
    /// 温度单位
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum TemperatureUnit {
        /// <summary>
        /// 摄氏度
        /// </summary>
        Celsius,
        /// <summary>
        /// 华氏度
        /// </summary>
        Fahrenheit
    }

    /// <summary>
    /// These are written as names, such as "BOLD_ITALIC". Renaming a member changes the JSON, while
    /// reordering does not.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CustomFontStyle {
        /// <summary>
        /// NORMAL is 0 here, but in CopyOfCustomFontStyle 0 is BOLD. Casting between the two
        /// through an int changes the style; converting by name keeps it.
        /// </summary>
        NORMAL,
        BOLD,
        ITALIC,
        BOLD_ITALIC
    }

    /// <summary>
    /// These carry the same member names as ContentType. Because both are written as strings, a
    /// value converts between them by name.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CopyOfContentType {
        /// <summary>
        /// 页面
        /// </summary>
        PAGE,
        /// <summary>
        /// 播放列表
        /// </summary>
        PLAYLIST
    }

    /// <summary>
    /// These are the same names as PlayRule, so they convert by name.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CopyOfPlayRule {
        /// <summary>
        /// 时长
        /// </summary>
        DURATION,
        /// <summary>
        /// 视频时不会被截
        /// </summary>     
        TIMES
    }

    /// <summary>
    /// These are the same six names as DisplayRatio, in the same order.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CopyOfDisplayRatio {
        /// <summary>
        /// 全屏
        /// </summary>
        FULL,
        /// <summary>
        /// 原始尺寸
        /// </summary>
        ORIGINAL_SIZE,
        /// <summary>
        /// 原始比例
        /// </summary>
        ORIGINAL_RATIO,
        /// <summary>
        /// 16-9
        /// </summary>
        R16_9,
        /// <summary>
        /// 4-3
        /// </summary>
        R4_3,
        /// <summary>
        /// 自定义
        /// </summary>
        CUSTOM
    }
    /// <summary>
    /// This has only PAGE_SWITCH and SCROLL. SwitchingType.STATIC has no matching name here.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CopyOfSwitchingType {
        /// <summary>
        /// 轮切
        /// </summary>
        PAGE_SWITCH,
        /// <summary>
        /// 滚动播放 
        /// </summary>
        SCROLL
    }
    /// <summary>
    /// These are the same names and order as WidgetType, so name and int conversions agree.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CopyOfWidgetType {
        /// <summary>
        /// 视频 widgetType1
        /// </summary>
        VIDEO,
        /// <summary>
        /// 图片widgetType 1
        /// </summary>
        PICTURE,
        /// <summary>
        /// GIF  widgetType 1
        /// </summary>
        GIF,
        /// <summary>
        /// HTML  widgetType1
        /// </summary>
        HTML,
        /// <summary>
        /// 插件H5 widgetType1
        /// </summary>
        PLUGIN_H5,
        /// <summary>
        /// 静态文本 widgetType2
        /// </summary>
        RICH_TEXT,
        /// <summary>
        /// 电子跑马灯 widgetType2
        /// </summary>
        ARCH_TEXT,
        /// <summary>
        /// 模拟时钟 widgetType3
        /// </summary>
        ANALOG_CLOCK,
        /// <summary>
        /// 数字时钟 widgetType3
        /// </summary>
        DIGITAL_CLOCK,
        /// <summary>
        /// RSS  widgetType4
        /// </summary>
        SIMPLE_RSS,
        /// <summary>
        /// 天气  widgetType5
        /// </summary>
        SIMPLE_WEATHER
    }
    /// <summary>
    /// These are the same names and order as PickPolicy.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CopyOfPickPolicy {
        /// <summary>
        /// 顺序播放
        /// </summary>
        ORDER,
        /// <summary>
        /// 顺序播放n次后切换
        /// </summary>
        ORDER_n,
        /// <summary>
        /// 随机顺序播放
        /// </summary>
        RANDOM_ORDER,
        /// <summary>
        /// 随机顺序播放n次
        /// </summary>
        RANDOM_ORDER_n,

        /// <summary>
        /// 随机播放
        /// </summary>
        RANDOM,
        /// <summary>
        /// 随机播放n次 
        /// </summary>
        RANDOM_n,
        /// <summary>
        /// 随机播放n次后不重复 
        /// </summary>
        RANDOM_ESCAPE_n
    }
    /// <summary>
    /// These are the same names and order as PickType.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CopyOfPickType {
        /// <summary>
        /// 默认顺序播放
        /// </summary>
        DEFAULT,
        /// <summary>
        /// 临时替换
        /// </summary>
        TEMPORARILY_REPLACE,
        /// <summary>
        /// 相对临时播放
        /// </summary>
        RELATIVE_TEMPORARILY_PLAY,
        /// <summary>
        /// 绝对临时播放(只会播指定节目)
        /// </summary>
        ABS_TEMPORARILY_PLAY
    }

    /// <summary>
    /// 平滑滚动特效
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CopyOfMoveType {
        /// <summary>
        /// 走马灯左移
        /// </summary>
        MARQUEE_LEFT,
        /// <summary>
        /// 走马灯右移
        /// </summary>
        MARQUEE_RIGHT,
        /// <summary>
        /// 走马灯下移
        /// </summary>
        MARQUEE_DOWN,
        /// <summary>
        /// 走马灯上移
        /// </summary>
        MARQUEE_UP,
        /// <summary>
        /// 视频 图片顺时针旋转 
        /// </summary>
        CLOCK_WISE,
        /// <summary>
        /// 视频 图片逆时针旋转 
        /// </summary>
        ANTI_CLOCK_WISE,
        /// <summary>
        /// 视频 图片 全景播放 
        /// </summary>
        PAN_LEFT,
    }
    /// <summary>
    /// BOLD comes first here, so the int values differ from CustomFontStyle: BOLD is 0 and NORMAL
    /// is 1. Only name-based conversion maps one style to the same style.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum CopyOfCustomFontStyle {
        /// <summary>
        /// This is 0, which is the default for an unset field of this type, so an unset field reads
        /// as BOLD, unlike CustomFontStyle where it reads as NORMAL.
        /// </summary>
        BOLD,
        NORMAL,
        ITALIC,
        BOLD_ITALIC
    }

}
